/*
 * Moves notifier controls from a static queue onto this control's grid. Callers anywhere hand in
 * controls through AddControl. Each instance's background listener thread takes them from the
 * queue and adds them to NotifierGrid on the UI thread. Abort drops pending items and queues a
 * null, which ends a listener loop.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Common.Logging;
using System.Windows.Threading;

using Dashboard.Helpers;
using WinUtil.Helpers;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for NotifierContainerControl.xaml
    /// </summary>
    public partial class NotifierContainerControl : UserControl
    {
        private readonly Object m_locker = new Object();

        private static readonly ILog log = LogManager.GetLogger(typeof(NotifierContainerControl));
                
        private Thread m_thread_listener;

        private static Boolean m_bAbort = false;

        /// <summary>
        /// Static, so it is shared by all instances and by the static methods.
        /// </summary>
        private static Queue<NotifierContainerWrapperControl> m_queueOfControls = new Queue<NotifierContainerWrapperControl>();

        public NotifierContainerControl()
        {
            InitializeComponent();

            m_thread_listener = new Thread(Listen);
            m_thread_listener.Name = "NotifierContainerControl_Listener";
            // A background thread does not keep the process running on exit.
            m_thread_listener.IsBackground = true;
            m_thread_listener.Start();
        }

        private void Listen()
        {
            NotifierContainerWrapperControl lControl = null;

            while (m_bAbort == false)
            {
                lControl = m_queueOfControls.Dequeue();

                // A null item is the stop signal queued by Abort.
                if (lControl == null)
                {
                    break;
                }

                lock (m_locker)
                {
                    // The grid may only be changed on its UI thread, so Invoke runs the add there
                    // and waits for it.
                    Dispatcher.Invoke(new Action(() => {NotifierGrid.Children.Add(lControl); }));
                }
            }
        }

        public static void AddControl(NotifierContainerWrapperControl control)
        {
            m_queueOfControls.Enqueue(control);
        }

        public static void Abort()
        {
            // Clearing first puts the null sentinel at the front of the queue instead of behind
            // pending controls.
            m_queueOfControls.Clear();
            m_queueOfControls.Enqueue(null);
        }
    }
}
