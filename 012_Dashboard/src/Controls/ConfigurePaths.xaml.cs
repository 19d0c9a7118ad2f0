/*
 * Lets the user edit the folders that are watched for .rpc files and the download folder, and
 * keeps a shared directory scanner and file-system watcher in step with those folders. The
 * window's paths live in an observable list bound to the list view, and removed paths wait in a
 * static queue until Apply. When a path was added, Apply scans every listed folder plus the
 * download folder; it then strips stored content locations under each queued folder on a worker
 * thread. AddPathsToWatch subscribes the watcher and scanner callbacks once and starts a scan;
 * watcher events add or remove single files in the content database. Scanner and content-helper
 * events are passed on through this class's static events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ZalviRa.Dashboard.Utility;
using Common.Logging;
using Dashboard.Components;
using Dashboard.Helpers;
using WinUtil;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for ConfigurePaths.xaml
    /// </summary>
    public partial class ConfigurePaths : Window
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ConfigurePaths));

        /// <summary>
        /// Shared by every window instance and by the static AddPathsToWatch; InitializeCallbacks
        /// registers it with Context.Current.Scanners, and Apply resets it and refills its paths
        /// before each scan.
        /// </summary>
        public static ZalviRa.Elements.Hydrogen.Service.ScanService m_directoryScanner = new ZalviRa.Elements.Hydrogen.Service.ScanService(1);
        /// <summary>
        /// Guards InitializeCallbacks so its handlers are subscribed once; a second subscription
        /// would run each handler twice per event, adding or removing the same file twice.
        /// </summary>
        static bool m_bCallbacksInitialized = false;

        // If true, we need to rescan folders.
        static bool m_PathAdded = false;

        /// <summary>
        /// Dispatcher of the thread that built the window; the removal thread in Apply uses it to
        /// touch the session paths and the removal queue on that thread.
        /// </summary>
        Dispatcher m_dispatcher;

        static ConfigurePaths m_configurePathsInstance;
        /// <summary>
        /// Static, so it holds the handle of the most recently loaded window; it is the owner
        /// passed to the folder browser and stays IntPtr.Zero until a window has loaded.
        /// </summary>
        static IntPtr m_hwnd;

        #region Handlers to report progress when the user needs to update the selection
        /// <summary>
        /// OnBeginNotify and OnNotify are raised by Apply when it starts a scan, and OnEndNotify is
        /// raised from ScanFinished when that scan ends.
        /// </summary>
        public delegate void BeginNotify();
        public delegate void Notify(string msg);
        public delegate void EndNotify();
        public static event BeginNotify OnBeginNotify;
        public static event Notify OnNotify;
        public static event EndNotify OnEndNotify;
        #endregion

        #region Handler for when app finishes processing rpc file
        /// <summary>
        /// Raised from the content helper through the relays that InitializeCallbacks subscribes,
        /// and from the close button after a menu delete.
        /// </summary>
        public delegate void OnFinishedProcessingRPCFileHandler(FinishedProcessingRPCFileEventArg arg);
        public delegate void OnFinishedProcessingRPCListHandler(FinishedProcessingRPCFileListEventArg arg);

        public static event OnFinishedProcessingRPCFileHandler OnFinishedProcessingRPCFile;
        public static event OnFinishedProcessingRPCListHandler OnFinishedProcessingRPCList;

        #endregion

        /// <summary>
        /// Set only by the context-menu delete; on close it raises OnFinishedProcessingRPCFile with
        /// CustomContentFound false. DeletePath, used by modify, does not set it.
        /// </summary>
        bool m_PathDeleted = false;

        ObservableCollection<Models.Configuration.Configuration.Path> m_listOfPaths;
        /// <summary>
        /// Static, so entries outlive the window that queued them; Cancel clears it, AddPath takes
        /// entries back out, and Apply hands a copy to its worker and clears it.
        /// </summary>
        static List<Models.Configuration.Configuration.Path> m_listOFPathsToRemove = new List<Models.Configuration.Configuration.Path>();

        /// <summary>
        /// Removal threads from successive Apply calls take this lock, so they load, edit and
        /// batch-write content one after another.
        /// </summary>
        static object _lock = new object();

        /// <summary>
        /// Fills the list from the session's current paths. The list is a separate collection, so
        /// edits reach the session only through Apply.
        /// </summary>
        public ConfigurePaths()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(On_Loaded);

            m_listOfPaths = new ObservableCollection<Models.Configuration.Configuration.Path>();
            w_listView_Paths.ItemsSource = m_listOfPaths;

            w_textbox_creation_path.Text = Context.Current.Session.DownloadDirectory;

            foreach (Models.Configuration.Configuration.Path p in Context.Current.Session.Paths.Values)
            {
                m_listOfPaths.Add(p);
            }

            m_dispatcher = Dispatcher.CurrentDispatcher;
            m_configurePathsInstance = this;

        }

        public void On_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle exists only once the window has a source, so it is read on Loaded
            // rather than in the constructor.
            m_hwnd = new System.Windows.Interop.WindowInteropHelper(this as Window).Handle;
        }


        /// <summary>
        /// Relay for the content helper's event; the null check skips the call when nothing is
        /// subscribed.
        /// </summary>
        public static void Fire_OnFinishedProcessingFileHandler_event(bool customContent)
        {
            if (OnFinishedProcessingRPCFile != null)
            {
                OnFinishedProcessingRPCFile(new FinishedProcessingRPCFileEventArg() { CustomContentFound = customContent });
            }
        }

        public static void Fire_OnFinishedProcessingRPCListHandler_event(FinishedProcessingRPCFileListEventArg args)
        {
            if (OnFinishedProcessingRPCList != null)
            {
                OnFinishedProcessingRPCList(args);
            }
        }

        #region Directory watcher delegates - runs on a different thread
        /// <summary>
        /// A rename to a name ending in .rpc is treated as a new file, and any other rename as
        /// removal of the old path. For example, a.tmp to a.rpc adds a.rpc, and a.rpc to a.bak
        /// removes a.rpc. EndsWith here is case-sensitive, so a name ending in .RPC takes the
        /// removal branch.
        /// </summary>
        protected static void DirectoryWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            if (e.FullPath.EndsWith(".rpc"))
            {
                log.Debug("\t\tDirectoryWatcher Renamed to RPC");

                // The content helpers take a finished-event argument, so the single path is
                // wrapped in a one-element FilesFound array and passed with a null sender.
                NotifierContentControl.OnFinishedEventArgs newRpc = new NotifierContentControl.OnFinishedEventArgs();
                newRpc.FilesFound = new string[1];
                newRpc.FilesFound[0] = e.FullPath;
                Helpers.Conversion.Content.AddContentToDatabase(null, newRpc);

                log.Debug(string.Format("File: {0} renamed to {1}", e.OldFullPath, e.FullPath));
            }
            else
            {
                log.Debug("\t\tDirectoryWatcher Deleted RPC");

                NotifierContentControl.OnFinishedEventArgs toDelete = new NotifierContentControl.OnFinishedEventArgs();
                toDelete.FilesFound = new string[1];
                toDelete.FilesFound[0] = e.OldFullPath;
                Helpers.Conversion.Content.RemoveContentFromDatabase(null, toDelete);

                log.Debug(string.Format("File: {0} renamed to {1}", e.OldFullPath, e.FullPath));
            }
        }

        /// <summary>
        /// Subscribed to both Created and Deleted; the switch tells them apart, and any other
        /// change type passes through untouched.
        /// </summary>
        protected static void DirectoryWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            log.Debug("DirectoryWatcher_Changed");
            switch (e.ChangeType)
            {
                case WatcherChangeTypes.Created:
                    log.Debug("\t\tDirectoryWatcher_changed Created" + e.FullPath);
                    NotifierContentControl.OnFinishedEventArgs newRpc = new NotifierContentControl.OnFinishedEventArgs();
                    newRpc.FilesFound = new string[1];
                    newRpc.FilesFound[0] = e.FullPath;
                    Helpers.Conversion.Content.AddContentToDatabase(null, newRpc);
                    log.Debug("File: " + e.FullPath + " " + e.ChangeType);

                    break;

                case WatcherChangeTypes.Deleted:
                    log.Debug("\t\tDirectoryWatcher_changed Deleted" + e.FullPath);
                    NotifierContentControl.OnFinishedEventArgs toDelete = new NotifierContentControl.OnFinishedEventArgs();
                    toDelete.FilesFound = new string[1];
                    toDelete.FilesFound[0] = e.FullPath;
                    Helpers.Conversion.Content.RemoveContentFromDatabase(null, toDelete);

                    break;
            }
        }
        #endregion


        private void w_button_close_click(object sender, RoutedEventArgs e)
        {
            if (m_PathDeleted)
            {
                Fire_OnFinishedProcessingFileHandler_event(false);
            }
            Close();
        }

        private void w_button_add_path_Click(object sender, RoutedEventArgs e)
        {
            AddPath();
        }

        private void MenuItem_Mod_Click(object sender, RoutedEventArgs e)
        {
            // The context menu acts on the selected row and does nothing when no row is selected.
            Models.Configuration.Configuration.Path path = w_listView_Paths.SelectedItem as Models.Configuration.Configuration.Path;
            if (path != null)
            {
                ModifyPath(path);
            }
        }

        private void MenuItem_Del_Click(object sender, RoutedEventArgs e)
        {
            Models.Configuration.Configuration.Path path = w_listView_Paths.SelectedItem as Models.Configuration.Configuration.Path;

            // The removal is blocked when either the session-wide path setting or this path is
            // overridden; IsOverride receives the denial text and caption.
            if (path != null
                && !Models.Configuration.Configuration.IsOverride(Context.Current.Session.Paths, "Permission denied.  Please contact your administrator to remove this path.", "Denied")
                && !Models.Configuration.Configuration.IsOverride(path, "Permission denied.  Please contact your administrator to remove this path.", "Denied"))
            {
                // Only the displayed list and the queue change here; the session paths and the
                // watchers for this folder stay as they are until Apply.
                m_listOfPaths.Remove(path);
                m_listOFPathsToRemove.Add(path);

                m_PathDeleted = true;
            }
        }


        private void MenuItem_Add_Click(object sender, RoutedEventArgs e)
        {
            AddPath();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree from the clicked checkbox to its row, whose Content is the
            // bound Path.
            ListViewItem item = UIHelper.FindVisualParent<ListViewItem>(sender as Control);
            Models.Configuration.Configuration.Path path = item.Content as Models.Configuration.Configuration.Path;

            // The else branch inverts Recursive, which undoes the change the click made to the
            // bound value when editing is denied.
            if (!Models.Configuration.Configuration.IsOverride(Context.Current.Session.Paths, "Permission denied.\r\nPlease contact your administrator to edit this path.", "Denied")
                && !Models.Configuration.Configuration.IsOverride(path, "Permission denied.\r\nPlease contact your administrator to edit this path.", "Denied"))
            {
                // The watcher takes the path string as its key, so the entry is removed and added
                // again to apply the new recursion flag.
                WinUtil.DirectoryWatcher.Remove(path.PathString);
                WinUtil.DirectoryWatcher.Add(path.PathString, "*.rpc", path.Recursive, NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);
            }
            else
            {
                path.Recursive = !path.Recursive;
            }
        }

        /// <summary>
        /// Static entry point that queues each path on both the scanner and the watcher, then
        /// scans. With an empty array Scan still runs on whatever paths the scanner already holds,
        /// and a null array throws.
        /// </summary>
        public static void AddPathsToWatch(Models.Configuration.Configuration.Path[] paths)
        {
            InitializeCallbacks();

            int len = paths.Length;
            for (int i = 0; i < len; i++)
            {
                m_directoryScanner.AddPath(paths[i].PathString, paths[i].Recursive);
                WinUtil.DirectoryWatcher.Add(paths[i].PathString, "*.rpc", paths[i].Recursive, NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);
            }

            m_directoryScanner.Scan();
        }

        /// <summary>
        /// Subscribes the watcher events, the scanner events and the content-helper relays, and
        /// registers the scanner with the context; the flag keeps all of this to one pass.
        /// </summary>
        private static void InitializeCallbacks()
        {
            if (!m_bCallbacksInitialized)
            {
                WinUtil.DirectoryWatcher.Created += new FileSystemEventHandler(DirectoryWatcher_Changed);
                WinUtil.DirectoryWatcher.Deleted += new FileSystemEventHandler(DirectoryWatcher_Changed);
                WinUtil.DirectoryWatcher.Renamed += new RenamedEventHandler(DirectoryWatcher_Renamed);
                m_bCallbacksInitialized = true;


                m_directoryScanner.Started += new ZalviRa.Elements.Hydrogen.Service.StartEventHandler(m_directoryScanner_Started);
                m_directoryScanner.Finished += new ZalviRa.Elements.Hydrogen.Service.FinishedEventHandler(ScanFinished);
                m_directoryScanner.OnUpdateFolderCountEventHandler += new ZalviRa.Elements.Hydrogen.Service.UpdateFolderCountEventHandler(m_directoryScanner_OnUpdateFolderCountEventHandler);
                m_directoryScanner.OnUpdateFolderProcessingEventHandler += new ZalviRa.Elements.Hydrogen.Service.UpdateFolderProcessingEventHandler(m_directoryScanner_OnUpdateFolderProcessingEventHandler);

                // The same pattern the watcher uses, so the scan and the live watch pick up the
                // same files.
                m_directoryScanner.SearchPattern = "*.rpc";

                Context.Current.Scanners.Add(m_directoryScanner);

                // The content helper's events are passed on to this class's static events, so
                // listeners can subscribe here alone.
                Helpers.Conversion.Content.OnFinishedProcessingRPCFileHandler += new Dashboard.Helpers.Conversion.Content.OnFinishedProcessingRPCFile(Fire_OnFinishedProcessingFileHandler_event);
                Helpers.Conversion.Content.OnFinishedProcessingRPCList += new Dashboard.Helpers.Conversion.Content.OnFinishedProcessingRPCListHandler(Fire_OnFinishedProcessingRPCListHandler_event);
            }
        }

        /// <summary>
        /// Called when scanner returns that it has finished
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void ScanFinished(object sender, ZalviRa.Elements.Hydrogen.Service.FinishedEventArgs e)
        {
            // The scan result goes to ContentScanHelper first, and only then is the notice that
            // Apply began ended.
            ContentScanHelper.m_directoryScanner_Finished(sender, e);

            if (OnEndNotify != null)
            {
                OnEndNotify();
            }
        }


        #region stub methods - start, update, finish
        /// <summary>
        /// Aborts the shared scanner, whichever window or static call started it.
        /// </summary>
        public static void Stop()
        {
            log.Debug("STOP CALLED!");
            m_directoryScanner.Abort(false);
        }
        /// <summary>
        /// These scanner handlers only log; progress reaches the UI through the notify events
        /// instead.
        /// </summary>
        static void m_directoryScanner_OnUpdateFolderProcessingEventHandler(object sender, string folder)
        {
            log.Debug("Directory scanner OnUpdateFolderProcessing " + folder);
        }

        static void m_directoryScanner_OnUpdateFolderCountEventHandler(object sender, int i)
        {
            log.Debug("Folder Count =" + i.ToString());
        }

        static void m_directoryScanner_Started(object sender, string rootFolder)
        {
            log.Debug("Initial Folder =" + rootFolder);
        }

        /// <summary>
        /// Called when scanner returns that it has finished
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void FinishedScanning(object sender, NotifierContentControl.OnFinishedEventArgs e)
        {
            log.Debug(e.ToString());
        }
        #endregion

        /// <summary>
        /// A modify is a replace: the new folder comes from AddPath and the old one is queued by
        /// DeletePath. Because DeletePath leaves m_PathDeleted alone, a modify by itself does not
        /// raise the close-time event.
        /// </summary>
        private void ModifyPath(Models.Configuration.Configuration.Path previousPath)
        {
            if (!Models.Configuration.Configuration.IsOverride(Context.Current.Session.Paths, "Permission denied.\r\nPlease contact your administrator to modify this path.", "Denied")
                && !Models.Configuration.Configuration.IsOverride(previousPath, "Permission denied.\r\nPlease contact your administrator to modify this path.", "Denied"))
            {
                // The new folder is added first so that cancelling the dialog leaves the old path
                // in place. AddPath returns true only when a new path was added, and the old path
                // is then removed.
                if (AddPath())
                {
                    DeletePath(previousPath);
                }
            }
        }

        /// <summary>
        /// Applies the same permission checks as the menu delete, then moves the path from the list
        /// to the removal queue.
        /// </summary>
        private void DeletePath(Models.Configuration.Configuration.Path path)
        {
            if (!Models.Configuration.Configuration.IsOverride(Context.Current.Session.Paths, "Permission denied.\r\nPlease contact your administrator to remove this path.", "Denied")
                && !Models.Configuration.Configuration.IsOverride(path, "Permission denied.\r\nPlease contact your administrator to remove this path.", "Denied"))
            {
                m_listOfPaths.Remove(path);
                m_listOFPathsToRemove.Add(path);
            }
        }

        /// <summary>
        /// Allows the user to add a path and returns true if a new path was added
        /// </summary>
        /// <returns></returns>
        private bool AddPath()
        {
            // This is the return value, and it turns true only when a path is added to the list.
            bool removePath = false;
            if (!Models.Configuration.Configuration.IsOverride(Context.Current.Session.Paths, "Permission denied.\r\nPlease contact your administrator to add paths.", "Denied")
                && !Models.Configuration.Configuration.IsOverride(Context.Current.Session.Paths, "Permission denied.\r\nPlease contact your administrator to add paths.", "Denied"))
            {
                BrowseForFolder folder = new BrowseForFolder();
                // The browser is owned by the stored window handle, so it opens modal to the most
                // recently loaded window.
                string filepath = folder.SelectFolder("Please select a folder", Environment.SpecialFolder.MyComputer.ToString(), m_hwnd);

                // The user could of hit the cancel button - Leaving the string empty
                if (!string.IsNullOrEmpty(filepath))
                {
                    filepath = DirectoryHelper.GetQualifiedPath(filepath);

                    // The watcher is added here, before the already-watched check and before
                    // Apply, so .rpc changes in the chosen folder are handled from this point on.
                    WinUtil.DirectoryWatcher.Add(filepath, "*.rpc", true, NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);


                    Models.Configuration.Configuration.Path newPath = new Models.Configuration.Configuration.Path();

                    newPath.PathString = filepath;
                    newPath.Recursive = true;

                    // Case-insensitive lookup in the removal queue; a queued "C:\Data" matches a
                    // newly picked "c:\data".
                    Models.Configuration.Configuration.Path queuedPath = m_listOFPathsToRemove.FirstOrDefault(p => string.Equals(p.PathString, newPath.PathString, StringComparison.OrdinalIgnoreCase));

                    // A path is added when the session does not watch it yet, or when it was just
                    // removed and is being picked again. A watched path that is not queued is only
                    // logged.
                    if (!Context.Current.Session.PathIsBeingWatched(newPath.PathString) || queuedPath != null)
                    {
                        m_listOfPaths.Add(newPath);
                        // Marks that the next Apply must scan.
                        m_PathAdded = true;
                        removePath = true;

                        // Picking a path that is queued for removal takes it back out of the
                        // queue, so Apply does not drop its content. The match is made on the
                        // path string.
                        if (queuedPath != null)
                        {
                            m_listOFPathsToRemove.Remove(queuedPath);
                        }
                    }
                    else
                    {
                        log.Debug("Attempt to add path which is already being watched - " + newPath.PathString);
                    }
                }
            }
            return removePath;
        }


        /// <summary>
        /// Called from both the Apply_Clicked & Save_Clicked
        /// </summary>
        private void Apply()
        {
            // Reset runs on every Apply, even when no path was added and no scan follows.
            m_directoryScanner.Reset();

            // Only when new Paths have been added do we have scan the folders.
            if (m_PathAdded)
            {
                if (OnBeginNotify != null)
                {
                    OnBeginNotify();
                }

                string msg = "Searching added paths for RPCs...";

                if (OnNotify != null)
                {
                    OnNotify(msg);
                }

                // Reset this flags..
                m_PathAdded = false;

                // An exception here is logged and not rethrown, so the removal step below still
                // runs.
                try
                {
                    // Add the default path so it is ALWAYS scanned - This is why I set it to false..
                    m_directoryScanner.AddPath(Context.Current.Session.DownloadDirectory, false);

                    // Every listed path is queued for the scan, not only new ones; paths the
                    // session does not watch yet are added to the session's paths.
                    foreach (Models.Configuration.Configuration.Path path in m_listOfPaths)
                    {
                        m_directoryScanner.AddPath(path.PathString, path.Recursive);

                        if (!Context.Current.Session.PathIsBeingWatched(path.PathString))
                        {
                            Context.Current.Session.Paths.Values.Add(path);
                        }
                    }

                    // The scan's end is what ends the notice above.
                    m_directoryScanner.Scan();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }

            // Signal that files have been removed.
            // The user can select to delete all the contents...
            if (m_listOFPathsToRemove.Count > 0)
            {
                // The worker gets a snapshot and the shared queue is emptied at once, so the
                // window can queue more removals while the worker runs.
                List<Models.Configuration.Configuration.Path> pathsToRemove = new List<Models.Configuration.Configuration.Path>(m_listOFPathsToRemove);
                m_listOFPathsToRemove.Clear();
                // Loading all content, walking folder trees and the batch write are slow, so they
                // run off the UI thread.
                Thread deleteItem = new Thread(new ThreadStart(() =>
                {
                    lock (_lock)
                    {
                        IList<ZalviRa.Elements.Hydrogen.Domain.Contents> contentList = null;
                        try
                        {
                            log.Debug("DirectoryScanner_Finished start");
                            // All local content is loaded once; locations are stripped in memory
                            // and the changes are written in one batch at the end.
                            contentList = ZalviRa.Dashboard.Utility.IntermediateServices.ContentService.GetAllLocalContent();
                        }
                        catch (Exception ex)
                        {
                            log.Error(string.Format("Error retrieving all local content - {0}", ex.Message));
                            // Returning here puts the paths back on m_listOFPathsToRemove, so the
                            // same removals are tried again on the next Apply.
                            m_dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => m_listOFPathsToRemove.InsertRange(0, pathsToRemove)));
                            return;
                        }

                        foreach (Models.Configuration.Configuration.Path path in pathsToRemove)
                        {
                            // Invoke blocks until the dispatcher thread has dropped the path from
                            // the session, then the disk walk goes on here.
                            m_dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                            {
                                if (Context.Current.Session.PathIsBeingWatched(path.PathString))
                                {
                                    Context.Current.Session.Paths.Values.Remove(path);
                                }
                            }));

                            // Holds the folder itself and, when recursive, every folder under it;
                            // for C:\A holding A\B and A\B\C, it holds three entries.
                            List<string> paths = new List<string>();
                            paths.Add(path.PathString);

                            if (path.Recursive)
                            {
                                try
                                {
                                    string[] dirs = System.IO.Directory.GetDirectories(path.PathString, "*", SearchOption.AllDirectories);
                                    paths.AddRange(dirs.ToList<string>());
                                }
                                catch (Exception ex)
                                {
                                    log.Error("Directory error: " + ex.Message);
                                    // Skips this path entirely: its session entry is already gone,
                                    // but its watchers and content locations are left as they
                                    // were.
                                    continue;
                                }
                            }

                            foreach (string p in paths)
                            {
                                // Each folder under a removed path has its own watcher entry, so
                                // each is removed one by one.
                                WinUtil.DirectoryWatcher.Remove(p);

                                foreach (ZalviRa.Elements.Hydrogen.Domain.Contents c in contentList)
                                {
                                    for (int i = 0; i < c.Locations.Count; i++)
                                    {
                                        ZalviRa.Elements.Hydrogen.Domain.ContentLocations loc = null;
                                        // Matches on the exact folder of the file. For a LocalUri
                                        // of C:\A\B\x.rpc, GetDirectoryName gives C:\A\B, which
                                        // must equal p character for character, case included,
                                        // with no trailing separator.
                                        if ((loc = c.Locations.ElementAt(i) as ZalviRa.Elements.Hydrogen.Domain.ContentLocations) != null &&
                                            !string.IsNullOrEmpty(c.Locations.ElementAt(i).LocalUri) &&
                                            Path.GetDirectoryName(c.Locations.ElementAt(i).LocalUri) == p)
                                        {
                                            log.Debug("Path removed, removing content: " + c.Locations.ElementAt(i).LocalUri);

                                            c.Locations.Remove(loc);

                                            // Remove shifts the later locations down, so the index
                                            // steps back; with [a, b] and a removed at 0, i goes
                                            // to -1 and then 0, and b is checked next.
                                            i--;
                                        }
                                    }
                                }
                            }
                        }

                        // The queue was cleared before this thread started, so a failed update
                        // below is not retried.

                        try
                        {
                            log.Debug("Performing batch update");
                            // Writes the whole content list, changed items and unchanged alike.
                            ZalviRa.Dashboard.Utility.IntermediateServices.ContentService.BatchUpdate(contentList, false);
                        }
                        catch (NHibernate.Search.Impl.SearchException ex)
                        {
                            log.Error(string.Format("Error on batch update - {0}", ex.Message));
                        }
                        catch (Exception ex)
                        {
                            log.Error(string.Format("Error on batch update - {0}", ex.Message));
                        }
                    }
                }));
                // A new Thread is a foreground thread by default, so the process does not exit
                // while a removal is still running.
                deleteItem.Name = "AV_Remove_Path";
                deleteItem.Start();
            }
        }

        protected void Apply_Clicked(object sender, RoutedEventArgs args)
        {
            Apply();
        }

        /// <summary>
        /// Save is Apply followed by Close; the removal thread keeps running after the window
        /// closes.
        /// </summary>
        protected void Save_Clicked(object sender, RoutedEventArgs args)
        {
            Apply();
            Close();
        }

        protected void Cancel_Clicked(object sender, RoutedEventArgs args)
        {
            // Clears the whole static queue, including entries left by earlier windows or put back
            // after a failed load. Watchers added by AddPath stay in place.
            m_listOFPathsToRemove.Clear();
            Close();
        }

        private void w_button_configure_creation_path_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the watched paths, a new download folder is written to the session at once,
            // not at Apply.
            if (!Models.Configuration.Configuration.IsOverride(Context.Current.Session.DownloadDirectory, "Permission denied.  Please contact your administrator to change this path.", "Denied"))
            {
                BrowseForFolder folder = new BrowseForFolder();
                string filepath = folder.SelectFolder("Please select a folder", Environment.SpecialFolder.MyComputer.ToString(), m_hwnd);
                filepath = DirectoryHelper.GetQualifiedPath(filepath);

                if (!string.IsNullOrEmpty(filepath))
                {
                    string newDownloadPath = filepath;
                    WinUtil.DirectoryWatcher.Add(newDownloadPath, "*.rpc", true, NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);

                    w_textbox_creation_path.Text = newDownloadPath;
                    Context.Current.Session.DownloadDirectory = newDownloadPath;

                    // Keeps the stored folder ending in a backslash; "D:\Out" becomes "D:\Out\".
                    if (!Context.Current.Session.DownloadDirectory.Value.EndsWith("\\"))
                    {
                        Context.Current.Session.DownloadDirectory = (string)Context.Current.Session.DownloadDirectory + "\\";
                    }
                }
            }
        }




        /// <summary>
        /// C# allows an event to be raised only inside its own class, so these public wrappers let
        /// other classes raise the notify events.
        /// </summary>
        public static void Fire_OnBeginNotify()
        {
            var x = OnBeginNotify;

            if (x != null)
            {
                OnBeginNotify();
            }
        }

        public static void Fire_OnNotify(string message)
        {
            var x = OnNotify;

            if (x != null)
            {
                OnNotify(message);
            }
        }

        public static void Fire_OnEndNotify()
        {
            var x = OnEndNotify;

            if (x != null)
            {
                OnEndNotify();
            }
        }
    }
}
