/*
 * Generic queue that adds locking, a blocking Dequeue and a Changed event to the framework queue.
 * Enqueue, Dequeue and Clear each run under one private lock. Each raises Changed after the
 * change, while the lock is still held, so handlers run on the caller's thread and block other
 * queue calls until they return.
 */
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service
{
    internal class Queue<T> : System.Collections.Generic.Queue<T>
    {
        private readonly object m_locker = new object();

        internal event ChangedEventHandler Changed;

        protected virtual void OnChanged(QueueChangeArgs e)
        {
            // With no subscribers nothing is raised.
            if (Changed != null)
                Changed(this, e);
        }

        public virtual new void Enqueue(T item)
        {
            lock (m_locker)
            {
                base.Enqueue(item);

                QueueChangeArgs e = new QueueChangeArgs();
                e.Operation = QueueChangeArgs.OperationEnum.Enqueue;
                e.Item = item;

                this.OnChanged(e);
                // Wakes every thread waiting in Dequeue; each one re-checks Count and only one
                // takes this item.
                System.Threading.Monitor.PulseAll(m_locker);
            }
        }

        public virtual new T Dequeue()
        {
            lock (m_locker)
            {
                // Wait releases the lock while blocked, so Enqueue can add an item; the loop
                // re-checks Count after each wake-up.
                while (this.Count == 0)
                    System.Threading.Monitor.Wait(m_locker);

                T item = base.Dequeue();

                QueueChangeArgs e = new QueueChangeArgs();
                e.Operation = QueueChangeArgs.OperationEnum.Dequeue;
                e.Item = item;

                this.OnChanged(e);

                return item;
            }
        }

        public virtual new void Clear()
        {
            lock (m_locker)
            {
                base.Clear();

                QueueChangeArgs e = new QueueChangeArgs();
                e.Operation = QueueChangeArgs.OperationEnum.Clear;
                // A Clear event carries no item, so the default of T stands in.
                e.Item = default(T);
                this.OnChanged(e);
            }
        }
    }
}
