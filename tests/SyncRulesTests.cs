/*
 * Checks the sync rules one piece at a time, each test taking its objects from a kernel built by
 * TestKernel so the program's own bindings are used. The rules covered are parsing of the type
 * parameter, the decision whether a sync is needed, copying the local solution when there is no
 * master location, the order of post-processing actions, and how data items become sources and
 * destinations. Tests that touch files work inside a TestFolder, which makes a fresh temporary
 * folder the working folder while the test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Melrotra.Common;
using Melrotra.Solution;
using Melrotra.Solution.DataItemContainer;
using Ninject;
using Xunit;

namespace Melrotra.Sync.Tests
{
    /// <summary>
    /// The rules the sync jobs rest on, through the classes as KernelCreator joins them.
    /// </summary>
    public class SyncRulesTests
    {
        [Fact]
        public void CommandLineTakesOnlyValidTypParameters()
        {
            // LoadCommandLineParams is private, so it is reached by reflection and called with an
            // array that holds the program name first and one parameter after it.
            var parameters = TestKernel.Create().Get<SyncParameters>();
            Action<string> load = argument => typeof(SyncParameters)
                .GetMethod("LoadCommandLineParams", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(parameters, new object[] { new[] { "Sync.exe", argument } });

            // Both the prefix and the value are matched without regard to case: lower-case
            // --typ:ignoreversion gives SyncType.IgnoreVersion.
            load("--typ:ignoreversion");
            Assert.Equal(SyncType.IgnoreVersion, parameters.SyncType);

            // MethodInfo.Invoke wraps whatever the method throws in TargetInvocationException, so
            // the ArgumentException is read from InnerException; its message quotes the argument
            // as written, here in upper case.
            var badValue = Assert.Throws<TargetInvocationException>(() => load("--TYP:Sometimes")).InnerException;
            Assert.IsType<ArgumentException>(badValue);
            Assert.StartsWith("Invalid command line parameter --TYP:Sometimes", badValue.Message);
            // An argument without the --typ: prefix fails with a different message, saying
            // argument rather than parameter.
            var noPrefix = Assert.Throws<TargetInvocationException>(() => load("IgnoreVersion")).InnerException;
            Assert.StartsWith("Invalid command line argument IgnoreVersion", noPrefix.Message);
        }

        [Fact]
        public void SyncIsNeededWhenVersionsDifferOrNoLocalSolutionOrVersionIsIgnored()
        {
            using (var folder = new TestFolder())
            {
                // The master solution carries version 7b and is loaded into each kernel, to be
                // compared with the working folder's Solution.xml.
                var master = folder.Write("master/Solution.xml", "<Solution><Version>7b</Version></Solution>");
                Func<SyncType, bool> isNeeded = syncType =>
                {
                    // A fresh kernel for each call, so nothing loaded for one sync type carries
                    // over to the next.
                    var kernel = TestKernel.Create(syncType);
                    kernel.Get<ISolutionLoader>().LoadSolutionFile(master);
                    return kernel.Get<ISynchronizationNeededDecider>().IsSynchronizationNeeded();
                };

                // No local Solution.xml exists yet, so a sync is needed.
                Assert.True(isNeeded(SyncType.CheckVersion));
                folder.Write("Solution.xml", "<Solution><Version>7B</Version></Solution>");
                // 7B against 7b counts as the same version, so the comparison ignores case and no
                // sync is needed.
                Assert.False(isNeeded(SyncType.CheckVersion));
                // IgnoreVersion asks for a sync even though the versions match.
                Assert.True(isNeeded(SyncType.IgnoreVersion));
                folder.Write("Solution.xml", "<Solution><Version>8</Version></Solution>");
                // Version 8 differs from 7b, so CheckVersion needs a sync again.
                Assert.True(isNeeded(SyncType.CheckVersion));
            }
        }

        [Fact]
        public void WithoutMasterLocationThePrimarySolutionIsCopied()
        {
            using (var folder = new TestFolder())
            {
                folder.Write("Solution.xml", "<Solution><Version>3</Version></Solution>");
                // Solution.xml has no MasterLocation, so the acquirer falls back to copying the
                // local solution.
                var acquirer = TestKernel.Create().Get<ISyncSolutionFileAcquirer>();

                var temporary = acquirer.AcquireSolutionFileUsedForSync();

                // The copy lands at a fixed path under the temp folder, whatever the test folder
                // is.
                Assert.Equal(Path.Combine(Path.GetTempPath(), "melrotra", "Solution.xml"), temporary);
                Assert.Contains("<Version>3</Version>", File.ReadAllText(temporary));
                acquirer.DeleteTemporarySolutionFile();
                Assert.False(File.Exists(temporary));
            }
        }

        [Fact]
        public void PostProcessingDeletesFirstDeepestFolderFirst()
        {
            using (var folder = new TestFolder())
            {
                var kernel = TestKernel.Create();
                var holder = kernel.Get<IPostProcessorActionHolder>();
                var modified = new DateTime(2026, 1, 5, 10, 0, 0, DateTimeKind.Utc);
                Directory.CreateDirectory(folder.Path("a/b"));
                Directory.CreateDirectory(folder.Path("c/d"));

                // a/b gets an add action with a modified time and, in the loop below, a
                // delete-if-empty action as well.
                holder.AddAction(kernel.Get<IAddFolderPostProcessingActionFactory>().CreateAddFolderPostProcessingAction(folder.Path("a/b"), modified));
                // Delete actions are added parents first, so the post processor has to reorder
                // them: c can only go once c/d is gone, since a folder is deleted only when empty.
                foreach (var path in new[] { "a", "c", "a/b", "c/d" })
                {
                    holder.AddAction(kernel.Get<IDeleteFolderIfEmptyPostProcessingActionFactory>().CreateDeleteFolderIfEmptyPostProcessingAction(folder.Path(path)));
                }

                kernel.Get<IPostProcessor>().Execute();

                // c and c/d were both empty, so both are removed.
                Assert.False(Directory.Exists(folder.Path("c")));
                // GetLastWriteTimeUtc does not throw for a missing path, so this equality also
                // shows that a/b, though empty, survived its delete action, and a with it.
                Assert.Equal(modified, Directory.GetLastWriteTimeUtc(folder.Path("a/b")));
            }
        }

        [Fact]
        public void DataItemsAreReadWithMasterLocationAndDestinationByRepositoryUpdate()
        {
            var kernel = TestKernel.Create();
            // The solution XML is set straight into the container, with no file on disk.
            kernel.Get<ISolutionXmlFile>().File = System.Xml.Linq.XDocument.Parse(
                @"<Solution><RootConnectors><RootConnector Name='Docs' Type='SharePoint' SiteUrl='http://127.0.0.1:1' List='Docs' AuthenticationType='Windows' /></RootConnectors>
                  <DataItem Id='Templates' RepositoryUpdate='true'><Type><Folder><Location><RootConnector InheritsFrom='Docs'><SubPath>/Templates</SubPath></RootConnector></Location></Folder></Type>
                    <PrimaryPath>/p/Templates</PrimaryPath><RepositoryPath>/r/Templates</RepositoryPath></DataItem>
                  <DataItem Id='NoLocation'><Type><Folder /></Type><PrimaryPath>/p/None</PrimaryPath></DataItem>
                  <DataItem Id='Logo'><Type><File><Location Filename='logo.png'><RootConnector InheritsFrom='Docs'><SubPath>/Images</SubPath></RootConnector></Location></File></Type>
                    <PrimaryPath>/p/logo.png</PrimaryPath></DataItem></Solution>");

            var items = kernel.Get<ISyncItemsReader>().GetSyncItems().ToList();

            // NoLocation has no Location and yields no item. Templates has
            // RepositoryUpdate='true', so its destination is its RepositoryPath; Logo has no such
            // flag, so its PrimaryPath is used.
            Assert.Equal(new[] { "/r/Templates", "/p/logo.png" }, items.Select(item => item.DestinationPath));
            var folderLocation = Assert.IsType<FolderSharePointLocation>(items[0].SourceLocation);
            Assert.Equal("http://127.0.0.1:1/Docs/Templates", folderLocation.AbsoluteUrl.ToString());
            // The authentication type comes from the Docs connector that the location inherits
            // from.
            Assert.Equal(RootConnectorConnectionAuthenticationType.Windows, folderLocation.AuthenticationType);
            // For a file, the SubPath and the Location's Filename are joined: /Images + / +
            // logo.png.
            Assert.Equal("/Images/logo.png", Assert.IsType<FileSharePointLocation>(items[1].SourceLocation).PathFromDataItemLocation);
        }
    }
}
