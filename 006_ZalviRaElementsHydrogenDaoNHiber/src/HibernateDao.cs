/*
 * Generic base for the data access classes, giving lookups, saves, merges and deletes for one
 * entity type T. Single-object methods use the factory's current session, sharing the caller's
 * session and transaction. The Batch methods each open a private session and transaction and
 * commit it before returning. SessionFactory must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Spring.Transaction;
using Spring.Transaction.Interceptor;
using Spring.Stereotype;

using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Spring.Data.NHibernate.Generic;
using Spring.Data.NHibernate.Generic.Support;

using Common.Logging;
using System.Collections;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    public abstract class HibernateDao<T> where T : class
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(HibernateDao<T>));
        /// <summary>
        /// A static field in a generic class exists once per closed type, so
        /// HibernateDao&lt;Contents&gt; and HibernateDao&lt;ContentTag&gt; each lock a separate
        /// object.
        /// </summary>
        private static readonly object m_lock = new object();        // implement a lock to prevent concurrency issues;
        private ISessionFactory sessionFactory;

        /// <summary>
        /// Sets the Session Factory used by this DAO
        /// This is passive, you can use the Session Factory by calling CurrentSession
        /// </summary>
        public ISessionFactory SessionFactory
        {
            protected get
            {
                return sessionFactory;
            }
            // Must be set before any other member is used; while it is null, CurrentSession and
            // the Batch methods throw NullReferenceException.
            set
            {
                sessionFactory = value;
            }
        }

        /// <summary>
        /// Gets the active session
        /// </summary>
        protected ISession CurrentSession
        {
            get
            {
                // Returns the session bound to the factory's current-session context; NHibernate
                // throws when none is bound.
                return sessionFactory.GetCurrentSession();
            }
        }

        /// <summary>
        /// Get all records from HibernateDao
        /// </summary>
        /// <returns></returns>
        public IList<T> GetAll()
        {
            LOG.Info("Getting all <T>");
            ICriteria criteria = null;
            
            lock (m_lock)
                criteria = CurrentSession.CreateCriteria<T>();
            
            return criteria.List<T>();
        }


        /// <summary>
        /// Gets a T by Id
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public T Get(int Id)
        {
            object retVal = null;
            {
                // IdEq on the mapped identifier gives null for a missing id instead of an
                // exception.
                lock (m_lock)
                    retVal = CurrentSession.CreateCriteria<T>()
                        .Add(Restrictions.IdEq(Id))
                        .UniqueResult<T>();
            }
            return (T)retVal;
        }


        public T Load(int Id)
        {
            object retVal = null;

            // Load may return an uninitialised proxy without querying; a missing row then surfaces
            // as ObjectNotFoundException when the proxy is first used.
            lock (m_lock)
                retVal = CurrentSession.Load<T>(Id);

            return (T)retVal;
        }

        public int Save(T obj)
        {
            int retVal;
            lock (m_lock)
                retVal = (int)CurrentSession.Save(obj);
            return retVal;
        }

        public void BatchSave(IList<T> collection)
        {
            // Uses a private session and transaction: the objects end up attached to this session,
            // which is disposed on return, and the work commits independently of any
            // CurrentSession transaction.
            using (ISession session = SessionFactory.OpenSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                foreach (T obj in collection)
                {
                    session.SaveOrUpdate(obj);
                }
                lock (m_lock)
                {
                    transaction.Commit();
                }
            }
        }


        /// <summary>
        /// Helper method to attach a transient object into the Session
        /// </summary>
        /// <param name="obj"></param>
        [Transaction]
        public void Update(T obj)
        {
            lock (m_lock)
            {
                // Merge copies the state onto the persistent instance and leaves obj
                // itself detached, so later changes to obj are not tracked.
                CurrentSession.Merge(obj);
            }
        }

        [Transaction]
        public void Refresh(T obj)
        {
            lock (m_lock)
            {
                // Reattaches obj to the current session with Update, so its changes are written at
                // flush. NHibernate throws NonUniqueObjectException if the session already holds
                // another instance with the same id.
                CurrentSession.Update(obj);
            }
        }

        public void BatchUpdate(IList<T> collection, bool luceneIndexing = false)
        {
            using (ISession session = SessionFactory.OpenSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                foreach (T obj in collection)
                {
                    // luceneIndexing true attaches the passed instances themselves with
                    // SaveOrUpdate; false merges copies, leaving the passed instances detached.
                    if (luceneIndexing)
                        session.SaveOrUpdate(obj);
                    else
                        session.Merge(obj);
                }
                lock (m_lock)
                {
                    transaction.Commit();
                }
            }     
        }


        /// <summary>
        /// Merges the given object into the persistent state and
        /// returns the persistent instance
        /// </summary>
        /// <param name="obj"></param>
        [Transaction]
        public T Merge(T obj)
        {
            T objReturn;
            lock (m_lock)
                objReturn = (T)CurrentSession.Merge(obj);
            return objReturn;
        }

        public IList<T> BatchMerge(IList<T> collection)
        {
            using (ISession session = SessionFactory.OpenSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                List<T> returnList = new List<T>();
                foreach (T obj in collection)
                {
                    // Returns the merged copies rather than the inputs; they belong to the private
                    // session and become detached once it is disposed.
                    returnList.Add((T)session.Merge(obj));
                }
                lock (m_lock)
                {
                    transaction.Commit();
                    return returnList;
                }
            }     
        }


        /// <summary>
        /// Delete Object of type T
        /// </summary>
        /// <param name="obj"></param>
        public void Delete(T obj)
        {
            lock (m_lock)
                CurrentSession.Delete(obj);
        }

        public void BatchDelete(IList<T> collection)
        {
            // Unlike the other Batch methods, the whole session, including every delete, runs
            // under the lock.
            lock (m_lock)
            {
                using (ISession session = SessionFactory.OpenSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    foreach (T obj in collection)
                    {
                        session.Delete(obj);                        
                    }
                    session.Transaction.Commit();
                }
            }
        }
    }
}
