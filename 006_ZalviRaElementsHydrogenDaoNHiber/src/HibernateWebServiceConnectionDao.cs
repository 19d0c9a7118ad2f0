/*
 * Reads web service connection records, filtering by type id through Criteria or through raw SQL
 * whose counts and types are formatted into the text. Unprocessed license checks are type 1 and
 * unprocessed logins are type 2, both marked by a null field3. Every public method catches
 * exceptions and returns null, so null means failure while an empty list means no matching rows.
 */
using System;
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    #region Using Directives
        
    #endregion

    #region Code

    // Providing the Repository annotation allows for the Spring Container
    // to be AutoConfigured to create any >> internal << declarations using
    // AutoWiring.
    [Repository]
    public class HibernateWebServiceConnectionDao : HibernateDao<WebServiceConnection>, IWebServiceConnectionDao
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(HibernateReportDmpLicenseCheckDao));

        private const string AddConnection = "SET IDENTITY_INSERT users ON; INSERT INTO users (id, name, email, created_at, password, salt, first_name, last_name, reseller, admin, company, commerce_account_id) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', 'null')";
        /// <summary>
        /// TOP with a count is SQL Server syntax; the All variants drop the limit.
        /// </summary>
        private const string RecentConnections = "SELECT TOP {0} * FROM webservice_connection ORDER BY id DESC";
        private const string RecentConnectionsAll = "SELECT * FROM webservice_connection ORDER BY id DESC";
        private const string RecentConnectionsCondensed = "SELECT TOP {0} * FROM webservice_connection WHERE type={1} ORDER BY id DESC";
        private const string RecentConnectionsAllCondensed = "SELECT * FROM webservice_connection WHERE type={0} ORDER BY id DESC";
        private const string UnprocessedLicenseChecks = "SELECT * FROM webservice_connection WHERE type = 1 AND field3 IS NULL";
        private const string UnprocessedLogins = "SELECT * FROM webservice_connection WHERE type = 2 AND field3 IS NULL";

        /// <summary>
        /// Uses Criteria on the mapped "type" property. Exceptions are swallowed here without
        /// logging, unlike in the unprocessed queries.
        /// </summary>
        public IList<WebServiceConnection> GetByType(int typeid)
        {
            try
            {
                return CurrentSession.CreateCriteria<WebServiceConnection>()
                .Add(Restrictions.Eq("type", typeid))
                .List<WebServiceConnection>() as List<WebServiceConnection>;
            }
            catch (System.Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Rows come back with type 1 and a null field3. On failure, the exception message is
        /// logged before null is returned.
        /// </summary>
        public IList<WebServiceConnection> GetUnprocessedLicenseChecks()
        {
            try
            {
                return CurrentSession
                    .CreateSQLQuery(UnprocessedLicenseChecks)
                    .AddEntity(typeof(WebServiceConnection))
                    .List<WebServiceConnection>() as List<WebServiceConnection>;
            }
            catch (System.Exception ex)
            {
                log.Error(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Works like GetUnprocessedLicenseChecks, but for type 2 rows.
        /// </summary>
        public IList<WebServiceConnection> GetUnprocessedLogins()
        {
            try
            {
                return CurrentSession
                    .CreateSQLQuery(UnprocessedLogins)
                    .AddEntity(typeof(WebServiceConnection))
                    .List<WebServiceConnection>() as List<WebServiceConnection>;
            }
            catch (System.Exception ex)
            {
                log.Error(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// A count of 0 means no limit, so every row is returned, newest id first. Any other value
        /// becomes TOP n; for example, 20 gives SELECT TOP 20 * FROM webservice_connection ORDER BY
        /// id DESC.
        /// </summary>
        public IList<WebServiceConnection> GetRecent(int count)
        {
            try
            {
                string query = RecentConnectionsAll;
                if (count != 0)
                {
                    query = string.Format(RecentConnections,
                    count.ToString());
                }

                var resultList = CurrentSession
                    .CreateSQLQuery(query)
                    .AddEntity(typeof(WebServiceConnection))
                    .List<WebServiceConnection>() as List<WebServiceConnection>;
                return resultList;
            }
            catch (System.Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Adds a type filter to GetRecent's rule. Example: count 0 and iType 2 give WHERE type=2
        /// ORDER BY id DESC with no limit, while count 10 and iType 2 give SELECT TOP 10 * ...
        /// WHERE type=2.
        /// </summary>
        public IList<WebServiceConnection> GetRecent_condensed(int count, int iType)
        {
            try
            {
                // The unlimited form is built first and replaced when count is non-zero.
                string query = string.Format(RecentConnectionsAllCondensed, 
                    iType);
                if (count != 0)
                {
                    query = string.Format(RecentConnectionsCondensed,
                    count.ToString(),
                    iType);
                }

                var resultList = CurrentSession
                    .CreateSQLQuery(query)
                    .AddEntity(typeof(WebServiceConnection))
                    .List<WebServiceConnection>() as List<WebServiceConnection>;
                return resultList;
            }
            catch (System.Exception)
            {
            }
            return null;
        }
    }

    #endregion
}
