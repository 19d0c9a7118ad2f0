/*
 * Implements a content list control that turns mouse, keyboard and scroll activity on its inner
 * ListView into routed events, paging notifications, downloads and drag-and-drop. Mouse-down
 * records the start point and the item under it, and mouse-move starts a drag once the pointer has
 * moved far enough. A drag either sends a request to Revit through Context.Server or starts a
 * standard file drag. The m_dragging flag is shared by these handlers and by a background polling
 * thread that clears it when the left button is released. While m_dragging is set, selection
 * changes are reverted and no new drag can start.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

using ZalviRa.Communications;
using ZalviRa.Communications.Models;
using ZalviRa.Dashboard.Utility.Models;

using ZalviRa.Elements.Hydrogen.Domain;

using Common.Logging;

using Dashboard.Components;
using Dashboard.Helpers;
using Dashboard.Models;
using Dashboard.Properties;

using WinUtil.Net;

namespace Dashboard.Controls
{
public partial class BrowseListView
{

    #region Class Members

    public const int ICON_VIEW_HEIGHT = 170;
    public const int ICON_VIEW_WIDTH = 135;
    public const int LIST_VIEW_HEIGHT = 72;

    private static readonly ILog log = LogManager.GetLogger(typeof(BrowseListView));

    /// <summary>
    /// Percentage of the vertical scroll range at which OnScrollThreshold is raised; compared
    /// against VerticalOffset / ScrollableHeight * 100.
    /// </summary>
    private static double THRESHOLD = 90;

    /// <summary>
    /// Selection index captured at mouse-down; SelectionChanged restores it while a drag is in
    /// progress.
    /// </summary>
    private int m_dragContentIndex = -1;
    private int m_pageSize = 24;
    private string m_id = string.Empty;


    #endregion Class Members

    #region Public Static Variables

    /// <summary>
    /// Each of the four routed events below is registered with ListViewItem as owner type, bubbles,
    /// and carries a name that differs from the CLR event that wraps it.
    /// </summary>
    public static readonly RoutedEvent ListViewHoverEnter =
        EventManager.RegisterRoutedEvent(
            "ListViewHoverIn", RoutingStrategy.Bubble,
            typeof(EventHandler<ListViewItemEventArgs>), typeof(ListViewItem));

    public static readonly RoutedEvent ListViewHoverExit =
        EventManager.RegisterRoutedEvent(
            "ListViewHoverOut", RoutingStrategy.Bubble,
            typeof(EventHandler<ListViewItemEventArgs>), typeof(ListViewItem));

    public static readonly RoutedEvent ListViewSingleClick =
    EventManager.RegisterRoutedEvent(
        "ListViewSelect", RoutingStrategy.Bubble,
        typeof(EventHandler<ListViewItemEventArgs>), typeof(ListViewItem));

    public static readonly RoutedEvent ListViewTabClick =
	EventManager.RegisterRoutedEvent(
        "ListViewKeyPress", RoutingStrategy.Bubble,
        typeof(EventHandler<ListViewItemEventArgs>), typeof(ListViewItem));

    /// <summary>
    /// The four CLR events below only attach and detach handlers for the matching routed event on
    /// this control, so subscribers receive whatever RaiseEvent sends from the handlers further
    /// down.
    /// </summary>
    public event EventHandler<ListViewItemEventArgs> ListViewHoverIn
    {
        add { AddHandler(ListViewHoverEnter, value); }
        remove { RemoveHandler(ListViewHoverEnter, value);  }
    }

    public event EventHandler<ListViewItemEventArgs> ListViewHoverOut
    {
        add { AddHandler(ListViewHoverExit, value); }
        remove { RemoveHandler(ListViewHoverExit, value);  }
    }

    public event EventHandler<ListViewItemEventArgs> ListViewSelect
    {
        add { AddHandler(ListViewSingleClick, value); }
        remove { RemoveHandler(ListViewSingleClick, value); }
    }

    public event EventHandler<ListViewItemEventArgs> ListViewKeyPress
    {
	    add { AddHandler(ListViewTabClick, value); }
        remove { RemoveHandler(ListViewTabClick, value); }
    }

    #endregion

    #region Public Static Events

    public delegate void ScrollThreashold( BrowseListView listView );
    /// <summary>
    /// Raised from the scroll handler with this control as argument when the scroll position
    /// crosses THRESHOLD or nears the bottom.
    /// </summary>
    public event ScrollThreashold OnScrollThreshold;

    public delegate void OnAutoDetectSelectedHandler();
    /// <summary>
    /// Static, so one subscription covers every instance; invoked only when the user accepts the
    /// switch to autodetect after repeated failed Revit drags.
    /// </summary>
    public static event OnAutoDetectSelectedHandler OnAutodetectSelected;
    #endregion Public Static Events

    #region Public Properties

    public int CurrentPage { get; set; }
    public int PageSize
    {
        get
        {
            return m_pageSize;
        }
        set
        {
            m_pageSize = value;
        }
    }
    public String Id { get; set; }

    public ObservableCollection<Content> Contents { get; set; }

    public bool IsDragging { get; set; }

    #endregion Public Properties

    #region Public  Variables
    #endregion Public Variables

    #region Private Variables

    #endregion Private Variables

    #region Constructors

    /// <summary>
    /// Registers the mouse-down handler with handledEventsToo set to true so the drag start point
    /// is recorded even when the ListView has already handled the press for selection; mouse-up is
    /// routed only while still unhandled.
    /// </summary>
    public BrowseListView(string id)
    {
        InitializeComponent();

        this.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(w_listView_contents_MouseDown), true);
        this.AddHandler(UIElement.MouseUpEvent, new RoutedEventHandler(RouteSingleClick), false);
        w_listView_contents.SelectionChanged += new SelectionChangedEventHandler(w_listView_contents_SelectionChanged);
        w_listView_contents.MouseLeave += new MouseEventHandler(w_listView_contents_MouseLeave);

        CurrentPage = 0;
        Contents = new ObservableCollection<Content>();
        Id = id;
    }
    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Clears the drag start point and the drag candidate, so moving back in with the button still
    /// down cannot start a drag from a press made before the pointer left.
    /// </summary>
    void w_listView_contents_MouseLeave(object sender, MouseEventArgs e)
    {
        m_mousePositionStart.X = 0;
        m_mousePositionStart.Y = 0;
        m_dragContent = null;
    }

    /// <summary>
    /// Only acts while m_dragging is set; it resets SelectedIndex to the index captured at
    /// mouse-down, which raises SelectionChanged again, but that pass assigns the same index.
    /// </summary>
    void w_listView_contents_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (m_dragging)
        {
            // reverts the selection
            w_listView_contents.SelectedIndex = m_dragContentIndex;
        }
    }

    /// <summary>
    /// Returns the inner list's rendered size, which is zero before layout has run.
    /// </summary>
    public Size ListViewSize()
    {
        return new Size(w_listView_contents.ActualWidth, w_listView_contents.ActualHeight);
    }

    /// <summary>
    /// Re-raises a hover on a ListViewItem as ListViewHoverEnter with the item's Content; items
    /// whose Content is not a Content object raise nothing, and exceptions are only logged.
    /// </summary>
    private void RouteHoverEnter(object sender, RoutedEventArgs e)
    {
        try
        {
            ListViewItem listViewItem = e.OriginalSource as ListViewItem;

            Content obj = listViewItem.Content as Content;

            if (obj != null)
            {
                RaiseEvent(new ListViewItemEventArgs()
                {
                    RoutedEvent = ListViewHoverEnter,
                    Content = obj,
                    Data = "data"
                });
            }
        }
        catch (Exception ex)
        {
            log.Error(ex.ToString());
        }
    }

    /// <summary>
    /// Same pattern as RouteHoverEnter, raising ListViewHoverExit instead.
    /// </summary>
    private void RouteHoverExit(object sender, RoutedEventArgs e)
    {
        try
        {
            ListViewItem listViewItem = e.OriginalSource as ListViewItem;

            Content obj = listViewItem.Content as Content;

            if (obj != null)
            {
                RaiseEvent(new ListViewItemEventArgs()
                {
                    RoutedEvent = ListViewHoverExit,
                    Content = obj,
                    Data = "data"
                });
            }
        }
        catch (Exception ex)
        {
            log.Error(ex.ToString());
        }
    }
    /// <summary>
    /// Content from the previous mouse-up; it is compared with the current item to set
    /// DoubledClicked, so two mouse-ups on the same item count as a double click however far apart
    /// in time.
    /// </summary>
    Content m_lastClickedContent  = null;

    private void RouteSingleClick(object sender, RoutedEventArgs e)
    {
        RaiseSingleClickEvent(e);
    }
    /// <summary>
    /// Finds the ListViewItem above the event source, collects the ContentReference of every
    /// selected item and raises ListViewSingleClick. The event carries the selection list rather
    /// than the clicked item, since Content is null. Mouse-ups outside any item raise nothing and
    /// leave m_lastClickedContent unchanged.
    /// </summary>
    public void RaiseSingleClickEvent(RoutedEventArgs e)
    {
        try
        {
            ListViewItem listViewItem = UIHelper.FindVisualParent<ListViewItem>(e.OriginalSource as UIElement);

            if (listViewItem != null)
            {
                IList<Contents> contents = new List<Contents>();

                foreach (Content c in w_listView_contents.SelectedItems)
                {
                    contents.Add(c.ContentReference);
                }

                Content obj = listViewItem.Content as Content;

                log.Info("MOUSE UP FIRED! SELECTED ITEM IS: " + obj.Title);

                RaiseEvent(new ListViewItemEventArgs()
                {
                    RoutedEvent = ListViewSingleClick,
                    Content = null,
                    SelectedContents = contents,
                    DoubledClicked = (obj == m_lastClickedContent),
                    Data = "data"
                });

                // Stored after raising, so the first mouse-up on an item reports DoubledClicked
                // false and a second one on the same item reports true.
                m_lastClickedContent = obj;
            }
        }
        catch (Exception ex)
        {
            log.Error(ex.ToString());
        }
    }

    /// <summary>
    /// On Tab, moves focus to the next element with wrapping, then raises ListViewTabClick with the
    /// current selection; other keys pass through untouched.
    /// </summary>
    private void ListViewItemKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Tab)
        {
            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
            tRequest.Wrapped = true;
            (sender as ListViewItem).MoveFocus(tRequest);
            IList<Contents> contents = new List<Contents>();

            foreach (Content c in w_listView_contents.SelectedItems)
            {
                contents.Add(c.ContentReference);
            }

            log.Info("COUNT OF SELECTED ITEMS IS: " + contents.Count);

            RaiseEvent(new ListViewItemEventArgs()
            {
                RoutedEvent = ListViewTabClick,
                Content = null,
                SelectedContents = contents,
                Data = "data"
            });

            // Marking the key handled stops WPF's own Tab navigation from moving focus a second
            // time.
            e.Handled = true;
        }
    }

    
    #region Content Dragging

    /// <summary>
    /// Item under the pointer at the last mouse-down; null when the press missed an item, happened
    /// during a drag, or the pointer left the list.
    /// </summary>
    Content m_dragContent;
    Point m_mousePositionStart= new Point();

    /// <summary>
    /// Runs for every left press because it was registered with handledEventsToo. The drag
    /// candidate is taken only when no drag is active, and Handled is left false so the ListView
    /// still updates its selection.
    /// </summary>
    private void w_listView_contents_MouseDown(object sender, MouseButtonEventArgs e)
    {

        m_mousePositionStart = e.GetPosition(w_listView_contents);
        ListViewItem lstVwItem = w_listView_contents.GetItemAt(m_mousePositionStart);
        m_dragContent = null;

        if (!m_dragging && lstVwItem != null)
        {
            m_dragContent = lstVwItem.Content as Content;
            m_dragContentIndex = w_listView_contents.SelectedIndex;
        }

        e.Handled = false;
    }

    /// <summary>
    /// True from the start of a drag until the polling thread sees the left button released; blocks
    /// new drags and reverts selection changes meanwhile.
    /// </summary>
    bool m_dragging;
    /// <summary>
    /// Fires OnScrollThreshold once per pass over THRESHOLD, guarded by m_bDirtyVS. Example with
    /// ScrollableHeight 500: offset 475 is 95%, so it fires and disarms. Offset 480 (96%) then
    /// fires nothing, and offset 350 (70%) re-arms the guard. At 99% or more it fires on every
    /// scroll event whatever the guard state.
    /// </summary>
    private void w_listView_contents_ScrollChanged( object sender, ScrollChangedEventArgs e )
    {
        ScrollViewer scrollViewer = e.OriginalSource as ScrollViewer;

        if ( scrollViewer != null )
        {
                if ( m_bDirtyVS && (e.VerticalOffset / scrollViewer.ScrollableHeight) * 100 >= THRESHOLD )
                {
                    m_bDirtyVS = false;

                    if ( OnScrollThreshold != null )
                        OnScrollThreshold( this );
                }
                else if ((e.VerticalOffset / scrollViewer.ScrollableHeight) * 100 >= 99.0)//fail safe when the bottom of the page is reached
                {
                    m_bDirtyVS = false;

                    if (OnScrollThreshold != null)
                        OnScrollThreshold(this);
                }
				// Re-arms once the position is back at or below THRESHOLD; at exactly 90% this
				// runs in the same call that fired, so the guard is immediately armed again.
				if ( !m_bDirtyVS && (e.VerticalOffset / scrollViewer.ScrollableHeight) * 100 <= THRESHOLD )
				{
                    m_bDirtyVS = true;
                }
        }
    }
    /// <summary>
    /// Arming flag for the threshold notification; starts true so the first crossing fires.
    /// </summary>
    bool m_bDirtyVS = true;

    /// <summary>
    /// Empties the bound collection and rewinds CurrentPage to 0; PageSize is left as it was.
    /// </summary>
    public void Reset()
    {
        Contents.Clear();
        CurrentPage = 0;
    }

    /// <summary>
    /// Despite its name, this handler expects a Button whose DataContext is a Content. It builds
    /// the remote URL from a fixed base plus the file name and the local path from the session
    /// download directory plus the same name. It skips names that resolve outside that directory
    /// and files that already exist locally, and downloads to a ".download" temporary path.
    /// </summary>
    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            log.Info("DOWNLOAD OCCURS HERE");
            Button btn = sender as Button;
            Content act = btn.DataContext as Content;
            Contents content = act.ContentReference;

            if (content != null)
            {
                string download = "http://s3.amazonaws.com/zalvira.exchange.content/" + content.Filename;
                string localFile = Context.Current.Session.DownloadDirectory + content.Filename;
                string tmpFile = localFile + ".download";

                if (!IsInDownloadDirectory(Context.Current.Session.DownloadDirectory, localFile))
                {
                    log.Warn(string.Format("Request to download {0} outside of the download directory; IGNORED.", content.Filename));
                    return;
                }

                if (File.Exists(localFile))
                {
                    log.Debug(string.Format("Request to download existing file {0}; IGNORED.", localFile));
                    return;
                }

                // On success the item is recorded in the session's recent downloads and reported;
                // a false return from Downloader.Download records nothing.
                if (Downloader.Download(download, tmpFile, content))
                {
                    RecentDownload newRecentDownload = new RecentDownload();

                    newRecentDownload.ID = content.Id;
                    newRecentDownload.Title = content.Title;
                    newRecentDownload.FileName = content.Filename;
                    newRecentDownload.Directory = Context.Current.Session.DownloadDirectory;

                    // Duplicate detection relies on Contains, so whether two entries with the same
                    // ID count as equal depends on RecentDownload's equality.
                    if (!Context.Current.Session.RecentDownloads.Values.Contains(newRecentDownload)) //Don't add dupes
                    {
                        RecentDownload.AddToList(newRecentDownload, Context.Current.Session.RecentDownloads.Values);
                    }

                    ReportingHelper.ReportDownload(content.Guid);
                }
            }
            // Reached only when no early return or exception occurred, so ignored requests leave
            // the event unhandled.
            e.Handled = true;
        }
        catch (Exception ex)
        {
            log.Error(ex.ToString());
        }
    }

    /// <summary>
    /// Resolves both paths to absolute form and checks a case-insensitive prefix. An empty
    /// directory means the current directory. Example: directory C:\Dl\ with file name ..\x.rfa
    /// gives C:\Dl\..\x.rfa, which resolves to C:\x.rfa and does not start with C:\Dl\, so the
    /// result is false.
    /// </summary>
    private static bool IsInDownloadDirectory(string directory, string localFile)
    {
        string baseDir = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
        string fullPath = Path.GetFullPath(localFile);

        // The trailing separator keeps a sibling such as C:\Dl2\a from matching a base of C:\Dl.
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            baseDir += Path.DirectorySeparatorChar;

        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Starts a drag when the left button is held and the pointer has moved past the system minimum
    /// on both axes from the mouse-down point. Presses on a scrollbar Thumb, presses with no drag
    /// candidate, and presses during an active drag are ignored.
    /// </summary>
    private void UserControl_MouseMove(object sender, MouseEventArgs e)
    {
        Point pos = e.GetPosition(w_listView_contents);
        // The start point is reset to (0,0) on mouse leave, so the delta is then measured from the
        // list's top-left corner.
        Vector mouseMovementDelta = ( m_mousePositionStart - pos );

        if (e.LeftButton == MouseButtonState.Pressed)
        {
            if (Math.Abs(mouseMovementDelta.X) > SystemParameters.MinimumHorizontalDragDistance && Math.Abs(mouseMovementDelta.Y) > SystemParameters.MinimumVerticalDragDistance && !m_dragging)
            {
                UIElement originalsource = (UIElement)e.MouseDevice.DirectlyOver;
            
                Type elementType = originalsource.GetType();

                if ((elementType.Name != "Thumb") && (m_dragContent!= null) )
                {
                    Contents cnt = m_dragContent.ContentReference;
                    if(cnt == null)
                    {
                        return;
                    }
                    string fileName = null;
                    
                    // Uses the first location whose LocalUri exists on disk; if none exists,
                    // fileName stays null and File.Exists below returns false, so only a warning
                    // is logged.
                    foreach (ContentLocations location in cnt.Locations)
                    {
                        if (File.Exists(location.LocalUri))
                        {
							fileName = location.LocalUri;
                            break;
                        }
                    }                    
                    DataObject data = new DataObject();

                    StringCollection filePaths = new StringCollection();
                    
                    if(File.Exists(fileName))
                    {
                        try
                        {
                            bool result = false;
                            FileInfo fpath = new FileInfo(fileName);

                            // Revit is attempted only for files that are not .rfa or .rvt, when
                            // the default app is Revit or Autodetect, Revit is connected and the
                            // item is not marked unavailable in Revit.
                            if (fpath.Extension.ToLower() != ".rfa" && fpath.Extension.ToLower() != ".rvt")
                            {
                              if ((Context.Current.DefaultApp == DefaultDragDropBehavior.Revit || Context.Current.DefaultApp == DefaultDragDropBehavior.Autodetect)
                                      && Context.IsRevitConnected && !m_dragContent.IsUnavailableInRevit)
                                {
                                    m_dragging = true;
                                    IsDragging = true;
                                    log.Debug("Attempting REVIT drag/drop - " + fileName);
                                    
                                    string properties = string.Format("{0} {1}", cnt.Title, cnt.Id);
                                    Message msg = Message.CreateContentMessage(new ContentPayload(Constants.operations.GetFamfly, properties, "RPC-" + cnt.Guid));

                                    // The Send result also overwrites IsRevitConnected, so a
                                    // failed send makes the standard-drag block below eligible to
                                    // run in the same call.
                                    result = Context.Server.Send(msg);
                                    Context.IsRevitConnected = result;

                                    log.Debug("Send message returned " + result);
                                    IsDragging = false;
                                    w_listView_contents.Focusable = false;

                                    if (Mouse.LeftButton == MouseButtonState.Pressed)
                                        log.Debug("Pressing Left Mouse Button");

                                    // The background thread repeatedly marshals a check onto the
                                    // UI thread until the left button is up, then re-enables focus
                                    // and clears m_dragging; the loop reads the field off the UI
                                    // thread.
                                    ThreadStart threadStart = delegate
                                    {
                                        do
                                        {
                                            this.Dispatcher.Invoke(new Action(delegate()
                                            {
                                                if (Mouse.LeftButton == MouseButtonState.Released)
                                                {
                                                    w_listView_contents.Focusable = true;
                                                    m_dragging = false;
                                                }
                                            }));
                                        } while (m_dragging == true);
                                    };

                                    Thread thread = new Thread(threadStart);

                                    thread.SetApartmentState(ApartmentState.STA);
                                    thread.Start();

                                    ReportingHelper.ReportDragAndDrop(cnt.Guid);

                                    // Failures count only in Revit-only mode. On the third and
                                    // each later failure the user is asked to switch, and agreeing
                                    // raises OnAutodetectSelected.
                                    if (!result && Context.Current.DefaultApp == DefaultDragDropBehavior.Revit)
                                    {
                                        Context.Current.FailedRevitDragDrops = Context.Current.FailedRevitDragDrops + 1;

                                        if (Context.Current.FailedRevitDragDrops >= 3)
                                        {
                                            MessageBoxResult confirmed = System.Windows.MessageBox.Show(
                                                "Your drag and drop behavior is set exclusively to Revit, but Revit does not appear to be open.\r\nWould you like to change the drag and drop behavior to autodetect?",
                                                "Drag and Drop behavior", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

                                            if (confirmed == MessageBoxResult.Yes && OnAutodetectSelected != null)
                                            {
                                                OnAutodetectSelected();
                                            }
                                        }
                                    }
                                }
                            }

                            // Runs when Revit is not connected, including right after a failed
                            // send, or when the default app is Other. m_dragging is set even if no
                            // drag starts, as in Revit-only mode, and the polling thread clears it
                            // again.
                            if (!Context.IsRevitConnected || Context.Current.DefaultApp == DefaultDragDropBehavior.Other)
                            {
                                m_dragging = true;
                                IsDragging = true;

                                // A file drop is offered only in Other mode or in Autodetect after
                                // the Revit attempt returned false or was not made.
                                if ((Context.Current.DefaultApp == DefaultDragDropBehavior.Other) 
									|| ((Context.Current.DefaultApp == DefaultDragDropBehavior.Autodetect) 
									&& !result))
                                {
                                    log.Debug("Attempting STANDARD drag/drop - " + fileName);
                                    filePaths.Add(fileName);

                                    data.SetFileDropList(filePaths);
                                    // DoDragDrop blocks until the drop completes or is cancelled,
                                    // so the lines after it run once the drag is over.
                                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
                                }
                                
                                IsDragging = false;
                                w_listView_contents.Focusable = false;

                                if (Mouse.LeftButton == MouseButtonState.Pressed)
                                    log.Debug("Pressing Left Mouse Button");

                                ThreadStart threadStart = delegate
                                {
                                    do
                                    {
                                        this.Dispatcher.Invoke(new Action(delegate()
                                        {
                                            if (Mouse.LeftButton == MouseButtonState.Released)
                                            {
                                                w_listView_contents.Focusable = true;
                                                m_dragging = false;
                                            }
                                        }));
                                    } while (m_dragging == true);
                                };

                                // Same release-polling thread as in the Revit branch, started here
                                // after a standard drag.
                                Thread thread = new Thread(threadStart);
                                thread.SetApartmentState(ApartmentState.STA);
                                thread.Start();

                                ReportingHelper.ReportDragAndDrop(cnt.Guid);
                                
                            }
                        }
                        catch(Exception ex)
                        {
                            log.Error("Error drag/dropping - " + ex.ToString());
                        }
                        
                    }
                    else
                    {
                        log.Warn("Filename not found " + fileName);
                    }
                    log.Info("END OF DRAGDROP, HANDLE MOUSE UP");
                    // Passes the mouse-move event through, so the single-click event reports the
                    // item under the pointer and the current selection once the drag attempt ends,
                    // and updates m_lastClickedContent.
                    RaiseSingleClickEvent(e);
                }
            }
        }
    }

    #endregion Content Dragging
    #endregion Public Methods

	
	
}
}
