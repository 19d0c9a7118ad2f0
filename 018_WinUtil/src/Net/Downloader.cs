/*
 * Queues URI downloads and runs them through WebClient, pausing the intake once five are in
 * flight. Download builds a DownloadItem, skips it when an item with the same source and
 * destination is queued or running, and enqueues it. A dedicated thread started by the static
 * constructor dequeues items, records each as current, and starts it asynchronously; at five or
 * more running it waits up to two minutes for a completion signal. Each item reports progress and
 * completion through its own events, which the static Downloader re-raises to its subscribers
 * while releasing that wait and clearing the item from the current list. Finialize stops the
 * thread and cancels the item started last.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using WinUtil.Helpers;
using log4net;
using System.IO;

namespace WinUtil.Net
{
    /// <summary>
    /// When Downloader re-raises completion, download_guid carries the item's AdditionalData as
    /// text; items themselves pass an empty string. A null sender with an empty file marks a failed
    /// or cancelled download.
    /// </summary>
    public delegate void DownloadFileCompletedEventHandler(DownloadItem sender, string file, string download_guid = "");

    public delegate void DownloadProgressChangedEventHandler(DownloadItem sender, System.Net.DownloadProgressChangedEventArgs e);

    public static class Downloader
    {
        #region readonly
        private static readonly Common.Logging.ILog log =
            Common.Logging.LogManager.GetLogger(typeof (Downloader)); 
        #endregion
        #region Private Members

        /// <summary>
        /// Held as raw delegate fields so the custom event accessors below can replace them
        /// atomically.
        /// </summary>
        private static DownloadProgressChangedEventHandler mDownloadChanged;
        private static DownloadFileCompletedEventHandler mDownloadComplete;

        /// <summary>
        /// Compared with m_iCurrentDownloadCount after each start; reaching it makes Listen wait on
        /// m_manualEvent.
        /// </summary>
        private const int MAX_DOWNLOADS = 5;
        private static Helpers.Queue<DownloadItem> m_queueOfDownloads;
        private static List<DownloadItem> m_listOfCurrentDownloads;
        private static Thread m_workerThread;
        /// <summary>
        /// The item Listen started last. Finialize cancels only this one, not earlier items that
        /// are still running.
        /// </summary>
        private static DownloadItem m_currentItem;
        private static bool m_bCancel;
        /// <summary>
        /// Changed through Interlocked because Listen and the completion handlers run on different
        /// threads.
        /// </summary>
        private static int m_iCurrentDownloadCount;

        /// <summary>
        /// Set and then Reset by each completion to release Listen when it is waiting at the limit.
        /// </summary>
        private static readonly ManualResetEvent m_manualEvent;
        #endregion

        /// <summary>
        /// Lock-free subscription: read the current delegate, build the combined one, and store it
        /// only if the field still holds what was read. If another thread changed the field in
        /// between, the loop retries with the new value.
        /// </summary>
        public static event DownloadProgressChangedEventHandler DownloadProgressChanged
        {
            add
            {
                DownloadProgressChangedEventHandler handler;
                do
                {
                    handler = mDownloadChanged;
                    var handler2 = (DownloadProgressChangedEventHandler)
                                Delegate.Combine(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadChanged, handler2, handler) == handler)
                        return;
                } while (true);
            }
            remove
            {
                DownloadProgressChangedEventHandler handler;
                do
                {
                    handler = mDownloadChanged;
                    var handler2 = (DownloadProgressChangedEventHandler)
                                Delegate.Remove(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadChanged, handler2, handler) == handler)
                        return;
                } while (true);
            }
        }

        /// <summary>
        /// Uses the same compare-and-retry scheme as DownloadProgressChanged.
        /// </summary>
        public static event DownloadFileCompletedEventHandler DownloadDataCompleted
        {
            add
            {
                DownloadFileCompletedEventHandler handler;
                do
                {
                    handler = mDownloadComplete;
                    var handler2 = (DownloadFileCompletedEventHandler)
                                Delegate.Combine(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadComplete, handler2, handler) == handler)
                        return;
                } while (true);
            }
            remove
            {
                DownloadFileCompletedEventHandler handler;
                do
                {
                    handler = mDownloadComplete;
                    var handler2 = (DownloadFileCompletedEventHandler)
                                Delegate.Remove(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadComplete, handler2, handler) == handler)
                        return;
                } while (true);
            }
        }

        #region Ctors

        /// <summary>
        /// Runs on the first use of Downloader, which is when the worker thread starts. A new
        /// Thread is a foreground thread by default, so this one keeps the process alive until
        /// Finialize lets Listen return.
        /// </summary>
        static Downloader()
        {
            m_bCancel = false;
            m_iCurrentDownloadCount = 0;
            m_queueOfDownloads = new Helpers.Queue<DownloadItem>();
            m_listOfCurrentDownloads = new List<DownloadItem>();
            m_manualEvent = new ManualResetEvent(false);
            m_workerThread = new Thread(Listen);
            m_workerThread.Name = "Downloader_m_workerThread";
            m_workerThread.Start();
        }

        #endregion
        #region Static Public Methods

        /// <summary>
        /// The flag stops Listen after its current pass, and Clear drops requests not yet started.
        /// The null entry wakes a Listen waiting in Dequeue so it returns. Items already running,
        /// other than m_currentItem, are not cancelled.
        /// </summary>
        public static void Finialize(bool cancel)
        {
            m_bCancel = true;
            m_queueOfDownloads.Clear();
            m_queueOfDownloads.Enqueue(null);

            if (m_currentItem != null)
            {
                m_currentItem.CancelDownload();
            }
        }

        /// <summary>
        /// Returns true when the item is queued and false for a duplicate. The folder is the text
        /// before the last backslash; for example, "C:\dl\a.zip" gives "C:\dl". A destination with
        /// no backslash makes LastIndexOf return -1 and Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static bool Download(string source, string destination,
                                    object additionalArgs = null)
        {
            var destinationDirectory = destination.Substring(0, destination.LastIndexOf('\\'));

            if (!System.IO.Directory.Exists(destinationDirectory))
            {
                System.IO.Directory.CreateDirectory(destinationDirectory);
            }

            bool bResult = false;
            var item = new DownloadItem(source, destination);
            // Both checks go through DownloadItem.Equals, which compares Source and Destination,
            // so one URL may be queued for two different files.
            if (!m_queueOfDownloads.Contains(item) && !m_listOfCurrentDownloads.Contains(item))
            {
                // Handlers are attached before Enqueue, because the worker may dequeue and start
                // the item at once. Failed and cancelled items complete without a sender, so the
                // item itself is taken off the list of current downloads first.
                item.DownloadDataCompleted += (sender, file, download_guid) =>
                {
                    lock (m_listOfCurrentDownloads)
                    {
                        m_listOfCurrentDownloads.Remove(item);
                    }
                };
                // This shared handler lowers the running count and re-raises the event. Its sender
                // is the item on success and null on failure or cancellation.
                item.DownloadDataCompleted +=
                    downloadItem_DownloadDataCompleted;
                item.DownloadProgressChanged += downloadItem_DownloadProgressChanged;
                item.AdditionalData = additionalArgs;

                log.Debug("Enqueueing DownloadItem" + item.ToString());
                m_queueOfDownloads.Enqueue(item);
                bResult = true;
            }
            else
            {
                log.Debug(string.Format("DownloadItem already on queue - {0}",item.ToString()));
            }

            return bResult;
        }

        /// <summary>
        /// The count drops and Listen is signalled before subscribers run, so the next download can
        /// start while they handle this one. Example: AdditionalData 42 reaches subscribers as
        /// download_guid "42"; with a null sender it is "". Removing a null sender removes nothing,
        /// because Listen only adds non-null items, so the lambda in Download does the removal in
        /// that case.
        /// </summary>
        private static void downloadItem_DownloadDataCompleted(DownloadItem sender, string file,
                                                               string download_guid = "")
        {
            Interlocked.Decrement(ref m_iCurrentDownloadCount);

            log.Debug("Decremented currentDownloadCount" + m_iCurrentDownloadCount);

            // Set followed by Reset signals a Listen already blocked in WaitOne. If Listen is not
            // waiting, the event ends unsignalled, and a later wait blocks until the next
            // completion or the timeout.
            m_manualEvent.Set();

            log.Debug("Set manualEvent");

            m_manualEvent.Reset();
            
            log.Debug("Reset manualEvent");

            if (mDownloadComplete != null)
            {
                string additionalArgs = "";
                if (sender != null && sender.AdditionalData != null)
                {
                    additionalArgs = sender.AdditionalData.ToString();
                }

                mDownloadComplete.Invoke(sender, file, additionalArgs);
            }

            lock (m_listOfCurrentDownloads)
            {
                log.Debug("Removing from  listOfCurrentDownloads" + sender);
                m_listOfCurrentDownloads.Remove(sender);
            }


        }

        /// <summary>
        /// Forwards progress only; the count and the list are not touched here.
        /// </summary>
        private static void downloadItem_DownloadProgressChanged(DownloadItem sender,
                                                                 DownloadProgressChangedEventArgs e)
        {
            if (mDownloadChanged != null)
            {
                mDownloadChanged.Invoke(sender, e);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs on the named thread created by the static constructor. The count is raised before
        /// DownloadFile is called because a start failure, such as a malformed Source, reports
        /// completion synchronously and decrements right away.
        /// </summary>
        private static void Listen()
        {
            while (!m_bCancel)
            {
                // Blocked until download request comes in.
                m_currentItem = m_queueOfDownloads.Dequeue();
                
                //Someone used finalize
                if (m_currentItem == null)
                {
                    return;
                }

                log.Debug("Dequeued a DownloadItem: " + m_currentItem.ToString());
                lock (m_listOfCurrentDownloads)
                {
                    log.Debug("Adding item to listofCurrentDownloads.");
                    m_listOfCurrentDownloads.Add(m_currentItem);
                }

                Interlocked.Increment(ref m_iCurrentDownloadCount);

                log.Debug("Incremented currentDownloadCount" + m_iCurrentDownloadCount);

                m_currentItem.DownloadFile();

                log.Debug("Started download for : " + m_currentItem.ToString());

                // After a timed-out wait the loop carries on and starts the next item, so more
                // than MAX_DOWNLOADS can be running. Example: with five running and none
                // finishing, the sixth starts about two minutes later.
                if (m_iCurrentDownloadCount >= MAX_DOWNLOADS)
                {
                    log.Debug("Waiting for a manualEvent to set");
                    if (!m_manualEvent.WaitOne(120000))
                    {
                        log.Debug("Timeout occured while waiting on download to finish.");
                    }
                }
            }
        }
        
        #endregion


    }

    /// <summary>
    /// One download from Source to Destination over its own WebClient. Equality depends only on
    /// Source and Destination, and Downloader relies on this to detect duplicates.
    /// </summary>
    public class DownloadItem : IEquatable<DownloadItem>
    {
        #region Readonly
        public string Source { get; set; }
        public string Destination { get; set; }
        #endregion

        #region Private Members

        /// <summary>
        /// Guards m_bDownloading and the start of the transfer. DownloadFile waits on it with
        /// Monitor.Wait, and the completion handler wakes it with PulseAll.
        /// </summary>
        public object m_locker = new object();
        
        private WebClient m_webClient;

        private DownloadProgressChangedEventHandler mDownloadChanged;
        private DownloadFileCompletedEventHandler mDownloadComplete;

        /// <summary>
        /// True from the start of DownloadFileAsync until the WebClient reports completion; a
        /// second DownloadFile call on the same item waits until it is cleared.
        /// </summary>
        public bool m_bDownloading;
        /// <summary>
        /// Once CancelDownload sets this, progress and completion from the WebClient are no longer
        /// forwarded, so cancellation raises completion only from CancelDownload itself.
        /// </summary>
        public bool m_isCancelled;

        public object AdditionalData { get; set; }
        #endregion


        public event DownloadProgressChangedEventHandler DownloadProgressChanged
        {
            add
            {
                DownloadProgressChangedEventHandler handler;
                do
                {
                    handler = mDownloadChanged;
                    var handler2 = (DownloadProgressChangedEventHandler)
                                Delegate.Combine(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadChanged, handler2, handler) == handler)
                        return;
                } while (true);
            }
            remove
            {
                DownloadProgressChangedEventHandler handler;
                do
                {
                    handler = mDownloadChanged;
                    var handler2 = (DownloadProgressChangedEventHandler)
                                Delegate.Remove(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadChanged, handler2, handler) == handler)
                        return;
                } while (true);
            }
        }

        public event DownloadFileCompletedEventHandler DownloadDataCompleted
        {
            add
            {
                DownloadFileCompletedEventHandler handler;
                do
                {
                    handler = mDownloadComplete;
                    var handler2 = (DownloadFileCompletedEventHandler)
                                Delegate.Combine(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadComplete, handler2, handler) == handler)
                        return;
                } while (true);
            }
            remove
            {
                DownloadFileCompletedEventHandler handler;
                do
                {
                    handler = mDownloadComplete;
                    var handler2 = (DownloadFileCompletedEventHandler)
                                Delegate.Remove(handler, value);
                    if (Interlocked.CompareExchange(ref mDownloadComplete, handler2, handler) == handler)
                        return;
                } while (true);
            }
        }

        #region Readonly

        private static readonly Common.Logging.ILog log =
            Common.Logging.LogManager.GetLogger(typeof (DownloadItem));
        #endregion

        #region Ctors

        /// <summary>
        /// Creates the destination folder through Path.GetDirectoryName, separately from the
        /// backslash split in Downloader.Download. The WebClient handlers are attached here, before
        /// any download can start.
        /// </summary>
        public DownloadItem(string source, string destination)
        {
            log.Debug(string.Format("DownloadItem Created - Source: {0} Destination: {1}", source,
                                    destination));

            Source = source;
            Destination = destination;
            m_webClient = new WebClient();
            m_webClient.DownloadProgressChanged +=
                m_webClient_DownloadProgressChanged;
            m_webClient.DownloadFileCompleted += m_webClient_DownloadFileCompleted;

            if (!System.IO.Directory.Exists(Path.GetDirectoryName(destination)))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(destination));
            }
        }
        #endregion

        #region Private Methods
        private void m_webClient_DownloadProgressChanged(object sender,
                                                         DownloadProgressChangedEventArgs e)
        {
            if (mDownloadChanged != null && !m_isCancelled)
            {
                mDownloadChanged.Invoke(this, e);
            }
        }

        /// <summary>
        /// Runs when the WebClient finishes, fails or is cancelled. Clearing the flag and calling
        /// PulseAll under the lock wakes a DownloadFile waiting to restart this item. Subscribers
        /// are called while the lock is still held, and cancellation is filtered by m_isCancelled
        /// rather than by e.Cancelled.
        /// </summary>
        private void m_webClient_DownloadFileCompleted(object sender,
                                                       System.ComponentModel.AsyncCompletedEventArgs e)
        {
            log.Debug(string.Format("DownloadFileCompleted"));

            lock (m_locker)
            {
                m_bDownloading = false;
                Monitor.PulseAll(m_locker);


                if (mDownloadComplete != null && !m_isCancelled)
                {
                    if (e.Error != null)
                    {
                        // A failed transfer completes like the other failures, without a sender.
                        log.Error("Error downloading file" + e.Error.Message);
                        mDownloadComplete.Invoke(null, string.Empty, "");
                    }
                    else
                    {
                        mDownloadComplete.Invoke(this, Destination, "");
                    }
                }
            }
        }

        /// <summary>
        /// Start the download.
        /// </summary>
        public void DownloadFile()
        {
            // Any exception while starting, for example UriFormatException from a malformed
            // Source, becomes the null-sender completion. It is raised synchronously on the
            // calling thread without checking m_isCancelled.
            try
            {
                lock (m_locker)
                {
                    Uri uriAddress;
                    // Loops rather than waiting once because, after PulseAll, another caller may
                    // already have set the flag again before this thread reacquires the lock.
                    while (m_bDownloading)
                    {
                        Monitor.Wait(m_locker);
                    }
                    uriAddress = new Uri(Source);
                    m_bDownloading = true;

                    log.Debug("DownloadFile -" + Source);

                    m_webClient.DownloadFileAsync(uriAddress, Destination);
                }
            }
            catch (Exception exp)
            {
                log.Error("Error downloading file" + exp.Message);
                if (mDownloadComplete != null)
                {
                    mDownloadComplete.Invoke(null, string.Empty, "");
                }
            }
        }

        /// <summary>
        /// Completion is raised here with a null sender. If the WebClient's own completion callback
        /// follows, m_isCancelled suppresses it.
        /// </summary>
        public void CancelDownload()
        {
            m_isCancelled = true;
            m_webClient.CancelAsync();
            m_webClient.Dispose();
            
            log.Debug("Cancel Download" + Source);
            
            if (mDownloadComplete != null)
            {
                mDownloadComplete.Invoke(null, string.Empty, "");
            }
        }

        #endregion

        #region IEquatable<DownloadItem> Members

        public bool Equals(DownloadItem other)
        {
            if (other == null)
            {
                return false;
            }

            if (Source == other.Source && Destination == other.Destination)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Overriden Methods
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var otherDownloadItem = obj as DownloadItem;
            if (otherDownloadItem == null)
            {
                return false;
            }
            else
            {
                return Equals(otherDownloadItem);
            }
        }

        /// <summary>
        /// Throws NullReferenceException unless both properties are non-null. With XOR, swapping
        /// Source and Destination gives the same hash, and Equals then tells the two items apart.
        /// </summary>
        public override int GetHashCode()
        {
            return Destination.GetHashCode() ^ Source.GetHashCode();
        }
        #endregion

        #region Operators
        /// <summary>
        /// The casts to object keep the null tests from calling this operator again.
        /// </summary>
        public static bool operator ==(DownloadItem downloadItem1, DownloadItem downloadItem2)
        {
            if ((object)downloadItem1 == null || (object)downloadItem2 == null)
            {
                return Object.Equals(downloadItem1, downloadItem2);
            }

            return downloadItem1.Equals(downloadItem2);
        }

        /// <summary>
        /// These null tests call operator ==, which handles nulls through its own casts to object.
        /// </summary>
        public static bool operator !=(DownloadItem downloadItem1, DownloadItem downloadItem2)
        {
            if (downloadItem1 == null || downloadItem2 == null)
            {
                return !Object.Equals(downloadItem1, downloadItem2);
            }

            return !(downloadItem1.Equals(downloadItem2));
        }

        public override string ToString()
        {
            return string.Format("Source:{0} , Destination:{1}", Source, Destination);
        } 
        #endregion
    }
}
