/*
 * Code-behind for the main dashboard window: the constructor builds the outer tabs from
 * plugin-supplied view-model types, wires the shared browse control to the search, channel-reset
 * and saved-query events, and starts timers that report usage, check for updates and check out a
 * license. Closing the window while not logging out cancels the close and hides the window behind
 * a tray icon. The tray menu, a registered window message or a return to the Normal window state
 * bring it back and queue a license checkout. m_bIsInSystemTray is the shared flag that tells the
 * license timer and the Closing handler which mode the window is in.
 */
using static ZalviRa.Dashboard.Utility.Constant;
using ZalviRa.Dashboard.Utility.Models;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using Dashboard.Components;
using Dashboard.Controls;
using Dashboard.Dialogs;
using Dashboard.Helpers;
using Dashboard.Models;
using Dashboard.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Common.Logging;
using ZalviRa.Dashboard.Utility;
using WinUtil;
using static ZalviRa.Dashboard.Utility.IntermediateServices;
using MessageBox = System.Windows.MessageBox;


namespace Dashboard
{
    public partial class MainWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        #region Events
        /// <summary>
        /// Raised through OnPropertyChanged; w_button_plugins gets this window as its DataContext,
        /// so UpdateCount changes reach that button through this event.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public delegate void UpdatesAreAvailableHandler(MainWindow source);
        /// <summary>
        /// Raised by beaconService_CheckUpdatesComplete, with this window as the source, whenever
        /// the beacon returned a non-empty list.
        /// </summary>
        public event UpdatesAreAvailableHandler UpdatesAreAvailable;
        public delegate void UpdatesNotAvailableHandler(MainWindow source);
        public event UpdatesNotAvailableHandler UpdatesNotAvailable;

        public delegate void TabClicked_Account_Handler();
        /// <summary>
        /// Static, so handlers attach to the type rather than to a window instance. Raised when the
        /// account placeholder page is selected while the account error flag is set, and
        /// unconditionally by ReloadAccountTab.
        /// </summary>
        public static event TabClicked_Account_Handler AccountTabClicked;

        public delegate void TabClicked_Store_Handler();
        /// <summary>
        /// Raised when the store placeholder page is selected while the store error flag is set,
        /// and unconditionally by ReloadStoreTab.
        /// </summary>
        public static event TabClicked_Store_Handler StoreTabClicked;

        //Closures
        public delegate void OnSearch(string query);
        /// <summary>
        /// Subscribed to mainBrowseControl.OnSearch when the browse placeholder tab is built. An
        /// empty query is raised when the search box is cleared, which lets the browse control drop
        /// its search.
        /// </summary>
        public event OnSearch OnSearchEvent;

        public delegate void OnChannelReset(Channel channel);
        /// <summary>
        /// Raised by clicking the current-channel label and by LoadCreationLoader, each time with
        /// the channel the browse control should reload.
        /// </summary>
        public event OnChannelReset OnChannelResetEvent;

        public delegate void OnSavedQuery(RecentSearch recentSearch);
        /// <summary>
        /// Raised by w_button_RecentQuery_Click after the saved search's TabIndex has been
        /// refreshed from the current tab order.
        /// </summary>
        public event OnSavedQuery OnSavedQueryEvent;

        public delegate void OnScanLoad();

        public delegate void OnSearchBarClearedHandler();

        public delegate void ChangeSystemTrayMenuHandler();
        public static event ChangeSystemTrayMenuHandler ChangeSystemTrayMenu;

        public delegate void OnCreationHeightDefaultChangedHandler();
        /// <summary>
        /// Raised by each of the four height-unit radio handlers, after
        /// Context.Current.DefaultHeightUnits has been set.
        /// </summary>
        public static event OnCreationHeightDefaultChangedHandler OnCreationHeightDefaultChanged;

        public delegate void OnLicensePropertyChangedHandler(LicenseModel license);
        /// <summary>
        /// Raised by LicenseStatus_PropertyChanged with the LicenseStatus model, whenever that
        /// model reports a property change.
        /// </summary>
        public static event OnLicensePropertyChangedHandler OnLicensePropertyChanged;
        #endregion

        #region variables, refs and services
        private readonly static ILog log = LogManager.GetLogger(typeof(MainWindow));
        /// <summary>
        /// Static flag set only by MenuItem_LogOut_Click; while true, MainWindow_Closing lets the
        /// close go ahead instead of hiding the window to the tray.
        /// </summary>
        static bool isLogout = false;

        /// <summary>
        /// Backing field for UpdateCount; assign through the property so the change notification
        /// fires.
        /// </summary>
        private int m_updateCount;
        /// <summary>
        /// Created in the constructor; its CheckUpdatesComplete event is handled by
        /// beaconService_CheckUpdatesComplete.
        /// </summary>
        private Dashboard.Components.Beacon m_beaconService; 
        /// <summary>
        /// The last non-null list from the beacon, minus the entries that
        /// beaconService_CheckUpdatesComplete takes out.
        /// </summary>
        private List<Dashboard.Components.Update> m_updates;
        /// <summary>
        /// One-shot flag: GotFocus sets it when it clears the placeholder text, so the TextChanged
        /// caused by that clearing does not raise an empty search. Every TextChanged resets it.
        /// </summary>
        private bool m_isSearchFocused = false;
        public bool UpdatePerformed = false; //Assigned by success of plugin & software download.
        #region NotifyIconHelpers
        /// <summary>
        /// Created in SetupNotifyIconControl from OnSourceInitialized, shown in Window_Loaded, then
        /// hidden, disposed and set to null by CloseNotifyControl.
        /// </summary>
        private System.Windows.Forms.NotifyIcon m_notifyIcon = null;
        /// <summary>
        /// True from HideMainWindow until DisplayMainWindow. While it is true, license ticks skip
        /// the checkout and a close request really closes the window.
        /// </summary>
        private bool m_bIsInSystemTray = false;
        #endregion
        #endregion

        /// <summary>
        /// Fullscreen / opened window reference, used to house creation loader and browse view controls
        /// </summary>
        public CreationLoaderControl loaderControl;
        /// <summary>
        /// Created by the first LoadTagEditor call and reused after that through
        /// ReinitializeTagControl.
        /// </summary>
        public ModifyTagControl tagControl;

        /// <summary>
        /// Wired up when a BrowseControlPlaceholder shows up among the plugin tab contents; search,
        /// view toggles, tray hide and show, and the list click handlers all go through it.
        /// </summary>
        public BrowseControl mainBrowseControl;
        /// <summary>
        /// DataContext of w_button_licenses. UpdateSystemTrayMenu sets its IsLicensed, and its
        /// PropertyChanged is passed on through OnLicensePropertyChanged.
        /// </summary>
        public LicenseModel LicenseStatus = new LicenseModel();
        /// <summary>
        /// Makes the first LoadCreationLoader call do nothing except clear this flag.
        /// </summary>
        private bool m_CreatorInitialLoad = true;
        /// <summary>
        /// Click count since the double-click timer was last started. The list click handlers
        /// change it on the UI thread, and doubleClickTimer_Elapsed reads and resets it on a pool
        /// thread.
        /// </summary>
        private int mouseClickCount = 0;
        /// <summary>
        /// Copy of DoubledClicked from the latest counted click; read and cleared when the
        /// double-click timer elapses.
        /// </summary>
        private bool mouseDoubleClickItem = false;
        /// <summary>
        /// Its interval is the system double-click time, and it is restarted for each counted
        /// click, so it only elapses once that much time has passed since the last click.
        /// </summary>
        private System.Timers.Timer doubleClickTimer;

        #region Properties
        public Dashboard.Components.Beacon BeaconService
        {
            get { return this.m_beaconService; }
            set { this.m_beaconService = value; }
        }

        public List<Dashboard.Components.Update> Updates
        {
            get { return this.m_updates; }
            set { this.m_updates = value; }
        }

        /// <summary>
        /// Raises PropertyChanged only when the value really changes.
        /// beaconService_CheckUpdatesComplete sets it to the list size and then lowers it once for
        /// each entry it removes, and a finished update in the plugins window resets it to 0.
        /// </summary>
        public int UpdateCount
        {
            get { return m_updateCount; }
            set
            {
                if (m_updateCount != value)
                {
                    m_updateCount = value;
                    this.OnPropertyChanged("UpdateCount");
                }
            }
        }
        #endregion

        #region member_vars

        /// <summary>
        /// Both are created in SetupNotifyIconControl and are null before that, which is why
        /// UpdateSystemTrayMenu checks them. In that method and at tray setup, exactly one of the
        /// pair is visible, depending on Context.Current.IsLicense().
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem_licenseGet;
        private System.Windows.Forms.MenuItem menuItem_licenseRelease;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so any tick handler that
        /// touches the UI has to go through the Dispatcher. A manual release stops and restarts
        /// this timer, and TurnOff/TurnOnAutomaticLicenseCheck disable and enable it.
        /// </summary>
        private System.Timers.Timer licenseTimer;
        private System.Timers.Timer beaconTimer;
        private System.Timers.Timer reportTimer;
        /// <summary>
        /// Created in the constructor but not started there; it first runs when ArgonSync raises
        /// OnSyncTimerEnable.
        /// </summary>
        private System.Timers.Timer syncTimer;
        #endregion

        public MainWindow()
        {
            // All construction runs inside this try. An exception at any step jumps to the catch,
            // which only logs it, so the steps after the failing one (tab building, handlers,
            // timers) do not run.
            try
            {
                InitializeComponent();

                // The admin menu item is shown and enabled for admin users and for users whose
                // MothershipId equals 1; otherwise it keeps the state set in XAML.
                if (Context.Current.CurrentUser.IsAdmin || Context.Current.CurrentUser.MothershipId == 1)
                {
                    w_menuItem_admin.Visibility = System.Windows.Visibility.Visible;
                    w_menuItem_admin.IsEnabled = true;
                }

                w_button_licenses.DataContext = LicenseStatus;
                // Binding the plugins button to the window lets it read UpdateCount.
                w_button_plugins.DataContext = this;

                LicenseStatus.PropertyChanged += LicenseStatus_PropertyChanged;

                bool showRevitTab = false;

                // While the help screen shows, setting the maximum size to the minimum size locks
                // the window size. w_control_instructions_MouseLeftButtonDown or
                // w_button_close_Click clear both maximums again.
                if (Context.Current.Session.ShowHelpScreen.Value)
                {
                    w_control_instructions.Visibility = System.Windows.Visibility.Visible;
                    this.MaxHeight = this.MinHeight;
                    this.MaxWidth = this.MinWidth;
                }

                // Dialogs opened later take Application.Current.MainWindow as their Owner, so this
                // assignment has to happen before any of them is shown.
                System.Windows.Application.Current.MainWindow = this;

                this.m_beaconService = new Components.Beacon();
                this.m_beaconService.CheckUpdatesComplete += beaconService_CheckUpdatesComplete;
                BrowseListView.OnAutodetectSelected += SelectAutodetect;
                Dialogs.About.OnUpdate += TimerTick_Beacon;
                LicenseWindow.OpenStoreTab += LicenseWindow_OpenStoreTab;
                // The registry client statuses are read once here and used three times: for the
                // first beacon check, for application detection and for the registry report.
                List<ClientApplications> RegisteredClientApplications = RegistryService.GetAllClientStatuses();
                this.checkForUpdatesAsync(RegisteredClientApplications); // Checking beacon for pending updates - because main window is loaded

                log.Debug("Attempting to get user roles/permissions");


                // The roles request is asynchronous. AddProxyHanders attaches
                // client_GetUserRolesCompleted before the call, and that handler stores the roles
                // or falls back to "User".
                var proxy = WCFProxyHelper.CreateWCFProxy(AddProxyHanders);
                proxy.GetUserRolesAsync();

                bool isRevit = false;
                // Probes four content folders, one for each version name literal. If any of them
                // exists, the application counts as detected.
                if (System.IO.Directory.Exists(WinUtil.Directory.RevitContentFolder("2013")) ||
                    System.IO.Directory.Exists(WinUtil.Directory.RevitContentFolder("2014")) ||
                    System.IO.Directory.Exists(WinUtil.Directory.RevitContentFolder("2015")) ||
                    System.IO.Directory.Exists(WinUtil.Directory.RevitContentFolder("2016")))
                {
                    isRevit = true;
                    log.Debug(string.Format("APPLICATION DETECTED: {0}. FOUND BY directory existence (Revit content exists in Autodesk shared directory).", "REVIT"));
                }

                // showRevitTab is true if any registered client application name contains the
                // literal or a folder was found. AddBrowseControlTabs uses it to decide whether
                // the samples channel stays.
                if (RegisteredClientApplications.Any(x => x.Application.Contains("Revit")) || isRevit)
                {
                    showRevitTab = true;
                }

                ReportingHelper.ReportUsage();
                ReportingHelper.ReportRegistry(RegisteredClientApplications);

                // Two handlers on the same static event; a multicast delegate calls them in
                // subscription order, so the scan finishes before its content is added to the
                // database.
                NotifierContentControl.Finished += ConfigurePaths.FinishedScanning;

                NotifierContentControl.Finished += Helpers.Conversion.Content.AddContentToDatabase;

                Helpers.License.UpdateSystemTrayMenu += this.UpdateSystemTrayMenu;
                ConfigurePaths.OnBeginNotify += ConfigurePaths_OnBeginNotify;
                ConfigurePaths.OnNotify += ConfigurePaths_OnNotify;
                ConfigurePaths.OnEndNotify += ConfigurePaths_OnEndNotify;

                // Called when the dashboard's own package has finished downloading; it shows the
                // update banner and renames the file.
                PluginDownloaderAndInstaller.DownloadDataCompleted_DASHBOARD_ONLY += DashboardUpdateReady;

                ArgonSync.OnSyncTimerEnable += ArgonSync_OnSyncTimerEnable;
                ArgonSync.OnSyncTimerDisable += ArgonSync_OnSyncTimerDisable;                              

                #region Add Tabs From Plugins
                // Index of the outer tab added in the current pass. It only matches that tab while
                // w_tabcontrol_dashboard starts with no items.
                int pos = 0;

                // Each entry pairs a tab title (Key) with a view-model type (Value). That type is
                // created through Activator and cast to IMenuViewModel, whose GetMenuItems values
                // are control types, each created into its own inner TabItem.
                foreach (var item in DashboardTabs.GetTabs())
                {
                    // add the tab to the control.
                    var mytab = new ExpandableTab(); // create a custom expandable tab here.
                    mytab.Title = item.Key;
                    w_tabcontrol_dashboard.Items.Add(mytab);
                    
                    // create an inner tab control.
                    var innerTabControl = new TabControl();
                    innerTabControl.BorderThickness = new Thickness(0);
                    innerTabControl.Margin = new Thickness(0);
                    innerTabControl.Padding = new Thickness(0);
                    innerTabControl.IsSynchronizedWithCurrentItem = false;
                    innerTabControl.IsTabStop = false;
                    // If the "InnerTabStyle" resource is not found, TryFindResource returns null
                    // and the inner control keeps its default style.
                    innerTabControl.Style = TryFindResource("InnerTabStyle") as Style;
                    ((TabItem)this.w_tabcontrol_dashboard.Items[pos]).Content = innerTabControl;

                    var instance = Activator.CreateInstance(item.Value);
                    foreach (var menuItem in (((IMenuViewModel)instance).GetMenuItems()).Values)
                    {
                        log.Info("TYPE IN LIST IS: " + menuItem.ToString());
                        var inTab = new TabItem();
                        inTab.IsTabStop = false;
                        var content = (Activator.CreateInstance(menuItem));

                        inTab.Content = content; // dynamic... 
                        // The browse placeholder page is the point where the shared browse control
                        // gets its channel tabs and its search, reset and saved-query
                        // subscriptions.
                        if (content is BrowseControlPlaceholder)
                        {
                            this.AddBrowseControlTabs(this.mainBrowseControl, showRevitTab);
                            this.OnSearchEvent += this.mainBrowseControl.OnSearch;
                            this.OnChannelResetEvent += this.mainBrowseControl.OnChannelReset;
                            this.OnSavedQueryEvent += this.mainBrowseControl.OnSavedQuery;

                            // Closing the window also closes the browse control. The label and
                            // dock panel take the browse control as DataContext, which
                            // w_label_currentChannel_MouseLeftButtonDown reads back.
                            Closed += this.mainBrowseControl.Close;
                            w_label_currentChannel.DataContext = mainBrowseControl;
                            w_label_searchesults.DataContext = mainBrowseControl;
                            w_dockpanel_views.DataContext = this.mainBrowseControl;

                        }
                        innerTabControl.Items.Add(inTab);
                        log.Info("TABITEM ADDED " + menuItem.ToString());
                    }

                    // A view model with children gets an expander that opens WindowTabExpanded for
                    // its type; any other tab just starts on its first inner page.
                    if (((IMenuViewModel)instance).HasChildren())
                    {
                        mytab.ExpanderEnabled = true;
                        mytab.SetWindowType(typeof(WindowTabExpanded), item.Value);
                    }
                    else
                    {
                        innerTabControl.SelectedIndex = 0;
                    }
                    pos++;
                }

                // Start on the first outer tab and its first inner page. The cast assumes that the
                // selected content is the inner TabControl created above.
                w_tabcontrol_dashboard.SelectedIndex = 0;
                ((TabControl)w_tabcontrol_dashboard.SelectedContent).SelectedIndex = 0;

                #endregion

                {
                    NotifierContainerControl nc = new NotifierContainerControl();
                    //Handle clicked event for custom listviewitem        
                    this.AddHandler(Controls.BrowseListView.ListViewSingleClick, (EventHandler<ListViewItemEventArgs>)ListViewItem_SingleClick, true);
                    this.AddHandler(Controls.BrowseListView.ListViewTabClick, (EventHandler<ListViewItemEventArgs>)ListViewItem_TabClick, true);
                    mainBrowseControl.ChannelTabSelectionChanged += ChannelTab_SelectionChanged;
                    // GetDoubleClickTime returns milliseconds. With a value of 500, clicks less
                    // than 500 ms apart are counted together before the timer decides.
                    doubleClickTimer = new System.Timers.Timer(Convert.ToDouble(GetDoubleClickTime()));
                    doubleClickTimer.Elapsed += doubleClickTimer_Elapsed;
                    mouseClickCount = 0;

                    // Both lists bind straight to the session collections, so changes to those
                    // collections show up here.
                    w_listview_recentSearches.ItemsSource = Context.Current.Session.RecentSearches.Values;
                    w_listview_recentDownloads.ItemsSource = Context.Current.Session.RecentDownloads.Values;
                    this.w_toggle_icon.IsChecked = true;
                    NotifierGrid.Children.Add(nc);

                    reportTimer = new System.Timers.Timer();
                    reportTimer.Interval = 300000; // Every 5 Minutes
                    reportTimer.Elapsed += TimerTick_Report;
                    reportTimer.Start();
                    log.Debug("Reports timer started (hit every 5 minutes)");

                    beaconTimer = new System.Timers.Timer();
                    beaconTimer.Interval = 600000; // 10 Minutes
                    beaconTimer.Elapsed += TimerTick_Beacon;
                    beaconTimer.Start();
                    log.Debug("Updates-checking timer started (hit every 10 minutes)");

                    licenseTimer = new System.Timers.Timer();
                    licenseTimer.Interval = 300000; // 5 Minutes
                    licenseTimer.Elapsed += TimerTick_License;
                    licenseTimer.Start();
                    log.Debug("License-checking timer started (hit every 5 minutes)");

                    Helpers.License.TurnOffAutomaticLicenseCheck += LoginHelper_TurnOffAutomaticLicenseCheck;

                    syncTimer = new System.Timers.Timer();
                        double initialSyncInterval = 300000; // 5 Minutes
                        // The starting sync interval comes from Context.SyncIntervals, looked up
                        // by the current SYNC_FAILURE_COUNT. ArgonSync_OnSyncTimerEnable uses the
                        // same lookup.
                        Context.SyncIntervals.TryGetValue(Context.Current.SYNC_FAILURE_COUNT, out initialSyncInterval);

                        syncTimer.Interval = initialSyncInterval;
                        syncTimer.Elapsed += TimerTick_Sync;

                        // The constructor runs on the UI thread, so the Dispatcher.Invoke in
                        // TimerTick_License runs inline. m_bIsInSystemTray is still false here, so
                        // a checkout is queued right away.
                        TimerTick_License(null, null); // Force a license check ASAP
                        
                        // Unfinished downloads are cleared from the download directory before the
                        // path configuration work is queued on the pool.
                        DirectoryHelper.RemoveUnfinishedDownloads(Context.Current.Session.DownloadDirectory);
                        // Context.ConfigurePaths runs on a pool thread; it reports progress
                        // through ConfigurePaths_OnBeginNotify, OnNotify and OnEndNotify, which
                        // marshal to the UI.
                        System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(Context.ConfigurePaths));
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("MainWindow Error occurred - {0}", ex.ToString()));
            }
        }

        #region Timers, Lock, and Services

        public void LicenseStatus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Passes any LicenseStatus property change on to the static OnLicensePropertyChanged
            // subscribers, together with the model.
            if (OnLicensePropertyChanged != null)
            {
                OnLicensePropertyChanged(LicenseStatus);
            }
        }

        private void TimerTick_License(object sender, ElapsedEventArgs e)
        {
            log.Debug("License timer ticked");

            // The tray flag is read on the UI thread, where HideMainWindow and DisplayMainWindow
            // set it, while the checkout itself runs on a pool thread. The constructor also calls
            // this method directly, with null arguments.
            Dispatcher.Invoke(new Action(() =>
            {
                if (this.m_bIsInSystemTray == false)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(Helpers.License.CheckoutLicense));
                }
                else
                {
                    log.Debug("Did not check for license, window closed.");
                }
            }), null);
        }

        private void TimerTick_Beacon(object sender, ElapsedEventArgs e)
        {
            log.Debug("Beacon timer ticked");
            // About.OnUpdate calls this handler too. Unlike the constructor and the plugins
            // button, it hands the beacon an empty application list.
            this.m_beaconService.checkUpdatesAvailableAsync(new List<ClientApplications>());
        }


        private void TimerTick_Report(object sender, ElapsedEventArgs e)
        {
            log.Debug("Reporting timer ticked");

            ReportingHelper.ReportUsage();
        }

        private void TimerTick_Sync(object sender, ElapsedEventArgs e)
        {
            log.Debug("Sync timer ticked");

            // Uses the same queued push as the Upload menu item; the sync timer's interval decides
            // how often it runs.
            Synchronization.QueueWorker(new WaitCallback(ArgonSync.PushAllUnsynchronizedContent));
        }
        #endregion

        #region folder sweeping
        private void ConfigurePaths_OnBeginNotify()
        {
            // BeginInvoke queues the change without blocking the scanning thread: the logo image
            // is hidden and the notifier is shown until OnEndNotify reverses this.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                w_zalvira_image.Visibility = System.Windows.Visibility.Collapsed;
                w_notifierControl.Visibility = System.Windows.Visibility.Visible;
            }), null);
        }

        private void ConfigurePaths_OnNotify(string msg)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Each progress message replaces the notifier content, so only the latest message
                // is shown.
                w_notifierControl.Content = msg;
            }), null);
        }

        private void ConfigurePaths_OnEndNotify()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                w_zalvira_image.Visibility = System.Windows.Visibility.Visible;
                w_notifierControl.Visibility = System.Windows.Visibility.Collapsed;
            }), null);
        }
        #endregion

        #region event overrides
        /// <summary>
        /// Adds channels into the main interface
        /// </summary>
        private void AddBrowseControlTabs(BrowseControl browseControl, bool showRevitTab)
        {
            // Builds the channel order in four steps: the "Custom RPCs" channel goes first, the
            // saved TabOrderList is reapplied, the samples channel is placed or dropped, and then
            // the saved order is rebuilt from the channels that were actually added.
            log.Debug("Adding tabs to Browse Control");
            try
            {
                var channels = ChannelService.GetFavorites();
                var revitChannel = channels.FirstOrDefault(x => x.Title == "Revit Samples");
                Channel customRpcChannel = channels.FirstOrDefault(x => x.Title == "Custom RPCs");
                Channel rfaChannel = channels.FirstOrDefault(x => x.Title == "RFA");

                if (rfaChannel != null)
                {
                    // Only records that an RFA channel is among the favorites; no tab is created
                    // at this point.
                    browseControl.RfaTabAdded = true;
                }

                if (customRpcChannel != null)
                {
                    // move custom rpc channel to position1
                    channels.Remove(customRpcChannel);
                    // Moving the custom channel to index 0 gives it the first position whenever
                    // the saved order does not move it elsewhere.
                    channels.Insert(0, customRpcChannel);
                }

                var added = false;
                // Each saved id is moved to its position in the saved order. With channels [A,B,C]
                // and saved ids [C,A]: C moves from index 2 to 0, giving [C,A,B]; A is already at
                // index 1 and ends up there again.
                if (Context.Current.Session.TabOrderList.Values.Count > 0)
                {
                    for (var i = 0; i < Context.Current.Session.TabOrderList.Values.Count; i++)
                    {
                        var channel = channels.Where(x => x.Id == Context.Current.Session.TabOrderList.Values[i]).FirstOrDefault();
                        if (channel != null && i < channels.Count)
                        {
                            // added records whether the samples channel appears in the saved
                            // order.
                            if (channel.Title == "Revit Samples") added = true;
                            var oldIndex = channels.IndexOf(channel);
                            var newIndex = i;
                            channels.RemoveAt(oldIndex);
                            // Removing the element first shifts the later items left, so a forward
                            // move inserts one index earlier; for example, A at 0 with i=2 in
                            // [A,B,C] becomes [B,A,C].
                            if (newIndex > oldIndex) newIndex--;
                            channels.Insert(newIndex, channel);
                        }
                    }
                }

                // && binds tighter than ||, so the channel moves to the end when showRevitTab and
                // added differ. With both true it keeps its saved place; with both false, the next
                // check removes it.
                if (showRevitTab && !added || !showRevitTab && added != false)
                {
                    channels.Remove(revitChannel);
                    channels.Add(revitChannel);
                }

                if (!showRevitTab && !added)
                {
                    channels.Remove(revitChannel);
                }

                // The saved order is rebuilt only from channels that AddChannel accepted, so it
                // matches the tabs actually shown.
                Context.Current.Session.TabOrderList.Values.Clear();
                foreach (var channel in channels)
                {
                    var success = browseControl.AddChannel(channel, channels.IndexOf(channel));
                    if (success)
                    {
                        Context.Current.Session.TabOrderList.Values.Add(channel.Id);
                    }
                }

                // The last tab added is selected; with 5 accepted channels, SelectedIndex becomes
                // 4.
                browseControl.w_tabcontrol_channels.SelectedIndex = Context.Current.Session.TabOrderList.Values.Count - 1;

                // Saved searches have their tab indexes remapped to the new order, so that they
                // point at the right tabs.
                RecentSearch.UpdateIndexes(Context.Current.Session.TabOrderList.Values, Context.Current.Session.RecentSearches.Values);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and channels added before the failure stay in place.
                log.Error(string.Format("Error occurred loading Channels - {0}", ex.Message));
            }
        }
        #endregion

        #region implementation
        /// <summary>
        /// member be publically raised
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            // Exceptions thrown by PropertyChanged subscribers are logged and swallowed, so they
            // never reach the setter that raised them.
            try
            {
                if (this.PropertyChanged != null)
                {
                    System.ComponentModel.PropertyChangedEventArgs args = new System.ComponentModel.PropertyChangedEventArgs(property);
                    this.PropertyChanged(this, args);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }
        }
        #endregion

        #region menu events/UI components
        /// <summary>
        /// Determines if execution should occur
        /// </summary>
        private void SearchCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The search command is always enabled; marking the event handled stops further
            // CanExecute routing.
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Executes search from text
        /// </summary>
        private void SearchExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The placeholder text is compared case-insensitively, so "Search Channel" as set by
            // LostFocus never triggers a search.
            if ((OnSearchEvent != null) && (string.Equals(w_text_box_search.Text, "search channel", StringComparison.OrdinalIgnoreCase) == false))
            {
                TabItem selectedTabItem = w_tabcontrol_dashboard.SelectedItem as TabItem;

                if (selectedTabItem != null)
                {
                    // When the current outer tab does not hold the browse page, the first outer
                    // tab that does is selected before the search event is raised.
                    if (IsBrowseTab(selectedTabItem) == false)
                    {
                        foreach (TabItem item in w_tabcontrol_dashboard.Items)
                        {
                            if (IsBrowseTab(item))
                            {
                                w_tabcontrol_dashboard.SelectedItem = item;
                                break;
                            }
                        }
                    }

                    OnSearchEvent(w_text_box_search.Text);
                    // selectedTabItem is the tab that was selected before any switch. An empty
                    // query returns focus to it, and any other query moves focus to the next
                    // element so that the box no longer has it.
                    if (string.IsNullOrEmpty(w_text_box_search.Text))
                    {
                        selectedTabItem.Focus();
                    }
                    else
                    {
                        // shift focus.
                        TraversalRequest tReq = new TraversalRequest(FocusNavigationDirection.Next);
                        // attempt to unfocus.
                        this.MoveFocus(tReq);
                    }
                }
            }

            // The command is marked handled even when no search was raised.
            e.Handled = true;
        }

        /// <summary>
        /// The browse control sits in a placeholder on an inner tab of the outer tab's TabControl.
        /// </summary>
        private bool IsBrowseTab(TabItem item)
        {
            TabControl innerTabControl = item.Content as TabControl;
            // Outer tabs whose content is not a TabControl never count as browse tabs.
            return innerTabControl != null && innerTabControl.Items.OfType<TabItem>().Any(x => x.Content is BrowseControlPlaceholder);
        }

        private void w_frame_top_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets the window be moved by dragging the top frame with the left button
            // held down.
            this.DragMove();
        }

        private void w_button_plugins_Click(object sender, RoutedEventArgs e)
        {
            log.Debug("Plugin button clicked");

            var window = new WindowPluginsAndSoftware2();
            window.WindowStartupLocation = WindowStartupLocation.Manual;

            // The button's top-left corner is converted to screen coordinates and corrected by
            // GetDpiSafeLocation; the window opens 2 units below the button's bottom edge.
            var absolute = (sender as Button).PointToScreen(new Point(0, 0));
            absolute = UIHelper.GetDpiSafeLocation(absolute);
            window.Left = absolute.X;
            window.Top = absolute.Y + (sender as Button).ActualHeight + 2;

            window.Owner = Application.Current.MainWindow;

            bool? result = false;
            // ShowDialog is called again for as long as it returns true, and the loop ends on
            // false or null.
            do
            {
                result = window.ShowDialog();
            } while (result == true);

            // After a successful update the button stays disabled and the count goes back to 0
            // until the new beacon check re-enables them in beaconService_CheckUpdatesComplete;
            // the flag is then cleared for the next time.
            if (UpdatePerformed)
            {
                w_button_plugins.IsEnabled = false;
                this.UpdateCount = 0;
                List<ClientApplications> RegisteredClientApplications = RegistryService.GetAllClientStatuses();
                this.checkForUpdatesAsync(RegisteredClientApplications);
                UpdatePerformed = false;
            }
        }

        private void w_button_licenses_Click(object sender, RoutedEventArgs e)
        {
            log.Debug("License button clicked");

            LicenseWindow window = new LicenseWindow();
            window.WindowStartupLocation = WindowStartupLocation.Manual;

            // Placed below the license button the same way the plugins window is placed.
            var absolute = (sender as Button).PointToScreen(new Point(0, 0));
            absolute = UIHelper.GetDpiSafeLocation(absolute);
            window.Left = absolute.X;
            window.Top = absolute.Y + (sender as Button).ActualHeight + 2;

            window.Owner = Application.Current.MainWindow;

            bool? result = false;
            do
            {
                result = window.ShowDialog();
            } while (result == true);
        }


        private void w_control_instructions_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dismissing the instructions marks them "Closed" and clears both maximum sizes, which
            // removes the size lock set in the constructor.
            w_control_instructions.Tag = "Closed";
            this.ClearValue(MaxHeightProperty);
            this.ClearValue(MaxWidthProperty);
        }

        private void w_button_close_Click(object sender, RoutedEventArgs e)
        {
            w_control_instructions.Tag = "Closed";
            this.ClearValue(MaxHeightProperty);
            this.ClearValue(MaxWidthProperty);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox showWarningsCheckBox = sender as CheckBox;
            // The stored value is the inverse of the box: checked stores false, while unchecked or
            // indeterminate stores true.
            if ((showWarningsCheckBox.IsChecked == false) || (showWarningsCheckBox.IsChecked == null))
            {
                Context.Current.Session.ShowHelpScreen = true;
            }
            else
            {
                Context.Current.Session.ShowHelpScreen = false;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            log.Debug("---APPLICATION CLOSING---");
            // The tray icon is removed first, then the scanners are closed, and Context.Destroy
            // runs before the base class finishes closing.
            this.CloseNotifyControl();

            try
            {
                // An exception from one scanner ends the loop and is logged; Context.Destroy still
                // runs afterwards.
                if (Context.Current.Scanners != null && Context.Current.Scanners.Count > 0)
                {
                    foreach (var DirScanner in Context.Current.Scanners)
                    {
                        DirScanner.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }

            Context.Destroy();

            base.OnClosed(e);
        }


        private void w_text_box_search_GotFocus(object sender, RoutedEventArgs e)
        {
            if (string.Equals((sender as TextBox).Text, "search channel", StringComparison.OrdinalIgnoreCase))
            {
                // Clearing the placeholder raises TextChanged with empty text; the flag keeps that
                // event from being treated as a cleared search.
                m_isSearchFocused = true;
                w_text_box_search.Text = "";
                w_text_box_search.Foreground = (TryFindResource("DefaultDarkText") as SolidColorBrush);
            }
            else if (string.IsNullOrEmpty((sender as TextBox).Text) == false)
            {
                // When there is real text, all of it is selected so the next keystroke replaces
                // it.
                e.Handled = true;
                this.Dispatcher.Invoke(() =>
                {
                    w_text_box_search.SelectAll();
                    w_text_box_search.Focus();
                    Keyboard.Focus(w_text_box_search);
                });
            }
        }

        private void w_text_box_search_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty((sender as TextBox).Text) == false)
            {
                this.Dispatcher.Invoke(() =>
                {
                    w_text_box_search.SelectAll();
                    w_text_box_search.Focus();
                    Keyboard.Focus(w_text_box_search);
                });
            }
        }

        private void w_text_box_search_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox == null) return;
            // On the first click into an unfocused box, the whole text is selected; handling the
            // event keeps the click from placing the caret and dropping the selection.
            if (!textbox.IsKeyboardFocusWithin)
            {
                textbox.SelectAll();
                e.Handled = true;
                textbox.Focus();
            }
        }

        private void w_text_box_search_LostFocus(object sender, RoutedEventArgs e)
        {
            // Brings back the placeholder text and light brush when the box is left empty. The
            // text is then not empty, so the TextChanged it causes raises no search.
            if (string.IsNullOrEmpty(this.w_text_box_search.Text))
            {
                this.w_text_box_search.Foreground = (TryFindResource("DefaultLightText") as SolidColorBrush);
                this.w_text_box_search.Text = "Search Channel";
            }
        }

        private void w_text_box_search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TO HANDLE SEARCH BAR CLEAR EVENT!
            if (string.IsNullOrEmpty(this.w_text_box_search.Text) && !m_isSearchFocused)
            {
                // A user clearing the box raises an empty search, which resets the results;
                // clearing done by GotFocus is skipped through m_isSearchFocused.
                OnSearchEvent(this.w_text_box_search.Text);
            }
            // The flag covers only the single change that follows it.
            m_isSearchFocused = false;
        }

        private void w_tabcontrol_dashboard_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged also bubbles up from inner selectors; only TabControl sources,
                // inner ones included, go through the page check.
                if (e.Source is TabControl)
                {
                    TabItem selectedTabItem = w_tabcontrol_dashboard.SelectedItem as TabItem;
                    if (selectedTabItem != null)
                    {
                        // The pages sit in a placeholder on an inner tab of the outer tab's TabControl.
                        TabItem innerTabItem = ((TabControl)selectedTabItem.Content).SelectedItem as TabItem;
                        // page stays null when the inner control has no selected TabItem, and then
                        // neither branch matches.
                        object page = innerTabItem != null ? innerTabItem.Content : null;
                        if (page is StoreControlPlaceholder)
                        {
                            log.Debug("Store tab clicked");

                            // The store page is reloaded only while the store error flag says it
                            // has not loaded.
                            if (Context.ERRORCODE_IFRAME_NOT_LOADED__STORE)
                            {
                                if (MainWindow.StoreTabClicked != null)
                                {
                                    MainWindow.StoreTabClicked(); // Reload Shopper / iframe
                                }
                            }
                        }
                        else if (page is AccountControlPlaceholder)
                        {
                            log.Debug("Account tab clicked");

                            // The account page is likewise reloaded only while its error flag is
                            // set.
                            if (Context.ERRORCODE_IFRAME_NOT_LOADED__ACCOUNT)
                            {
                                if (MainWindow.AccountTabClicked != null)
                                {
                                    MainWindow.AccountTabClicked(); // Reload Account Manager control
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error attempting to reload iframes - " + ex.ToString());
            }
        }

        public void checkForUpdatesAsync(List<ClientApplications> RegistryApplications)
        {
            log.Debug("Beacon check initiated");
            // The beacon runs asynchronously and reports back through
            // beaconService_CheckUpdatesComplete.
            m_beaconService.checkUpdatesAvailableAsync(RegistryApplications);
        }

        private void beaconService_CheckUpdatesComplete(System.Collections.Generic.List<Update> updates)
        {
            try
            {
                log.Debug("Beacon check completed (processing results)");
                // A null list leaves everything as it was, including a plugins button that was
                // disabled earlier.
                if (updates != null)
                {
                    this.m_updates = updates;

                    // The button change is marshalled through Dispatcher.Invoke, while UpdateCount
                    // is set directly and raises PropertyChanged on the calling thread.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        w_button_plugins.IsEnabled = true;
                    }));
                    this.UpdateCount = this.m_updates.Count;

                    if (this.m_updates.Count > 0)
                    {
                        foreach (Update update in this.m_updates)
                        {
                            log.Debug("Update found for " + update.Name + " " + update.Product.Version + " " + update.Product.Architecture);
                        }
                        // Names are lowercased before matching. The first entry whose name
                        // contains "avail" is removed: with 3 updates, one of which matches,
                        // UpdateCount goes from 3 to 2.
                        var remove_me = m_updates.FirstOrDefault(x => x.Name.ToLower().Contains("avail"));
                        if (remove_me != null)
                        {
                            this.m_updates.Remove(remove_me);
                            this.UpdateCount--;
                        }

                        var dashboard = this.m_updates.FirstOrDefault(x => x.Name.ToLower().Contains("dashboard"));
                        // The dashboard's own entry is taken out of the list and the count only
                        // while no update banner is showing; with the auto-update setting on and
                        // QueryInstallDashboardUpdate returning true, the banner is shown right
                        // away.
                        if (dashboard != null && !Context.Current.UpdateNotifierShowing) // ONLY CHECK BEACON FOR DASHBOARD BEFORE BROADCASTING
                        {
                            this.m_updates.Remove(dashboard);
                            this.UpdateCount--;

                            if ((bool)Context.Current.Session.AutoUpdate)
                            {
                                if (PluginDownloaderAndInstaller.QueryInstallDashboardUpdate(dashboard))
                                {
                                    // The empty file name does not end with ".download", so this
                                    // call only shows the banner.
                                    DashboardUpdateReady(null, string.Empty, "");
                                }
                            }
                        }

                        // Raised whenever the beacon returned at least one entry, even when the
                        // removals above bring UpdateCount down to 0.
                        if (UpdatesAreAvailable != null)
                        {
                            //Send a "event" for the task bar.
                            UpdatesAreAvailable(this);
                        }
                    }
                    else
                    {
                        log.Debug("Beacon Completed -- no updates found");
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        private void w_button_RecentQuery_Click(object sender, RoutedEventArgs e)
        {
            log.Debug("Recent query clicked");

            if (OnSavedQueryEvent != null)
            {
                var item = e.OriginalSource as FrameworkElement;
                // The clicked element's DataContext is the saved RecentSearch.
                RecentSearch preconfiguredSearch = (RecentSearch)item.DataContext;

                if (Context.Current.Session.TabOrderList.Values.Count > 0)
                {
                    // TabIndex becomes the position of the search's ChannelID in the saved order:
                    // with order [7,3,9] and ChannelID 9 it is 2. When the id is missing, TabIndex
                    // keeps its old value.
                    for (int i = 0; i < Context.Current.Session.TabOrderList.Values.Count; i++)
                    {
                        if (Context.Current.Session.TabOrderList.Values[i] == preconfiguredSearch.ChannelID)
                        {
                            preconfiguredSearch.TabIndex = i;
                        }
                    }
                }

                if (w_tabcontrol_dashboard.SelectedIndex != 0)
                {
                    // Saved queries always run on the first outer tab.
                    w_tabcontrol_dashboard.SelectedIndex = 0;
                }

                OnSavedQueryEvent(preconfiguredSearch);
            }
        }

        private void TabPanelButton_Click(object sender, RoutedEventArgs e)
        {
            // The expander dock panel is a named part of the tab control's template, so it is
            // looked up through Template.FindName and not as a field.
            var dock = this.w_tabcontrol_dashboard.Template.FindName("w_dockpanel_expander", this.w_tabcontrol_dashboard) as DockPanel;

            // Checked: the tab control takes over most of the grid and the search controls move
            // into the template's dock panel; unchecked: this is reversed.
            if (((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked.Value)
            {
                if (w_tabcontrol_dashboard.SelectedIndex != 0)
                {
                    w_tabcontrol_dashboard.SelectedIndex = 0;
                }

                #region Remove controls from grid, add to dashboard panel

                var innerTabControl = this.w_tabcontrol_dashboard.SelectedContent as TabControl;
                // The first inner page is selected through both the placeholder's IsSelected and
                // the TabItem's own IsSelected.
                if (innerTabControl.SelectedIndex != 0)
                {
                    var firstInnerTab = innerTabControl.Items[0] as TabItem;
                    ((BasePlaceholder)firstInnerTab.Content).IsSelected = true;
                    firstInnerTab.IsSelected = true;
                }

                // The dockpanel should be always visible at all times.
                var tabControl = this.w_tabcontrol_dashboard;
                var mydock = this.w_dockpanel_views;
                var s_box = this.w_text_box_search;
                var s_results = this.w_label_searchesults;
                var s_channel = this.w_label_currentChannel;

                // An element can have only one parent, so each one is removed from the grid before
                // it is added to its new container.
                this.w_grid_main.Children.Remove(tabControl);
                this.w_grid_main.Children.Remove(mydock);
                this.w_grid_main.Children.Remove(s_box);
                this.w_grid_main.Children.Remove(s_results);
                this.w_grid_main.Children.Remove(s_channel);

                var children = this.w_grid_main.Children;

                // Every child still visible is collapsed, except the update banner.
                foreach (UIElement control in children)
                {
                    if (control.Visibility == System.Windows.Visibility.Visible)
                        if (!(control is DashboardUpdateControl))// NO REMOVE UPDATE CONTROL
                            control.Visibility = System.Windows.Visibility.Collapsed;
                }
                // The outer tab headers are hidden so that only the selected content remains.
                foreach (TabItem tabItem in this.w_tabcontrol_dashboard.Items)
                {
                    tabItem.Visibility = System.Windows.Visibility.Collapsed;
                }

                this.w_grid_main.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                mydock.Margin = new Thickness(0, 0, 0, 0);
                s_box.Margin = new Thickness(0, 0, 0, 0);
                s_box.VerticalAlignment = VerticalAlignment.Center;
                s_results.Margin = new Thickness(-10, 0, 0, 0);
                s_results.VerticalAlignment = VerticalAlignment.Center;
                s_channel.Margin = new Thickness(0, 0, 0, 0);

                // The tab control is placed at row 1, column 0, and spans two rows and two
                // columns.
                Grid.SetRow(tabControl, 1);
                Grid.SetColumn(tabControl, 0);
                Grid.SetRowSpan(tabControl, 2);
                Grid.SetColumnSpan(tabControl, 2);

                this.w_grid_main.Children.Add(tabControl);
                // The view toggles, search box and labels move into the expander dock panel.
                dock.Children.Add(mydock);
                dock.Children.Add(s_box);
                dock.Children.Add(s_results);
                dock.Children.Add(s_channel);

                #endregion
            }
            else
            {
                // moves out of the "nested" grid and into the "main" grid.
                // The dockpanel should be always visible at all times.
                var tabControl = this.w_tabcontrol_dashboard;
                var mydock = this.w_dockpanel_views;
                var s_box = this.w_text_box_search;
                var s_results = this.w_label_searchesults;
                var s_channel = this.w_label_currentChannel;
                // Moves the tab control and the search controls back into the main grid.
                this.w_grid_main.Children.Remove(tabControl);

                dock.Children.Remove(mydock);
                dock.Children.Remove(s_box);
                dock.Children.Remove(s_results);
                dock.Children.Remove(s_channel);

                var children = this.w_grid_main.Children;
                // Every collapsed child of the main grid is made visible again.
                foreach (UIElement control in children)
                {
                    if (control.Visibility == System.Windows.Visibility.Collapsed)
                        control.Visibility = System.Windows.Visibility.Visible;
                }
                foreach (TabItem tabItem in this.w_tabcontrol_dashboard.Items)
                {
                    tabItem.Visibility = System.Windows.Visibility.Visible;
                }

                // The margins and rows restored here are the fixed layout values used outside
                // expanded mode.
                mydock.Margin = new Thickness(0, 45, 190, 0);
                s_box.Margin = new Thickness(0, 10, 140, 0);
                s_box.VerticalAlignment = VerticalAlignment.Top;
                s_results.Margin = new Thickness(0, 10, 40, 0);
                s_results.VerticalAlignment = VerticalAlignment.Top;
                s_channel.Margin = new Thickness(0, 45, 30, 0);

                Grid.SetRow(tabControl, 2);
                Grid.SetColumn(tabControl, 1);
                Grid.SetRow(mydock, 1);
                Grid.SetRow(s_box, 1);
                Grid.SetColumn(s_results, 1);

                this.w_grid_main.Children.Add(tabControl);
                this.w_grid_main.Children.Add(mydock);
                this.w_grid_main.Children.Add(s_box);
                this.w_grid_main.Children.Add(s_results);
                this.w_grid_main.Children.Add(s_channel);
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // OnSourceInitialized runs before Loaded, so m_notifyIcon already exists when it is
            // made visible here.
            SplashScreenDialog.EndShow();
            this.m_notifyIcon.Visible = true;
        }

        private void w_label_currentChannel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (OnChannelResetEvent != null)
            {
                // The channel reset always takes place on the first outer tab and its first inner
                // page.
                if (w_tabcontrol_dashboard.SelectedIndex != 0)
                {
                    w_tabcontrol_dashboard.SelectedIndex = 0;
                }

                // Need to clear because it needs to fetch a new dataset!

                var innerTabControl = this.w_tabcontrol_dashboard.SelectedContent as TabControl;
                var firstInnerTab = innerTabControl.Items[0] as TabItem;
                ((BasePlaceholder)firstInnerTab.Content).IsSelected = true;
                firstInnerTab.IsSelected = true;

                var item = sender as FrameworkElement;
                // The label's DataContext is the browse control assigned in the constructor, and
                // its CurrentChannel is the channel that gets reset.
                var broChannel = item.DataContext as BrowseControl;
                Channel channel = broChannel.CurrentChannel;
                OnChannelResetEvent(channel);
            }
        }
        #endregion

        #region NotifyIcon

        /// <summary>
        /// Utility helper function sets notification icon settings
        /// </summary>
        public void SetupNotifyIconControl()
        {
            // Called once from OnSourceInitialized; a second call would subscribe both handlers
            // again and replace the icon.
            this.StateChanged += MainWindow_StateChanged;
            this.Closing += MainWindow_Closing;

            m_notifyIcon = new System.Windows.Forms.NotifyIcon();
            {
                m_notifyIcon.Text = "ZalviRa Dashboard";
                // The icon is loaded from the embedded "Dashboard_2.ico" resource of this
                // assembly.
                m_notifyIcon.Icon = new System.Drawing.Icon(WinUtil.Directory.getResourceStream(System.Reflection.Assembly.GetExecutingAssembly(), "Dashboard_2.ico"));

                m_notifyIcon.MouseDoubleClick +=
                    new System.Windows.Forms.MouseEventHandler(
                        m_notifyIcon_MouseDoubleClick);

                System.Windows.Forms.ContextMenu contextMenu = new System.Windows.Forms.ContextMenu();
                System.Windows.Forms.MenuItem systemTray_menuItem_show = new System.Windows.Forms.MenuItem();
                systemTray_menuItem_show.Click += new EventHandler(systemTray_menuItem_show_Click);
                systemTray_menuItem_show.Text = "Show";

                menuItem_licenseRelease = new System.Windows.Forms.MenuItem();
                menuItem_licenseRelease.Click += new EventHandler(systemTray_menuItem_licenseRelease_Click);
                menuItem_licenseRelease.Text = "Release License";

                menuItem_licenseGet = new System.Windows.Forms.MenuItem();
                menuItem_licenseGet.Click += new EventHandler(systemTray_menuItem_licenseCheckout_Click);
                menuItem_licenseGet.Text = "Get License";

                // The initial visibility follows the current license state, and
                // UpdateSystemTrayMenu keeps it in step later on.
                if (Context.Current.IsLicense())
                {
                    menuItem_licenseRelease.Visible = true;
                    menuItem_licenseGet.Visible = false;
                }
                else
                {
                    menuItem_licenseRelease.Visible = false;
                    menuItem_licenseGet.Visible = true;
                }

                System.Windows.Forms.MenuItem systemTray_menuItem_close = new System.Windows.Forms.MenuItem();
                systemTray_menuItem_close.Click += new EventHandler(systemTray_menuItem_close_Click);
                systemTray_menuItem_close.Text = "Exit";

                contextMenu.MenuItems.Add(systemTray_menuItem_show);
                contextMenu.MenuItems.Add(menuItem_licenseRelease);
                contextMenu.MenuItems.Add(menuItem_licenseGet);
                // In a WinForms ContextMenu, a "-" item shows up as a separator line.
                contextMenu.MenuItems.Add("-");
                contextMenu.MenuItems.Add(systemTray_menuItem_close);

                m_notifyIcon.ContextMenu = contextMenu;
            }
        }


        private void m_notifyIcon_MouseDoubleClick(object sender,
            System.Windows.Forms.MouseEventArgs e)
        {
            //This will restore the Dashboard window!
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Only a left double-click restores the window. WndProc and the tray Show item
                // build such an event to reuse this path. If the window was minimized, setting
                // Normal raises StateChanged, which calls DisplayMainWindow and queues a checkout.
                this.Show();
                this.WindowState = WindowState.Normal;
                this.Activate();
                this.Focus();
            }
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // During logout the close goes ahead untouched. Otherwise, a window already in the
            // tray really closes, and a visible one is minimized and hidden instead.
            if (!isLogout)
            {
                if (m_bIsInSystemTray)
                {
                    CloseNotifyControl();
                    e.Cancel = false;
                }
                else
                {
                    if (Context.Current.IsLicense())
                    {
                        // The prompt defaults to No, so dismissing it keeps the license.
                        if (MessageBox.Show(this, "Do you want to release your license?", "ZalviRa Dashboard", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No, MessageBoxOptions.None) == MessageBoxResult.Yes)
                        {
                            ThreadPool.QueueUserWorkItem(new WaitCallback(Helpers.License.UncheckoutLicense));

                            // Stop then Start restarts the countdown, so the next automatic
                            // checkout comes a full interval after the release.
                            licenseTimer.Stop(); // Force the clock to reset
                            licenseTimer.Start();
                        }
                    }

                    log.Debug("Reset license timer");

                    // Cancelling the close keeps the application running in the tray.
                    e.Cancel = true;
                    this.WindowState = WindowState.Minimized;
                    HideMainWindow();
                }
            }
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            // Only the return to Normal is handled; minimizing does not hide the window by itself.
            if (WindowState == WindowState.Normal)
            {
                DisplayMainWindow();
                ThreadPool.QueueUserWorkItem(new WaitCallback(Helpers.License.CheckoutLicense));
            }
        }

        private void UpdateSystemTrayMenu()
        {
            // The tray menu is a WinForms object, so the visibility change is marshalled to the UI
            // thread.
            Dispatcher.Invoke(new Action(() =>
            {
                if (Context.Current.IsLicense())
                {
                    if (menuItem_licenseGet != null)
                        menuItem_licenseGet.Visible = false;

                    if (menuItem_licenseRelease != null)
                        menuItem_licenseRelease.Visible = true;
                }
                else
                {
                    if (menuItem_licenseGet != null)
                        menuItem_licenseGet.Visible = true;

                    if (menuItem_licenseRelease != null)
                        menuItem_licenseRelease.Visible = false;
                }
            }), null);

            // This will turn the license button either red or green
            LicenseStatus.IsLicensed = Context.Current.IsLicense();
        }

        /// <summary>
        /// Utility helper to put application in system tray
        /// </summary>
        public void HideMainWindow()
        {
            // The flag is set first so that license ticks stop at once. The embedded control is
            // disposed while hidden, and DisplayMainWindow repopulates it.
            m_bIsInSystemTray = true;
            if (mainBrowseControl.w_embedded_gl_control != null)
            {
                mainBrowseControl.w_embedded_gl_control.Dispose();
            }

            // Tool-window style together with ShowInTaskbar false keeps the hidden window off the
            // taskbar.
            this.WindowStyle = WindowStyle.ToolWindow;
            this.ShowInTaskbar = false;
            this.Visibility = System.Windows.Visibility.Hidden;
            this.Hide();
        }

        /// <summary>
        /// Utility helper to put application in default screen mode
        /// </summary>
        public void DisplayMainWindow()
        {
            m_bIsInSystemTray = false;

            // HideMainWindow disposed the embedded control, so viewport view has to rebuild it.
            if (mainBrowseControl.CurrentView == CurrentViewEnum.ViewportView)
            {
                mainBrowseControl.EmbeddedControlPopulate();
            }

            this.WindowStyle = WindowStyle.ThreeDBorderWindow;
            this.ShowInTaskbar = true;
        }

        private void CloseNotifyControl()
        {
            // Setting the field to null makes further calls do nothing; both MainWindow_Closing
            // and OnClosed can reach this method.
            if (m_notifyIcon != null)
            {
                m_notifyIcon.Visible = false;
                m_notifyIcon.Icon = null;
                m_notifyIcon.Dispose();
                m_notifyIcon = null;
            }
        }
        #endregion

        #region notify Icon switchBoard
        /// <summary>
        /// Win32 API that returns the system double-click time in milliseconds.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetDoubleClickTime();
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The HwndSource exists only once SourceInitialized runs, so the hook and the tray
            // icon are set up here and not in the constructor.
            base.OnSourceInitialized(e);

            System.Windows.Interop.HwndSource source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;

            source.AddHook(WndProc);

            SetupNotifyIconControl();
        }

        /// <summary>
        /// Switchboard for notification handling based on message
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            handled = false;

            // Receiving this message id restores the window, as if the tray icon had been left
            // double-clicked.
            if( msg == (int)ApplicationRunningHelper.m_uiMessage)
            {
                this.m_notifyIcon_MouseDoubleClick(null, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 2, 0, 0, 0));
                handled = true;
            }
            
            // Always returns zero; the handled flag tells WPF whether the message was consumed.
            return IntPtr.Zero;
        }
        #endregion

        #region Menu Item Handlers

        private void MenuItem_LogOut_Click(object sender, RoutedEventArgs e)
        {
            // The flag has to be set before Shutdown so that MainWindow_Closing lets the window
            // close.
            isLogout = true;

            Context.LogOut();
            Application.Current.Shutdown();
        }

        private void MenuItem_About_Click(object sender, RoutedEventArgs e)
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var args = string.Format("ZalviRa Dashboard\r\nVersion {0}\r\n\r\nCopyright 2017\r\nZalviRa, Inc.", version);

            var dialog = new About(args) { ShowInTaskbar = false, Owner = this };
            dialog.ShowDialog();
        }

        private void MenuItem_Help_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the "URL_Help" app setting; an empty value or a failed Process.Start shows
                // the same warning box.
                var feedback_url = System.Configuration.ConfigurationManager.AppSettings.Get("URL_Help");

                if (!string.IsNullOrEmpty(feedback_url))
                    System.Diagnostics.Process.Start(feedback_url);
                else
                    System.Windows.MessageBox.Show("Help link not found in configuration file.  See http://help.example", "Developer Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception) //If process can't launch, keep user in Dashboard
            {
                System.Windows.MessageBox.Show("Help link not found in configuration file.  See http://help.example", "Developer Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void MenuItem_ConfigurePaths_Click(object sender, RoutedEventArgs e)
        {
            ConfigurePaths pathWindow = new ConfigurePaths();
            pathWindow.Owner = Application.Current.MainWindow;
            // The overlay covers the window while the modal dialog is open, and is removed once
            // ShowDialog returns.
            w_rectangle_overlay.Visibility = Visibility.Visible;
            pathWindow.ShowDialog();
            w_rectangle_overlay.Visibility = Visibility.Collapsed;
        }

        private void w_radioButton_Revit_Click(object sender, RoutedEventArgs e)
        {
            Context.Current.DefaultApp = DefaultDragDropBehavior.Revit;
            // Choosing this behavior also resets FailedRevitDragDrops to 0.
            Context.Current.FailedRevitDragDrops = 0;
            MessageBox.Show("Drag and Drop behavior is now enabled for Autodesk Revit (versions 2013 and higher)");
        }

        private void w_radioButton_Other_Click(object sender, RoutedEventArgs e)
        {
            Context.Current.DefaultApp = DefaultDragDropBehavior.Other;
        }

        private void w_radioButton_Autodetect_Click(object sender, RoutedEventArgs e)
        {
            Context.Current.DefaultApp = DefaultDragDropBehavior.Autodetect;
        }

        private void w_toggle_list_Click(object sender, RoutedEventArgs e)
        {
            mainBrowseControl.CurrentView = CurrentViewEnum.ListView;
        }

        private void w_toggle_icon_Click(object sender, RoutedEventArgs e)
        {
            mainBrowseControl.CurrentView = CurrentViewEnum.IconView;
        }

        private void w_toggle_viewport_Click(object sender, RoutedEventArgs e)
        {
            mainBrowseControl.CurrentView = CurrentViewEnum.ViewportView;
        }

        public void SelectAutodetect()
        {
            // Setting IsChecked from code does not raise Click, so DefaultApp is also assigned
            // here directly.
            this.w_radioButton_Autodetect.IsChecked = true;
            Context.Current.DefaultApp = DefaultDragDropBehavior.Autodetect;
        }

        #endregion

        #region System Tray Handlers

        void systemTray_menuItem_close_Click(Object sender, EventArgs e)
        {
            // Close goes through MainWindow_Closing, so it hides a visible window and really
            // closes one that is in the tray.
            this.Close();
        }

        void systemTray_menuItem_show_Click(Object sender, EventArgs e)
        {
            // Builds a left double-click so the tray icon's restore path is reused.
            this.m_notifyIcon_MouseDoubleClick(null, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 2, 0, 0, 0));
        }

        void systemTray_menuItem_licenseCheckout_Click(Object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(Helpers.License.CheckoutLicense));
        }

        void systemTray_menuItem_licenseRelease_Click(Object sender, EventArgs e)
        {
            // The release runs on a pool thread, and the timer restart delays the next automatic
            // checkout by a full interval.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Helpers.License.UncheckoutLicense));

            licenseTimer.Stop(); // Force the clock to reset
            licenseTimer.Start();

            log.Debug("Reset license timer");
        }
        #endregion

        #region External Browse Event Handlers
        private void ReloadAccountTab(object sender, RoutedEventArgs e)
        {
            // Reload Account Manager control iframe
            if (MainWindow.AccountTabClicked != null)
            {
                // Unlike the tab selection handler, this raises the reload whether or not an error
                // flag is set.
                MainWindow.AccountTabClicked();
            }
        }

        private void ReloadStoreTab(object sender, RoutedEventArgs e)
        {
            // Reload Shopper iframe
            if (MainWindow.StoreTabClicked != null)
            {
                // Raised unconditionally, just as in ReloadAccountTab.
                MainWindow.StoreTabClicked(); // Reload Shopper / iframe
            }
        }

        #endregion

        #region changes license behaviors
        private void w_radioButton_licenseDetect_Automatic_Click(object sender, RoutedEventArgs e)
        {
            Context.Current.Session.AutodetectLicenses = true;
        }

        private void w_radioButton_licenseDetect_Manual_Click(object sender, RoutedEventArgs e)
        {
            Context.Current.Session.AutodetectLicenses = false;
        }
        #endregion

        protected void AddProxyHanders(WCFTesting.WCFIAdminServiceClient client)
        {
            // Passed to CreateWCFProxy as a callback, so the completion handler is attached before
            // GetUserRolesAsync is called.
            client.GetUserRolesCompleted += client_GetUserRolesCompleted;
        }

        protected void client_GetUserRolesCompleted(object sender, WCFTesting.GetUserRolesCompletedEventArgs e)
        {
            try
            {
                log.Debug("Completed retrieving user roles/permissions");
                if (e.Error == null)
                {
                    // On success the result replaces the user roles; on a reported error or a
                    // thrown exception, "User" is added to the existing list.
                    ObservableCollection<string> temp = e.Result;
                    Context.Current.UserRoles = temp.ToList();
                }
                else
                {
                    Context.Current.UserRoles.Add("User");
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                Context.Current.UserRoles.Add("User");
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
            
        }

        #region custom updates
        public void LoadCreationLoader()
        {
            // The first call only clears m_CreatorInitialLoad; every later call opens the creator
            // panel.
            if (!m_CreatorInitialLoad)
            {
                // The loader control is created once and placed as the only child of
                // w_grid_Creator.
                if (this.loaderControl == null)
                {
                    this.loaderControl = new Dashboard.Controls.CreationLoaderControl();
                    this.w_grid_Creator.Children.Clear();
                    this.w_grid_Creator.Children.Add(this.loaderControl);
                }

                this.loaderControl.isExpanded = true;
                this.w_border_Creator.BeginStoryboard((Storyboard)this.Resources["slideInCreator"]);
                ReportingHelper.ReportCreationUI(CreationUIReport.CreationActionEnum.open);

                // Opening the creator switches the browse control to the "Custom RPCs" channel.
                Channel customRpcChannel = ChannelService.GetChannel("Custom RPCs");
                OnChannelResetEvent(customRpcChannel);
            }
            m_CreatorInitialLoad = false;
        }

        public void UnloadCreationLoader()
        {
            // The slide-out and the close report happen only while the loader is expanded.
            if ((this.loaderControl != null) && (this.loaderControl.isExpanded == true))
            {
                this.w_border_Creator.BeginStoryboard((Storyboard)this.Resources["slideOutCreator"]);
                ReportingHelper.ReportCreationUI(CreationUIReport.CreationActionEnum.close);
                this.loaderControl.isExpanded = false;
            }
        }

        public void LoadTagEditor() //Move us out of the Creator Control, into the Tag Editor control.
        {
            try
            {
                // If the selected channel content is not a BrowseListView, browseTab is null, and
                // the resulting exception is logged at debug level.
                BrowseListView browseTab = mainBrowseControl.w_tabcontrol_channels.SelectedContent as BrowseListView;
                // Must make sure that content is properly captured 

                IList<Contents> list = new List<Contents>();
                if (browseTab.w_listView_contents.SelectedItems.Count > 0)
                {
                    foreach (Content content in browseTab.w_listView_contents.SelectedItems)
                    {
                        // Each selected Content contributes its ContentReference; with no
                        // selection the editor gets an empty list.
                        list.Add(content.ContentReference);
                    }
                }

                // An existing editor is reinitialized with the new selection instead of being
                // rebuilt.
                if (this.tagControl != null)
                {
                    this.tagControl.ReinitializeTagControl(list);
                }
                else
                {
                    this.tagControl = new ModifyTagControl(list);
                    this.w_grid_Editor.Children.Clear();
                    this.w_grid_Editor.Children.Add(this.tagControl);
                }

                this.tagControl.IsExpanded = true;
                this.w_grid_Editor.BeginStoryboard((Storyboard)this.Resources["slideInEditor"]);

                ReportingHelper.ReportTagUI(TagUIReport.TagActionEnum.open);
                // The tag editor does not run alongside viewport view: that view switches to icon
                // view, and the viewport toggle stays disabled until UnloadTagEditor.
                if (mainBrowseControl.CurrentView == CurrentViewEnum.ViewportView)
                {
                    mainBrowseControl.CurrentView = CurrentViewEnum.IconView;
                }
                this.w_toggle_viewport.IsEnabled = false;
            }
            catch (Exception ex)
            {
                log.Debug(ex.ToString());
            }
        }

        public void UnloadTagEditor(bool toggleBrowse = false)
        {
            if ((this.tagControl != null) && (this.tagControl.IsExpanded == true))
            {
                // With toggleBrowse set, the first inner page is selected again before the editor
                // slides out.
                if (toggleBrowse)
                {
                    TabControl w_mainTabControl = this.w_tabcontrol_dashboard.SelectedContent as TabControl;
                    TabItem firstTab = w_mainTabControl.Items[0] as TabItem;
                    ((BasePlaceholder)firstTab.Content).IsSelected = true;
                    firstTab.IsSelected = true;
                }

                this.w_grid_Editor.BeginStoryboard((Storyboard)this.Resources["slideOutEditor"]);
                this.tagControl.IsExpanded = false;

                ReportingHelper.ReportTagUI(TagUIReport.TagActionEnum.close);
                this.w_toggle_viewport.IsEnabled = true;
            }
        }
        #endregion

        #region BrowseListView Events
        /// <summary>
        /// Used to handle Single Click behavior to actually ADD (TOGGLE) individual content to Creator. Also, direct toggle GL Control when in viewport
        /// </summary>
        private void ListViewItem_SingleClick(object sender, RoutedEventArgs e)
        {
            // A new click stops any pending decision; the click count is kept and the timer is
            // restarted below.
            doubleClickTimer.Stop();

            try
            {
                // BeginInvoke lets the current routed event finish before the selection is read.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TabControl w_mainTabControl = this.w_tabcontrol_dashboard.SelectedContent as TabControl;
                    TabItem selectedTabItem = w_mainTabControl.SelectedItem as TabItem;
                    ListViewItemEventArgs args = e as ListViewItemEventArgs;

                    // On the tag editor page, event arguments reinitialize the editor; without
                    // them, the first inner page is selected instead.
                    if ((selectedTabItem.Content is ModifyTagPlaceholder) && (this.tagControl != null)) //if on Tag Editor
                    {
                        if (args != null)
                        {
                            IList<Contents> list = args.SelectedContents;
                            this.tagControl.ReinitializeTagControl(list);
                        }
                        else
                        {
                            TabItem firstTab = w_mainTabControl.Items[0] as TabItem;
                            ((BasePlaceholder)firstTab.Content).IsSelected = true;
                            firstTab.IsSelected = true;
                        }
                    }

                    //check if single click happens for gl control
                    if ((args != null) && (mainBrowseControl.CurrentView == CurrentViewEnum.ViewportView))
                    {
                        // In viewport view the last selected item is opened directly, and only
                        // when its file name ends with ".rpc" (case-sensitive).
                        if (args.SelectedContents.Count > 0)
                        {
                            ZalviRa.Elements.Hydrogen.Domain.Contents content = args.SelectedContents.Last();
                            if ((mainBrowseControl.w_embedded_gl_control != null) && (content.Filename.EndsWith(".rpc")))
                            {
                                mainBrowseControl.w_embedded_gl_control.OpenRPC(content);
                            }
                        }
                    }
                    else
                    {
                        //track singleclick as part of doubleclick check
                        ++mouseClickCount;
                        // Example with a 500 ms double-click time: a first click sets the count to
                        // 1 and starts the timer; a second click 200 ms later stops it, sets the
                        // count to 2 and restarts it; 500 ms later the timer decides.
                        mouseDoubleClickItem = args.DoubledClicked;
                        doubleClickTimer.Start();
                    }

                    //pass in selected content for drag drop preview reference
                    if (args.SelectedContents.Count > 0)
                    {
                        // The last selected item is handed to the embedded control for the
                        // drag-and-drop preview.
                        mainBrowseControl.w_embedded_gl_control.lastClickedContent = args.SelectedContents.Last();
                    }
                }), null);
            }
            catch (Exception ex)
            {
                log.Debug(ex.ToString());
            }
        }

        /// <summary>
        /// Double click doesn't check selected content or pass into modify tag, it does let us distinguish a single click that happen as part of double-double click event
        /// </summary>
        private void doubleClickTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // This runs on a pool thread, when no further click arrived within the
                // double-click time.
                log.Info("Double click time is: " + GetDoubleClickTime());
                doubleClickTimer.Stop();
                log.Info("mouseDoubleClickItem is " + mouseDoubleClickItem);
                // It counts as a double click only when more than one click was counted and the
                // last one reported DoubledClicked.
                if ((mouseClickCount > 1) && (mouseDoubleClickItem))
                {
                    log.Info("I'M A DOUBLE CLICK");
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TabControl w_mainTabControl = this.w_tabcontrol_dashboard.SelectedContent as TabControl;
                        TabItem selectedTabItem = w_mainTabControl.SelectedItem as TabItem;
                    }), null);
                }
                else
                {
                    log.Info("I'M A SINGLE CLICK");
                }
                // Both values are reset, so the next click starts a new count.
                mouseClickCount = 0;
                mouseDoubleClickItem = false;
            }
            catch (Exception ex)
            {
                log.Debug(ex.ToString());
            }
        }

        /// <summary>
        /// Used to handle Tab Click behavior which cycles creator tabs..
        /// </summary>
        private void ListViewItem_TabClick(object sender, RoutedEventArgs e)
        {
            doubleClickTimer.Stop();
            try
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TabControl w_mainTabControl = this.w_tabcontrol_dashboard.SelectedContent as TabControl;
                    TabItem selectedTabItem = w_mainTabControl.SelectedItem as TabItem;
                    ListViewItemEventArgs args = e as ListViewItemEventArgs;

                    // On the tag editor page the editor is reinitialized from the event's
                    // selection.
                    if ((selectedTabItem.Content is ModifyTagPlaceholder) && (args != null)) //if on Tag Editor
                    {
                        IList<Contents> list = args.SelectedContents;
                        this.tagControl.ReinitializeTagControl(list);
                    }

                    if ((args != null) && (mainBrowseControl.CurrentView == CurrentViewEnum.ViewportView))
                    {
                        if (args.SelectedContents.Count > 0)
                        {
                            Contents content = args.SelectedContents.Last();
                            if ((mainBrowseControl.w_embedded_gl_control != null) && (content.Filename.EndsWith(".rpc")))
                            {
                                mainBrowseControl.w_embedded_gl_control.OpenRPC(content);
                            }
                        }
                    }
                    else
                    //IF NOT VIEWPORT ( since clickTab goes ahead and adds an item, we don't need to "hold" the click as a possible double click), add it now
                    {
                        //track as a single click for doubleclick check
                        ++mouseClickCount;
                        // Counted the same way as a single click, so a tab click also takes part
                        // in the double-click check.
                        mouseDoubleClickItem = args.DoubledClicked;
                        doubleClickTimer.Start();
                    }
                }), null);
            }
            catch (Exception ex)
            {
                log.Debug(ex.ToString());
            }

        }
        /// <summary>
        /// Fixes load bug where searching twice with no new contents wouldn't load
        /// </summary>
        private void ChannelTab_SelectionChanged(object sender, RoutedEventArgs e)
        {
            doubleClickTimer.Stop();
            try
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TabControl w_mainTabControl = this.w_tabcontrol_dashboard.SelectedContent as TabControl;
                    TabItem selectedTabItem = w_mainTabControl.SelectedItem as TabItem;

                    // When a channel tab changes on the tag editor page: a collapsed editor is
                    // loaded from the current selection, while an expanded one is reset to an
                    // empty list.
                    if (selectedTabItem.Content is ModifyTagPlaceholder) //if on Tag Editor
                    {
                        if (!tagControl.IsExpanded) //if we are on modify tags because we searched channel, but we needed to go to a new tab to add contents, reset our tags to empty.
                        {
                            LoadTagEditor();
                        }
                        else //slide tabs out, and launch tags for selectcontents
                        {
                            IList<Contents> list = new List<Contents>();
                            this.tagControl.ReinitializeTagControl(list);
                        }
                    }

                    e.Handled = true;
                }), null);
            }
            catch (Exception ex)
            {
                log.Debug(ex.ToString());
            }
        }
        #endregion

        #region Units Handler
        private void LicenseWindow_OpenStoreTab()
        {
            // Selects the third outer tab.
            this.w_tabcontrol_dashboard.SelectedIndex = 2;
        }

        private void w_radioButton_Height_Feet_Click(object sender, RoutedEventArgs e)
        {
            log.Debug("Default height units set: Feet");
            // Each units handler stores the choice, checks only its own radio button and clears
            // the other three.
            Context.Current.DefaultHeightUnits = Units.Feet;
            w_radioButton_feet.IsChecked = true;
            w_radioButton_centimeters.IsChecked = false;
            w_radioButton_meters.IsChecked = false;
            w_radioButton_inches.IsChecked = false;
            
            if (OnCreationHeightDefaultChanged != null)
            {
                //Send a "event" for the browse controls.
                OnCreationHeightDefaultChanged();
            }
        }

        private void w_radioButton_Height_Inches_Click(object sender, RoutedEventArgs e)
        {
            log.Debug("Default height units set: Inches");
            Context.Current.DefaultHeightUnits = Units.Inch;
            w_radioButton_inches.IsChecked = true;
            w_radioButton_centimeters.IsChecked = false;
            w_radioButton_meters.IsChecked = false;
            w_radioButton_feet.IsChecked = false;

            if (OnCreationHeightDefaultChanged != null)
            {
                //Send a "event" for the browse controls.
                OnCreationHeightDefaultChanged();
            }
        }

        private void w_radioButton_Height_Meters_Click(object sender, RoutedEventArgs e)
        {
            log.Debug("Default height units set: Meters");
            Context.Current.DefaultHeightUnits = Units.Meter;
            w_radioButton_meters.IsChecked = true;
            w_radioButton_centimeters.IsChecked = false;
            w_radioButton_feet.IsChecked = false;
            w_radioButton_inches.IsChecked = false;

            if (OnCreationHeightDefaultChanged != null)
            {
                //Send a "event" for the browse controls.
                OnCreationHeightDefaultChanged();
            }
        }

        private void w_radioButton_Height_Centimeters_Click(object sender, RoutedEventArgs e)
        {
            log.Debug("Default height units set: Centimeters");
            Context.Current.DefaultHeightUnits = Units.Cm;
            w_radioButton_centimeters.IsChecked = true;
            w_radioButton_meters.IsChecked = false;
            w_radioButton_feet.IsChecked = false;
            w_radioButton_inches.IsChecked = false;

            if (OnCreationHeightDefaultChanged != null)
            {
                //Send a "event" for the browse controls.
                OnCreationHeightDefaultChanged();
            }
        }
        #endregion

        #region Automatic Dashboard Updating Events
        private void DashboardUpdateReady(WinUtil.Net.DownloadItem sender, string file, string download_guid = "")
        {
            // Runs on the UI thread, since it is called both from the download event and from the
            // beacon handler.
            this.Dispatcher.Invoke(new Action(() =>
            {
                var dbControl = new DashboardUpdateControl();
                // TabPanelButton_Click does not collapse this control when it hides the rest of
                // the grid.
                // One banner at a time: a later notice only renames its file.
                if (!Context.Current.UpdateNotifierShowing)
                {
                    this.w_grid_main.Children.Insert(0, dbControl);
                    Context.Current.UpdateNotifierShowing = true;
                }

                // rename the downloaded file back to its original name.
                string downloadExtension = ".download";
                // Strips the suffix: "setup.exe.download" (18 characters) minus ".download" (9)
                // becomes "setup.exe". File.Move throws if that name already exists.
                if (file.EndsWith(downloadExtension))
                {
                    System.IO.File.Move(file, file.Remove(file.Length - downloadExtension.Length));
                }
            }), null);
        }
        #endregion

        #region Dev Settings

        private void LoginHelper_TurnOffAutomaticLicenseCheck()
        {
            // Automatic checkouts stop until TurnOnAutomaticLicenseCheck turns the timer back on.
            licenseTimer.Enabled = false;
            log.Info("License auto-checking has been disabled.  (Happens when kicked off a license)");
            // The re-enable handler is attached here, each time checking is turned off.
            Helpers.License.TurnOnAutomaticLicenseCheck += this.LoginHelper_TurnOnAutomaticLicenseCheck;

            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // The license window opens through its click handler, which needs the button
                    // as sender to place the window; the event arguments are not used.
                    w_button_licenses_Click(w_button_licenses, null);
                }
                catch (Exception ex)
                {
                    log.Error("Failed attempt to show license window.", ex);
                }
            }), null);
        }

        private void LoginHelper_TurnOnAutomaticLicenseCheck()
        {
            // Turns the timer back on only if it is off, so a repeated call leaves it running and
            // logs nothing.
            if (licenseTimer.Enabled == false)
            {
                licenseTimer.Enabled = true;
                log.Info("License auto-checking has been re-enabled!  (Happens when user activates Dashboard window)");
            }
        }

        private void w_menuItem_Upload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Queues the same push that the sync timer runs, on demand.
                Synchronization.QueueWorker(new WaitCallback(ArgonSync.PushAllUnsynchronizedContent));
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void w_menuItem_Report_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportingHelper.ReportUsage();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion

        #region Argon Sync Event Handlers
        private void ArgonSync_OnSyncTimerDisable()
        {
            // Stopping the timer halts automatic pushes until OnSyncTimerEnable.
            syncTimer.Stop();
        }

        private void ArgonSync_OnSyncTimerEnable()
        {
            double syncInterval = 300000; // 5 Minutes
            // The interval is looked up again by the current failure count, so each enable can
            // change the delay.
            Context.SyncIntervals.TryGetValue(Context.Current.SYNC_FAILURE_COUNT, out syncInterval);
            syncTimer.Interval = syncInterval;

            // The first enable also marks the initial scan complete and tells the loader control,
            // if it exists.
            if (Context.Current.INITIAL_SCAN_COMPLETE == false)
            {
                Context.Current.INITIAL_SCAN_COMPLETE = true;

                if (this.loaderControl != null)
                {
                    this.loaderControl.InitialSyncComplete = true;
                }
            }
            // Stop then Start restarts the countdown with the new interval.
            syncTimer.Stop();
            syncTimer.Start();
        }
        #endregion
    }
}
