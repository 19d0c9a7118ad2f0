using System;
using System.IO;
using AccountsService;
using Xunit;
using Dashboard.Components;
using Dashboard.Models.Configuration;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class DashboardTests
    {
        private static void UseNewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "data");
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            Directory.CreateDirectory(Path.GetDirectoryName(WinUtil.Directory.LocalApplicationDataConfiguration));
        }

        [Fact]
        public void SettingsAreWrittenAndReadBack()
        {
            UseNewHome();

            // No settings yet: Read finds none, the bundled defaults are written and read.
            Assert.Null(Configuration.Read());
            Configuration configuration = Configuration.DefaultConfiguration();
            Assert.True(configuration.StayLoggedIn);

            configuration.StayLoggedIn = false;
            configuration.DownloadDirectory = "/downloads/";
            configuration.Write();

            Configuration read = Configuration.Read();
            Assert.False(read.StayLoggedIn);
            Assert.Equal("/downloads/", (string)read.DownloadDirectory);
        }

        [Fact]
        public void StartUpBuildsTheDatabaseWhereAnAccountRegisteredAtTheServerSignsIn()
        {
            var server = new AccountsServer(DownloaderTests.FreePort());
            for (int i = 0; i < 4; i++)
                server.AddAccount(i + "@example.com", "pw", "Bo", "Ek", 0);
            server.Start();
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_ServiceRoot\" value=\"" + server.Url + "\"/>"
                + "<add key=\"WEBSERVICE_user\" value=\"\"/><add key=\"WEBSERVICE_key\" value=\"\"/>");
            try
            {
                domain.DoCallBack(CreateAnAccountAndSignIn);
            }
            finally { AppDomain.Unload(domain); server.Stop(); }
        }

        private static void CreateAnAccountAndSignIn()
        {
            UseNewHome();
            Context.InitInstance(false);
            Assert.NotNull(Context.Current.Session);

            string email = Guid.NewGuid() + "@example.com";
            Assert.Equal(0, global::Dashboard.Helpers.Account.CreateAccount(email, "pw1", "pw2", "Ann", "Lee", false));
            Assert.Equal(1, global::Dashboard.Helpers.Account.CreateAccount(email, "pw1", "pw1", "Ann", "Lee", false));
            Assert.Equal(-1, global::Dashboard.Helpers.Account.CreateAccount(email, "pw2", "pw2", "Al", "Lee", false));

            var refused = Assert.Throws<Exception>(() => global::Dashboard.Helpers.Account.Login(email, "wrong"));
            Assert.Equal("Invalid user name or password.", refused.Message);
            Assert.False(Context.Current.AccountReady());

            // The server's id (the fifth account it holds) becomes the local record's.
            global::Dashboard.Helpers.Account.Login(email, "pw1");
            Assert.Equal(5, Context.Current.CurrentUser.MothershipId);
            Assert.Equal("Ann", Context.Current.CurrentUser.FirstName);

            Context.Current.CurrentUser = null;
            global::Dashboard.Helpers.Account.LoadPreviousAccount();
            Assert.Equal(5, Context.Current.CurrentUser.MothershipId);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(WinUtil.Directory.LocalApplicationDatabase), "dashboard.sq3")));
        }
    }
}
