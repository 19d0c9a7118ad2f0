// Starts the stand-in servers for the Dashboard (the accounts, report, admin (licence), update and
// content servers under stubs/) on 127.0.0.1, at the addresses the Dashboard's App.config names
// (this program's configuration is that file), until Enter is pressed.
using System;
using System.Configuration;
using System.ServiceModel.Configuration;

namespace Servers
{
    public static class Program
    {
        public static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            // Accounts 1 and 2 are the built-in ones (the site admin and the Dashboard's), which
            // nobody signs in as; registered users get later ids.
            var accounts = new AccountsService.AccountsServer(Port(settings["URL_ServiceRoot"]));
            accounts.AddAccount("admin@example.com", Guid.NewGuid().ToString(), "ZalviRa", "", 0);
            accounts.AddAccount("dashboard@example.com", Guid.NewGuid().ToString(), "Dashboard", "", 0);
            LocalServer.LocalServer[] servers =
            {
                accounts,
                new ReportService.ReportServer(Port(settings["URL_ServiceRoot"]), settings["URL_EndPoint_Error"]),
                new LicenceServer.AdminServer(client.Endpoints[0].Address.Port),
                new UpdateService.UpdateServer(Port(settings["URL_Beacon"])),
                new ContentServer.SyncServer(Port(settings["URL_Argon"]))
            };
            foreach (LocalServer.LocalServer server in servers)
            {
                server.Start();
                Console.WriteLine(server.GetType().Name + " at " + server.Url);
            }
            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
            foreach (LocalServer.LocalServer server in servers)
                server.Stop();
        }

        private static int Port(string url)
        {
            return new Uri(url).Port;
        }
    }
}
