using Common.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Dashboard.Utility
{
    /// <summary>
    /// Background work for the Dashboard. QueueWorker runs its callbacks one after another on a
    /// single worker, in the order queued; QueueWorkerAsync runs each at once on the thread pool.
    /// </summary>
    public static class Synchronization
    {
        static ILog log = LogManager.GetLogger(typeof(Synchronization));

        public delegate void OnFinishedBatchUpdateContentHandler(List<Contents> arg);

        /// <summary>
        /// Raised on the worker after a queued callback whose state is a list of contents has
        /// run, with that list.
        /// </summary>
        public static event OnFinishedBatchUpdateContentHandler OnFinishedBatchUpdateContent;

        private static readonly object m_lock = new object();
        private static WinUtil.Helpers.Queue<KeyValuePair<WaitCallback, object>> m_queue;

        public static void QueueWorker(WaitCallback callback, object state = null)
        {
            lock (m_lock)
            {
                if (m_queue == null)
                {
                    m_queue = new WinUtil.Helpers.Queue<KeyValuePair<WaitCallback, object>>();
                    new Thread(Work) { IsBackground = true, Name = "Synchronization" }.Start();
                }
                m_queue.Enqueue(new KeyValuePair<WaitCallback, object>(callback, state));
            }
        }

        public static void QueueWorkerAsync(WaitCallback callback, object state = null)
        {
            ThreadPool.QueueUserWorkItem(callback, state);
        }

        private static void Work()
        {
            while (true)
            {
                var item = m_queue.Dequeue();
                try
                {
                    item.Key(item.Value);

                    var contents = item.Value as List<Contents>;
                    var handler = OnFinishedBatchUpdateContent;
                    if (contents != null && handler != null)
                    {
                        handler(contents);
                    }
                }
                catch (Exception e)
                {
                    log.Error("Queued worker failed", e);
                }
            }
        }
    }
}
