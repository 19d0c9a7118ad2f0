/*
 * Downloads plugin and dashboard installers one at a time on a dedicated worker thread, then runs
 * each installer once its download finishes. Callers queue `DownloadItem`s through `Process`. When
 * a download completes, its handler queues an `InstallItem` wrapping it, so every successful
 * download is followed by an install step in queue order. The worker holds `m_lock` and waits on
 * it until a completion handler clears `m_isBusy` and pulses. `m_iCount` rises per completed
 * download and falls per install started, and `FinishedInstallAll` fires when an installer exits
 * with the count back at zero.
 */
using ZalviRa.Beacon;
using Dashboard.Components;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using WinUtil;
using WinUtil.Net;

namespace Dashboard.Helpers
{
    public static class PluginDownloaderAndInstaller
    {
        /// <summary>
        /// Runs once before the class is first used, so the worker thread is already waiting on the
        /// queue before any `Process` call can enqueue work.
        /// </summary>
        static PluginDownloaderAndInstaller()
        {
            try
            {
                m_queueOfDownloads = new WinUtil.Helpers.Queue<Object>();

                m_workerThread = new Thread(ThreadWorker);
                m_workerThread.Name = "PluginDownloader";
                m_workerThread.Start();
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        #region Events

        public delegate void DownloadFileStartedEventHandler(Object sender);

        /// <summary>
        /// Relays progress from whichever `DownloadItem` is currently downloading.
        /// </summary>
        public static event DownloadProgressChangedEventHandler DownloadProgressChanged;

        public static event DownloadFileCompletedEventHandler DownloadDataCompleted;

        /// <summary>
        /// Raised after `DownloadDataCompleted`, and only for downloads whose destination path
        /// contains the local downloads folder.
        /// </summary>
        public static event DownloadFileCompletedEventHandler DownloadDataCompleted_DASHBOARD_ONLY;

        /// <summary>
        /// Receives the item's `AdditionalData` (the `Update`) as sender, not the `DownloadItem`
        /// itself.
        /// </summary>
        public static event DownloadFileStartedEventHandler DownloadDataStarted;

        public delegate void FinishedInstallAllHandler();

        /// <summary>
        /// Raised from `installProcess_Exited` when `m_iCount` has dropped back to zero.
        /// </summary>
        public static event FinishedInstallAllHandler FinishedInstallAll;

        #endregion Events

        #region Public Methods

        /// <summary>
        /// Returns true only when a finished installer already sits in the downloads folder and is
        /// newer than the running assembly. Otherwise it may queue a download to a ".download" path
        /// and returns false, since that download completes later on the worker thread.
        /// </summary>
        public static bool QueryInstallDashboardUpdate(Update update)
        {
            bool newVersion = false;

            if (update != null)
            {
                string filePath = WinUtil.Directory.LocalApplicationData_Downloads + update.UpdateInfo.Install.Filename;
                if (File.Exists(filePath))
                {
                    FileVersionInfo currentFileInfo = FileVersionInfo.GetVersionInfo(filePath);

                    if (versionA_newerThan_versionB(currentFileInfo.ProductVersion.ToString(), Assembly.GetExecutingAssembly().GetName().Version.ToString()))
                    {
                        newVersion = true;
                    }
                }
                else if (File.Exists(filePath + ".download"))
                {
                    bool error = false;
                    try
                    {
                        // Opening the partial file for writing probes whether another process
                        // holds it. Failure leaves the file in place and nothing is queued.
                        using (FileStream fs = (File.OpenWrite(filePath + ".download")))
                        {
                            fs.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        error = true;
                    }
                    if (!error) //if user does not have the file open, delete the file and redownload.
                    {
                        File.Delete(filePath + ".download");
                        Process(update, filePath + ".download");
                    }
                }
                else
                {
                    Process(update, filePath + ".download");
                }
            }
            return newVersion;
        }

        public static void InstallDashboardUpdate()
        {
            // Scans the downloads folder: dashboard installers newer than the running version are
            // launched, older or equal ones are deleted, and unlocked ".download" leftovers are
            // removed.
            if (System.IO.Directory.Exists(WinUtil.Directory.LocalApplicationData_Downloads))
            {
                string filename;
                foreach (string file in System.IO.Directory.GetFiles(WinUtil.Directory.LocalApplicationData_Downloads))
                {
                    filename = Path.GetFileName(file);
                    if (filename.ToLower().Contains("dashboard"))
                    {
                        // The extension comparison is case-sensitive, so ".EXE" or ".MSI" files
                        // skip this branch and fall through to the ".download" check.
                        if (Path.GetExtension(filename) == ".exe" || Path.GetExtension(filename) == ".msi")
                        {
                            FileVersionInfo currentFileInfo = FileVersionInfo.GetVersionInfo(file);
                            if (currentFileInfo.FileVersion != null && versionA_newerThan_versionB(currentFileInfo.FileVersion.ToString(), Assembly.GetExecutingAssembly().GetName().Version.ToString()))
                            {
                                // The product is built only to carry a version and name. Its empty
                                // path means `startInstalling` passes no TARGETDIR for an MSI.
                                InstalledProduct product = new InstalledProduct(string.Empty, currentFileInfo.FileVersion.ToString(), string.Empty, "32", true, "ZalviRa Dashboard");

                                UpdateInfo info = new UpdateInfo();
                                Update update = new Update(product, info);
                                update.TempInstallFilename = file;
                                // The temp file name contains "dashboard", so `startInstalling`
                                // exits this process right after launching the installer.
                                startInstalling(update);
                                //start the install, which uninstalls this version of the dashboard.
                            }
                            else
                            {
                                File.Delete(file);
                            }
                            // Skips the ".download" check because this file's extension is already
                            // known.
                            continue;
                        }
                    }
                    if (Path.GetExtension(file) == ".download")
                    {
                        bool error = false;
                        try
                        {
                            using (FileStream fs = (File.OpenWrite(file)))
                            {
                                fs.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            error = true;
                        }
                        if (!error) //if user does not have the file open, delete the file.
                        {
                            File.Delete(file);
                        }
                    }
                }
            }
        }

        private static bool versionA_newerThan_versionB(string versionA, string versionB)
        {
            string[] versionA_str = versionA.Split('.');
            string[] versionB_str = versionB.Split('.');
            int[] versionA_int = new int[4];
            int[] versionB_int = new int[4];
            for (int i = 0; i < versionA_str.Length; i++)
            {
                int current = 0;
                Int32.TryParse(versionA_str[i], out current);
                versionA_int[i] = current;
            }
            for (int i = 0; i < versionB_str.Length; i++)
            {
                int current = 0;
                Int32.TryParse(versionB_str[i], out current);
                versionB_int[i] = current;
            }
            // Equal versions are ruled out here, so the `>=` on the last part below can only
            // succeed when that part is strictly greater.
            if (versionA_int[0] == versionB_int[0] && versionA_int[1] == versionB_int[1] && versionA_int[2] == versionB_int[2] && versionA_int[3] == versionB_int[3])
            {
                return false;
            }
            if (versionA_int[0] > versionB_int[0])
            {
                return true;
            }
            else if (versionA_int[0] == versionB_int[0] && versionA_int[1] > versionB_int[1])
            {
                return true;
            }
            else if (versionA_int[0] == versionB_int[0] && versionA_int[1] == versionB_int[1] && versionA_int[2] > versionB_int[2])
            {
                return true;
            }
            else if (versionA_int[0] == versionB_int[0] && versionA_int[1] == versionB_int[1] && versionA_int[2] == versionB_int[2] && versionA_int[3] >= versionB_int[3])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Queues a download for one update. The update's `TempInstallFilename` is set to the
        /// destination so the install step knows which file to launch.
        /// </summary>
        public static void Process(Update update, string destination = "")
        {
            try
            {
                if (string.IsNullOrEmpty(destination))
                {
                    // `GetTempFileName` creates an empty .tmp file and returns its path. The
                    // installer name is appended to that path, e.g. "...\tmp3F.tmpsetup.msi",
                    // giving a distinct destination per call.
                    destination = System.IO.Path.GetTempFileName() + update.UpdateInfo.Install.Filename;
                }
                // The installer is started from where it is downloaded to.
                update.TempInstallFilename = destination;

                DownloadItem downloadItem = new DownloadItem(update.UpdateInfo.Install.DownloadUrl, destination);
                // These handlers move completed items into the install stage and relay progress to
                // this class's static events.
                downloadItem.DownloadDataCompleted += new WinUtil.Net.DownloadFileCompletedEventHandler(downloadItem_DownloadDataCompleted);
                downloadItem.DownloadProgressChanged += new DownloadProgressChangedEventHandler(downloadItem_DownloadProgressChanged);
                downloadItem.AdditionalData = update;

                // Only queued here; the worker thread starts the download when it reaches this
                // item.
                m_queueOfDownloads.Enqueue(downloadItem);
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Each update goes to a fresh temp destination. An exception ends the loop, so later
        /// updates in the list are not queued.
        /// </summary>
        public static void Process(List<Update> updates)
        {
            try
            {
                foreach (Update update in updates)
                {
                    Process(update,"");
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Same as the list overload, for arrays.
        /// </summary>
        public static void Process(Update[] updates)
        {
            try
            {
                foreach (Update update in updates)
                {
                    Process(update,"");
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Drops all pending downloads and installs and cancels the active download. With `kill`,
        /// the worker thread is aborted as well.
        /// </summary>
        public static void Stop(bool kill = false)
        {
            try
            {
              m_queueOfDownloads.Clear();
                if (m_currentDownloadItem != null)
                {
                    m_currentDownloadItem.CancelDownload();
                    m_currentDownloadItem = null;
                }
                m_isBusy = false;
                if (kill)
                {
                    m_workerThread.Abort();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        #endregion Public Methods

        #region Private Area

        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(PluginDownloaderAndInstaller));

        private static WinUtil.Helpers.Queue<Object> m_queueOfDownloads;

        private static Thread m_workerThread;

        /// <summary>
        /// The worker loop runs while this is false. A null item taken from the queue also ends the
        /// loop.
        /// </summary>
        private static bool m_bCancelled = false;

        /// <summary>
        /// Guards `m_isBusy` and the current items, and is the monitor the worker waits on and the
        /// completion handlers pulse.
        /// </summary>
        private static object m_lock = new object();

        private static DownloadItem m_currentDownloadItem;

        private static InstallItem m_currentInstallItem;

        private static bool m_isBusy = false;

        /// <summary>
        /// Incremented per completed download and decremented per install started. Zero means no
        /// downloaded installer is still waiting to run.
        /// </summary>
        private static int m_iCount = 0;

        /// <summary>
        /// Handles one queue item at a time. It starts a download or an install, then blocks in
        /// `Monitor.Wait` until the matching completion handler clears `m_isBusy`. `Monitor.Wait`
        /// releases `m_lock` while waiting, which lets those handlers enter it.
        /// </summary>
        private static void ThreadWorker()
        {
            log.Debug("ThreadWorker - Begin");
            while (!m_bCancelled)
            {
                log.Debug("ThreadWorker - Waiting for download.");

                object download = m_queueOfDownloads.Dequeue();
                if (download == null)
                {
                    log.Debug("TreadWorker - null object added to queue, exiting...");
                    return;
                }
                lock (m_lock)
                {
                    log.Debug("ThreadWorker - Entering lock");
                    // An item is either a `DownloadItem` or an `InstallItem`. Both casts run, and
                    // exactly one is non-null for the two types queued by this class.
                    m_currentDownloadItem = download as DownloadItem;
                    m_currentInstallItem = download as InstallItem;

                    if (m_currentDownloadItem != null)
                    {
                        log.Debug("not a download object receive");
                        log.Debug("ThreadWorker - Download Object Recieved");

                        m_isBusy = true;

                        if (DownloadDataStarted != null)
                        {
                            DownloadDataStarted(m_currentDownloadItem.AdditionalData);
                        }

                        //download the file
                        m_currentDownloadItem.DownloadFile();
                    }
                    else if (m_currentInstallItem != null)
                    {
                        Update update = m_currentInstallItem.DownloadItem.AdditionalData as Update;
                        if (update == null)
                        {
                            // Leaves the lock without waiting and moves on to the next queued
                            // item.
                            continue;
                        }
                        m_isBusy = true;
                        log.Debug("ThreadWorker - Install object Received");

                        //install the file
                        startInstalling(update);
                    }

                    // The loop rechecks `m_isBusy` after each wake-up, so a pulse only ends the
                    // wait once the flag is actually cleared.
                    while (m_isBusy)
                    {
                        log.Debug("ThreadWorker - Waiting in lock for notification");
                        Monitor.Wait(m_lock);
                    }

                    log.Debug("ThreadWorker - Exiting lock");
                }
            }
            log.Debug("ThreadWorker - End");
        }

        /// <summary>
        /// When a download of a plugin has completed... add an install item to the queue and notify the worker thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="file"></param>
        private static void downloadItem_DownloadDataCompleted(DownloadItem sender, string file, string download_guid = "")
        {
            // A null sender raises no events and queues no install. It still clears `m_isBusy` and
            // pulses, so the worker is released.
            if (sender != null)
            {
                if (DownloadDataCompleted != null)
                {
                    DownloadDataCompleted(sender, file, "");
                }

                if (sender.Destination.Contains(WinUtil.Directory.LocalApplicationData_Downloads))
                {
                    if (DownloadDataCompleted_DASHBOARD_ONLY != null)
                    {
                        DownloadDataCompleted_DASHBOARD_ONLY(sender, file, "");
                    }
                }
            }
            lock (m_lock)
            {
                // Counted before the null check, so this increments even when no install item is
                // queued.
                m_iCount++;
                var installItem = new InstallItem { DownloadItem = sender };
                if (sender != null)
                {
                    // Placing the install after downloads already queued means installs run in the
                    // order their downloads completed, interleaved with remaining downloads.
                    m_queueOfDownloads.Enqueue(installItem);
                }

                log.Debug("downloadItem_DownloadDataCompleted - Entering Lock");

                // Clearing the flag and pulsing inside the lock wakes the worker from
                // `Monitor.Wait` once this handler releases `m_lock`.
                m_isBusy = false;
                Monitor.Pulse(m_lock);

                log.Debug("downloadItem_DownloadDataCompleted - Exiting Lock");
            }
        }

        private static void downloadItem_DownloadProgressChanged(DownloadItem sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            if (DownloadProgressChanged != null)
            {
                DownloadProgressChanged(sender, e);
            }
        }

        /// <summary>
        /// Launches the update's downloaded file and returns without waiting for it.
        /// `installProcess_Exited` signals the worker when the installer ends.
        /// </summary>
        private static void startInstalling(Update update)
        {
            m_iCount--;
            try
            {
                Process installProcess = new Process();
                installProcess.EnableRaisingEvents = true;
                installProcess.Exited += new EventHandler(installProcess_Exited);
                installProcess.StartInfo.FileName = update.TempInstallFilename;

                // A dashboard installer replaces the running application, so the process exits
                // right after launching it.
                bool isDashboardInstall = update.TempInstallFilename.ToLower().Contains("dashboard");

                log.Debug("startInstalling - installProcessStartInfo.Filename - " + update.TempInstallFilename);
                //do addtitional things if it is an MSI
                System.IO.FileInfo file = new System.IO.FileInfo(update.TempInstallFilename);
                if (file.Extension == ".msi")
                {
                    installProcess.StartInfo.UseShellExecute = true;
                    installProcess.StartInfo.FileName = "msiexec";
                    // TARGETDIR is added only when the product has a path, e.g. `/i "C:\t\a.msi"
                    // TARGETDIR="C:\App" /passive /norestart`.
                    string targetDir = string.IsNullOrEmpty(update.Product.Path) ? string.Empty : "TARGETDIR=\"" + update.Product.Path + "\"";
                    log.Debug("startInstalling - targetDir - " + targetDir);
                    installProcess.StartInfo.Arguments = string.Format(" /i  \"{0}\" {1} /passive /norestart ", update.TempInstallFilename, targetDir);
                    log.Debug("startInstalling - installProcess - " + installProcess.StartInfo.Arguments);
                }

                installProcess.Start();
                if (isDashboardInstall)
                {
                    // The process terminates here, so `installProcess_Exited` never runs for a
                    // dashboard install.
                    System.Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
                // Calling the exit handler directly releases the worker, which would otherwise
                // wait on `m_isBusy` with no process left to signal it.
                installProcess_Exited(null, null);
            }
        }

        /// <summary>
        /// Raised by the installer process on exit, because `EnableRaisingEvents` was set before
        /// start. It frees the worker for the next item.
        /// </summary>
        private static void installProcess_Exited(object sender, EventArgs e)
        {
            lock (m_lock)
            {
                log.Debug("installProcess_Exited - Entering Lock");

                m_isBusy = false;
                Monitor.Pulse(m_lock);

                log.Debug("installProcess_Exited - Exiting Lock");
                //were are truly done with out install, call the clean up event!!!
                if (m_iCount == 0 && FinishedInstallAll != null)
                {
                    FinishedInstallAll();
                }
            }
        }
        #endregion Private Area
    }

    /// <summary>
    /// Marks a queue entry as the install stage for a finished download. The worker reads the
    /// `Update` from `DownloadItem.AdditionalData`.
    /// </summary>
    public class InstallItem
    {
        public DownloadItem DownloadItem { get; set; }


    }
}
