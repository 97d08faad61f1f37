/*
 * Drives whole sync runs through DialogRun and checks what reaches the user and the caller: the
 * exit status, how often the dialog is shown, the phase texts and progress values, the error
 * message box, the log file and translated texts. Runs that need a master solution fetch it from a
 * SharePointSite that StartSite serves on a free loopback port out of the test folder's site
 * directory. Each run happens inside a TestFolder, so the working folder's Solution.xml is the
 * local solution. TranslatedRun repeats a run in a separate application domain under a chosen UI
 * culture.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Melrotra.ApplicationFramework;
using Ninject;
using SharePointServer;
using Xunit;

namespace Melrotra.Sync.Tests
{
    /// <summary>
    /// From SyncRunner to the exit status: dialog, progress, messages, single instance,
    /// translations, log.
    /// </summary>
    public class SyncRunnerTests
    {
        /// <summary>
        /// Formatted with the site's port. The master solution is Master.xml at the root of the
        /// Docs list, because SubPath is empty.
        /// </summary>
        private const string Connector = "<RootConnectors><RootConnector Name='Docs' Type='SharePoint' SiteUrl='http://127.0.0.1:{0}' List='Docs' AuthenticationType='Windows' /></RootConnectors>"
            + "<MasterLocation><Location Filename='Master.xml'><RootConnector InheritsFrom='Docs'><SubPath /></RootConnector></Location></MasterLocation>";

        [Fact]
        public void NeededSyncShowsTheDialogOnceWithEveryPhaseAndClosesIt()
        {
            using (var folder = new TestFolder())
            using (var site = StartSite(folder, out var port))
            {
                // Local version 1 against master version 2, so a CheckVersion run needs a sync.
                folder.Write("Solution.xml", "<Solution><Version>1</Version>" + string.Format(Connector, port) + "</Solution>");
                // site/Docs is the folder StartSite creates for the Docs list.
                folder.Write("site/Docs/Master.xml", "<Solution><Version>2</Version></Solution>");
                var run = new DialogRun();

                Assert.Equal(SyncStatus.Done, run.Run(SyncType.CheckVersion));

                // The dialog is shown once for the whole run, not once per phase.
                Assert.Equal(1, run.Shown);
                Assert.Equal(
                    new[] { "Starting synchronization", "Acquiring solution file for synchronization", "Preparing synchronization", "Synchronizing", "Synchronizing solution file", "Synchronization completed" },
                    run.Phases);
                // Each value pairs with the phase at the same index: 0 at the start, 95 for the
                // solution file and 100 at the end.
                Assert.Equal(new[] { 0, 5, 10, 40, 95, 100 }, run.Progress);
                // The run replaces the local solution with the master's content.
                Assert.Contains("<Version>2</Version>", File.ReadAllText(folder.PrimarySolution));
            }
        }

        [Fact]
        public void UnneededSyncNeverShowsTheDialog()
        {
            using (var folder = new TestFolder())
            {
                // There is no master location, so the solution used for sync is the local one. The
                // versions match, and the run ends without showing the dialog.
                folder.Write("Solution.xml", "<Solution><Version>1</Version></Solution>");
                var run = new DialogRun();

                Assert.Equal(SyncStatus.Done, run.Run(SyncType.CheckVersion));

                Assert.Equal(0, run.Shown);
            }
        }

        [Fact]
        public void IgnoreVersionShowsTheDialogBeforeTheSolutionFileArrives()
        {
            using (var folder = new TestFolder())
            {
                // This listener accepts connections but never answers, so a request to it hangs
                // rather than fails.
                var silentServer = new TcpListener(IPAddress.Loopback, 0);
                silentServer.Start();
                folder.Write("Solution.xml", "<Solution><Version>1</Version>" + string.Format(Connector, ((IPEndPoint)silentServer.LocalEndpoint).Port) + "</Solution>");
                // Stopping the listener when the dialog appears lets the pending request fail. If
                // the dialog were shown only after the solution file arrived, OnShow would never
                // run and the run would keep waiting on the silent server.
                var run = new DialogRun { OnShow = silentServer.Stop };
                var watch = Stopwatch.StartNew();

                run.Run(SyncType.IgnoreVersion);

                Assert.Equal(1, run.Shown);
                // Finishing within 30 seconds shows the dialog came first: IgnoreVersion needs a
                // sync whatever the versions are, so nothing has to be downloaded before the
                // dialog is shown.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "The dialog waited for the site.");
            }
        }

        [Fact]
        public void FailingSyncShowsAndClosesTheDialogAndLogsTheError()
        {
            // The folder has no Solution.xml, so the acquirer cannot pick a way to get the
            // solution file and the run fails.
            using (new TestFolder())
            {
                var logFile = new FileInfo(Path.Combine(Path.GetTempPath(), "melrotra", "Sync.log"));
                // Earlier runs may have written to the same log, so only the bytes past the old
                // length are read.
                var logLength = logFile.Exists ? logFile.Length : 0;
                var run = new DialogRun();

                Assert.Equal(SyncStatus.Error, run.Run(SyncType.CheckVersion));

                Assert.Equal(1, run.Shown);
                // Even a failed run takes progress to 100.
                Assert.Equal(100, run.Progress.Last());
                var bytes = File.ReadAllBytes(logFile.FullName);
                var log = Encoding.UTF8.GetString(bytes, (int)logLength, bytes.Length - (int)logLength).Split('\n');
                // The failure is logged as a warning that carries the acquirer's message constant.
                Assert.Contains(log, line => line.Contains("WARN Sync Operation: Synchronization completed with exception.")
                    && line.Contains(SyncSolutionFileAcquirer.CannotDetermineStrategyToAcquireSolutionFileExceptionMessage));
            }
        }

        [Fact]
        public void RunnerTurnsAnExceptionIntoTheMessageBoxAndError()
        {
            var run = new DialogRun();

            var status = run.Run(() =>
            {
                var kernel = new KernelCreator().CreateKernel();
                // From now on, resolving ISyncParameters throws an ArgumentException like the one
                // a bad command line gives.
                kernel.Rebind<ISyncParameters>().ToMethod(context => throw new ArgumentException("Invalid command line argument /x"));
                return kernel;
            });

            Assert.Equal(SyncStatus.Error, status);
            // The message box text is a fixed heading, a newline, then the exception message.
            Assert.Equal("Error running Sync App:\nInvalid command line argument /x", run.Message);
        }

        [Fact]
        public void SecondInstanceFindsTheFirstRunning()
        {
            // The first call finds no instance running; the second, made from the same process,
            // finds the first.
            Assert.False(ApplicationHelper.CheckApplicationAlreadyRunning(false, ""));
            Assert.True(ApplicationHelper.CheckApplicationAlreadyRunning(false, ""));
        }

        [Fact]
        public void ProgressTextsComeFromTheTranslationsOfTheCurrentUiCulture()
        {
            var translations = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localization", "de-DE.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(translations));
            // Only the first phase gets a German text; the other phases have no key here.
            File.WriteAllText(translations, "<Translations><Text Key='Sync.StartingSynchronization'>Synchronisation wird gestartet</Text></Translations>");
            // A domain of its own: the progress texts are read once, when ProgressNotifier is first used.
            var domain = AppDomain.CreateDomain("translations", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // TranslatedRun derives from MarshalByRefObject, so this returns a proxy and
                // Phases runs in the new domain; the string array it returns is copied back.
                var run = (TranslatedRun)domain.CreateInstanceAndUnwrap(typeof(TranslatedRun).Assembly.FullName, typeof(TranslatedRun).FullName);

                var phases = run.Phases("de-DE");

                Assert.Equal("Synchronisation wird gestartet", phases[0]);
                // The last phase has no key in the file, so its English text is kept.
                Assert.Equal("Synchronization completed", phases.Last());
            }
            finally
            {
                // Both cleanups sit in finally, so a failed assertion leaves neither the domain
                // nor the translation file behind for other tests.
                AppDomain.Unload(domain);
                File.Delete(translations);
            }
        }

        private static SharePointSite StartSite(TestFolder folder, out int port)
        {
            // Port 0 lets the system choose a free port; the listener is stopped at once so that
            // SharePointSite can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Directory.CreateDirectory(folder.Path("site/Docs"));
            var site = new SharePointSite(folder.Path("site"), port);
            site.Start();
            return site;
        }

        /// <summary>
        /// An IgnoreVersion run of a local solution in another application domain, under a culture.
        /// </summary>
        public class TranslatedRun : MarshalByRefObject
        {
            public string[] Phases(string culture)
            {
                // The culture is set on the calling thread and restored in finally, so later code
                // on this thread keeps its culture.
                var previous = Thread.CurrentThread.CurrentUICulture;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                try
                {
                    using (var folder = new TestFolder())
                    {
                        // With no master location, the run needs no site, yet IgnoreVersion still
                        // makes it sync, so every phase text is produced.
                        folder.Write("Solution.xml", "<Solution><Version>1</Version></Solution>");
                        var run = new DialogRun();
                        run.Run(SyncType.IgnoreVersion);
                        return run.Phases.ToArray();
                    }
                }
                finally
                {
                    Thread.CurrentThread.CurrentUICulture = previous;
                }
            }
        }
    }
}
