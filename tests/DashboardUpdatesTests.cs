using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dashboard.Components;
using Dashboard.Helpers;
using UpdateService;
using WinUtil.Net;
using ZalviRa.Beacon;
using ZalviRa.Elements.Hydrogen.Domain;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class DashboardUpdatesTests
    {
        private static ClientApplications Installed(string guid, string name, string version)
        {
            return new ClientApplications { Guid = guid, Application = name, Version = version, Architecture = new ClientApplicationArchitecture { Value = "32" } };
        }

        [Fact]
        public void TheDashboardsNewerReleaseIsFoundAndDownloadedIntoTheDownloadsFolder()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            var server = new UpdateServer(DownloaderTests.FreePort());
            server.AddRelease("revit-guid", "32", "1.0.0.0", "RPC for Revit", "RevitSetup.exe", new byte[] { 4 });
            server.AddRelease("dashboard-guid", "32", "2.0.0.0", "ZalviRa Dashboard", "DashboardSetup.exe", new byte[] { 1, 2, 3 });
            server.Start();
            Service.RootUrl = server.Url;

            List<Update> found = null;
            var checkedForUpdates = new ManualResetEvent(false);
            var beacon = new global::Dashboard.Components.Beacon();
            beacon.CheckUpdatesComplete += updates => { found = updates; checkedForUpdates.Set(); };
            string downloaded = null;
            var done = new ManualResetEvent(false);
            DownloadFileCompletedEventHandler handler = (sender, file, guid) => { downloaded = file; done.Set(); };
            PluginDownloaderAndInstaller.DownloadDataCompleted_DASHBOARD_ONLY += handler;
            try
            {
                beacon.checkUpdatesAvailableAsync(new List<ClientApplications> { Installed("revit-guid", "Revit", "1.0.0.0"), Installed("dashboard-guid", "ZalviRa Dashboard", "1.5.0.0") });
                Assert.True(checkedForUpdates.WaitOne(20000));
                Update update = Assert.Single(found);
                Assert.Equal("dashboard-guid", update.Product.GUID);
                Assert.Equal("ZalviRa Dashboard", update.Name);

                Assert.False(PluginDownloaderAndInstaller.QueryInstallDashboardUpdate(update));
                Assert.True(done.WaitOne(20000));
                string expected = WinUtil.Directory.LocalApplicationData_Downloads + "DashboardSetup.exe.download";
                Assert.Equal(expected, downloaded);
                Assert.Equal(expected, update.TempInstallFilename);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(expected));
            }
            finally
            {
                PluginDownloaderAndInstaller.DownloadDataCompleted_DASHBOARD_ONLY -= handler;
                server.Stop();
            }
        }
    }
}
