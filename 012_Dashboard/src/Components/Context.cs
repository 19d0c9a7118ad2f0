using System;
using System.Collections.Generic;
using System.IO;

using Common.Logging;
using Spring.Context;
using Spring.Context.Support;

using Dashboard.Models.Configuration;
using ZalviRa.Dashboard.Utility;
using ZalviRa.Elements.Hydrogen.Domain;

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
            Configuration session = Configuration.Read() ?? Configuration.DefaultConfiguration();

            // The objects' database, |DataDirectory|dashboard.sq3, lives in the local application-data folder.
            string databaseFolder = Path.GetDirectoryName(WinUtil.Directory.LocalApplicationDatabase);
            System.IO.Directory.CreateDirectory(databaseFolder);
            AppDomain.CurrentDomain.SetData("DataDirectory", databaseFolder);

            log.Info("Loading the program's objects from " + OBJECTS_XML);
            ApplicationContext = new XmlApplicationContext(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, OBJECTS_XML));
            TxProcessor.ApplicationContext = ApplicationContext;

            Current.Session = session;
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
