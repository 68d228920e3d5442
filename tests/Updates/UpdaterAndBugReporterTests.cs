/*
 * Starts a local HTTP server for each test, serving files from a new temporary folder, and points
 * the settings' update and bug-report URLs at it. Updater is checked for three cases: a newer
 * version, the same version, and a server with no version file. BugReporter is checked for a
 * report that is accepted and one that is refused. Updater's events arrive asynchronously, so each
 * wait is bounded by a ten-second timeout.
 */
using System;
using System.IO;
using System.Threading;
using Configurator.Utils;
using ErrorEventArgs = Configurator.Utils.ErrorEventArgs;
using Xunit;

namespace Tests.Updates
{
    /// <summary>Updater and BugReporter against the stand-in server in stubs/UpdateServer, on this machine.</summary>
    public class UpdaterAndBugReporterTests : IDisposable
    {
        /// <summary>
        /// Shared by every instance. xUnit makes one instance per test, so each test gets the next
        /// port: 18901, then 18902, and so on.
        /// </summary>
        static int _port = 18900;
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Stubs.UpdateServer.UpdateServer _server;

        public UpdaterAndBugReporterTests()
        {
            Directory.CreateDirectory(_folder);
            _server = new Stubs.UpdateServer.UpdateServer(_folder, Interlocked.Increment(ref _port));
            _server.Start();
            // Settings.Current is static and shared, so a sample is created only when none is
            // loaded yet.
            if (Settings.Current == null)
                Settings.CreateSample();
            Settings.Current.UpdateUrl = _server.BaseUrl + "confupdate.php";
            Settings.Current.BugReportUrl = _server.BaseUrl + "confreport.php";
        }

        public void Dispose()
        {
            _server.Dispose();
            // The server is disposed before its folder is deleted.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Waits for whichever of CheckCompleted or Error fires first; the other result stays null.
        /// </summary>
        VersionEventArgs Check(out ErrorEventArgs error)
        {
            var updater = new Updater();
            VersionEventArgs found = null;
            ErrorEventArgs failed = null;
            var done = new ManualResetEvent(false);
            updater.CheckCompleted += (s, e) => { found = e; done.Set(); };
            updater.Error += (s, e) => { failed = e; done.Set(); };
            updater.CheckForUpdate();
            // A timeout fails the test instead of leaving it hanging.
            Assert.True(done.WaitOne(10000));
            error = failed;
            return found;
        }

        [Fact]
        public void ANewerVersionIsFoundAndDownloaded()
        {
            File.WriteAllText(Path.Combine(_folder, "version.txt"), "99.1.0.0");
            File.WriteAllText(Path.Combine(_folder, "ConfiguratorUpdate.msi"), "package");

            VersionEventArgs found = Check(out ErrorEventArgs error);
            Assert.Null(error);
            Assert.True(new Version(found.VersionString) > Updater.AssemblyVersion);

            var updater = new Updater();
            var downloaded = new ManualResetEvent(false);
            updater.DownloadCompleted += (s, e) => downloaded.Set();
            updater.DownloadUpdate(found.UpdateUrl);
            Assert.True(downloaded.WaitOne(10000));
            // The package is downloaded into the temporary folder under the same file name the
            // server holds.
            Assert.Equal("package", File.ReadAllText(Path.Combine(Path.GetTempPath(), "ConfiguratorUpdate.msi")));
            Assert.Equal(100, updater.Progress);
        }

        [Fact]
        public void TheSameVersionIsNotNewer()
        {
            // Serving the assembly's own version, so the comparison must not find it newer.
            File.WriteAllText(Path.Combine(_folder, "version.txt"), Updater.AssemblyVersion.ToString());
            File.WriteAllText(Path.Combine(_folder, "ConfiguratorUpdate.msi"), "package");

            VersionEventArgs found = Check(out ErrorEventArgs error);
            Assert.Null(error);
            Assert.False(new Version(found.VersionString) > Updater.AssemblyVersion);
        }

        [Fact]
        public void AFailingServerIsReportedAsAnError()
        {
            // No version.txt is written here, so the check fails and comes back as a WebException.
            VersionEventArgs found = Check(out ErrorEventArgs error);
            Assert.Null(found);
            Assert.IsAssignableFrom<System.Net.WebException>(error.Exception);

            // A download that fails is not completed, so UpdateWindow doesn't install it.
            var updater = new Updater();
            var failed = new ManualResetEvent(false);
            bool completed = false;
            updater.Error += (s, e) => failed.Set();
            updater.DownloadCompleted += (s, e) => completed = true;
            updater.DownloadUpdate(_server.BaseUrl + "missing.msi");
            Assert.True(failed.WaitOne(10000));
            // Gives a late DownloadCompleted time to arrive before asserting that it never did.
            Thread.Sleep(500);
            Assert.False(completed);
        }

        [Fact]
        public void ABugReportIsAcceptedOrRefusedWithTheServersText()
        {
            var reporter = new BugReporter();
            bool accepted = false;
            string refusal = null;
            reporter.Success += (s, e) => accepted = true;
            reporter.Error += (s, e) => refusal = e.ErrorText;

            // The message mixes "&", "+" and "%25" to show it reaches the saved report unchanged
            // by form encoding.
            reporter.Send("Ann", "ann@localhost", "It & 1+1 = 100%25 crashed", "stack");
            // Checked straight after Send, so the Success event must already have fired by the
            // time Send returns.
            Assert.True(accepted);
            Assert.Contains("It & 1+1 = 100%25 crashed", File.ReadAllText(Directory.GetFiles(Path.Combine(_folder, "reports"))[0]));

            // Reset so the refused report below is shown not to raise Success.
            accepted = false;
            reporter.Send("Ann", "ann@localhost", "");
            Assert.False(accepted);
            Assert.Equal("Missing field: msg", refusal);
            // A third report in one session is answered too.
            reporter.Send("Ann", "ann@localhost", "Again");
            Assert.True(accepted);
        }
    }
}
