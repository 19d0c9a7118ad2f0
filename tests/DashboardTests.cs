using System;
using System.IO;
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
        public void StartUpBuildsTheDatabaseWhereAnAccountIsCreatedAndLogsIn()
        {
            UseNewHome();
            Context.InitInstance(false);
            Assert.NotNull(Context.Current.Session);

            string email = Guid.NewGuid() + "@example.com";
            Assert.Equal(0, global::Dashboard.Helpers.Account.CreateAccount(email, "pw1", "pw2", "Ann", "Lee", false));
            Assert.Equal(1, global::Dashboard.Helpers.Account.CreateAccount(email, "pw1", "pw1", "Ann", "Lee", false));

            var refused = Assert.Throws<Exception>(() => global::Dashboard.Helpers.Account.Login(email, "wrong"));
            Assert.Equal("Invalid user name or password.", refused.Message);
            Assert.False(Context.Current.AccountReady());

            global::Dashboard.Helpers.Account.Login(email, "pw1");
            Assert.Equal(email, Context.Current.CurrentUser.Email);

            Context.Current.CurrentUser = null;
            global::Dashboard.Helpers.Account.LoadPreviousAccount();
            Assert.Equal(email, Context.Current.CurrentUser.Email);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(WinUtil.Directory.LocalApplicationDatabase), "dashboard.sq3")));
        }
    }
}
