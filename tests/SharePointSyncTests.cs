/*
 * End-to-end tests of the synchronizer. Each test lays out a local folder and a site folder under
 * a TestFolder, serves the site folder through SharePointSite on a free loopback port, runs Sync
 * on a newly created kernel, and then checks file contents, UTC write times and the primary
 * solution. PrepareSolutions writes a version 1 primary Solution.xml and puts a version 2
 * Master.xml with the data items on the site, so every sync sees a newer master. Put and
 * AssertFile set and check both text and write time, because the expected outcomes depend on the
 * times. WithSite chooses the site's users and forms mode for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Melrotra.Solution;
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.SharePointSync;
using Ninject;
using SharePointServer;
using Xunit;

namespace Melrotra.Sync.Tests
{
    /// <summary>
    /// The sync engine end to end: SolutionSynchronizer as KernelCreator joins it, against the
    /// SharePoint stand-in serving the folder "site" of a TestFolder (library "Docs").
    /// </summary>
    public class SharePointSyncTests
    {
        /// <summary>
        /// These are the write times used by Put and AssertFile. T1 is one hour after T0 and T2 one
        /// day after it, so a local file at T0 is older than a site file at T1, and folders set to
        /// T2 differ from every file time.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2026, 1, 5, 10, 0, 0, DateTimeKind.Utc), T1 = T0.AddHours(1), T2 = T0.AddDays(1);

        /// <summary>
        /// This is the site's only user. Its name and password match the Username 'anna' and the
        /// default password 'secret' that Connector writes.
        /// </summary>
        private static readonly Dictionary<string, string> Anna = new Dictionary<string, string> { { "anna", "secret" } };

        [Fact]
        public void SyncNeededBringsFolderAndFileItemsToTheSiteAndReplacesTheSolution()
        {
            WithSite((folder, url) =>
            {
                // Templates maps the folder Docs/Templates to local/Templates. Logo maps the
                // single file Docs/Images/logo.png to local/logo.png.
                var master = PrepareSolutions(folder, url, Item("Templates", "/Templates", folder.Path("local/Templates"))
                    + Item("Logo", "/Images", folder.Path("local") + "\\logo.png", "logo.png"));
                foreach (var name in new[] { "new", "changed", "same" }) Put(folder, "site/Docs/Templates/" + name + ".txt", "site " + name, T1);
                Put(folder, "site/Docs/Templates/Sub/deep.txt", "site Sub/deep", T1);
                // The folder's time is set after deep.txt is written inside it, because creating
                // that file would move the folder's write time away from T2.
                Put(folder, "site/Docs/Templates/Sub", null, T2);
                // Empty holds nothing, so the test shows that a folder with no entries still
                // arrives with its site time.
                Put(folder, "site/Docs/Templates/Empty", null, T2);
                Put(folder, "site/Docs/Images/logo.png", "site logo", T1);
                Put(folder, "local/Templates/changed.txt", "local changed", T0);
                Put(folder, "local/Templates/same.txt", "local same", T1);
                Put(folder, "local/Templates/gone.txt", "local gone", T1);
                Put(folder, "local/Templates/Old/old.txt", "local old", T1);

                // Expected results: new.txt, changed.txt (its local copy is at T0) and
                // Sub/deep.txt come from the site with T1. same.txt has an equal time and keeps
                // its local text. gone.txt and Old are absent on the site and are removed. Both
                // folders keep the site's T2, and the primary solution becomes the master's text.
                Sync();

                foreach (var name in new[] { "new", "changed", "Sub/deep" }) AssertFile(folder, "local/Templates/" + name + ".txt", "site " + name, T1);
                AssertFile(folder, "local/Templates/same.txt", "local same", T1);
                AssertFile(folder, "local/logo.png", "site logo", T1);
                Assert.False(File.Exists(folder.Path("local/Templates/gone.txt")));
                Assert.False(Directory.Exists(folder.Path("local/Templates/Old")));
                Assert.Equal(T2, Directory.GetLastWriteTimeUtc(folder.Path("local/Templates/Sub")));
                Assert.Equal(T2, Directory.GetLastWriteTimeUtc(folder.Path("local/Templates/Empty")));
                Assert.Equal(master, File.ReadAllText(folder.PrimarySolution));
            });
        }

        [Fact]
        public void MasterSolutionComesFromUserPropertiesFirstElseFromThePrimarySolution()
        {
            WithSite((folder, url) =>
            {
                // There are no items. The first sync finds no UserProperties.xml, so the master
                // comes from the primary solution's MasterLocation (Master.xml, version 2).
                var fromPrimary = PrepareSolutions(folder, url, "");
                // This is version 3, with a MasterLocation naming User.xml, placed beside
                // Master.xml in Docs/Solutions.
                var fromUser = Solution(url, "3", "", master: "User.xml");
                Put(folder, "site/Docs/Solutions/User.xml", fromUser, T0);

                Sync();
                Assert.Equal(fromPrimary, File.ReadAllText(folder.PrimarySolution));

                // UserProperties.xml gets fromUser's text from <RootConnectors> onward, with the
                // closing tag renamed. Its connector and MasterLocation therefore point at
                // User.xml, and the second sync must replace the primary with that file.
                folder.Write("UserProperties.xml", "<UserProperties>" + fromUser.Substring(fromUser.IndexOf("<RootConnectors>")).Replace("</Solution>", "</UserProperties>"));
                Sync();
                Assert.Equal(fromUser, File.ReadAllText(folder.PrimarySolution));
            });
        }

        [Fact]
        public void SameVersionChangesNothingAndRemovesTheTemporaryCopy()
        {
            WithSite((folder, url) =>
            {
                PrepareSolutions(folder, url, Item("Templates", "/Templates", folder.Path("local/Templates")));
                // The primary is the master itself with a comment inserted after the version's 2,
                // so both still say version 2 while their texts differ. If the primary still holds
                // the comment afterwards, the master was not copied over it.
                var primary = folder.Write("Solution.xml", File.ReadAllText(folder.Path("site/Docs/Solutions/Master.xml")).Replace("<Version>2<", "<Version>2<!-- local --><"));
                Put(folder, "site/Docs/Templates/a.txt", "site a", T1);
                Put(folder, "local/Templates/b.txt", "local b", T0);

                // Same version: a.txt must not be fetched, b.txt must not be removed although the
                // site lacks it, and no Master.xml may remain in the temp folder's melrotra
                // directory.
                Sync();

                Assert.Contains("<!-- local -->", File.ReadAllText(primary));
                Assert.Equal(new[] { folder.Path("local/Templates/b.txt") }, Directory.GetFileSystemEntries(folder.Path("local/Templates")));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "melrotra", "Master.xml")));
            });
        }

        /// <summary>
        /// With users, the site demands Basic credentials or a FedAuth session; in the Windows row
        /// it has no users, so every request passes. The failing rows are a wrong password, and a
        /// site with users that is not in forms mode, where Login answers
        /// NotInFormsAuthenticationMode and FedAuth cookies are not accepted.
        /// </summary>
        [Theory]
        [InlineData("ApplicationSecurity", true, false, "secret", true)]
        [InlineData("UserSecurity", true, true, "secret", true)]
        [InlineData("Windows", false, false, "", true)]
        [InlineData("Kerberos", true, false, "secret", true)]
        [InlineData("UserSecurity", true, true, "wrong", false)]
        [InlineData("UserSecurity", true, false, "secret", false)]
        public void EachSignInSyncsOrFailsWithSyncException(string authenticationType, bool withUsers, bool forms, string password, bool succeeds)
        {
            WithSite((folder, url) =>
            {
                var master = PrepareSolutions(folder, url, Item("Templates", "/Templates", folder.Path("local/Templates")), authenticationType, password);
                // The primary's text is kept here to check that a failed sync leaves it unchanged.
                var primary = File.ReadAllText(folder.PrimarySolution);
                Put(folder, "site/Docs/Templates/a.txt", "site a", T1);

                if (succeeds)
                {
                    Sync();
                    AssertFile(folder, "local/Templates/a.txt", "site a", T1);
                    Assert.Equal(master, File.ReadAllText(folder.PrimarySolution));
                }
                else
                {
                    Assert.Throws<SyncException>(() => Sync());
                    Assert.Equal(primary, File.ReadAllText(folder.PrimarySolution));
                }
            }, withUsers ? Anna : null, forms);
        }

        [Fact]
        public void MajorVersionsOnlySavesTheHighestMajorVersion()
        {
            WithSite((folder, url) =>
            {
                PrepareSolutions(folder, url, Item("Files", "/Files", folder.Path("local/Files")), majorVersionsOnly: true);
                // History folders are numbered major*512+minor: 512 is 1.0, 1024 is 2.0 and 1025
                // is 2.1, and the current a.txt is reported as 1026, which is 2.2. Expected: a
                // gets 2.0, the highest major version; b has no history and comes as it is; c has
                // only 0.1 and 0.2 and is not written; Sub/d gets 1.0.
                Put(folder, "site/_vti_history/512/Docs/Files/a.txt", "a 1.0", T0);
                Put(folder, "site/_vti_history/1024/Docs/Files/a.txt", "a 2.0", T0);
                Put(folder, "site/_vti_history/1025/Docs/Files/a.txt", "a 2.1", T0);
                Put(folder, "site/Docs/Files/a.txt", "a 2.2", T1);
                Put(folder, "site/Docs/Files/b.txt", "b unversioned", T1);
                Put(folder, "site/_vti_history/1/Docs/Files/c.txt", "c 0.1", T0);
                Put(folder, "site/Docs/Files/c.txt", "c 0.2", T1);
                Put(folder, "site/_vti_history/512/Docs/Files/Sub/d.txt", "d 1.0", T0);
                Put(folder, "site/Docs/Files/Sub/d.txt", "d 1.1", T1);

                Sync();

                // The times are T1, the current site file's time, although the history copies were
                // written at T0.
                AssertFile(folder, "local/Files/a.txt", "a 2.0", T1);
                AssertFile(folder, "local/Files/b.txt", "b unversioned", T1);
                AssertFile(folder, "local/Files/Sub/d.txt", "d 1.0", T1);
                Assert.False(File.Exists(folder.Path("local/Files/c.txt")));
            });
        }

        [Fact]
        public void ListsLongerThanOnePageArriveWhole()
        {
            WithSite((folder, url) =>
            {
                // Five files with pageSize 2 arrive in three pages (starting at 0, 2 and 4). e.txt
                // sorts last, so it comes only on the third page, and the Last item maps that one
                // file to local/last.txt.
                PrepareSolutions(folder, url, Item("Files", "/Files", folder.Path("local/Files")) + Item("Last", "/Files", folder.Path("local/last.txt"), "e.txt"));
                var names = new[] { "a", "b", "c", "d", "e" };
                foreach (var name in names) Put(folder, "site/Docs/Files/" + name + ".txt", name, T1);

                Sync();

                foreach (var name in names) AssertFile(folder, "local/Files/" + name + ".txt", name, T1);
                AssertFile(folder, "local/last.txt", "e", T1);
                // A fresh kernel loads the synced primary solution. The file item's location must
                // list only e.txt, so the file filter also holds across pages.
                var kernel = TestKernel.Create();
                kernel.Get<ISolutionXmlFile>().File = XDocument.Load(folder.PrimarySolution);
                var last = kernel.Get<ISyncItemsReader>().GetSyncItems().Single(item => item.DestinationPath == folder.Path("local/last.txt"));
                Assert.Equal(new[] { "/Docs/Files/e.txt" }, kernel.Get<ISharePointLists>().GetListItems((ISharePointLocation)last.SourceLocation).Select(item => item.FileReference));
            }, pageSize: 2);
        }

        [Fact]
        public void AFailingItemLeavesTheOthersSyncedAndTheOldSolutionInPlace()
        {
            WithSite((folder, url) =>
            {
                // This second connector has a wrong UserSecurity password against a forms site. It
                // is added to the master after PrepareSolutions, and only the Bad item uses it.
                var bad = Connector("Bad", url, "UserSecurity", "wrong", false);
                PrepareSolutions(folder, url, Item("Bad", "/Secret", folder.Path("local/Secret"), connector: "Bad")
                    + Item("Templates", "/Templates", folder.Path("local/Templates")));
                var master = folder.Path("site/Docs/Solutions/Master.xml");
                File.WriteAllText(master, File.ReadAllText(master).Replace("</RootConnectors>", bad + "</RootConnectors>"));
                Put(folder, "site/Docs/Secret/s.txt", "site s", T1);
                Put(folder, "local/Secret/s.txt", "local s", T0);
                Put(folder, "site/Docs/Templates/a.txt", "site a", T1);
                Put(folder, "site/Docs/Templates/Empty", null, T2);
                var primary = File.ReadAllText(folder.PrimarySolution);

                // The one failing item surfaces as an AggregateException holding exactly one
                // SyncException. The Bad item's local file keeps its T0 copy, Templates and its
                // empty folder still sync, and the primary is not replaced.
                Assert.IsType<SyncException>(Assert.Single(Assert.Throws<AggregateException>(() => Sync()).InnerExceptions));

                AssertFile(folder, "local/Secret/s.txt", "local s", T0);
                AssertFile(folder, "local/Templates/a.txt", "site a", T1);
                Assert.Equal(T2, Directory.GetLastWriteTimeUtc(folder.Path("local/Templates/Empty")));
                Assert.Equal(primary, File.ReadAllText(folder.PrimarySolution));
            }, Anna, forms: true);
        }

        /// <summary>
        /// Each sync builds a new kernel, so the two syncs in one test share nothing through the
        /// kernel.
        /// </summary>
        private static void Sync() => TestKernel.Create().Get<ISync>().Synchronize();

        /// <summary>Runs a test with a TestFolder whose folder "site" (library "Docs") is served on a free port.</summary>
        private static void WithSite(Action<TestFolder, string> test, IDictionary<string, string> users = null, bool forms = false, int pageSize = 100)
        {
            using (var folder = new TestFolder())
            {
                Directory.CreateDirectory(folder.Path("site/Docs"));
                // Binding port 0 lets the system pick a free loopback port, which is read and then
                // released so that SharePointSite can listen on it.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                using (var site = new SharePointSite(folder.Path("site"), port, users, forms, pageSize))
                {
                    site.Start();
                    // The URL passed to the test has no trailing slash, unlike site.Url.
                    test(folder, "http://127.0.0.1:" + port);
                }
            }
        }

        /// <summary>
        /// The primary solution (version 1) and the master one on the site (Docs/Solutions/Master.xml,
        /// version 2, with the items), both naming the master. Returns the master's text.
        /// </summary>
        private static string PrepareSolutions(TestFolder folder, string url, string items, string authenticationType = "ApplicationSecurity", string password = "secret", bool majorVersionsOnly = false)
        {
            // The primary is version 1 without items, and the master on the site is version 2 with
            // them, so a sync sees a newer master. Both carry the same connector settings.
            folder.Write("Solution.xml", Solution(url, "1", "", authenticationType, password, majorVersionsOnly));
            var master = Solution(url, "2", items, authenticationType, password, majorVersionsOnly);
            Put(folder, "site/Docs/Solutions/Master.xml", master, T0);
            return master;
        }

        /// <summary>
        /// MasterLocation inherits from the Docs connector with SubPath /Solutions, so the master
        /// is found in site/Docs/Solutions under the given file name.
        /// </summary>
        private static string Solution(string url, string version, string items, string authenticationType = "ApplicationSecurity", string password = "secret", bool majorVersionsOnly = false, string master = "Master.xml") =>
            $"<Solution><Version>{version}</Version><RootConnectors>{Connector("Docs", url, authenticationType, password, majorVersionsOnly)}</RootConnectors>"
            + $"<MasterLocation><Location Filename='{master}'><RootConnector InheritsFrom='Docs'><SubPath>/Solutions</SubPath></RootConnector></Location></MasterLocation>{items}</Solution>";

        /// <summary>
        /// Username is always anna; only the name, URL, authentication type, password and
        /// major-versions flag vary.
        /// </summary>
        private static string Connector(string name, string url, string authenticationType, string password, bool majorVersionsOnly) =>
            $"<RootConnector Name='{name}' Type='SharePoint' SiteUrl='{url}' List='Docs' AuthenticationType='{authenticationType}' Username='anna' Password='{password}' SyncMajorVersionsOnly='{(majorVersionsOnly ? "true" : "false")}' />";

        /// <summary>A folder data item, or a file data item when a file name is given.</summary>
        private static string Item(string id, string subPath, string destination, string filename = null, string connector = "Docs")
        {
            // For example, Item("Logo", "/Images", dest, "logo.png") gives a File item for
            // Images/logo.png in the connector's library; without a file name the SubPath names a
            // folder.
            var location = $"<Location{(filename == null ? "" : $" Filename='{filename}'")}><RootConnector InheritsFrom='{connector}'><SubPath>{subPath}</SubPath></RootConnector></Location>";
            var type = filename == null ? "Folder" : "File";
            return $"<DataItem Id='{id}'><Type><{type}>{location}</{type}></Type><PrimaryPath>{destination}</PrimaryPath></DataItem>";
        }

        /// <summary>Writes a file, or a folder when content is null, and sets its last write time.</summary>
        private static void Put(TestFolder folder, string relative, string content, DateTime time)
        {
            var path = folder.Path(relative);
            if (content == null)
            {
                Directory.CreateDirectory(path);
                Directory.SetLastWriteTimeUtc(path, time);
            }
            else
            {
                folder.Write(relative, content);
                // The time is set after the write, because writing the file stamps it with the
                // current time.
                File.SetLastWriteTimeUtc(path, time);
            }
        }

        private static void AssertFile(TestFolder folder, string relative, string content, DateTime time)
        {
            Assert.Equal(content, File.ReadAllText(folder.Path(relative)));
            Assert.Equal(time, File.GetLastWriteTimeUtc(folder.Path(relative)));
        }
    }
}
