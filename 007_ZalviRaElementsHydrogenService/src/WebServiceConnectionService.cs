/*
 * Serves read-only queries over stored web service connection records and marks those whose
 * machine details changed for the same user. Records come from the Dao held by the Service base
 * class, typed through WebServiceConnectionDao, and each nonzero user_id is resolved to an account
 * through AccountDao. The public GetRecentConnections routes to a plain or a type-filtered private
 * fetch. In suspicious mode it compares each connection with its user's last snapshot, held in the
 * private login class.
 */
using System;
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class WebServiceConnectionService : Service<WebServiceConnection, int>, IWebServiceConnectionService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WebServiceConnection));

        #region usefull
        /// <summary>
        /// WebServiceConnectionDao Setter and Getter
        /// </summary>
        public IWebServiceConnectionDao WebServiceConnectionDao
        {
            get { return Dao as IWebServiceConnectionDao; }
            set { Dao = value; }
        }

        /// <summary>
        /// If this is left unset, each account lookup below throws, and the catch logs it and
        /// leaves User null rather than failing the query.
        /// </summary>
        private IAccountDao accountDao;

        public IAccountDao AccountDao 
        {
            get { return accountDao; }
            set { accountDao = value; }
        }
        #endregion

        [TransactionAttribute(ReadOnly = true)]
        public IList<WebServiceConnection> GetByType(int typeid)
        {
            return WebServiceConnectionDao.GetByType(typeid);
        }

        #region Get Recent Connections

        [TransactionAttribute(ReadOnly = true)]
        private IList<WebServiceConnection> GetRecentConnections(int count)
        {
            IList<WebServiceConnection> returned = WebServiceConnectionDao.GetRecent(count);
            foreach (WebServiceConnection wsc in returned)
            {
                // Entries with user_id 0 are left untouched. For the others, a failed lookup is
                // logged and User is cleared, so one bad row never aborts the list.
                if (wsc.user_id != 0)
                {
                    // Replace User IDs with usernames
                    try
                    {
                        wsc.User = accountDao.Get(wsc.user_id);
                    }
                    catch (Exception e) // Ignore because if it fails maybe that user is no longer in the database. it is small fry though
                    {
                        log.Error(e.Message);
                        wsc.User = null;
                    }
                }
            }
            return returned;
        }

        /// <summary>
        /// Does the same user resolution as GetRecentConnections(count), over the DAO's
        /// GetRecent_condensed result for the given type.
        /// </summary>
        [TransactionAttribute(ReadOnly = true)]
        private IList<WebServiceConnection> GetRecentConnections_condensed(int count, int iType)
        {
            IList<WebServiceConnection> returned = WebServiceConnectionDao.GetRecent_condensed(count, iType);
            foreach (WebServiceConnection wsc in returned)
            {
                if (wsc.user_id != 0)
                {
                    //Replace User IDs with usernames
                    
                    try
                    {
                            wsc.User = accountDao.Get(wsc.user_id);
                    }
                    catch (Exception e) // Ignore because if it fails maybe that user is no longer in the database. it is small fry though
                    {
                        log.Error(e.Message);
                        wsc.User = null;
                    }
                    
                }
            }
            return returned;
        }

        /// <summary>
        /// Without suspicious, this returns the plain fetch when iType is 0 and the type-filtered
        /// fetch otherwise, both with the caller's count. Suspicious mode fetches with count 0
        /// instead, and returns null if the fetch is null or is not a List.
        /// </summary>
        [TransactionAttribute(ReadOnly = true)]
        public IList<WebServiceConnection> GetRecentConnections(int count, bool suspicious = false, int iType = 0, bool returnAll = true)
        {
            //All connections instead of selective listings
            if (!suspicious && iType == 0)
            {
                return GetRecentConnections(count);
            }
            if (!suspicious && iType != 0)
            {
                return GetRecentConnections_condensed(count,iType);
            }
            List<WebServiceConnection> connections;
            if(iType != 0)
            {
                connections = GetRecentConnections_condensed(0, iType) as List<WebServiceConnection>;
            }
            else
            {
                connections = GetRecentConnections(0) as List<WebServiceConnection>;
            }

            List<WebServiceConnection> returned = new List<WebServiceConnection>();
            HashSet<int> completeusers = new HashSet<int>();
            Dictionary<int, login> maps = new Dictionary<int, login>();
            

            if (connections == null)
                return null;

            // Connections are compared per user, in list order, against that user's last stored
            // snapshot. Example: user 7 seen from IP A, A, B, A flags the third and fourth
            // entries, because the snapshot moves to B when the third is flagged.
            for (int i = 0; i < connections.Count; i++)
            {
                login temp = new login();
                login curr = new login();
                curr.userId = connections[i].user_id;
                curr.g_IP = connections[i].ipaddress;
                curr.l_IP = connections[i].local_ipaddress;
                curr.MAC = connections[i].mac_address;
                curr.pcName = connections[i].machine_name;

                if (maps.TryGetValue(connections[i].user_id, out temp))
                {
                    if (!curr.Equals(temp))
                    {
                        connections[i].Suspicious = true;
                        returned.Add(connections[i]);
                        // Remove then Add replaces the stored snapshot, so later entries are
                        // compared with these newest machine details.
                        maps.Remove(connections[i].user_id);
                        maps.Add(connections[i].user_id, curr);
                        
                    }
                }
                else
                {
                    maps.Add(connections[i].user_id, curr);
                }
                
            }
            
            // With returnAll, the default, the whole list comes back with Suspicious set on the
            // flagged entries; otherwise only the flagged entries are returned.
            if (returnAll)
                return connections;

            return returned;
        }

        

        private class login
        {
            public int userId;
            public string l_IP;
            public string g_IP;
            public string MAC;
            public string pcName;

            /// <summary>
            /// Compares field by field with string ==, so two null fields count as equal, and a
            /// change in either IP, the MAC or the machine name makes the snapshots differ. This
            /// overloads object.Equals rather than overriding it.
            /// </summary>
            public bool Equals(login other)
            {
                if (userId == other.userId && l_IP == other.l_IP && g_IP == other.g_IP && MAC == other.MAC && pcName == other.pcName)
                    return true;
                return false;
            }
        }
        #endregion
    }
}
