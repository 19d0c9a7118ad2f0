/*
 * Collects the files that match SearchPattern in a set of folders, spread over several threads.
 * The scout thread walks the start paths breadth first. It puts each folder it reaches on a shared
 * to-do queue, where worker threads list the matching files. Workers add hits to shared sets under
 * locks, optionally filtered by an IScanProcessor made per worker. When the walk ends, the scout
 * sends one null per worker as a stop signal and joins them. It then raises Finished with copies
 * of the results. Paths and properties must be set before Scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalviRa.Elements.Hydrogen.Service
{
    /// <summary>
    /// One scout thread walks RootFolder and the added paths and feeds folders to worker threads.
    /// Threads are created in the constructor and cannot be restarted, so an instance scans once
    /// until Reset makes new ones.
    /// </summary>
    public class ScanService
    {
        /// <summary>
        /// Matched by exact, case-sensitive comparison against subfolder paths. A subfolder listed
        /// here is neither queued nor walked, so its whole subtree is left out. Start paths are not
        /// checked against this list.
        /// </summary>
        private List<string> m_listOfODirsToOmit = new List<string>()
        {
            @"C:\Windows",
            @"C:\NVIDIA",
            @"C:\ProgramData",
            @"C:\Recycler"
        };
        /// <summary>
        /// Files found so far; workers add to it under m_locker, and SearchResults returns this
        /// same set.
        /// </summary>
        private HashSet<string> m_setOfFiles = new HashSet<string>();
        /// <summary>
        /// Folders holding at least one matching file, guarded by m_folderLocker.
        /// </summary>
        private HashSet<string> m_setOfFolders = new HashSet<string>();
        /// <summary>
        /// The folders to scan and whether their subfolders are scanned too.
        /// </summary>
        private List<KeyValuePair<string, bool>> m_listOfPaths = new List<KeyValuePair<string, bool>>();
        /// <summary>
        /// Shared by the scout, which adds folders, and the workers, which take them; a null entry
        /// stops one worker.
        /// </summary>
        private WinUtil.Helpers.Queue<string> m_queue_todo = new WinUtil.Helpers.Queue<string>();

        private readonly object m_folderLocker = new object();
        private readonly object m_locker = new object();

        public event StartEventHandler Started;
        public event FinishedEventHandler Finished;
        public event UpdateFolderCountEventHandler OnUpdateFolderCountEventHandler;
        public event UpdateFolderProcessingEventHandler OnUpdateFolderProcessingEventHandler;

        public string RootFolder { get; set; }
        public string SearchPattern { get; set; }
        public HashSet<string> SearchResults { get { return m_setOfFiles; }}
        /// <summary>
        /// Instantiated once per worker in Scan with Activator.CreateInstance. It needs a
        /// parameterless constructor and must implement IScanProcessor for ScanWorker to call it.
        /// </summary>
        public Type CustomScanProcessor { get; set; }

        private System.Threading.Thread m_thread_scout;
        private System.Threading.Thread[] m_workerThreads;
        private int m_iThreadCount;
        private bool m_bAbort = false;
        /// <summary>
        /// Counts every folder queued, both start paths and subfolders; only the scout changes it
        /// during a scan.
        /// </summary>
        private volatile int m_iCount = 0;

        #region logger
        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(ScanService));
        #endregion logger


        /// <summary>
        /// The worker count is kept for the life of the instance, since Reset builds the same
        /// number again. With zero workers, queued folders are never read and Finished reports no
        /// files.
        /// </summary>
        public ScanService(int workerCount = 1)
        {
            m_iThreadCount = workerCount;
            Reset();
        }

        /// <summary>
        /// Forgets the added paths and what was found and makes new threads, so the instance can
        /// scan again. A scan still running is waited for first.
        /// </summary>
        public void Reset()
        {
            // Only the scout is joined, but the scout joins all workers before it ends, so they
            // are finished too.
            if (m_thread_scout != null && m_thread_scout.IsAlive)
                m_thread_scout.Join();
            m_listOfPaths.Clear();
            m_setOfFiles.Clear();
            m_setOfFolders.Clear();
            m_queue_todo.Clear();
            m_iCount = 0;
            m_thread_scout = new System.Threading.Thread(ScoutWorker);
            m_workerThreads = new System.Threading.Thread[m_iThreadCount];
            for (int i = 0; i < m_iThreadCount; ++i)
            {
                m_workerThreads[i] = new System.Threading.Thread(ScanWorker);
            }
        }

        /// <summary>
        /// Adds a folder to the next scan; its subfolders are scanned only when recursive.
        /// </summary>
        public void AddPath(string path, bool recursive)
        {
            m_listOfPaths.Add(new KeyValuePair<string, bool>(path, recursive));
        }

        /// <summary>
        /// Stops the workers at exit without waiting for them.
        /// </summary>
        public void Close()
        {
            Abort(false);
        }

        /// <summary>
        /// One null is queued per worker, and a worker returns on the first null it takes, so n
        /// nulls stop n workers.
        /// </summary>
        public void Abort(bool waitForWorkers)
        {
            foreach (System.Threading.Thread t in m_workerThreads)
            {
                m_queue_todo.Enqueue(null);
            }
            if (waitForWorkers)
            {
                foreach (System.Threading.Thread t in m_workerThreads)
                {
                    t.Join();
                }
            }
        }

        public void Scan()
        {
            // RootFolder is added on every call, always recursive, after any paths given to
            // AddPath.
            if (RootFolder != null)
                AddPath(RootFolder, true);
            // The workers start first: the scout joins them when it is done, and a thread not yet
            // started cannot be joined.
            for (int i = 0; i < m_iThreadCount; ++i)
            {
                // Each worker gets its own processor instance, or null, as its thread argument.
                m_workerThreads[i].Start(CustomScanProcessor == null ? null : Activator.CreateInstance(CustomScanProcessor));
            }
            m_thread_scout.Start();
        }

        private void ScoutWorker()
        {
            // This local queue drives the breadth-first walk and is used only by the scout;
            // m_queue_todo feeds the workers.
            WinUtil.Helpers.Queue<string> queue = new WinUtil.Helpers.Queue<string>();
            foreach (KeyValuePair<string, bool> path in m_listOfPaths)
            {
                string directory = path.Key;

                // Raised once per start path, on the scout thread.
                if (Started != null)
                    Started(this, directory);

                m_iCount++;
                m_queue_todo.Enqueue(directory);
                // Only the subfolders of a recursive path are walked.
                if (path.Value)
                    queue.Enqueue(directory);
            }
            while (queue.Count > 0)
            {
                string dir = queue.Dequeue();
                string[] subDirs = null;
                try
                {
                    subDirs = System.IO.Directory.GetDirectories(dir);
                }
                catch (Exception ex)
                {
                    // A folder that cannot be listed is still queued for the workers; only its
                    // subtree is skipped.
                    log.Error(ex.Message);
                }
                if (subDirs != null)
                {
                    foreach (string str in subDirs)
                    {
                        if (!m_listOfODirsToOmit.Contains(str))
                        {
                            m_queue_todo.Enqueue(str);
                            queue.Enqueue(str);
                            ++m_iCount;

                            // Raised on the scout thread for each queued subfolder, with the
                            // running count; start paths are counted but do not raise it.
                            if (OnUpdateFolderCountEventHandler != null)
                                OnUpdateFolderCountEventHandler(this, m_iCount);
                        }
                    }
                }
            }
            // The scout waits for all workers here so Finished sees the final sets.
            Abort(true);

            if (Finished != null)
            {
                FinishedEventArgs ev = new FinishedEventArgs();
                ev.FoldersContainingFiles = m_setOfFolders.ToArray();
                ev.FilesFounds = m_setOfFiles.ToArray();
                // Includes folders that could not be read, since the count is taken when a folder
                // is queued.
                ev.TotalFoldersScanned = m_iCount;
                Finished(this, ev);
            }
        }

        private void ScanWorker(object obj)
        {
            // SearchPattern is read once, when the worker starts. If it is null, Split throws
            // inside the try, so every folder is logged as an error and yields no files.
            string searchPattern = this.SearchPattern;

            string directory = string.Empty;
            while (!m_bAbort)
            {
                directory = m_queue_todo.Dequeue();
                if (directory == null)
                    return;
                string[] files = null;

                try
                {
                    if (OnUpdateFolderProcessingEventHandler != null)
                        OnUpdateFolderProcessingEventHandler(this, directory);

                    // For example, "*.txt|*.log" makes two GetFiles calls. Union drops a file that
                    // matches more than one pattern, such as a.txt under "*.txt|a*".
                    string[] arr = searchPattern.Split('|');
                    foreach (string str in arr)
                    {
                        if (files != null)
                        {
                            files = files.Union(System.IO.Directory.GetFiles(directory, str, System.IO.SearchOption.TopDirectoryOnly)).ToArray();
                        }
                        else
                            files = System.IO.Directory.GetFiles(directory, str, System.IO.SearchOption.TopDirectoryOnly);
                    }

                }
                catch (Exception ex)
                {
                    // If a later pattern throws, files from the earlier patterns are still kept.
                    log.Error(ex.Message);
                }


                if (files != null && files.Length > 0)
                {
                    lock (m_folderLocker)
                    {
                        if (!m_setOfFolders.Contains(directory))
                            m_setOfFolders.Add(directory);
                    }
                    for (int i = 0; i < files.Length; ++i)
                    {
                        string file = files[i];
                        bool pass = true;
                        // The processor runs outside the lock, once for each matching file in a
                        // folder; only files it passes are added to the results.
                        if (obj != null)
                        {
                            IScanProcessor sp = obj as IScanProcessor;
                            pass = sp.Process(file);
                        }
                        lock (m_locker)
                        {
                            if (!m_setOfFiles.Contains(file))
                            {
                                if (pass)
                                    m_setOfFiles.Add(file);
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Lets a caller filter found files: returning true keeps the file in the results.
        /// </summary>
        public interface IScanProcessor
        {
            bool Process(string file);
        }
    }
}
