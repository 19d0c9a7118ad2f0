/*
 * A blocking queue that raises Changed on every enqueue, dequeue and clear. Dequeue waits on the
 * lock until an Enqueue pulses it. Handlers run while the lock is held. The three methods hide the
 * base ones with new, so calls made through a base Queue reference skip both the locking and the
 * event.
 */
using System;
using System.Threading;
using Common.Logging;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
	/// <summary>
	/// Manages a queue of messages for interactions with the metadata uploader plugins
	/// </summary>
	/// 
	
	delegate void ChangedEventHandler(object sender, QueueChangeArgs e);
	
	class QueueChangeArgs: EventArgs
	{
		public enum OperationEnum
		{
			Enqueue,
			Dequeue,
			Clear
		}
		
		public OperationEnum Operation { get; set; }
		
		public object Item { get; set; }
	}
	
	class Queue<T>: System.Collections.Generic.Queue<T>
	{
		private readonly object m_locker = new Object();
		
		public event ChangedEventHandler Changed;
		
		protected virtual void OnChanged(QueueChangeArgs e) 
		{
			if (Changed != null)
				Changed(this, e);
		}
		
		public virtual new void Enqueue(T item)
		{
			lock (m_locker) 
			{
				base.Enqueue(item);
				QueueChangeArgs qce = new QueueChangeArgs();
				qce.Operation = QueueChangeArgs.OperationEnum.Enqueue;
				qce.Item = item;
				OnChanged(qce);
				// Wakes every waiting Dequeue; each one then rechecks Count.
				Monitor.PulseAll(m_locker);
			}
		}
		
		public virtual new T Dequeue()
		{
			lock (m_locker) 
			{
				// This is a loop rather than a single check because another woken caller may take
				// the item first.
				while (Count == 0)
				{
					Monitor.Wait(m_locker);
				}
				
				T item = base.Dequeue();
				QueueChangeArgs qce = new QueueChangeArgs();
				qce.Operation = QueueChangeArgs.OperationEnum.Dequeue;
				qce.Item = item;
				OnChanged(qce);
				
				return item;
			}
		}

		public virtual new void Clear()
		{
			lock (m_locker) 
			{
				base.Clear();
				QueueChangeArgs qce = new QueueChangeArgs();
				qce.Operation = QueueChangeArgs.OperationEnum.Clear;
				// Clear has no single item, so Item carries default(T).
				qce.Item = default(T);
				OnChanged(qce);
			}
		}
	}
}
