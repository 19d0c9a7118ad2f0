using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Dashboard.Components;
using Dashboard.Helpers;
using Microsoft.Win32;
using UpdateService;
using WinUtil.Net;
using ZalviRa.Beacon;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Service;
using Xunit;
using RegistryService = ZalviRa.Dashboard.Utility.IntermediateServices.RegistryService;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class DashboardUpdatesTests
    {
        private static List<Update> CheckForUpdates()
        {
            List<Update> found = null;
            var checkedForUpdates = new ManualResetEvent(false);
            var beacon = new global::Dashboard.Components.Beacon();
            beacon.CheckUpdatesComplete += updates => { found = updates; checkedForUpdates.Set(); };
            beacon.checkUpdatesAvailableAsync(RegistryService.GetAllClientStatuses());
            Assert.True(checkedForUpdates.WaitOne(20000));
            return found;
        }

        [Fact]
        public void TheInstalledDashboardsNewerReleaseIsFoundAndDownloadedIntoTheDownloadsFolder()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            Context.InitInstance(false);
            List<ClientApplications> applications = HydrogenServiceTests.Call("RegistryService", s => ((IRegistryService)s).GetAll().ToList());
            ClientApplications dashboard = applications.Single(a => a.Application == "Dashboard");
            // After the Dashboard updated itself, its row takes the version now running.
            dashboard.Version = "0.9.0.0";
            HydrogenServiceTests.Call("RegistryService", s => { ((IRegistryService)s).Update(dashboard); return 0; });
            Context.Destroy();
            Context.InitInstance(false);
            dashboard = HydrogenServiceTests.Call("RegistryService", s => ((IRegistryService)s).Get(dashboard.Id));
            Assert.Equal(Context.VERSION, dashboard.Version);
            // The plug-in list the Plugins window reads names the new database's client applications.
            var softwareItems = new XmlDocument();
            softwareItems.Load(WinUtil.Directory.LocalApplicationDataSoftwareItems);
            foreach (XmlNode key in softwareItems.SelectNodes("/data/Product/RPCItem/key"))
                Assert.Contains(applications, a => a.Guid == key.InnerText);

            // The Dashboard's installer leaves its uninstall entry (Mono keeps the registry in files).
            string uninstall = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + dashboard.UninstallGuid_prefix + "5358-9793-2384" + dashboard.UninstallGuid_suffix;
            Registry.LocalMachine.CreateSubKey(uninstall).Close();
            var server = new UpdateServer(DownloaderTests.FreePort());
            server.AddRelease(dashboard.Guid, "32", "1.0.0.0", "ZalviRa Dashboard", "DashboardSetup.exe", new byte[] { 1 });
            server.Start();
            Service.RootUrl = server.Url;
            string downloaded = null;
            var done = new ManualResetEvent(false);
            DownloadFileCompletedEventHandler handler = (sender, file, guid) => { downloaded = file; done.Set(); };
            PluginDownloaderAndInstaller.DownloadDataCompleted_DASHBOARD_ONLY += handler;
            try
            {
                // The release running now is not offered again; a newer one is.
                Assert.Empty(CheckForUpdates());
                server.AddRelease(dashboard.Guid, "32", "2.0.0.0", "ZalviRa Dashboard", "DashboardSetup2.exe", new byte[] { 1, 2, 3 });
                Update update = Assert.Single(CheckForUpdates());
                Assert.Equal(dashboard.Guid, update.Product.GUID);
                Assert.Equal("ZalviRa Dashboard", update.Name);

                Assert.False(PluginDownloaderAndInstaller.QueryInstallDashboardUpdate(update));
                Assert.True(done.WaitOne(20000));
                string expected = WinUtil.Directory.LocalApplicationData_Downloads + "DashboardSetup2.exe.download";
                Assert.Equal(expected, downloaded);
                Assert.Equal(expected, update.TempInstallFilename);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(expected));
            }
            finally
            {
                PluginDownloaderAndInstaller.DownloadDataCompleted_DASHBOARD_ONLY -= handler;
                server.Stop();
                Registry.LocalMachine.DeleteSubKey(uninstall);
            }
        }
    }
}
