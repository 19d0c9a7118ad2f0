using System;
using System.IO;
using System.Linq;
using System.Threading;
using AccountsService;
using Dashboard.Components;
using Dashboard.Models;
using Dashboard.ViewModels;
using LicenceServer;
using Xunit;
using LicenseHelper = Dashboard.Helpers.License;

namespace ZalviRa.Dashboard.Tests
{
    // The licence server's stand-ins refuse everything; no test here holds a licence.
    [Collection("Database")]
    public class LicenceTests
    {
        [Fact]
        public void ACheckoutAsksAboutTheSignedInAccountAndIsRefused()
        {
            AccountsServer accounts = InProgram(() =>
            {
                string text = null;
                int trayUpdates = 0;
                LicenseHelper.UpdateLicenseText += message => text = message;
                LicenseHelper.UpdateSystemTrayMenu += () => trayUpdates++;

                // With the sign-in, three requests in a row to the accounts service.
                LicenseHelper.CheckoutLicense(null);
                LicenseHelper.CheckoutLicense(null);

                Assert.False(Context.Current.IsLicense());
                Assert.Equal("refused: hydrogen_isLicensed", Context.Current.LicenseStatusMessage);
                Assert.Equal(Context.Current.LicenseStatusMessage, text);
                Assert.Equal(2, trayUpdates);
            });
            Assert.Equal(new[] { "get", "hydrogen_isLicensed", "hydrogen_isLicensed" }, accounts.Requests.Select(r => r["action"]));
            Assert.All(accounts.Requests.Skip(1), r => Assert.Equal(AnnsId.ToString(), r["id"]));
        }

        [Fact]
        public void AnActivationCodeIsRefused()
        {
            InProgram(() =>
            {
                string text = null;
                LicenseHelper.UpdateLicenseText += message => text = message;
                Assert.False(LicenseHelper.Activation(Context.Current.CurrentUser.MothershipId, "ABCD-1234"));
                Assert.Equal("refused: activateByCode", text);
                Assert.False(Context.Current.IsLicense());
            });
        }

        [Fact]
        public void AnAdministratorsCallEndsInTheErrorHandlerWithTheServersMessage()
        {
            InProgram(() =>
            {
                var model = new LicenseViewModel();
                Assert.True(SpinWait.SpinUntil(() => model.WindowStatus == StatusType.Critical, 10000));

                model.SelectedItem = new LicenseAdminModel { NewUser = "bob@example.com" };
                model.AddUserCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => model.WindowStatus == StatusType.Error, 10000));
                Assert.Equal("refused: CheckValidUser", model.StatusMessage);
                Assert.True(model.SelectedItem.NewUserInvalid);
            });
        }

        /// <summary>
        /// Ann's id at the accounts service, which holds other accounts before hers.
        /// </summary>
        private const int AnnsId = 3;

        /// <summary>
        /// Runs work in a started program where Ann has signed in, with its licence servers (the
        /// accounts web service and the admin service) on 127.0.0.1; gives the accounts service.
        /// </summary>
        private static AccountsServer InProgram(CrossAppDomainDelegate work)
        {
            var accounts = new AccountsServer(DownloaderTests.FreePort());
            var admin = new AdminServer(DownloaderTests.FreePort());
            accounts.AddAccount("bob@example.com", "pw", "Bob", "Ek", 0);
            accounts.AddAccount("cy@example.com", "pw", "Cy", "Ek", 0);
            Assert.Equal(AnnsId, accounts.AddAccount("ann@example.com", "s3cret", "Ann", "Lee", 0));
            accounts.Start();
            admin.Start();
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_ServiceRoot\" value=\"" + accounts.Url + "\"/>"
                + "<add key=\"WEBSERVICE_user\" value=\"\"/><add key=\"WEBSERVICE_key\" value=\"\"/>",
                "<system.serviceModel><client><endpoint address=\"" + admin.Url + "\" binding=\"basicHttpBinding\" contract=\"Dashboard.WCFTesting.WCFIAdminService\"/></client></system.serviceModel>");
            try
            {
                domain.DoCallBack(SignIn);
                domain.DoCallBack(work);
            }
            finally { AppDomain.Unload(domain); accounts.Stop(); admin.Stop(); }
            return accounts;
        }

        private static void SignIn()
        {
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            Context.InitInstance(false);
            global::Dashboard.Helpers.Account.Login("ann@example.com", "s3cret");
        }
    }
}
