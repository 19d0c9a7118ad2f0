/*
 * Keeps one FileSystemWatcher per directory and re-raises their change, create, delete and rename
 * notifications through four static events. Add checks that the directory exists and queues a
 * request. A worker loop runs on a thread-pool thread, started when the lazily built singleton is
 * first used; it takes each request, makes the path end in the directory separator, and starts a
 * DirectoryWatcherThread unless that path is already a key. The dictionary of running watchers is
 * shared between that loop and Remove under one lock. Destroy sets a cancel flag, queues a null
 * request so the loop can wake and exit, and stops the watchers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using WinUtil.Helpers;
using Common.Logging;
using Common.Logging.Simple;

namespace WinUtil
{
    public class DirectoryWatcher
    {
        /// <summary>
        /// Carries one watch request from Add to the worker loop. The loop rewrites Directory in
        /// place to add the trailing separator before using it as a key.
        /// </summary>
        public class DirectoryWatcherArgs
        {
            public string Directory { get; set; }
            public bool IncludeSubDirectories { get; set; }
            public string Filter { get; set; }
            public NotifyFilters NotifyFilters { get; set; }

            public DirectoryWatcherArgs(string directory, string filter, bool includeSubDirectories, NotifyFilters notifyFilters)
            {
                Directory = directory;
                Filter = filter;
                IncludeSubDirectories = includeSubDirectories;
                NotifyFilters = notifyFilters;
            }
        }

        #region Static Events
        /// <summary>
        /// Raised on the watchers' callback threads. DirectoryWatcherThread attaches handlers
        /// directly to its FileSystemWatcher, so sender is that FileSystemWatcher, not a
        /// DirectoryWatcherThread.
        /// </summary>
        public static event FileSystemEventHandler Changed;
        public static event FileSystemEventHandler Created;
        public static event FileSystemEventHandler Deleted;
        public static event RenamedEventHandler Renamed; 
        #endregion

        #region Readonly
        private static readonly ILog log =
            LogManager.GetLogger(typeof (DirectoryWatcher)); 
        #endregion

        #region Private Members
        /// <summary>
        /// Guards only the creation of the singleton; the watcher dictionary has its own lock.
        /// </summary>
        private static object m_locker=new object();

        
        /// <summary>
        /// Set by DestroyDirectoryWatcher and tested once per pass of the worker loop, so the loop
        /// ends only after the next request, real or null, has been taken off the queue.
        /// </summary>
        private bool m_cancel;
        
        private static DirectoryWatcher m_instance;

        /// <summary>
        /// Filled by Add and DestroyDirectoryWatcher and drained only by ThreadWorker. A null entry
        /// serves as the wake-up for shutdown.
        /// </summary>
        Helpers.Queue<DirectoryWatcherArgs> m_queueOfFolders = new Helpers.Queue<DirectoryWatcherArgs>();

        /// <summary>
        /// Keys are directory paths that always end in a backslash (the system's separator).
        /// </summary>
        Dictionary<string, DirectoryWatcherThread> m_dictionaryOfWatcherThreads =
            new Dictionary<string, DirectoryWatcherThread>();

        private object m_dictionaryLocker = new object();
        #endregion


        #region Singleton
        private DirectoryWatcher()
        {
            Init();
        }

        /// <summary>
        /// The unlocked null test skips the lock once the instance exists. The second test under
        /// the lock stops two first callers from each building an instance, which would start two
        /// worker loops.
        /// </summary>
        private static DirectoryWatcher Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_locker)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new DirectoryWatcher();
                        }
                    }
                }

                return m_instance;
            }
        }
        #endregion

        #region Static Public Methods
        /// <summary>
        /// A directory that does not exist at call time is dropped, leaving only the debug log
        /// line, and the caller gets no error. Duplicate requests are accepted here and filtered
        /// later by the worker loop.
        /// </summary>
        public static void Add(string directory, string filter, bool includeSubDirectories, NotifyFilters notifyFilters)
        {
            log.Debug("Add path to watch - " + directory + " " + filter + " " + includeSubDirectories);
            if (System.IO.Directory.Exists(directory))
            {
                Instance.m_queueOfFolders.Enqueue(new DirectoryWatcherArgs(directory, filter,
                                                                           includeSubDirectories, notifyFilters));
                
            }
        }

        /// <summary>
        /// Example: "C:\data" becomes "C:\data\" on Windows before the lookup. A path that is not
        /// being watched is ignored.
        /// </summary>
        public static void Remove(string directory)
        {
            log.Debug("Remove Directory - " + directory);
            // The watchers are kept under the path with a trailing separator, as ThreadWorker adds them.
            if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                directory = directory + Path.DirectorySeparatorChar;
            }
            Instance.RemoveExt(directory);
        }

        /// <summary>
        /// Calling Destroy before any Add still builds the singleton, and so starts the worker
        /// loop, before shutting it down.
        /// </summary>
        public static void Destroy()
        {
            Instance.DestroyDirectoryWatcher();
        }

        private void Init()
        {
            log.Debug("Directory Watcher started.");
            // The loop holds a pool thread for the life of the instance and waits in Dequeue
            // between requests.
            ThreadPool.QueueUserWorkItem(ThreadWorker);
        }

        /// <summary>
        /// Handles one request per pass. The null checks appear twice because the shutdown request
        /// passes through both the normalising step and the dictionary step untouched.
        /// </summary>
        private void ThreadWorker(Object obj)
        {
            while (!m_cancel)
            {
                try
                {
                    // Block until we have a directory to add
                    DirectoryWatcherArgs directoryArgs = m_queueOfFolders.Dequeue();


                    // Appends a trailing backslash so "C:\a" and "C:\a\" map to one key (the
                    // system's separator, which is "/" under Mono on Linux).
                    if (directoryArgs != null && !directoryArgs.Directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        directoryArgs.Directory = directoryArgs.Directory + Path.DirectorySeparatorChar;
                    }

                    // The lock covers the whole if statement, so the key check, the watcher start
                    // and the dictionary Add happen as one step relative to Remove. A second
                    // request for a path already present is skipped silently and the first
                    // request's filter and flags stay in effect.
                    lock (m_dictionaryLocker)
                    if (directoryArgs != null && !m_dictionaryOfWatcherThreads.ContainsKey(directoryArgs.Directory))
                    {
                        log.Debug("Dequeuing thread: " + directoryArgs.Directory);

                        DirectoryWatcherThread t = new DirectoryWatcherThread(directoryArgs.Directory,
                                                                              directoryArgs.Filter,
                                                                              directoryArgs.IncludeSubDirectories,
                                                                              directoryArgs.NotifyFilters);
                        // Handlers are attached before Start, so no notification raised once
                        // watching begins is missed.
                        t.Changed += thread_Changed;
                        t.Created += thread_Created;
                        t.Deleted += thread_Deleted;
                        t.Renamed += thread_Renamed;

                        t.Start();

                        log.Debug("Started watching directory: " + directoryArgs.Directory);
                        // The watcher is stored only after it is built and started; if either step
                        // throws, nothing is stored and the catch below logs it.
                        m_dictionaryOfWatcherThreads.Add(directoryArgs.Directory, t);
                    }

                }
                catch (Exception ex)
                {
                    // Any exception is logged and the loop goes on to the next request. One
                    // example is the ArgumentException FileSystemWatcher raises when a directory
                    // deleted after Add is assigned as its Path.
                    log.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// The four forwarders pass sender and arguments through unchanged. When no one has
        /// subscribed to the matching static event, the notification is dropped after the first
        /// debug line.
        /// </summary>
        void thread_Renamed(object sender, RenamedEventArgs e)
        {
            log.Debug("File in watched directory renamed");
            if (Renamed != null)
            {
                log.Debug("Rename event fired!");
                Renamed(sender, e);
            }
        }

        void thread_Deleted(object sender, FileSystemEventArgs e)
        {
            log.Debug("File in watched directory deleted");
            if (Deleted != null)
            {
                log.Debug("Delete event fired!");
                Deleted(sender, e);
            }
        }

        void thread_Created(object sender, FileSystemEventArgs e)
        {
            log.Debug("File in watched directory created");
            if (Created != null)
            {
                log.Debug("Create event fired!");
                Created(sender, e);
            }
        }

        void thread_Changed(object sender, FileSystemEventArgs e)
        {
            log.Debug("File in watched directory changed");
            if (Changed != null)
            {
                log.Debug("Change event fired!");
                Changed(sender, e);
            }
        }

        private bool Contains(String directory)
        {
            lock (m_dictionaryLocker)
            {
                return m_dictionaryOfWatcherThreads.ContainsKey(directory);
            }
        }

        /// <summary>
        /// Expects a key already ending in the separator. The watcher is stopped and removed under
        /// the lock, so the worker loop cannot add the same key between the two steps.
        /// </summary>
        private void RemoveExt(String directory)
        {
            lock (m_dictionaryLocker)
            {
                if (m_dictionaryOfWatcherThreads.ContainsKey(directory))
                {
                    log.Debug("directory watcher stopping for " + directory);
                    m_dictionaryOfWatcherThreads[directory].Stop();
                    m_dictionaryOfWatcherThreads.Remove(directory);
                }
            }
        }

        /// <summary>
        /// The flag is set before the null is queued, so the loop sees it as soon as it wakes. The
        /// watchers are stopped but stay in the dictionary.
        /// </summary>
        private void DestroyDirectoryWatcher()
        {
            m_cancel = true;

            // Unblock the queue so we can stop.
            m_queueOfFolders.Enqueue(null);

            foreach (DirectoryWatcherThread dwt in m_dictionaryOfWatcherThreads.Values)
            {
                dwt.Stop();
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Appends a backslash rather than Path.DirectorySeparatorChar and reads the dictionary
        /// directly, not through Contains. Example: "C:\logs" is looked up as "C:\logs\".
        /// </summary>
        public bool IsBeingWatched(string directory)
        {
            if (!directory.EndsWith("\\"))
            {
                directory = string.Format("{0}\\", directory);
            }

            if (m_dictionaryOfWatcherThreads.ContainsKey(directory))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Owns one FileSystemWatcher and a pool thread that enables it and then blocks until Stop. The
    /// four events add and remove handlers on the watcher itself, so the watcher calls subscribers
    /// directly.
    /// </summary>
    class DirectoryWatcherThread
    {
        public event FileSystemEventHandler Changed
        {
            add { m_fileSystemWatcher.Changed += value; }
            remove { m_fileSystemWatcher.Changed -= value; }
        }

        public event FileSystemEventHandler Created
        {
            add { m_fileSystemWatcher.Created += value; }
            remove { m_fileSystemWatcher.Created -= value; }
        }

        public event FileSystemEventHandler Deleted
        {
            add { m_fileSystemWatcher.Deleted += value; }
            remove { m_fileSystemWatcher.Deleted -= value; }
        }

        public event RenamedEventHandler Renamed
        {
            add { m_fileSystemWatcher.Renamed += value; }
            remove { m_fileSystemWatcher.Renamed -= value; }
        }

        FileSystemWatcher m_fileSystemWatcher = new FileSystemWatcher();

        /// <summary>
        /// Signalled by Stop to release the blocked ThreadWorker; being auto-reset, it returns to
        /// unsignalled after releasing that one wait.
        /// </summary>
        AutoResetEvent m_autoEvent = new AutoResetEvent(false);

        /// <summary>
        /// Only configures the watcher. No events are raised until the pool thread queued by Start
        /// sets EnableRaisingEvents.
        /// </summary>
        public DirectoryWatcherThread(string directory, string filter, Boolean includeSubPaths, NotifyFilters notifyFilters)
        {
            m_fileSystemWatcher.Path = directory;
            m_fileSystemWatcher.IncludeSubdirectories = includeSubPaths;
            m_fileSystemWatcher.NotifyFilter = notifyFilters;
            m_fileSystemWatcher.Filter = filter;
        }

        public void Start()
        {
            ThreadPool.QueueUserWorkItem(ThreadWorker);
        }

        /// <summary>
        /// Turns events off first, then releases the waiting pool thread, which returns to the
        /// pool.
        /// </summary>
        public void Stop()
        {
            m_fileSystemWatcher.EnableRaisingEvents = false;
            m_autoEvent.Set();
        }

        /// <summary>
        /// Keeps a pool thread occupied for as long as the directory is watched.
        /// </summary>
        void ThreadWorker(Object obj)
        {
            m_fileSystemWatcher.EnableRaisingEvents = true;
            m_autoEvent.WaitOne();
        }
    }
}
