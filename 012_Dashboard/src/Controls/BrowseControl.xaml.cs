/*
 * Hosts one tab per content channel and fills the selected tab's list from Lucene queries, loading
 * results a page at a time. User actions update or reset the paging state and then call
 * CreateQuery: tab switches, typed and saved searches, the local toggle, tag checks, the inverted
 * filter, scrolling and resizing. CreateQuery builds the query text and enqueues a bundle
 * describing a page range. A thread-pool loop in WaitForSearch dequeues bundles and skips ranges
 * whose pages were already fetched; ThreadStartingPoint runs the queries and hands each page to
 * the dispatcher for insertion. Sync and tagging events patch the selected tab's items and tags,
 * and download events update the session's recent-downloads list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Data;
using ZalviRa.Dashboard.Utility.Models;
using static ZalviRa.Dashboard.Utility.IntermediateServices;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Lithium.Service;
using Dashboard.Components;
using Dashboard.Helpers;
using Dashboard.Models;
using Common.Logging;
using System.Threading;
using System.IO;
using WinUtil.Net;
using System.Net;
using Dashboard;
using System.Windows.Documents;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using System.Timers;

namespace Dashboard.Controls
{
    public partial class BrowseControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised through OnPropertyChanged by the property setters below that compare old and new
        /// values before storing.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        public delegate void FailedDownloadHandler(string filename);
        /// <summary>
        /// Raised from Downloader_DownloadDataCompleted when a finished download turns out to be
        /// zero bytes; the constructor subscribes RemoveItemFromRecentDownloads to it.
        /// </summary>
        public event FailedDownloadHandler FailedDownload;

        #region Private members

        private static readonly ILog log = LogManager.GetLogger(typeof(BrowseControl));
        /// <summary>
        /// Tags shown in the filter list; checked entries become required clauses in CreateQuery,
        /// or excluded ones when FilterInverted is true. PopulateTags swaps in a new instance and
        /// rebinds w_listview_tags to it.
        /// </summary>
        private ObservableCollection<TagModel> TagCollection = new ObservableCollection<TagModel>();
        private LuceneService m_luceneService;
        /// <summary>
        /// Pending search bundles produced by CreateQuery and consumed by the WaitForSearch loop; a
        /// null entry ends that loop (see Close).
        /// </summary>
        private WinUtil.Helpers.Queue<object> m_queueOfSearches = new WinUtil.Helpers.Queue<object>();
        /// <summary>
        /// Page numbers already fetched for the current result set; WaitForSearch consults it to
        /// skip repeated ranges, and every reset path clears it together with the queue.
        /// </summary>
        private HashSet<int> m_hashsetOfProcessedPages = new HashSet<int>();
        /// <summary>
        /// Next page index to request; CreateQuery advances it by the number of pages it enqueues,
        /// before those pages are actually fetched.
        /// </summary>
        private int m_pageNumber = 0;
        private int m_channelCount = 0;
        private string m_currentSearch = null;
        /// <summary>
        /// True while a saved or typed search drives a reload. It tells the tab-change handler to
        /// keep the search term, and tells LocalOnly not to issue its own query.
        /// </summary>
        private bool m_isSavedSearch = false;
        private bool m_customTabAdded = false;
        private bool m_rfaTabAdded = false;
        private TagSortEnum m_TagSortType = TagSortEnum.popular;
        private Content m_DisplayedSelectedContent = null;
        private Content m_DisplayedHoveredContent = null;
        private bool m_TagSelected = false;
        private bool m_isLocal = false;
        /// <summary>
        /// Results per Lucene page; also the stride used to compute insertion positions in
        /// ThreadStartingPoint.
        /// </summary>
        private static readonly int PAGE_COUNT = 24;
        private TextBox SearchBox = null;
        private bool m_filterOpen = false;
        private int m_resultCount = 0;
        private bool m_filterInverted = false;
        /// <summary>
        /// Storyboard for the filter panel slide; rebuilt on each click and set to null when it
        /// completes or the tab changes.
        /// </summary>
        private Storyboard m_filterStoryboard = null;
        private static readonly object _locker = new object();

        private object _locker_refresh = new object();        // for timer_elasped action on window size change
        #endregion

        #region Public members

        public bool CustomTabAdded
        {
            get { return m_customTabAdded; }
            set { m_customTabAdded = value; }
        }

        public bool RfaTabAdded
        {
            get { return m_rfaTabAdded; }
            set { m_rfaTabAdded = value; }
        }

        /// <summary>
        /// Read by CreateQuery for the query and the recent-search fields; assigned by the
        /// tab-change handler from the selected tab's header.
        /// </summary>
        public Channel CurrentChannel
        {
            get { return m_currentChannelObject; }
            set
            {
                if (m_currentChannelObject != value)
                {
                    m_currentChannelObject = value;
                    OnPropertyChanged("CurrentChannel");
                }
            }
        }

        public TagSortEnum TagSortType
        {
            get { return m_TagSortType; }
            // Re-sorting runs only on a real change, so an alphabetical sort description is never
            // added twice in a row.
            set
            {
                if (m_TagSortType != value)
                {
                    m_TagSortType = value;
                    OnPropertyChanged("TagSortType");
                    this.SortTags();
                }
            }
        }

        private CurrentViewEnum m_currentView = CurrentViewEnum.IconView;
        /// <summary>
        /// Switching view updates the embedded viewer immediately through OnViewChange.
        /// </summary>
        public CurrentViewEnum CurrentView
        {
            get { return m_currentView; }
            set
            {
                if (m_currentView != value)
                {
                    m_currentView = value;
                    OnPropertyChanged("CurrentView");
                    OnViewChange();
                }
            }
        }

        public Content DisplayedSelectedContent
        {
            get { return m_DisplayedSelectedContent; }
            set
            {
                if (m_DisplayedSelectedContent != value)
                {
                    m_DisplayedSelectedContent = value;
                    OnPropertyChanged("DisplayedSelectedContent");
                }
            }
        }

        public Content DisplayedHoveredContent
        {
            get { return m_DisplayedHoveredContent; }
            set
            {
                if (m_DisplayedHoveredContent != value)
                {
                    m_DisplayedHoveredContent = value;
                    OnPropertyChanged("DisplayedHoveredContent");
                }
            }
        }

        /// <summary>
        /// Tracks the filter panel; the click handler flips it as each slide starts, and the
        /// tab-change handler closes it.
        /// </summary>
        public bool FilterOpen
        {
            get { return m_filterOpen; }
            set
            {
                if (m_filterOpen != value)
                {
                    m_filterOpen = value;
                    OnPropertyChanged("FilterOpen");
                }
            }
        }

        /// <summary>
        /// Updated after each fetched page from the count written by the Lucene query.
        /// </summary>
        public int ResultCount
        {
            get { return m_resultCount; }
            set
            {
                if (m_resultCount != value)
                {
                    m_resultCount = value;
                    OnPropertyChanged("ResultCount");
                }
            }
        }

        public bool IsLocal
        {
            get { return m_isLocal; }
            set
            {
                if (m_isLocal != value)
                {
                    m_isLocal = value;
                    OnPropertyChanged("IsLocal");
                    // Changing locality reloads the current tab through LocalOnly, unless a saved
                    // search is driving the change.
                    this.LocalOnly();
                }
            }
        }

        public bool FilterInverted
        {
            get { return m_filterInverted; }
            set
            {
                if (m_filterInverted != value)
                {
                    m_filterInverted = value;
                    OnPropertyChanged("FilterInverted");
                    // With no tag checked the + or - operator never reaches the query, so no
                    // reload is needed.
                    if (TagCollection.Any(x => x.IsChecked))
                    {
                        this.InvertFilters();
                    }
                }
            }
        }

        /// <summary>
        /// True when the last query built by CreateQuery included at least one tag clause.
        /// </summary>
        public bool TagSelected
        {
            get { return m_TagSelected; }
            set
            {
                if (m_TagSelected != value)
                {
                    m_TagSelected = value;
                    OnPropertyChanged("TagSelected");
                }
            }
        }

        #endregion

        private Channel m_currentChannelObject;
        /// <summary>
        /// Debounce timer for resizes: each SizeChanged restarts its 1000 ms interval, so a reload
        /// happens only once the size has been stable for a second.
        /// </summary>
        private System.Timers.Timer m_timer;
        /// <summary>
        /// Set when a page query returns no items; reset by every path that starts a new result
        /// set.
        /// </summary>
        private bool m_scrolledToBottom = false;

        /// <summary>
        /// When true, the next page that arrives scrolls its list back to the first item, then the
        /// flag clears itself.
        /// </summary>
        private bool m_isPreLoaded = false;

        /// <summary>
        /// Held around each ThreadStartingPoint run started by WaitForSearch.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// Estimates how many items fill the main window, taking cells as about 135 by 170 units
        /// and adding one extra row. Example: a 1400 by 900 window gives round(10.37) = 10 columns
        /// and round(5.29) = 5 rows, so 10 × (5 + 1) = 60. Returns 0 if reading the window fails.
        /// </summary>
        private int GetTentativeContentCount()
        {
            int numOfContent = 0;
            // Dispatcher.Invoke is synchronous, so numOfContent is assigned before the method
            // returns.
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

                    // ToEven rounding sends an exact .5 ratio to the even neighbour, e.g. 1417.5 /
                    // 135 = 10.5 gives 10.
                    int intWidth = (int)Math.Round(mainWindow.ActualWidth / 135, MidpointRounding.ToEven);
                    int intHeight = (int)Math.Round(mainWindow.ActualHeight / 170, MidpointRounding.ToEven);

                    numOfContent = intWidth * (intHeight + 1);
                }
                catch (Exception ex)
                {
                    log.Error(ex.ToString());
                }
            }), null);

            return numOfContent;
        }

        /// <summary>
        /// System.Timers.Timer fires on a thread-pool thread, so the reload is marshalled to the
        /// dispatcher. Stopping first turns the auto-repeating timer into a one-shot per burst of
        /// resizes.
        /// </summary>
        private void m_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_timer.Stop();
            lock (_locker_refresh)
            {
                // CreateQuery(true) marks the search as continuing: the pages needed for the new
                // size are appended to the current list, and the run is not reported through
                // ReportingHelper.ReportSearch.
                Dispatcher.Invoke(new Action(() =>
                {
                    this.CreateQuery(true);
                }));
            }
        }

        /// <summary>
        /// Must be constructed after Application.Current.MainWindow is a MainWindow, since the
        /// search box is taken from it and later size estimates read its dimensions.
        /// </summary>
        public BrowseControl()
        {
            InitializeComponent();

            MainWindow mainWindow = (Application.Current.MainWindow as MainWindow);

            SearchBox = mainWindow.w_text_box_search;

            // CurrentView already defaults to IconView, so this assignment changes nothing and
            // OnViewChange does not run here.
            this.CurrentView = CurrentViewEnum.IconView;

            m_luceneService = Context.ApplicationContext.GetObject("LuceneService") as LuceneService;

            // Catches SelectionChanged bubbling from any selector inside this control;
            // BrowseListView_SelectionChanged keeps only list views.
            this.AddHandler(Selector.SelectionChangedEvent, new RoutedEventHandler(BrowseListView_SelectionChanged));

            this.AddHandler(BrowseListView.ListViewHoverEnter, new EventHandler<ListViewItemEventArgs>(BrowseListView_MouseEnter));

            this.AddHandler(BrowseListView.ListViewHoverExit, new EventHandler<ListViewItemEventArgs>(BrowseListView_MouseExit));

            // These static events hold delegates to this instance. UpdateListView and
            // InsertNewTab_event route their UI work through the dispatcher before touching
            // controls.
            ConfigurePaths.OnFinishedProcessingRPCList += new ConfigurePaths.OnFinishedProcessingRPCListHandler(Creation_AddToContentList);

            ArgonSync.OnFinishedBatchUpdateContent += new ArgonSync.OnFinishedBatchUpdateContentHandler(Synchronization_OnFinishedBatchUpdateContent);

            Dashboard.Controls.ModifyTagControl.OnFinishedBatchUpdateContent += Synchronization_OnFinishedBatchUpdateContent;

            ZalviRa.Dashboard.Utility.Synchronization.OnFinishedBatchUpdateContent += Synchronization_OnFinishedBatchUpdateContent;

            Dashboard.Controls.ModifyTagControl.OnFinishedModifyTag += ModifyTag_OnFinishedModifyTagHandler;

            Dashboard.Helpers.RevitFileHelper.OnRFAFinishedProcessingList += new Dashboard.Helpers.RevitFileHelper.OnRFAFinishedProcessingListHandler(Creation_AddToContentList);

            Dashboard.Helpers.RevitFileHelper.OnRFAFinishedProcessing += new Dashboard.Helpers.RevitFileHelper.OnRFAFinishedProcessingHandler(InsertNewTab_event);

            Context.OnRevitSelectionTableUpdated += new Context.OnRevitSelectionTableUpdatedHandler(Synchronization_OnRevitSelectionTableUpdated);

            Downloader.DownloadDataCompleted += new WinUtil.Net.DownloadFileCompletedEventHandler(Downloader_DownloadDataCompleted);
            Downloader.DownloadProgressChanged += new WinUtil.Net.DownloadProgressChangedEventHandler(Downloader_DownloadProgressChanged);
            FailedDownload += RemoveItemFromRecentDownloads;

            m_timer = new System.Timers.Timer(1000);
            m_timer.Elapsed += new ElapsedEventHandler(m_timer_Elapsed);

            this.SizeChanged += new SizeChangedEventHandler(BrowseControl_SizeChanged);

            // Starts the single consumer loop for m_queueOfSearches; it exits when it dequeues the
            // null that Close enqueues.
            ThreadPool.QueueUserWorkItem(new WaitCallback(WaitForSearch));
        }

        /// <summary>
        /// Stop followed by Start restarts the full interval, which is what debounces a stream of
        /// size changes.
        /// </summary>
        void BrowseControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            m_timer.Stop();
            m_timer.Start();
        }

        /// <summary>
        /// Matches the recent-download entry by file name without extension, since the destination
        /// keeps an extra extension until the completion handler renames it. The percentage is
        /// written only when it differs.
        /// </summary>
        private void Downloader_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            var item = sender as DownloadItem;
            if (item != null)
            {
                string fileName = Path.GetFileNameWithoutExtension(item.Destination);
                var r = Context.Current.Session.RecentDownloads.Values.FirstOrDefault(x => x.FileName == fileName);
                if (r != null)
                {
                    if (r.DownloadProgress != e.ProgressPercentage)
                    {
                        r.DownloadProgress = e.ProgressPercentage;
                    }
                }
            }
        }

        /// <summary>
        /// On completion, a non-empty download is renamed to drop its last extension, and its
        /// recent-download entry, found by content Id, is marked 100 percent. A zero-byte file is
        /// deleted and FailedDownload is raised instead. File-system errors, and a missing entry,
        /// are logged and swallowed.
        /// </summary>
        private void Downloader_DownloadDataCompleted(object sender,
                                              string file,
                                              string download_guid = "")
        {
            var item = sender as DownloadItem;
            if (item != null)
            {
                // Example: a destination of C:\dl\chair.rpc.tmp yields C:\dl\chair.rpc.
                string newFilename = Path.GetDirectoryName(item.Destination) + "\\" + Path.GetFileNameWithoutExtension(item.Destination);

                try
                {
                    FileInfo fileInfo = new System.IO.FileInfo(item.Destination);
                    // FileInfo.Length throws FileNotFoundException for a missing file; the Exists
                    // check keeps that case from reaching it.
                    if (System.IO.File.Exists(item.Destination))
                    {
                        if (fileInfo.Length > 0)
                        {
                            System.IO.File.Move(item.Destination, newFilename);

                            var content = item.AdditionalData as Contents;
                            if(content != null)
                            {
                                // First throws when no entry has this Id; the catch below logs it,
                                // and the rename above has already happened by then.
                                var r = Context.Current.Session.RecentDownloads.Values.First(x => x.ID == content.Id);
                                if(r != null)
                                {
                                    if(r.DownloadProgress < 100)
                                    {
                                        r.DownloadProgress = 100;
                                    }
                                }
                            }
                        }
                        else
                        {
                            System.IO.File.Delete(item.Destination);
                            log.Debug("Download Error: Zero byte file was deleted");
                            // Raised only when a handler is attached; the constructor attaches
                            // RemoveItemFromRecentDownloads, which drops entries still at zero
                            // progress.
                            if (FailedDownload != null)
                            {
                                string filename = newFilename.Substring(file.LastIndexOf('\\') + 1);
                                FailedDownload(filename);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                }
            }
        }

        #region Event handler(s)

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(property);
                PropertyChanged(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Adds the RFA channel tab at the front, the first time processed files report RFA
        /// content; m_rfaTabAdded keeps it from being added again.
        /// </summary>
        private void InsertNewTab_event(FinishedProcessingRPCFileEventArg arg)
        {
            if (arg != null)
            {
                try
                {
                    if (arg.RFAContentFound == true)
                    {
                        // Dispatcher.Invoke is synchronous, so an exception thrown inside the
                        // lambda surfaces here and is logged by the catch below.
                        this.Dispatcher.Invoke(new Action<FinishedProcessingRPCFileEventArg>((p) =>
                        {
                            if (m_rfaTabAdded == false)
                            {
                                var rfaChannel = ChannelService.GetChannel("RFA");
                                if (rfaChannel != null)
                                {
                                    // Index 0 places the new tab first, matching the insert at the
                                    // head of TabOrderList below.
                                    var added = this.AddChannel(rfaChannel, 0);
                                    if (added == true)
                                    {
                                        //load tab ordering and add new tab

                                        Context.Current.Session.TabOrderList.Values.Insert(0, rfaChannel.Id);

                                        // Inserting at the front shifts every existing tab one
                                        // position right, so the new order and the stored recent
                                        // searches are handed to RecentSearch.UpdateIndexes
                                        // together.
                                        RecentSearch.UpdateIndexes(Context.Current.Session.TabOrderList.Values, Context.Current.Session.RecentSearches.Values);

                                        // The channel is flagged as favourite and persisted
                                        // through ChannelService.Update before the tab is recorded
                                        // as added.
                                        rfaChannel.IsFavorite = true;
                                        ZalviRa.Dashboard.Utility.IntermediateServices.ChannelService.Update(rfaChannel);
                                        m_rfaTabAdded = true;
                                    }
                                }
                            }
                        }), arg);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex.ToString());
                }

            }
        }

        /// <summary>
        /// Creates a tab whose header and data context are the channel and whose content is a new
        /// BrowseListView bound to its own Contents collection. Returns false, with no tab
        /// inserted, when a step before the insert throws, for example when RegisterName finds the
        /// name already taken.
        /// </summary>
        public bool AddChannel(Channel channel, int index)
        {
            try
            {
                MovableTabItem tabItem = new MovableTabItem();

                tabItem.Header = channel;
                tabItem.DataContext = channel;

                var listView = new BrowseListView(channel.Title);

                // Names take the form "ID" plus the channel Id, e.g. ID12; the prefix is needed
                // because a XAML name cannot start with a digit.
                listView.Name = "ID" + channel.Id.ToString();

                // Registering the list in this control's name scope lets the filter storyboard,
                // begun with this control as its containing object, find it through
                // Storyboard.SetTargetName.
                RegisterName(listView.Name, listView);

                // The list's scroll-threshold event asks for further pages through
                // CreateQuery(true).
                listView.OnScrollThreshold += new BrowseListView.ScrollThreashold(listView_OnScrollThreshold);

                listView.w_listView_contents.ItemsSource = listView.Contents;
                tabItem.Content = listView;

                w_tabcontrol_channels.Items.Insert(index, tabItem);

                m_channelCount++;

                return (true);
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
                return (false);
            }
        }

        /// <summary>
        /// Continues the current result set: CreateQuery(true) enqueues the pages from m_pageNumber
        /// onward without resetting the list.
        /// </summary>
        private void listView_OnScrollThreshold(BrowseListView listView)
        {
            log.Debug("listView_OnScrollThreshold - Begin");

            log.Debug(String.Format("listView_OnScrollThreshold - PageNumber - {0}", m_pageNumber));

            CreateQuery(true);

            log.Debug("listView_OnScrollThreshold - End");
        }

        /// <summary>
        /// Handles SelectionChanged routed from any inner selector. Only a ListView whose selection
        /// is a Content updates DisplayedSelectedContent; clearing a selection leaves the previous
        /// value in place.
        /// </summary>
        private void BrowseListView_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ListView)
            {
                Content selectedContent = (e.OriginalSource as ListView).SelectedItem as Content;

                if (selectedContent != null)
                {
                    DisplayedSelectedContent = selectedContent;
                }
            }
        }

        /// <summary>
        /// Hover enter publishes the hovered item, and the exit handler below resets it to null.
        /// </summary>
        private void BrowseListView_MouseEnter(object sender, RoutedEventArgs e)
        {
            try
            {
                ListViewItemEventArgs ListViewItemArgs = e as ListViewItemEventArgs;

                if (ListViewItemArgs != null)
                {
                    DisplayedHoveredContent = ListViewItemArgs.Content;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        private void BrowseListView_MouseExit(object sender, RoutedEventArgs e)
        {
            try
            {
                DisplayedHoveredContent = null;
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Formats a byte count with binary units: below 1024 as bytes, then KB rounded to a whole
        /// number, then MB and GB with two decimals. Math.Round uses banker's rounding, so 1536 and
        /// 2560 bytes both give 2KB, while 1572864 gives 1.50MB.
        /// </summary>
        private string FilesizeFormatter(int intSize)
        {
            double dblSize = (double)intSize;
            // Bytes
            if (dblSize < 1024)
            { return String.Format("{0} Bytes", dblSize); }
            // Kilobytes
            else if (dblSize < 1048576)
            { return String.Format("{0}KB", Math.Round(dblSize / 1024, 0)); }
            // Megabytes
            else if (dblSize < 1073741824)
            { return String.Format("{0:0.00}MB", Math.Round(dblSize / 1048576, 2)); }
            // Gigabytes
            else
            { return String.Format("{0:0.00}GB", Math.Round(dblSize / 1073741824, 2)); }
        }

        /// <summary>
        /// Re-raised with the tab control's arguments after the tab-change handler has reset
        /// paging, just before it clears the tags and starts the new query.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> ChannelTabSelectionChanged;

        /// <summary>
        /// Switches the view to the newly selected channel. It resets the search box, filter panel,
        /// margins and tag sorting, clears paging state and tags, and starts a fresh query. When a
        /// saved search drives the change, with m_isSavedSearch true, the search term and box text
        /// are kept.
        /// </summary>
        public void w_tabcontrol_channels_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles, so selection changes inside a tab's list reach here too;
            // checking the source keeps only the tab control's own changes.
            if (e.Source is MovableTabControl)
            {
                // The selected item is null when OnChannelReset sets SelectedIndex to -1; nothing
                // is reloaded for that step.
                if (((MovableTabControl)sender).SelectedItem != null)
                {
                    //Clear search box
                    if (SearchBox != null)
                    {
                        if (!m_isSavedSearch)
                        {
                            SearchBox.Foreground = TryFindResource("DefaultLightText") as SolidColorBrush;
                            SearchBox.Text = "Search Channel";
                        }
                    }

                    //Close filter panel
                    this.FilterInverted = false;
                    this.FilterOpen = false;
                    this.TagSortType = TagSortEnum.popular;
                    // Passing null removes any running or held margin animation; without it, the
                    // value held from an opened filter panel would override the margin set on the
                    // next line.
                    w_grid_filters.BeginAnimation(Grid.MarginProperty, null);
                    w_grid_filters.Margin = new Thickness(40, -20, 0, 0);

                    //Reset the browse listview margin
                    var browselistview = w_tabcontrol_channels.SelectedContent as FrameworkElement;
                    browselistview.BeginAnimation(Grid.MarginProperty, null);
                    // The same applies to the tab's list: clearing the held animation lets the
                    // 20-unit bottom margin, the filter-closed position, take effect.
                    browselistview.Margin = new Thickness(0, 0, 0, 20);

                    //Reset memory of animation objects
                    m_filterStoryboard = null;

                    var tabItem = w_tabcontrol_channels.SelectedItem as MovableTabItem;

                    tabItem.Focus();

                    // Reselecting the channel that is already current, as OnChannelReset does,
                    // drops its search term.
                    if ((CurrentChannel == (tabItem.Header as Channel))
                         && !string.IsNullOrEmpty(m_currentSearch))
                    {
                        m_currentSearch = string.Empty;
                    }

                    // CurrentChannel must be assigned before PopulateTags is queued, because
                    // PopulateTags reads CurrentChannel rather than its argument when it fetches
                    // tags.
                    CurrentChannel = tabItem.Header as Channel;

                    //Populate tags
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.PopulateTags), CurrentChannel);

                    // A tab that has not loaded yet leaves this false, so only reloads into an
                    // already-loaded tab scroll back to the top when results arrive.
                    m_isPreLoaded = tabItem.IsLoaded;

                    //Reset the datasource for new query
                    BrowseListView currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;

                    if (currentListView != null)
                    {
                        currentListView.Reset();
                    }

                    // Page 0 with an emptied hashset and queue starts the result set from scratch;
                    // bundles still pending for the old channel are discarded.
                    m_pageNumber = 0;

                    // Loading stage cleanup
                    m_hashsetOfProcessedPages.Clear();
                    m_queueOfSearches.Clear();
                    m_scrolledToBottom = false;

                    this.ClearStatusDock();

                    if (ChannelTabSelectionChanged != null)
                        ChannelTabSelectionChanged(sender, e);

                    //Place to clear tags

                    TagCollection.Clear();

                    //Start a new search - search all
                    if (!m_isSavedSearch)
                    {
                        m_currentSearch = string.Empty;

                        // Turning IsLocal off runs LocalOnly through the setter, which resets and
                        // queries by itself, so returning here avoids a second query.
                        if (IsLocal)
                        {
                            IsLocal = false;
                            return;
                        }
                    }

                    // The query runs with m_currentSearch either cleared or, for a saved search,
                    // set by OnSavedQuery.
                    this.CreateQuery(false);
                }
            }
        }

        /// <summary>
        /// Runs a search typed by the user on the current tab, or lists everything when the query
        /// is empty. Paging is reset, and m_isPreLoaded is set so the first page scrolls the list
        /// to the top.
        /// </summary>
        public void OnSearch(string query)
        {
            var currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;

            if (currentListView != null)
            {
                currentListView.Reset();
            }

            m_pageNumber = 0;

            m_queueOfSearches.Clear();
            m_hashsetOfProcessedPages.Clear();
            m_scrolledToBottom = false;
            m_isPreLoaded = true;

            // Only the exact empty string takes the list-everything branch; a null query goes to
            // the first branch and is stored as the search term.
            if (query != string.Empty)
            {
                m_currentSearch = query;
                m_isSavedSearch = true;
                this.ClearStatusDock();
                this.CreateQuery(false);
                m_isSavedSearch = false;
            }
            else
            {
                m_currentSearch = string.Empty;
                m_isSavedSearch = false;
                this.ClearStatusDock();
                this.CreateQuery(false);
            }
        }

        /// <summary>
        /// Stops the search loop: clearing drops pending bundles, and the null entry makes
        /// WaitForSearch leave its loop once it is dequeued. A run already in progress is not
        /// interrupted.
        /// </summary>
        public void Close(object sender, EventArgs e)
        {
            m_queueOfSearches.Clear();
            m_queueOfSearches.Enqueue(null);
        }

        /// <summary>
        /// Replays a recent search. It is ignored when the same channel, term and locality are
        /// already showing. Otherwise paging is reset, the term goes into the search box and the
        /// locality is applied. The query then runs either through the tab change or directly.
        /// </summary>
        public void OnSavedQuery(RecentSearch recentSearch)
        {
            if (recentSearch != null)
            {
                if ((recentSearch.ChannelID == CurrentChannel.Id)
                    && (recentSearch.SearchTerm == m_currentSearch) && (recentSearch.IsLocal == IsLocal))
                {
                    return;
                }

                //Reset the datasource for new query
                BrowseListView currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;

                if (currentListView != null)
                    currentListView.Reset();

                m_pageNumber = 0;
                m_queueOfSearches.Clear();
                m_hashsetOfProcessedPages.Clear();
                m_scrolledToBottom = false;

                m_currentSearch = recentSearch.SearchTerm;
                // While this is true, the IsLocal setter below does not query on its own
                // (LocalOnly skips its query), and the tab-change handler keeps this term.
                m_isSavedSearch = true;

                if (SearchBox != null)
                {
                    SearchBox.Foreground = TryFindResource("DefaultDarkText") as SolidColorBrush;
                    SearchBox.Text = m_currentSearch;
                }

                this.ClearStatusDock();

                this.IsLocal = recentSearch.IsLocal;

                // Changing SelectedIndex makes the tab control run
                // w_tabcontrol_channels_SelectionChanged, which performs the query while
                // m_isSavedSearch is still true. When the tab is already right, the query runs
                // here instead.
                if (recentSearch.TabIndex != w_tabcontrol_channels.SelectedIndex)
                {
                    w_tabcontrol_channels.SelectedIndex = recentSearch.TabIndex;
                }
                else
                {
                    this.CreateQuery(false);
                }
                // Cleared only after the selection change has been handled, so both paths above
                // see it set.
                m_isSavedSearch = false;
            }
        }

        /// <summary>
        /// Builds the Lucene query for the current channel, locality, term and checked tags. It
        /// then works out how many pages to fetch from m_pageNumber and the window-size estimate,
        /// advances m_pageNumber by that many and enqueues the work for WaitForSearch.
        /// continuingSearch is true for appended pages (scroll threshold, resize) and false for a
        /// fresh result set.
        /// </summary>
        private void CreateQuery(Boolean continuingSearch = false)
        {
            // A RecentSearch is prepared only when a term is active; ThreadStartingPoint fills in
            // its result count and adds it to the session's recent searches once results arrive.
            RecentSearch newSearch = null;
            //select from database
            if (!string.IsNullOrEmpty(m_currentSearch))
            {
                newSearch = new RecentSearch();

                newSearch.SearchTerm = m_currentSearch;
                newSearch.IsLocal = IsLocal;
                newSearch.TabIndex = w_tabcontrol_channels.SelectedIndex;
                newSearch.ChannelID = CurrentChannel.Id;
                newSearch.ChannelHeader = CurrentChannel.Title;
                newSearch.ChannelColor = CurrentChannel.Color;
            }

            var query = LuceneQueryBuilder.BuildQuery(CurrentChannel.Id, IsLocal, m_currentSearch);

            var list = TagCollection.Where(x => x.IsChecked).ToList();

            // In Lucene query syntax, + requires a clause and - excludes it. With checked tags "a"
            // and "b" and the filter inverted, this appends ' -Tags.ActiveTagValue:"a"
            // -Tags.ActiveTagValue:"b"'.
            var operatorModifier = FilterInverted ? "-" : "+";

            // TagSelected reports whether any tag clause is part of this query.
            if (list.Count > 0)
            {
                TagSelected = true;
                foreach (var tag in list)
                {
                    query += " " + operatorModifier + "Tags.ActiveTagValue:";
                    query += QuoteTagValue(tag.Value);
                }
            }
            else
            {
                TagSelected = false;
            }

            // The range starts at the next unfetched page; pageEnd - pageStart is the number of
            // pages to request.
            int pageStart = m_pageNumber;

            int pageEnd = m_pageNumber;

            int contentCount = this.GetTentativeContentCount();           // gets subjective count of content

            // The page count compares how many items fit the window with how many are already
            // loaded. Example: with a 60-item estimate and m_pageNumber 1, 60 / 24 = 2.5 rounds
            // away from zero to 3, so pages 1, 2 and 3 are requested. With m_pageNumber 2, 60 / 48
            // = 1.25 rounds to 1 page. A zero estimate falls back to one page.
            if (contentCount > 0)                                          // resume from established index of previously loaded content  properly
            {
                if ((int)Math.Round(((double)this.GetTentativeContentCount() / (double)(m_pageNumber * PAGE_COUNT)), MidpointRounding.AwayFromZero) > 0)
                {
                    pageEnd += (int)Math.Round(((double)this.GetTentativeContentCount() / (double)(m_pageNumber * PAGE_COUNT)), MidpointRounding.AwayFromZero);
                }
                else
                    if ((int)Math.Round(((double)this.GetTentativeContentCount() / (double)(m_pageNumber * PAGE_COUNT)), MidpointRounding.AwayFromZero) < 0)
                {
                    pageEnd += (int)Math.Round((double)this.GetTentativeContentCount() / (double)(PAGE_COUNT), MidpointRounding.AwayFromZero);
                }
                else
                {
                    // A ratio that rounds to zero, meaning more than twice the estimate is already
                    // loaded, still requests one page.
                    pageEnd += 1;
                }
            }
            else
            {
                pageEnd += 1;
            }

            // Advanced here, before the pages are fetched, so a scroll event arriving in the
            // meantime asks for the pages after these.
            m_pageNumber += (pageEnd - pageStart);

            // Bundle layout read by WaitForSearch and ThreadStartingPoint: [0] query text, [1] tab
            // index at enqueue time, [2] RecentSearch or null, [3] continuingSearch, [4] first
            // page, [5] page count.
            m_queueOfSearches.Enqueue(new Object[] { query, w_tabcontrol_channels.SelectedIndex, newSearch, continuingSearch, pageStart, (pageEnd - pageStart) });
        }

        /// <summary>
        /// Wraps a tag value in double quotes as a Lucene phrase. Backslashes are escaped before
        /// quotes, so the backslashes added for quotes are not doubled. Example: a\b"c becomes
        /// "a\\b\"c", and null becomes the empty phrase "".
        /// </summary>
        private static string QuoteTagValue(string value)
        {
            if (value == null)
            {
                return "\"\"";
            }
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Consumer loop on a thread-pool thread; bundles run one at a time, in queue order. For
        /// each bundle it records the pages of its range as processed. The search runs only when
        /// none of those pages had been recorded before, and pages new to the set are recorded even
        /// when the bundle is skipped.
        /// </summary>
        private void WaitForSearch(Object obj)
        {
            Object searchBundle;

            while ((searchBundle = m_queueOfSearches.Dequeue()) != null)
            {
                // Example: with pages 0 to 2 processed, a bundle for pages 2 to 4 is skipped, but
                // pages 3 and 4 are added, so a later bundle for page 3 is skipped too.
                Object[] tObj = searchBundle as Object[];
                Boolean searchOk = true;
                for (int i = (int)tObj[4]; i < ((int)tObj[4] + (int)tObj[5]); i++)
                {
                    if (m_hashsetOfProcessedPages.Contains(i))
                    {
                        searchOk = false;
                    }
                    else
                    {
                        m_hashsetOfProcessedPages.
                            Add(i);
                    }
                }

                if (searchOk)
                {
                    lock (m_lock)
                    {
                        ThreadStartingPoint(tObj);
                    }
                }
            }
        }

        /// <summary>
        /// Runs one bundle by querying each page of its range in turn. After each query the results
        /// go synchronously to the dispatcher, which inserts them into the selected list at that
        /// page's offset and updates ResultCount. A new search is recorded once results exist, and
        /// non-continuing searches are reported after all pages.
        /// </summary>
        private void ThreadStartingPoint(Object[] tObj)
        {
            string q = string.Empty;
            int selectedIndex = -1;
            RecentSearch newSearch = null;
            bool continuingSearch = false;
            int pageStart = 0;

            int param_pagenumber = 0;

            // The defaults give zero pages, so a null bundle runs no query.
            if (tObj != null)
            {
                q = tObj[0] as string;
                selectedIndex = (int)tObj[1];
                newSearch = (RecentSearch)tObj[2];
                continuingSearch = (bool)tObj[3];
                pageStart = (int)tObj[4];
                param_pagenumber = (int)tObj[5];
            }

            Int32 count = 0;
            IList<Contents> lListofContent = new List<Contents>();

            try
            {
                for (int i = 0; i < param_pagenumber; i++)
                {

                    // Each call fetches one PAGE_COUNT-sized page by index; the count written
                    // through the out parameter becomes ResultCount.
                    lListofContent = m_luceneService.Query<Contents>(
                                        q,
                                        pageStart + i,
                                        PAGE_COUNT,
                                        out count);

                    log.Debug(string.Format("query: {0}, pageStart: {1}, i {2}", q, pageStart, i));

                    // Invoke blocks until the UI work finishes, so the lambda's captured i and
                    // lListofContent still hold this iteration's values.
                    this.Dispatcher.Invoke(new Action<IList<Contents>>((p) =>
                    {
                        // Results are dropped if the user switched tabs after the bundle was
                        // queued.
                        if (selectedIndex != w_tabcontrol_channels.SelectedIndex)
                        {
                            return;
                        }

                        var listView = w_tabcontrol_channels.SelectedContent as BrowseListView;

                        if (listView != null && lListofContent.Count > 0)
                        {
                            // Page n fills positions n × 24 to n × 24 + 23; for page 1 that is 24
                            // to 47.
                            int m_pageBegin = (pageStart + i) * PAGE_COUNT;
                            int m_pageEnd = m_pageBegin + PAGE_COUNT;

                            // Beyond the insertion, the connected branch flags each inserted
                            // non-rfa item as unavailable when
                            // Context.Current.DoesRevitSelectionTableContain returns false for its
                            // Guid.
                            if (!Context.IsRevitConnected)
                            {
                                try
                                {
                                    for (int j = m_pageBegin, k = 0; j < m_pageEnd; j++, k++)
                                    {
                                        if (k < lListofContent.Count)
                                        {
                                            var cview = new Content(lListofContent[k]);
                                            // Items already in the list with the same Guid are
                                            // skipped, and j is stepped back so the next new item
                                            // takes the free slot. Example: if the first item of
                                            // page 1 is a duplicate, the next item goes to
                                            // position 24 rather than 25.
                                            if (!listView.Contents.Any(x => x.Guid == cview.Guid))
                                            {
                                                listView.Contents.Insert(j, cview);
                                                log.Debug(String.Format("CONTENT {0} APPENDED TO END OF LISTVIEW", cview.Title));
                                            }
                                            else
                                            {
                                                log.Debug(String.Format("CONTENT {0} ALREADY PRESENT -- NOT APPENDED", cview.Title));
                                                j--;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error("Error adding listview content (Revit not detected): " + ex.ToString());
                                }
                            }
                            else
                            {
                                try
                                {
                                    for (int j = m_pageBegin, k = 0; j < m_pageEnd; j++, k++)
                                    {
                                        if (k < lListofContent.Count)
                                        {
                                            var cview = new Content(lListofContent[k]);
                                            if (!listView.Contents.Any(x => x.Guid == cview.Guid))
                                            {
                                                listView.Contents.Insert(j, cview);
                                                log.Debug(String.Format("CONTENT {0} APPENDED TO END OF LISTVIEW", cview.Title));

                                                if (cview.Category.Name != "rfa")
                                                {

                                                    log.Debug(" Is unavailableInRevit " + !Context.Current.DoesRevitSelectionTableContain(lListofContent[k].Guid));

                                                    listView.Contents[j].IsUnavailableInRevit = !Context.Current.DoesRevitSelectionTableContain(lListofContent[k].Guid);
                                                }
                                            }
                                            else
                                            {
                                                log.Debug(String.Format("CONTENT {0} ALREADY PRESENT -- NOT APPENDED", cview.Title));
                                                j--;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error("Error adding listview content (Revit detected):" + ex.ToString());
                                }
                            }

                            this.ClearStatusDock();
                            this.ResultCount = count;

                            // Only the first page delivered after a reset scrolls the list to the
                            // top; the flag is cleared after use.
                            if (m_isPreLoaded)
                            {
                                //Initial focus
                                //Refresh
                                listView.UpdateLayout();

                                if (listView.w_listView_contents.Items.Count > 0)
                                {
                                    listView.w_listView_contents.ScrollIntoView(listView.w_listView_contents.Items[0]);
                                }

                                m_isPreLoaded = false;
                            }

                            // The search is recorded only once a page has returned items, using
                            // that page's count as its result total.
                            if (newSearch != null)
                            {
                                newSearch.SearchResults = count;
                                AddToSearchList(newSearch);
                            }
                        }
                        else
                        {
                            this.ClearStatusDock();
                            this.ResultCount = count;
                        }
                    }), lListofContent);
                }

                // Checked after the loop, so only an empty final page sets this flag.
                if(lListofContent.Count == 0)
                {
                    m_scrolledToBottom = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Lucene query error - {0}", ex.ToString()));
            }

            // Fresh searches are reported with the current ResultCount and the last page's items;
            // continued loads are not reported.
            if (continuingSearch == false)
            {
                ReportingHelper.ReportSearch(q, ResultCount, lListofContent);
            }
        }

        /// <summary>
        /// Loads the channel's top tags into a new TagCollection and binds the tag list to it. It
        /// is queued to the thread pool by the tab-change handler, but all its work runs through
        /// Dispatcher.Invoke. The argument only gates the call; the tags come from CurrentChannel.
        /// </summary>
        private void PopulateTags(object o_channel)
        {
            var channel = o_channel as Channel;

            if (channel != null)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    var list = ContentService.GetTopTagsPerChannel(CurrentChannel);
                    log.Info("TAG COUNT IS: " + list.Count);
                    // A new instance gets its own default view, so a sort that SortTags set on the
                    // previous collection's view does not apply to it.
                    TagCollection = new ObservableCollection<TagModel>();
                    foreach (var tagValue in list)
                    {
                        TagCollection.Add(new TagModel(tagValue));
                    }
                    w_listview_tags.ItemsSource = TagCollection;
                }
                ));
            }
        }

        /// <summary>
        /// Clears the selected-item detail by setting DisplayedSelectedContent to null.
        /// </summary>
        private void ClearStatusDock()
        {
            this.DisplayedSelectedContent = null;
        }

        private void AddToSearchList(RecentSearch search)
        {
            RecentSearch.AddToList(search, Context.Current.Session.RecentSearches.Values);
        }

        /// <summary>
        /// Applies CurrentView to the embedded viewer, and only while a list tab is selected.
        /// Leaving viewport mode hides and disposes the viewer; entering it opens content and
        /// reports the switch.
        /// </summary>
        public void OnViewChange()
        {
            BrowseListView currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;

            if (currentListView != null)
            {
                if (CurrentView != CurrentViewEnum.ViewportView)
                {
                    w_embedded_gl_control.Visibility = Visibility.Collapsed;

                    log.Debug("Disposing embedded viewer instance.");
                    w_embedded_gl_control.Dispose();
                }
                else
                {
                    EmbeddedControlPopulate();

                    ReportingHelper.ReportViewport(String.Empty, ViewportReport.ViewportActionEnum.switchmode);
                }
            }
        }

        /// <summary>
        /// Shows the embedded viewer, creating one if needed, and opens the selected item when its
        /// file name ends in .rpc. With nothing selected it reopens lastClickedContent. A selected
        /// item of any other type opens nothing.
        /// </summary>
        public void EmbeddedControlPopulate()
        {
            if (w_embedded_gl_control == null)
            {
                log.Debug("Creating embedded viewer instance.");
                w_embedded_gl_control = new OpenGLControl();
            }

            w_embedded_gl_control.Visibility = Visibility.Visible;

            w_embedded_gl_control.CreateEmbeddedInstance();

            if (DisplayedSelectedContent != null)
            {
                if (DisplayedSelectedContent.ContentReference.Filename.EndsWith(".rpc"))
                {
                    w_embedded_gl_control.OpenRPC(DisplayedSelectedContent.ContentReference);
                }
            }
            else
            {
                w_embedded_gl_control.OpenRPC(w_embedded_gl_control.lastClickedContent);
            }
        }

        /// <summary>
        /// Reloads the current tab after IsLocal changes, unless a saved search is in progress; in
        /// that case the caller issues the query.
        /// </summary>
        private void LocalOnly()
        {
            this.ClearStatusDock();

            if (!m_isSavedSearch)
            {
                //Reset the datasource for new query
                var currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;

                if (currentListView != null)
                {
                    currentListView.Reset();
                }

                m_pageNumber = 0;

                m_queueOfSearches.Clear();
                m_hashsetOfProcessedPages.Clear();
                m_scrolledToBottom = false;
                this.CreateQuery(false);
            }
        }

        /// <summary>
        /// Reloads with the current tags after FilterInverted changes, so the + or - operators
        /// built in CreateQuery take effect.
        /// </summary>
        private void InvertFilters()
        {
            this.ClearStatusDock();

            //Reset the datasource for new query
            var currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;

            if (currentListView != null)
            {
                currentListView.Reset();
            }

            m_pageNumber = 0;

            m_queueOfSearches.Clear();
            m_hashsetOfProcessedPages.Clear();
            m_scrolledToBottom = false;

            this.CreateQuery(false);
        }

        /// <summary>
        /// Reloads a channel's tab from scratch with no search term; the tab position is taken from
        /// the channel's place in TabOrderList.
        /// </summary>
        public void OnChannelReset(Channel channel)
        {
            this.ClearStatusDock();
            m_currentSearch = string.Empty;
            var index = Context.Current.Session.TabOrderList.Values.IndexOf(channel.Id);

            // Assigning the same index raises no change, so the selection is cleared first to
            // force the tab-change handler to run again.
            if (index == w_tabcontrol_channels.SelectedIndex)
            {
                w_tabcontrol_channels.SelectedIndex = -1;
            }

            w_tabcontrol_channels.SelectedIndex = index;
        }

        /// <summary>
        /// Removes the recent-download entries that match the failed file name and never made
        /// progress, showing an error box for each.
        /// </summary>
        private void RemoveItemFromRecentDownloads(string filename)
        {
            for (int i = 0; i < Context.Current.Session.RecentDownloads.Values.Count; i++)
            {
                if (Context.Current.Session.RecentDownloads.Values[i].FileName == filename && Context.Current.Session.RecentDownloads.Values[i].DownloadProgress == 0)
                {
                    log.Debug("Removing file from recent download list (because it failed) - " + filename);
                    try
                    {
                        // Invoke is synchronous, so i is read inside the lambda before the
                        // decrement below; stepping i back re-examines the entry that moved into
                        // slot i.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            Context.Current.Session.RecentDownloads.Values.RemoveAt(i);
                            MessageBox.Show("File failed to download!", "Error", MessageBoxButton.OK);

                        }), null);

                        i--;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error trying to remove file from recently downloaded - " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the filter panel: the panel slides using the slideUpFilters or slideDownFilters
        /// resource, while the list's bottom margin animates between 20 and 150 over half a second.
        /// Opening holds the final margin. Closing uses FillBehavior.Stop, so the margin returns to
        /// its local value once the animation ends.
        /// </summary>
        private void w_label_filters_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            m_filterStoryboard = new Storyboard();
            m_filterStoryboard.Completed += new EventHandler(m_filterStoryboard_Completed);

            if (!FilterOpen)
            {
                ThicknessAnimation filterAnimation = (ThicknessAnimation)this.Resources["slideUpFilters"];

                ThicknessAnimation listViewAnimation = new ThicknessAnimation();
                listViewAnimation.From = new Thickness(0, 0, 0, 20);
                listViewAnimation.To = new Thickness(0, 0, 0, 150);
                listViewAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));

                var targetBrowseListView = w_tabcontrol_channels.SelectedContent as FrameworkElement;

                Storyboard.SetTargetName(listViewAnimation, targetBrowseListView.Name);
                Storyboard.SetTargetProperty(listViewAnimation, new PropertyPath(Grid.MarginProperty));

                m_filterStoryboard.Children.Add(filterAnimation);
                m_filterStoryboard.Children.Add(listViewAnimation);

                FilterOpen = true;
                // Beginning with this control as the containing object and isControllable true
                // resolves the list by the name registered in AddChannel.
                m_filterStoryboard.Begin(this, true);
            }
            else
            {
                ThicknessAnimation filterAnimation = (ThicknessAnimation)this.Resources["slideDownFilters"];

                ThicknessAnimation listViewAnimation = new ThicknessAnimation();
                listViewAnimation.From = new Thickness(0, 0, 0, 150);
                listViewAnimation.To = new Thickness(0, 0, 0, 20);
                listViewAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                var targetBrowseListView = w_tabcontrol_channels.SelectedContent as FrameworkElement;

                listViewAnimation.FillBehavior = FillBehavior.Stop;
                Storyboard.SetTargetName(listViewAnimation, targetBrowseListView.Name);
                Storyboard.SetTargetProperty(listViewAnimation, new PropertyPath(Grid.MarginProperty));

                m_filterStoryboard.Children.Add(filterAnimation);
                m_filterStoryboard.Children.Add(listViewAnimation);

                FilterOpen = false;
                m_filterStoryboard.Begin(this, true);
            }
        }

        /// <summary>
        /// Detaching with a new delegate works because delegates compare equal by target and
        /// method.
        /// </summary>
        private void m_filterStoryboard_Completed(object sender, EventArgs e)
        {
            m_filterStoryboard.Completed -= new EventHandler(m_filterStoryboard_Completed);
            m_filterStoryboard = null;
        }

        /// <summary>
        /// Restarts the current query with the present tag selection, emptying the list and
        /// scrolling it to the top when results arrive.
        /// </summary>
        private void w_toggle_tags_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;

                if (currentListView != null)
                {
                    currentListView.Reset();
                }

                m_pageNumber = 0;

                m_queueOfSearches.Clear();
                m_hashsetOfProcessedPages.Clear();
                m_scrolledToBottom = false;
                m_isPreLoaded = true;
                this.CreateQuery(false);
            }
            catch (Exception ex)
            {
                log.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Alphabetical sorting adds an ascending sort on Value to the tag collection's default
        /// view; any other choice clears the view's sorting.
        /// </summary>
        private void SortTags()
        {
            var view = CollectionViewSource.GetDefaultView(TagCollection);

            if (TagSortType == TagSortEnum.alphabetical)
            {
                view.SortDescriptions.Add(new SortDescription("Value", ListSortDirection.Ascending));
            }
            else
            {
                view.SortDescriptions.Clear();
            }
        }

        /// <summary>
        /// Passes newly processed content to UpdateListView.
        /// </summary>
        private void Creation_AddToContentList(FinishedProcessingRPCFileListEventArg args)
        {
            this.UpdateListView(args.contentList);
        }

        #region Synchronization event handler(s)

        private void Synchronization_OnFinishedBatchUpdateContent(List<Contents> arg)
        {
            this.UpdateListView(arg);
        }

        /// <summary>
        /// A null list makes UpdateListView refresh only the availability flags.
        /// </summary>
        private void Synchronization_OnRevitSelectionTableUpdated()
        {
            this.UpdateListView(null);
        }

        #endregion

        #region Tag event handler(s)

        private void ModifyTag_OnFinishedModifyTagHandler(IList<Contents> arg)
        {
            this.UpdateTagCollection(arg);
        }

        #endregion

        #region Helper method(s)

        /// <summary>
        /// Merges changed content into the selected tab, asynchronously on the UI thread through
        /// BeginInvoke. Each incoming item replaces every list entry with the same Guid and keeps
        /// its selection; an unseen item is appended only under the channel and filter conditions
        /// below. Items that landed in the list contribute their new tags, and then the list's
        /// availability flags are refreshed. A null argument does only the refresh.
        /// </summary>
        private void UpdateListView(IList<Contents> arg)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                IList<int> chanList = new List<int>() { 6, 7, 8 };  //  hardcoded due to stalemate;
                IList<Contents> c = arg;
                if (c != null)
                {
                    var currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;
                    log.Debug(String.Format("BEFORE UPDATING -- COUNT SELECTED ITEMS IN LISTVIEW IS: {0}", currentListView != null ? currentListView.w_listView_contents.SelectedItems.Count : 0));
                    if (currentListView != null)
                    {
                        // The selection is copied before any replacement, so it can still be
                        // matched by Guid after items are swapped.
                        IList<Content> oldSelect = new List<Content>();
                        IList<Contents> newContent = new List<Contents>();
                        foreach (Content x in currentListView.w_listView_contents.SelectedItems)
                        {
                            oldSelect.Add(x);
                        }
                        foreach (Contents cx in c.ToList())
                        {
                            bool hasItem = false;

                            var content = new Content(cx);

                            log.Info(cx.Filename);

                            if (!content.Filename.EndsWith(".rfa"))
                            {
                                content.IsUnavailableInRevit = !Context.Current.DoesRevitSelectionTableContain(content.Guid);
                            }

                            // Pairs each entry with its position and keeps the positions whose
                            // Guid matches, e.g. [0, 5] when the item appears twice.
                            var foundIndex = currentListView.Contents.Select((Content item, int i) => new { Content = item, Index = i }).Where(x => x.Content.Guid == content.Guid).Select(x => x.Index).ToList();

                            if (foundIndex.Count > 0)
                            {
                                foreach (var index in foundIndex)
                                {
                                    log.Info(String.Format("CONTENT {0} FOUND IN LISTVIEW AND REPLACED AT INDEX {1}, SYNCHRONIZED {2}", cx.Title, index, cx.IsSynchronized));
                                    bool selectBack = false;
                                    // Reselected items are collected in newContent, which is sent
                                    // afterwards as a single-click event so listeners receive the
                                    // refreshed objects.
                                    if (oldSelect.Count > 0)
                                    {
                                        if (oldSelect.Any(x => x.Guid == content.Guid))
                                        {
                                            newContent.Add(cx);
                                            selectBack = true;
                                        }
                                    }
                                    currentListView.Contents[index] = content;
                                    if(selectBack) { currentListView.w_listView_contents.SelectedItems.Add(content); }
                                }
                                hasItem = true;
                            }
                            else
                            {
                                if (chanList.Any(x => x == CurrentChannel.Id)) // if on lviewable channel
                                {
                                    if (content.Channels.Any(x => x.Id == CurrentChannel.Id))
                                    {
                                        // An item is appended only when it belongs to the current
                                        // channel, that channel's Id is in chanList, no tag is
                                        // checked and no search term is active.
                                        if (!TagCollection.Any(x => x.IsChecked) && String.IsNullOrEmpty(m_currentSearch))
                                        {
                                            log.Info(String.Format("CONTENT {0} NOT FOUND IN LISTVIEW. APPENDED TO END",cx.Title));
                                            currentListView.Contents.Add(content);
                                            hasItem = true;
                                        }
                                    }
                                }
                            }

                            if (hasItem)
                            {
                                foreach (var tag in cx.Tags)
                                {
                                    if (!tag.IsVoid)
                                    {
                                        if (!TagCollection.Any(x => x.Value == tag.ContentTag.Value))
                                        {
                                            TagCollection.Add(new TagModel(tag.ContentTag));
                                        }
                                    }
                                }
                            }
                        }
                        // Raised once, carrying all reselected items, as the ListViewSingleClick
                        // routed event with Content null.
                        if (newContent.Count > 0) 
                        {
                            this.RaiseEvent(new ListViewItemEventArgs()
                            {
                                RoutedEvent = BrowseListView.ListViewSingleClick,
                                Content = null,
                                SelectedContents = newContent,
                                DoubledClicked = false,
                                Data = "data"
                            });
                        }
                        log.Debug(String.Format("AFTER UPDATING -- COUNT SELECTED ITEMS IN LISTVIEW IS: {0}", currentListView.w_listView_contents.SelectedItems.Count));

                        // The list-wide availability refresh skips files whose names end in .rfa.
                        foreach (var v in currentListView.Contents)
                        {
                            if (!v.Filename.EndsWith(".rfa"))
                            {
                                v.IsUnavailableInRevit = !Context.Current.DoesRevitSelectionTableContain(v.Guid);
                            }
                        }
                    }
                }
                else
                {
                    var currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;
                    if (currentListView != null)
                    {
                        foreach (var v in currentListView.Contents)
                        {
                            if (!v.Filename.EndsWith(".rfa"))
                            {
                                v.IsUnavailableInRevit = !Context.Current.DoesRevitSelectionTableContain(v.Guid);
                            }
                        }
                    }
                }
            }), null);
        }

        /// <summary>
        /// Adds the tags of modified content that are not void and not already listed by Value, and
        /// only while a list tab is selected. It runs without a dispatcher hop, and existing tags
        /// are never removed here.
        /// </summary>
        private void UpdateTagCollection(IList<Contents> arg)
        {
            IList<Contents> c = arg;

            var currentListView = w_tabcontrol_channels.SelectedContent as BrowseListView;
            if (currentListView != null)
            {
                foreach (Contents cx in c)
                {
                    foreach (var tag in cx.Tags)
                    {
                        if (!tag.IsVoid)
                        {
                            if (!TagCollection.Any(x => x.Value == tag.ContentTag.Value))
                            {
                                TagCollection.Add(new TagModel(tag.ContentTag));
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Keeps the embedded viewer's render size, in whole units, in step with its layout size.
        /// </summary>
        private void w_embedded_gl_control_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            w_embedded_gl_control.Resize((int)w_embedded_gl_control.ActualWidth,
                                         (int)w_embedded_gl_control.ActualHeight);
        }
    }
}
