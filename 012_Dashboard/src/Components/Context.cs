using System;
using System.Collections.Generic;
using System.IO;

using Common.Logging;
using Spring.Context;
using Spring.Context.Support;

using Dashboard.Models.Configuration;
using ZalviRa.Communications.Models;
using ZalviRa.Communications.Tools;
using ZalviRa.Dashboard.Utility;
using ZalviRa.Elements.Beryllium.AMCPOC;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Service;

namespace Dashboard.Components
{
    /// <summary>
    /// The program's hub: the settings, the signed-in account and the application context of the
    /// program's objects (services, DAOs, the database), built once by InitInstance.
    /// </summary>
    public class Context
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Context));

        /// <summary>
        /// The program's object definitions, next to the program.
        /// </summary>
        public const string OBJECTS_XML = "objects.xml";

        /// <summary>
        /// The Dashboard's version.
        /// </summary>
        public static readonly string VERSION = typeof(Context).Assembly.GetName().Version.ToString();

        #region Static
        public static Context Current { get; private set; }

        public static IApplicationContext ApplicationContext { get; private set; }

        /// <summary>
        /// Usage reports are sent only when set.
        /// </summary>
        public static bool REPORTING = false;

        /// <summary>
        /// Sync timer interval in milliseconds by the number of failed syncs in a row.
        /// </summary>
        public static Dictionary<int, double> SyncIntervals = new Dictionary<int, double>
        {
            { 0, 5 * 60 * 1000 },
            { 1, 10 * 60 * 1000 },
            { 2, 30 * 60 * 1000 },
            { 3, 60 * 60 * 1000 }
        };

        public static int ERRORCODE_ACM_STILL_RUNNING = 0;
        public static bool ERRORCODE_IFRAME_NOT_LOADED__STORE = false;
        public static bool ERRORCODE_IFRAME_NOT_LOADED__ACCOUNT = false;

        public static string Url_store
        {
            get { return System.Configuration.ConfigurationManager.AppSettings.Get("URL_Store"); }
        }

        public static string Url_account
        {
            get { return System.Configuration.ConfigurationManager.AppSettings.Get("URL_Account"); }
        }

        /// <summary>
        /// The named pipe Revit's add-in connects to; null when it could not be started.
        /// </summary>
        public static Server Server { get; private set; }

        /// <summary>
        /// Set by the add-in's handshake; cleared when it leaves, when a drag to it fails or when
        /// Revit's window is gone.
        /// </summary>
        public static bool IsRevitConnected { get; set; }

        /// <summary>
        /// The TCP server the CAD plug-ins ask for the selection table; null when it could not be
        /// started.
        /// </summary>
        public static NetworkListener NetworkListener { get; private set; }

        public delegate void OnRevitSelectionTableUpdatedHandler();

        /// <summary>
        /// Raised when Revit's add-in sends the selection table it holds.
        /// </summary>
        public static event OnRevitSelectionTableUpdatedHandler OnRevitSelectionTableUpdated;
        #endregion Static

        #region Instance
        /// <summary>
        /// The settings; set last by InitInstance, so start-up waits on it.
        /// </summary>
        public Configuration Session { get; set; }

        public Accounts CurrentUser { get; set; }

        public List<string> UserRoles { get; set; }

        public DefaultDragDropBehavior DefaultApp { get; set; }

        public Constant.Units DefaultHeightUnits { get; set; }

        public int FailedRevitDragDrops { get; set; }

        public int SYNC_FAILURE_COUNT { get; set; }

        public bool INITIAL_SCAN_COMPLETE { get; set; }

        public bool UpdateNotifierShowing { get; set; }

        /// <summary>
        /// The folder scanners, closed at exit.
        /// </summary>
        public List<ZalviRa.Elements.Hydrogen.Service.ScanService> Scanners { get; set; }

        public bool AccountReady()
        {
            return CurrentUser != null;
        }

        /// <summary>
        /// The licence checked out for the current user; null while none is (Helpers.License).
        /// </summary>
        public Licenses2 CurrentLicense { get; internal set; }

        /// <summary>
        /// The licence server's last answer.
        /// </summary>
        public string LicenseStatusMessage { get; internal set; }

        public bool IsLicense()
        {
            return CurrentLicense != null;
        }

        /// <summary>
        /// The Details of the add-in's last SetSelectionTable action: the content Revit holds.
        /// </summary>
        private string m_revitSelectionTable;

        public bool DoesRevitSelectionTableContain(string guid)
        {
            return m_revitSelectionTable != null && m_revitSelectionTable.Contains(guid);
        }
        #endregion Instance

        private Context()
        {
            UserRoles = new List<string>();
            Scanners = new List<ZalviRa.Elements.Hydrogen.Service.ScanService>();
            DefaultApp = DefaultDragDropBehavior.Autodetect;
            DefaultHeightUnits = Constant.Units.Feet;
        }

        /// <summary>
        /// Reads the settings (the bundled defaults when there are none yet), builds the program's
        /// objects from OBJECTS_XML and hands them to the service facade.
        /// </summary>
        public static void InitInstance(bool reporting)
        {
            REPORTING = reporting;
            Current = new Context();

            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(WinUtil.Directory.LocalApplicationDataConfiguration));
            WinUtil.Directory.InstallResources(VERSION);
            Configuration session = Configuration.Read() ?? Configuration.DefaultConfiguration();

            // The objects' database, |DataDirectory|dashboard.sq3, lives in the local application-data folder.
            string databaseFolder = Path.GetDirectoryName(WinUtil.Directory.LocalApplicationDatabase);
            System.IO.Directory.CreateDirectory(databaseFolder);
            AppDomain.CurrentDomain.SetData("DataDirectory", databaseFolder);

            log.Info("Loading the program's objects from " + OBJECTS_XML);
            ApplicationContext = new XmlApplicationContext(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, OBJECTS_XML));
            TxProcessor.ApplicationContext = ApplicationContext;
            AddReferenceData();

            // Without a host link the program goes on: with Revit not connected, BrowseListView
            // drags content as files.
            try
            {
                Server = new Server(Constants.pipeName, 1, RevitMessageReceived);
            }
            catch (Exception e)
            {
                log.Error("The pipe to Revit was not started.", e);
            }
            try
            {
                NetworkListener = new NetworkListener(int.Parse(System.Configuration.ConfigurationManager.AppSettings.Get("PORT_NetworkListener")));
                NetworkListener.Start();
            }
            catch (Exception e)
            {
                log.Error("The CAD plug-in listener was not started.", e);
            }

            Current.Session = session;
        }

        /// <summary>
        /// A new database's reference rows, which the program finds by id and name: the built-in
        /// accounts 1 (the site admin, author of ZalviRa content) and 2 (author of others' custom
        /// content), content categories 1-6 with their layouts (automobiles, trees, people, objects,
        /// Revit families, everything else), the built-in channels, those browsed favourites (RFA
        /// becomes one when a family is found), and the client applications the update check asks
        /// about when installed: the Dashboard itself (found by its installer's uninstall entry) and
        /// the plug-ins of SoftwareItems.xml. Added only to a database without accounts; the
        /// Dashboard's own row takes the running version at each start.
        /// </summary>
        private static void AddReferenceData()
        {
            TxProcessor.Add("AccountService", (service, args) =>
            {
                IRegistryService registry = (IRegistryService)ApplicationContext.GetObject("RegistryService");
                foreach (ClientApplications dashboard in registry.GetAll())
                {
                    if (dashboard.Application == "Dashboard" && dashboard.Version != VERSION)
                    {
                        dashboard.Version = VERSION;
                        registry.Update(dashboard);
                    }
                }
                IAccountService accounts = (IAccountService)service;
                if (accounts.GetAll().Count > 0)
                    return;
                Accounts admin = new Accounts { Email = "admin@example.com", Name = "ZalviRa", MothershipId = 1 };
                accounts.Create(admin);
                accounts.Create(new Accounts { Email = "dashboard@example.com", Name = "Dashboard", MothershipId = 2 });

                IContentCategoryService categories = (IContentCategoryService)ApplicationContext.GetObject("ContentCategoryService");
                string[] names = { "Automobiles", "Trees", "People", "Objects", "rfa", "Other" };
                string[] colors = { "#C0504D", "#9BBB59", "#4F81BD", "#F79646", "#8064A2", "#7F7F7F" };
                for (int i = 0; i < names.Length; i++)
                    categories.Create(new ContentCategory { Name = names[i], Layout = new Layout { Id = (i + 1).ToString(), ColorHex = colors[i], Text = names[i] } });

                IChannelService channels = (IChannelService)ApplicationContext.GetObject("ChannelService");
                foreach (string title in new[] { "Automobiles", "Trees", "People", "Objects", "Revit Samples", "Custom RPCs", "RFA" })
                    channels.Create(new Channel { Title = title, Author = admin, CreatedAt = DateTime.Now, IsOfficial = true, IsFavorite = title != "RFA", IsSynchronized = true });

                registry.Create(new ClientApplications { Provider = "ZalviRa", Application = "Dashboard", Version = VERSION, Guid = "2b8e4f17-5a63-4c09-b1d8-7e2a9c4f6031",
                    Architecture = new ClientApplicationArchitecture { Value = "32" }, UninstallGuid_prefix = "{31415926-", UninstallGuid_suffix = "-626433832795}" });
                registry.Create(new ClientApplications { Provider = "ZalviRa", Application = "RPC for Revit", Version = "2016", Guid = "6d1f3a52-8c4e-4b7a-9e21-3f5b7c9d2e40",
                    Architecture = new ClientApplicationArchitecture { Value = "64" } });
            });
        }

        /// <summary>
        /// Handles what Revit's add-in sends over the pipe: its handshake, the "_closed" handshake
        /// the Server gives when it leaves, and the selection table it holds.
        /// </summary>
        public static void RevitMessageReceived(Message message)
        {
            HandshakePayload handshake = message.Payload as HandshakePayload;
            if (handshake != null)
            {
                if (handshake.ApplicationName == Constants.clientName)
                    IsRevitConnected = true;
                else if (handshake.ApplicationName == Constants.clientName + "_closed")
                    IsRevitConnected = false;
                return;
            }
            PluginActionsPayload action = message.Payload as PluginActionsPayload;
            if (action != null && action.CurrentAction == PluginActionsPayload.Action.SetSelectionTable)
            {
                Current.m_revitSelectionTable = action.Details;
                if (OnRevitSelectionTableUpdated != null)
                    OnRevitSelectionTableUpdated();
            }
        }

        /// <summary>
        /// Watches and scans the saved content folders, and scans the download folder (not its
        /// subfolders) as ConfigurePaths.Apply does; started on a worker at start-up.
        /// </summary>
        public static void ConfigurePaths(object state)
        {
            if (!string.IsNullOrEmpty(Current.Session.DownloadDirectory))
                Dashboard.Controls.ConfigurePaths.m_directoryScanner.AddPath(Current.Session.DownloadDirectory, false);
            Dashboard.Controls.ConfigurePaths.AddPathsToWatch(Current.Session.Paths.Values.ToArray());
        }

        /// <summary>
        /// Forgets the account and asks for a login at the next start.
        /// </summary>
        public static void LogOut()
        {
            Current.Session.StayLoggedIn = false;
            Current.Session.Write();
            Current.CurrentUser = null;
        }

        /// <summary>
        /// Saves the settings and releases the program's objects at exit.
        /// </summary>
        public static void Destroy()
        {
            if (Current != null && Current.Session != null)
                Current.Session.Write();
            IDisposable disposable = ApplicationContext as IDisposable;
            if (disposable != null)
                disposable.Dispose();
            ApplicationContext = null;
        }
    }
}
