/*
 * A generic queue that puts Enqueue, Dequeue and Clear behind one private lock, raises Changed
 * after each with the operation and item, and makes Dequeue wait until an item is available. Since
 * these methods hide rather than override the base methods, calls made through a base-class
 * reference skip both the lock and the event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;

namespace WinUtil.Helpers
{
    public delegate void ChangedEventHandler(object sender, QueueChangeArgs e);

    public class QueueChangeArgs : EventArgs
    {
        public OperationEnum Operation { get; set; }
        public object Item { get; set; }

        public enum OperationEnum
        {
            Enqueue,
            Dequeue,
            Clear
        }

        public QueueChangeArgs() { }
    }
    public class Queue<T> : System.Collections.Generic.Queue<T>
    {
        /// <summary>
        /// Guards the hiding methods and serves as the monitor Dequeue waits on.
        /// </summary>
        private readonly object m_locker = new object();

        public event ChangedEventHandler Changed;
        protected virtual void OnChanged(QueueChangeArgs e)
        {
            // Handlers run on the calling thread while the lock is held, so a slow handler stalls
            // every other queue call.
            if (Changed != null)
                Changed(this, e);
        }

        public new virtual void Enqueue(T item)
        {
            lock (m_locker)
            {
                base.Enqueue(item);
                QueueChangeArgs queueChange = new QueueChangeArgs();
                queueChange.Operation = QueueChangeArgs.OperationEnum.Enqueue;
                queueChange.Item = item;
                OnChanged(queueChange);
                // Wakes every waiting Dequeue; each re-checks Count, so only one takes this item.
                Monitor.PulseAll(m_locker);
            }
        }

        public new virtual T Dequeue()
        {
            T item;
            lock (m_locker)
            {
                // A loop rather than a single check, because a woken waiter may find the queue
                // already emptied by another.
                while (this.Count == 0)
                    Monitor.Wait(m_locker);
                item = base.Dequeue();
                QueueChangeArgs queueChange = new QueueChangeArgs();
                queueChange.Operation = QueueChangeArgs.OperationEnum.Dequeue;
                queueChange.Item = item;
                OnChanged(queueChange);
                return item;
            }
        }

        public new virtual void Clear()
        {
            lock (m_locker)
            {
                base.Clear();
                QueueChangeArgs queueChange = new QueueChangeArgs();
                queueChange.Operation = QueueChangeArgs.OperationEnum.Clear;
                // Clear reports default(T) as its item.
                queueChange.Item = default(T);
                OnChanged(queueChange);
            }
        }
    }
}
