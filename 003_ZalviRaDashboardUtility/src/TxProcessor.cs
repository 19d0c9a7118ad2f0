using Common.Logging;
using NHibernate;
using NHibernate.Context;
using Spring.Context;
using System;
using System.Threading;

namespace ZalviRa.Dashboard.Utility
{
    /// <summary>
    /// Runs facade calls against the program's services. Each call gets the named service from
    /// the application context and runs inside an NHibernate session and transaction bound to the
    /// current-session context: commit on success, rollback and rethrow on failure. A call made
    /// while a session is already bound on the thread joins that session.
    /// </summary>
    public static class TxProcessor
    {
        static ILog log = LogManager.GetLogger(typeof(TxProcessor));

        /// <summary>
        /// Name of the session factory in the program's object definitions.
        /// </summary>
        public const string SESSION_FACTORY = "SessionFactory";

        private static readonly object m_lock = new object();
        private static WinUtil.Helpers.Queue<Action> m_queue;
        private static Thread m_worker;

        /// <summary>
        /// The program's application context; set once at start-up.
        /// </summary>
        public static IApplicationContext ApplicationContext { get; set; }

        /// <summary>
        /// Runs the work now, on the caller's thread, and returns once it has committed. A
        /// failure has been rolled back when it reaches the caller.
        /// </summary>
        public static void Add(string serviceName, Action<object, object[]> work, params object[] args)
        {
            object service = ApplicationContext.GetObject(serviceName);
            ISessionFactory factory = (ISessionFactory)ApplicationContext.GetObject(SESSION_FACTORY);

            if (CurrentSessionContext.HasBind(factory))
            {
                work(service, args);
                return;
            }

            using (ISession session = factory.OpenSession())
            {
                CurrentSessionContext.Bind(session);
                try
                {
                    using (ITransaction tx = session.BeginTransaction())
                    {
                        try
                        {
                            work(service, args);
                            tx.Commit();
                        }
                        catch (Exception)
                        {
                            // A failed commit has already ended the transaction.
                            if (tx.IsActive)
                            {
                                tx.Rollback();
                            }
                            throw;
                        }
                    }
                }
                finally
                {
                    CurrentSessionContext.Unbind(factory);
                }
            }
        }

        /// <summary>
        /// Queues the work on the worker thread and returns at once. A failure is logged.
        /// </summary>
        public static void AddAsync(string serviceName, Action<object, object[]> work, params object[] args)
        {
            lock (m_lock)
            {
                if (m_worker == null)
                {
                    m_queue = new WinUtil.Helpers.Queue<Action>();
                    m_worker = new Thread(Work) { IsBackground = true, Name = "TxProcessor" };
                    m_worker.Start(m_queue);
                }
                m_queue.Enqueue(() => Add(serviceName, work, args));
            }
        }

        /// <summary>
        /// Stops the worker once the work queued so far has run; with wait, returns only then.
        /// </summary>
        public static void End(bool wait)
        {
            Thread worker;
            lock (m_lock)
            {
                worker = m_worker;
                if (worker == null)
                {
                    return;
                }
                // A null entry is the stop signal.
                m_queue.Enqueue(null);
                m_worker = null;
            }
            if (wait)
            {
                worker.Join();
            }
        }

        private static void Work(object state)
        {
            var queue = (WinUtil.Helpers.Queue<Action>)state;
            Action item;
            while ((item = queue.Dequeue()) != null)
            {
                try
                {
                    item();
                }
                catch (Exception e)
                {
                    log.Error("Queued call failed", e);
                }
            }
        }
    }
}
