using System;
using System.IO;
using System.Threading;
using AccountsService;
using Dashboard.Components;
using Dashboard.Models;
using Dashboard.ViewModels;
using LicenceServer;
using Xunit;
using ZalviRa.Elements.Hydrogen.Domain;
using LicenseHelper = Dashboard.Helpers.License;

namespace ZalviRa.Dashboard.Tests
{
    // The licence server's stand-ins refuse everything; no test here holds a licence.
    [Collection("Database")]
    public class LicenceTests
    {
        [Fact]
        public void ACheckoutIsRefusedAndLeavesTheUserUnlicensed()
        {
            InProgram(() =>
            {
                string text = null;
                int trayUpdates = 0;
                LicenseHelper.UpdateLicenseText += message => text = message;
                LicenseHelper.UpdateSystemTrayMenu += () => trayUpdates++;

                LicenseHelper.CheckoutLicense(null);

                Assert.False(Context.Current.IsLicense());
                Assert.Equal("refused: hydrogen_isLicensed", Context.Current.LicenseStatusMessage);
                Assert.Equal(Context.Current.LicenseStatusMessage, text);
                Assert.Equal(1, trayUpdates);
            });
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
        /// Runs work in a started program signed in as a user, with its licence servers (the
        /// accounts web service and the admin service) on 127.0.0.1.
        /// </summary>
        private static void InProgram(CrossAppDomainDelegate work)
        {
            var accounts = new AccountsServer(DownloaderTests.FreePort());
            var admin = new AdminServer(DownloaderTests.FreePort());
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
        }

        private static void SignIn()
        {
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            Context.InitInstance(false);
            Context.Current.CurrentUser = new Accounts { Email = "ann@example.com", Name = "Ann", MothershipId = 7 };
        }
    }
}
