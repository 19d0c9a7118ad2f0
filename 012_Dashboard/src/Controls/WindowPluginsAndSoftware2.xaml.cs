/*
 * Builds a window listing plugin products read from a cached XML catalog. Each visible version is
 * marked native, installed or updatable by matching it against the main window's installed
 * products and update list, and the list is bound to a list view. The install buttons put updates
 * in order and hand them to PluginDownloaderAndInstaller. That class's started and progress events
 * move CurrentDownload to the row being worked on, so progress bars and "x / y" labels land on
 * that row. A second chain, driven by the beacon processor's completion event, starts the next
 * update from m_updates or from m_listOfCurrentInstall, and calls Reset when none is left. Every
 * subscription the constructor makes is removed again on Closed.
 */
namespace Dashboard.Controls {
    using ZalviRa.Dashboard.Utility;
    using Common.Logging;
    using Dashboard.Components;
    using Dashboard.Helpers;
    using Dashboard.Models;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml;
    using WinUtil;
    using WinUtil.Net;

    /// <summary>
    /// Interaction logic for WindowPluginsAndSoftware2.xaml
    /// </summary>
    public partial class WindowPluginsAndSoftware2 : Window, INotifyPropertyChanged {
        #region Private Variables

        public delegate void InstallFinishedHandler();

        /// <summary>
        /// Static, so it is shared by every instance: the catalog is parsed into it once and later
        /// windows reuse it, which means changes to the file on disk are not picked up.
        /// </summary>
        private static XmlDocument m_xmlDocument = new XmlDocument();

        private static readonly ILog log = LogManager.GetLogger(typeof(WindowPluginsAndSoftware2));

        /// <summary>
        /// Taken from the main window; its Processor raises the progress and completion events that
        /// drive the install chains below.
        /// </summary>
        private Beacon m_beaconService;

        /// <summary>
        /// The latest update list seen. It is set only when the main window's list is non-null, so
        /// it stays null until updates are known; install-all returns early on null.
        /// </summary>
        private List<Update> m_updates;

        /// <summary>
        /// Chooses which completion chain plugins_DownloadCompleted follows. Set by the
        /// single-product install button and cleared by Reset.
        /// </summary>
        private bool m_bSingleProductInstallClicked;

        /// <summary>
        /// The queue entry most recently examined by getNextUpdateSingleProduct. The next
        /// completion continues the queue from this position.
        /// </summary>
        private SoftwareItem m_currentSoftwareItem;

        /// <summary>
        /// Rows bound to the list view; CurrentDownload is an index into this collection.
        /// </summary>
        private ObservableCollection<SoftwareTitleModel> m_softwareCollection = new ObservableCollection<SoftwareTitleModel>();

        /// <summary>
        /// Versions queued by the single-product install, in click order. Cleared by Reset and by
        /// the close button.
        /// </summary>
        private IList<SoftwareItem> m_listOfCurrentInstall = new List<SoftwareItem>();

        /// <summary>
        /// Next number for the "current / total" progress label. It starts at 1 and is
        /// post-incremented each time a label is written.
        /// </summary>
        private int m_iSingleProductCurrentCount = 1;

        private int m_iSingleProductTotalCount;

        /// <summary>
        /// Last cursor position relative to the window, from MouseMove. MouseDown uses it instead
        /// of the click position.
        /// </summary>
        private double mousePosition_X, mousePosition_Y;

        #endregion Private Variables

        #region Public Methods

        /// <summary>
        /// Raises PropertyChanged only when the value really changes, so repeated assignments don't
        /// refresh the bindings.
        /// </summary>
        public SoftwareStatusType UpdateAllStatus {
            get {
                return m_updateAllStatus;
            }

            set {
                if (m_updateAllStatus != value) {
                    m_updateAllStatus = value;
                    OnPropertyChanged("UpdateAllStatus");
                }
            }
        }

        private SoftwareStatusType m_updateAllStatus;

        private int m_currentDownload;

        /// <summary>
        /// Event Handler to indicate a UI Change for the Current Download Property
        /// </summary>
        public int CurrentDownload {
            get {
                return m_currentDownload;
            }

            set {
                if (m_currentDownload != value) {
                    m_currentDownload = value;

                    OnPropertyChanged("CurrentDownload");
                }
            }
        }

        #endregion Public Methods

        #region Public Constructors

        public WindowPluginsAndSoftware2() {
            InitializeComponent();

            // Starts as Installed and moves to Update at the end of construction only if some
            // title has an update.
            UpdateAllStatus = SoftwareStatusType.Installed;

            // Activation captures the mouse, so MouseMove and MouseDown keep arriving while the
            // cursor is outside the window; the click-outside-to-close logic depends on this.
            Activated += PluginLicenseWindow_Activated;
            Deactivated += PluginWindow_Deactivated;
            this.MouseDown += new MouseButtonEventHandler(PluginWindow_MouseDown);

            this.MouseMove += new MouseEventHandler(PluginLicenseWindow_MouseMove);

            // The application's main window must be a MainWindow; the beacon service, installed
            // products and update list are all read from it.
            MainWindow window = Application.Current.MainWindow as MainWindow;
            m_beaconService = window.BeaconService;
            window.UpdatesAreAvailable += mainWindow_UpdatesAreAvailable;

            m_beaconService.Processor.OnDownloadProgressChanged += plugins_DownloadProgressChanged;
            m_beaconService.Processor.OnDownloadCompleted += plugins_DownloadCompleted;

            // These events are static and outlive the window, which is why the Closed handler
            // removes them. Removing with a new delegate works because delegates compare equal by
            // target and method.
            PluginDownloaderAndInstaller.DownloadDataStarted += new PluginDownloaderAndInstaller.DownloadFileStartedEventHandler(PluginDownloaderAndInstaller_DownloadDataStarted);
            PluginDownloaderAndInstaller.DownloadDataCompleted += new DownloadFileCompletedEventHandler(PluginDownloaderAndInstaller_DownloadDataCompleted);
            PluginDownloaderAndInstaller.DownloadProgressChanged += new DownloadProgressChangedEventHandler(PluginDownloaderAndInstaller_DownloadProgressChanged);

            Closed += (s, e) => {
                window.UpdatesAreAvailable -= mainWindow_UpdatesAreAvailable;
                m_beaconService.Processor.OnDownloadProgressChanged -= plugins_DownloadProgressChanged;
                m_beaconService.Processor.OnDownloadCompleted -= plugins_DownloadCompleted;
                PluginDownloaderAndInstaller.DownloadDataStarted -= new PluginDownloaderAndInstaller.DownloadFileStartedEventHandler(PluginDownloaderAndInstaller_DownloadDataStarted);
                PluginDownloaderAndInstaller.DownloadDataCompleted -= new DownloadFileCompletedEventHandler(PluginDownloaderAndInstaller_DownloadDataCompleted);
                PluginDownloaderAndInstaller.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(PluginDownloaderAndInstaller_DownloadProgressChanged);
            };

            XmlDocument xml = new XmlDocument();

            // The file is read only while the shared document is still empty, that is, on the
            // first construction in the process.
            if (String.IsNullOrEmpty(m_xmlDocument.OuterXml)) {
                m_xmlDocument.Load(Directory.LocalApplicationDataSoftwareItems);
            }

            // Each /data/Product becomes one title row, named "RPC for " followed by its name
            // element.
            XmlNodeList products = m_xmlDocument.SelectNodes("/data/Product");

            foreach (XmlNode product in products) {
                SoftwareTitleModel softwareModel = new SoftwareTitleModel();
                softwareModel.Title = "RPC for " + product.SelectSingleNode("name").InnerText;
                softwareModel.UpdateCount = 0;
                softwareModel.VersionList = new ObservableCollection<SoftwareItem>();

                XmlNodeList rpcItems = product.SelectNodes("RPCItem");

                foreach (XmlNode rpcItem in rpcItems) {
                    // Only items whose visibility text is exactly "Visible" are considered.
                    if (rpcItem.SelectSingleNode("visibility").InnerText == "Visible") {
                        SoftwareItem item = new SoftwareItem();

                        var displayName = rpcItem.SelectSingleNode("desc").InnerText;

                        // A description such as "2019.1" becomes "version 2019" (first four
                        // characters), so a description shorter than four characters throws.
                        // "Native Support" instead gets the fixed GUID below and Native status.
                        if (displayName != "Native Support") {
                            displayName = "version " + displayName.Substring(0, 4);
                            item.Guid = rpcItem.SelectSingleNode("key").InnerText;
                        } else {
                            item.Guid = "00000000-0000-0000-0000-000000000000";
                            item.SoftwareStatus = SoftwareStatusType.Native;
                        }

                        item.Version = displayName;
                        item.Architecture = rpcItem.SelectSingleNode("architecture").InnerText;

                        // An item joins the row only if an installed product has its GUID, and for
                        // non-native items the same architecture too. Catalog versions that are
                        // not installed never appear, and an item is added once for each matching
                        // installed product.
                        if (window.BeaconService.InstalledProducts != null) {
                            foreach (InstalledProduct installedProduct in window.BeaconService.InstalledProducts) {
                                if (installedProduct.GUID == item.Guid) {
                                    if (item.SoftwareStatus == SoftwareStatusType.Native) {
                                        softwareModel.VersionList.Add(item);
                                        softwareModel.TitleSoftwareStatus = SoftwareStatusType.Native;
                                    } else if (installedProduct.Architecture == item.Architecture) {
                                        item.SoftwareStatus = SoftwareStatusType.Installed;
                                        softwareModel.VersionList.Add(item);
                                        softwareModel.TitleSoftwareStatus = SoftwareStatusType.Installed;
                                    }
                                }
                            }
                        }

                        // This runs after the installed check, so Update overrides Installed. It
                        // also runs for items that were not added to the row, so UpdateCount can
                        // count them.
                        if (window.Updates != null) {
                            m_updates = window.Updates;
                            foreach (Update availableUpdate in window.Updates) {
                                if (availableUpdate.Product.GUID == item.Guid && availableUpdate.Product.Architecture == item.Architecture) {
                                    item.SoftwareStatus = SoftwareStatusType.Update;
                                    softwareModel.TitleSoftwareStatus = SoftwareStatusType.Update;
                                    softwareModel.UpdateCount++;
                                }
                            }
                        }
                    }
                }

                // Titles with no listed version are dropped entirely.
                if (softwareModel.VersionList.Count > 0) {
                    m_softwareCollection.Add(softwareModel);

                    // A later Installed or Native match can overwrite the title status set by an
                    // earlier updatable item. For example, item 1 sets Update and item 2 sets
                    // Installed; this check restores Update.
                    if(softwareModel.VersionList.Any(x => x.SoftwareStatus == SoftwareStatusType.Update)) {
                        softwareModel.TitleSoftwareStatus = SoftwareStatusType.Update;
                    }
                }
            }

            LogDisplayList();
            w_listView_contents.ItemsSource = m_softwareCollection;

            if (m_softwareCollection.Any(x => x.TitleSoftwareStatus == SoftwareStatusType.Update)) {
                UpdateAllStatus = SoftwareStatusType.Update;
            }
        }

        #endregion Public Constructors

        #region Private Methods

        private void PluginWindow_Deactivated(object sender, EventArgs e) {
        }

        /// <summary>
        /// Closes when the last known cursor position lies outside 0..Width or 0..Height, so a
        /// click anywhere outside the window dismisses it.
        /// </summary>
        private void PluginWindow_MouseDown(object sender, MouseButtonEventArgs e) {
            if (mousePosition_X < 0 || mousePosition_X > Width || mousePosition_Y < 0 || mousePosition_Y > Height) {
                Close();
            }
        }

        private void PluginLicenseWindow_MouseMove(object sender, MouseEventArgs e) {
            mousePosition_X = e.GetPosition(this).X;
            mousePosition_Y = e.GetPosition(this).Y;
        }

        private void PluginLicenseWindow_Activated(object sender, EventArgs e) {
            // SubTree capture still routes input to child controls, while clicks outside the
            // window reach this window.
            Mouse.Capture(this, CaptureMode.SubTree);
        }

        /// <summary>
        /// Writes one debug line per listed version, or one line when no titles are listed.
        /// </summary>
        public void LogDisplayList() {
            log.Debug("Reporting Products listed for display");
            if (m_softwareCollection.Count > 0) {
                foreach (SoftwareTitleModel model in m_softwareCollection) {
                    foreach (SoftwareItem item in model.VersionList) {
                        log.Debug(model.Title + " " + item.Version + " " + item.Architecture + " (Guid: " + item.Guid + ")");
                    }
                }
            } else {
                log.Debug("There are no products listed for display");
            }
        }

        public static void RetrieveSoftwareItems() { }

        /// <summary>
        /// Expects the sender to be an Update. It finds the first row containing that GUID
        /// (architecture ignored) and recounts that row's Update-status versions as the total. If
        /// the sender is not an Update or no row matches, only the total is zeroed.
        /// </summary>
        private void PluginDownloaderAndInstaller_DownloadDataStarted(object sender) {
            log.Debug("PluginDownloaderAndInstaller_DownloadDataStarted");
            m_iSingleProductTotalCount = 0;

            if (sender is Update update) {
                for (var i = 0; i < m_softwareCollection.Count; i++) {
                    var collection = m_softwareCollection[i].VersionList;

                    if (collection.Any(x => x.Guid == update.Product.GUID)) {
                        foreach (var item in m_softwareCollection[i].VersionList.Where(x => x.SoftwareStatus == SoftwareStatusType.Update)) {
                            m_iSingleProductTotalCount++;
                            log.Debug("PluginDownloaderAndInstaller_DownloadDataStarted - incrementing m_iSingleProductTotalCount -" + m_iSingleProductTotalCount);
                        }

                        m_softwareCollection[i].ShowStatus = Visibility.Visible;

                        // An empty label marks the row's first download, so numbering restarts
                        // there. For a row with two updates, the first start gives "1 / 2" and the
                        // second gives "2 / 2".
                        if (string.IsNullOrEmpty(m_softwareCollection[i].ProgressItemCount)) {
                            m_iSingleProductCurrentCount = 1;
                        }

                        m_softwareCollection[i].ProgressItemCount = string.Format("{0} / {1}", m_iSingleProductCurrentCount++, m_iSingleProductTotalCount);
                        log.Debug($"PluginDownloaderAndInstaller_DownloadDataStarted - currentcount - {m_iSingleProductCurrentCount} total {m_iSingleProductTotalCount}");

                        CurrentDownload = i;
                        return;
                    }
                }
            }
        }

        private void PluginDownloaderAndInstaller_DownloadProgressChanged(DownloadItem sender, System.Net.DownloadProgressChangedEventArgs e) {
            // Only 0 to 100 is applied; any other value is logged and dropped.
            if (e.ProgressPercentage > -1 && e.ProgressPercentage < 101) {
                m_softwareCollection[CurrentDownload].ProgressCounter = e.ProgressPercentage;
            } else {
                log.Error("The download progress percentage was outside of its stand bounds (0 to 100)");
            }
        }

        private void PluginDownloaderAndInstaller_DownloadDataCompleted(object sender, string file, string download_guid = "") {
            // Only logs, through the Dispatcher.
            Dispatcher.Invoke(() => {
                log.Debug(string.Format("PluginDownloaderAndInstaller_DownloadDataCompleted"));
            });
        }

        /// <summary>
        /// Re-applies update flags from a newly published list. UpdateCount is rebuilt for each
        /// title, and Native items are skipped. Statuses that were already Update are not reverted.
        /// </summary>
        private void mainWindow_UpdatesAreAvailable(MainWindow source) {
            if (source.Updates != null) {
                m_updates = source.Updates;
                foreach (SoftwareTitleModel softwareTitle in m_softwareCollection) {
                    softwareTitle.UpdateCount = 0;

                    foreach (SoftwareItem product in softwareTitle.VersionList) {
                        if (product.SoftwareStatus != SoftwareStatusType.Native) {
                            foreach (Update update in source.Updates) {
                                if (update.Product.GUID == product.Guid && update.Product.Architecture == product.Architecture) {
                                    product.SoftwareStatus = SoftwareStatusType.Update;
                                    softwareTitle.TitleSoftwareStatus = SoftwareStatusType.Update;
                                    softwareTitle.UpdateCount++;
                                }
                            }
                        }
                    }
                }
            }

            LogDisplayList();

            // The refresh is marshalled to the UI thread; the model changes above run on whichever
            // thread raised the event.
            Dispatcher.Invoke(() => {
                w_listView_contents.Items.Refresh();
            });

            // UpdateAllStatus moves only to Update here, never back.
            if (m_softwareCollection.Any(x => x.TitleSoftwareStatus == SoftwareStatusType.Update)) {
                UpdateAllStatus = SoftwareStatusType.Update;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property) {
            if (PropertyChanged != null) {
                // Raise the PropertyChangedEvent for the changed property
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        private void w_button_close_click(object sender, RoutedEventArgs e) {
            // Empties the single-product queue before closing.
            m_listOfCurrentInstall.Clear();
            Close();
        }

        /// <summary>
        /// Resets all properties to their initial state
        /// </summary>
        private void Reset() {
            // Called when a completion chain finds no next update, so the next install click
            // starts with fresh counters and an empty queue.
            m_bSingleProductInstallClicked = false;
            m_listOfCurrentInstall.Clear();
            m_currentSoftwareItem = null;
            m_iSingleProductTotalCount = 0;
            m_iSingleProductCurrentCount = 1;
            CurrentDownload = 0;
        }

        private void w_button_installAll_Click(object sender, RoutedEventArgs e) {
            // Set before the null check below, so it changes even when no updates are known.
            UpdateAllStatus = SoftwareStatusType.Downloaded;

            foreach (SoftwareTitleModel product in w_listView_contents.Items) {
                // Only titles whose status has the enum's zero value are switched to Downloaded.
                if ((int)product.TitleSoftwareStatus == 0) {
                    product.TitleSoftwareStatus = SoftwareStatusType.Downloaded;
                }
            }

            // The owner must be a MainWindow.
            MainWindow mainWindow = Owner as MainWindow;
            mainWindow.UpdatePerformed = true;


            List<Update> orderedUpdates = new List<Update>();

            if (m_updates == null) {
                return;
            }
            // Orders updates by case-insensitive name groups: 3ds Max (excluding Design), 3ds Max
            // Design, AutoCAD, Viewport, Revit. For example, "Revit 2020", "3ds Max Design 2014"
            // and "3ds Max 2020" run as 3ds Max 2020, 3ds Max Design 2014, Revit 2020. Names
            // matching no group are left out, and a name matching several groups is added once per
            // group.
            foreach (Update update in m_updates) {
                if (update.Name.ToLower().Contains("3ds max") && !update.Name.ToLower().Contains("3ds max design")) {
                    orderedUpdates.Add(update);
                }
            }
            IEnumerable<Update> otherUpdates = m_updates.Where(x => x.Name.ToLower().Contains("3ds max design"));
            if (otherUpdates != null) {
                orderedUpdates.AddRange(otherUpdates);
            }
            otherUpdates = m_updates.Where(x => x.Name.ToLower().Contains("autocad"));
            if (otherUpdates != null) {
                orderedUpdates.AddRange(otherUpdates);
            }
            otherUpdates = m_updates.Where(x => x.Name.ToLower().Contains("viewport"));
            if (otherUpdates != null) {
                orderedUpdates.AddRange(otherUpdates);
            }
            otherUpdates = m_updates.Where(x => x.Name.ToLower().Contains("revit"));
            if (otherUpdates != null) {
                orderedUpdates.AddRange(otherUpdates);
            }

            PluginDownloaderAndInstaller.Process(orderedUpdates);
        }

        private void w_button_install_Click(object sender, RoutedEventArgs e) {
            var frameworkElement = e.OriginalSource as FrameworkElement;
            // The clicked button's DataContext is the row's SoftwareTitleModel.
            SoftwareTitleModel itemView = (SoftwareTitleModel)frameworkElement.DataContext;
            UpdateAllStatus = SoftwareStatusType.Downloaded;
            itemView.TitleSoftwareStatus = SoftwareStatusType.Downloaded;

            MainWindow mainWindow = Owner as MainWindow;
            mainWindow.UpdatePerformed = true;

            // Sends later completions through the single-item chain.
            m_bSingleProductInstallClicked = true;
            string result = "Items selected to install: " + itemView.Title + "\n";

            List<Update> orderedUpdates = new List<Update>();

            // Each updatable version raises the label total and joins the queue. Its first
            // matching update (same GUID and architecture) is added once; m_updates must be set
            // whenever some version has Update status.
            foreach (var item in itemView.VersionList.Where(x => x.SoftwareStatus == SoftwareStatusType.Update)) {
                m_iSingleProductTotalCount++;
                m_listOfCurrentInstall.Add(item);

                var update = m_updates.FirstOrDefault(x => x.Product.GUID == item.Guid && x.Product.Architecture == item.Architecture);
                if (update != null && !orderedUpdates.Contains(update))
                    orderedUpdates.Add(update);
            }

            PluginDownloaderAndInstaller.Process(orderedUpdates);
        }

        /// <summary>
        /// Starts another update download if there are more
        /// </summary>
        /// <param name="currentUpdate">The update that completed downloading</param>
        private void downloadworker_dowork(Update currentUpdate) {
            // Takes the next update after the completed one that has DoInstall set; when there is
            // none, all chain state is reset. Otherwise it starts that update and moves progress
            // to the first row containing its GUID.
            Update nextUpdate = getNextUpdate(currentUpdate);
            if (nextUpdate == null) {
                Reset();
                return;
            }

            m_beaconService.Processor.startProcessing(nextUpdate);

            for (int i = 0; i < m_softwareCollection.Count; i++) {
                var collection = m_softwareCollection[i].VersionList;

                if (collection.Any(x => x.Guid == nextUpdate.Product.GUID)) {
                    m_softwareCollection[i].ShowStatus = Visibility.Visible;
                    CurrentDownload = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Gets the next update in the list that is marked for install 
        /// </summary>
        private Update getNextUpdate(Update currentUpdate) {
            // IndexOf gives -1 for null or unknown input, so the search starts from the beginning.
            // For [A, B, C] with current A, B not marked and C marked, the result is C.
            int i = (currentUpdate == null) ? -1 : m_updates.IndexOf(currentUpdate);

            int count = m_updates.Count;

            while (++i < count) {
                var softwareTitle = m_updates[i];
                if (softwareTitle.DoInstall) {
                    return softwareTitle;
                }
            }

            return null;
        }

        /// <summary>
        /// Starts another update download if there are more
        /// </summary>
        /// <param name="currentUpdate">The update that completed downloading</param>
        private void downloadworker_doworkSingleItem(SoftwareItem currentUpdate) {
            // Same flow as downloadworker_dowork, but it walks the single-product queue and also
            // advances that row's "current / total" label.
            Update nextUpdate = getNextUpdateSingleProduct(currentUpdate);
            if (nextUpdate == null) {
                Reset();
                return;
            }

            m_beaconService.Processor.startProcessing(nextUpdate);

            for (int i = 0; i < m_softwareCollection.Count; i++) {
                var collection = m_softwareCollection[i].VersionList;

                if (collection.Any(x => x.Guid == nextUpdate.Product.GUID)) {
                    m_softwareCollection[i].ShowStatus = Visibility.Visible;
                    m_softwareCollection[i].ProgressItemCount = string.Format("{0} / {1}", m_iSingleProductCurrentCount++, m_iSingleProductTotalCount);
                    CurrentDownload = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Walks m_listOfCurrentInstall after the given item, skipping items with no matching
        /// DoInstall update. m_currentSoftwareItem is left on the returned item, or null when the
        /// queue is exhausted.
        /// </summary>
        private Update getNextUpdateSingleProduct(SoftwareItem currentUpdate) {
            int i = (currentUpdate == null) ? -1 : m_listOfCurrentInstall.IndexOf(currentUpdate);

            int count = m_listOfCurrentInstall.Count;

            while (++i < count) {
                var softwareItem = m_listOfCurrentInstall[i];
                m_currentSoftwareItem = softwareItem;

                var update = m_updates.FirstOrDefault(x => x.Product.GUID == softwareItem.Guid && x.Product.Architecture == softwareItem.Architecture);
                if (update != null && update.DoInstall) {
                    return update;
                }
            }

            m_currentSoftwareItem = null;
            return null;
        }

        private void plugins_DownloadProgressChanged(Update update, int progressPercentage) {
            // Writes the processor's percentage straight to the current row without range
            // checking.
            m_softwareCollection[CurrentDownload].ProgressCounter = progressPercentage;
        }

        private void plugins_DownloadCompleted(Update update) {
            if (m_bSingleProductInstallClicked) {
                // Before the queue has advanced, m_currentSoftwareItem is null, so the queued item
                // matching the completed update's GUID and architecture is used. If none matches,
                // the search starts from the head of the queue.
                downloadworker_doworkSingleItem(m_currentSoftwareItem ?? m_listOfCurrentInstall.FirstOrDefault(x => x.Guid == update.Product.GUID && x.Architecture == update.Product.Architecture));
            } else {
                downloadworker_dowork(update);
            }

        }

        #endregion Private Methods
    }
}
