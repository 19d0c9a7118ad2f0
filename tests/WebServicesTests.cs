using System;
using AccountsService;
using renveLia.WebServices;
using renveLia.WebServices.Components;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    // Not a database test: the collection keeps it apart from HydrogenServiceTests, whose program
    // domain files it shares.
    [Collection("Database")]
    public class WebServicesTests
    {
        [Fact]
        public void AnAccountComesBackParsedAndALicenceRequestIsRefused()
        {
            var server = new AccountsServer(DownloaderTests.FreePort());
            server.AddAccount("ann@example.com", "s3cret", "Ann", "Lee", 0);
            server.Start();
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_ServiceRoot\" value=\"" + server.Url + "\"/>"
                + "<add key=\"WEBSERVICE_user\" value=\"\"/><add key=\"WEBSERVICE_key\" value=\"\"/>");
            try
            {
                domain.DoCallBack(AuthenticateAndAskForALicence);
                Assert.Equal("Ann", domain.GetData("first_name"));
                Assert.Equal(0, domain.GetData("licence status"));
            }
            finally { AppDomain.Unload(domain); server.Stop(); }
        }

        private static void AuthenticateAndAskForALicence()
        {
            var accounts = new Accounts("", "");
            var user = (users)accounts.authenticate("ann@example.com", "s3cret").Data;
            AppDomain.CurrentDomain.SetData("first_name", user.first_name);
            AppDomain.CurrentDomain.SetData("licence status", accounts.hydrogen_isLicensed((int)user.id).Status);
        }
    }
}
