using System.Net;
using UpdateService;
using ZalviRa.Beacon;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class BeaconServiceTests
    {
        private static UpdateServer StartServer()
        {
            var server = new UpdateServer(DownloaderTests.FreePort());
            server.AddRelease("max-guid", "x64", "1.0.0.0", "Max plug-in", "MaxSetup.exe", new byte[] { 4 });
            server.AddRelease("revit-guid", "x64", "2.0.0.0", "Revit plug-in", "RevitSetup.exe", new byte[] { 1, 2, 3 });
            server.Start();
            Service.RootUrl = server.Url;
            return server;
        }

        private static UpdateQuery Query(string guid, string version)
        {
            return new UpdateQuery { GUID = guid, Version = version, Architecture = "x64" };
        }

        [Fact]
        public void ServiceReportsTheNewerVersionOfOneOfTwoApplications()
        {
            var server = StartServer();
            try
            {
                UpdateInfo[] found = null;
                Service.Query(new[] { Query("max-guid", "1.0.0.0"), Query("revit-guid", "1.5") }, results => found = results);
                var update = Assert.Single(found);
                Assert.Equal(1, update.QueryId);
                Assert.Equal("RevitSetup.exe", update.Install.Filename);
                Assert.Equal(new byte[] { 1, 2, 3 }, new WebClient().DownloadData(update.Install.DownloadUrl));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void AQueryTheServiceRejectsThrowsInvalidInput()
        {
            var server = StartServer();
            try
            {
                Assert.Throws<InvalidInput>(() => Service.Query(new[] { Query("revit-guid", "latest") }, results => { }));
            }
            finally { server.Stop(); }
        }
    }
}
