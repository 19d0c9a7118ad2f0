/*
 * Tracks license checkouts stored in license_activity. It lists recent activity, counts and lists
 * live checkouts, and voids a user's recent rows. In the native queries, a checkout is live when
 * void = 0 and checkout_time falls within the last N minutes of the database's UTC clock, using
 * SQL Server DateAdd and GetUtcDate. Overloads that take License or Accounts objects pull out the
 * ids and call the int-based versions. GetRecent instead computes its cutoff in .NET from
 * DateTime.UtcNow.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using Common.Logging;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    [Repository]
    public class LicenseActivityDao : HibernateDao<LicenseActivity>, ILicenseActivityDao
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LicenseActivityDao));
        /// <summary>
        /// Rows are marked void, not deleted. {2} is the lifetime in minutes, so a value of 30
        /// voids that user's checkouts on the license from the last 30 minutes.
        /// </summary>
        private const String QUERY_uncheckout = "UPDATE license_activity SET void = 1 WHERE license_id='{0}' AND user_id='{1}' AND checkout_time > DateAdd(minute, -{2}, GetUtcDate())";
        /// <summary>
        /// Adds a machine filter. The machine name is bound as the :machineName parameter and
        /// compared with LIKE.
        /// </summary>
        private const String QUERY_uncheckout_with_machine_name = "UPDATE license_activity SET void = 1 WHERE license_id='{0}' AND user_id='{1}' AND machine_name like :machineName AND checkout_time > DateAdd(minute, -{2}, GetUtcDate())";
        /// <summary>
        /// Selects rows that still hold a seat: not void, and checked out within the last {1}
        /// minutes.
        /// </summary>
        private const String QUERY_seatsAvailable = "SELECT * FROM license_activity WHERE license_id={0} AND void = 0 AND checkout_time > DateAdd(minute, -{1}, GetUtcDate())";
        /// <summary>
        /// Same filter as above, narrowed to one user and ordered oldest checkout first.
        /// </summary>
        private const String QUERY_seatsAvailable_userSpecific = "SELECT * FROM license_activity WHERE license_id={0} AND void = 0 AND checkout_time > DateAdd(minute, -{1}, GetUtcDate()) AND user_id={2} order by checkout_time asc";
        /// <summary>
        /// Counts distinct (user_id, machine_name) pairs. One user checking out three times on one
        /// machine counts as one seat, while the same user on two machines counts as two.
        /// </summary>
        private const String QUERY_seatsAvailable_count = "SELECT count(*) FROM (SELECT distinct user_id, machine_name FROM license_activity WHERE license_id={0} AND void = 0 AND checkout_time > DateAdd(minute, -{1}, GetUtcDate())) as checkouts";

        public IList<LicenseActivity> GetRecent(License in_license, Double hoursAgo, Boolean includeVoids = false)
        {
            IList<LicenseActivity> results = null;
            // Reloads the license by id from the session and falls back to the passed object when
            // no row exists. Only its Id is used afterwards.
            License license = CurrentSession.Get<License>(in_license.Id);
            if (license == null) license = in_license;

            // A negative hoursAgo drops the time filter entirely. Example: hoursAgo 2 at 10:00 UTC
            // keeps rows with CheckoutTime after 08:00 UTC, and 0 keeps only rows later than now.
            if (hoursAgo >= 0)
            {
                if (includeVoids)
                {
                    results = CurrentSession.CreateCriteria<LicenseActivity>()
                        .Add(Restrictions.Eq("LicenseId", license.Id))
                        .Add(Restrictions.Gt("CheckoutTime", DateTime.UtcNow.AddHours(-hoursAgo)))
                        .List<LicenseActivity>();
                }
                else
                {
                    results = CurrentSession.CreateCriteria<LicenseActivity>()
                    .Add(Restrictions.Eq("LicenseId", license.Id))
                    .Add(Restrictions.Gt("CheckoutTime", DateTime.UtcNow.AddHours(-hoursAgo)))
                    .Add(Restrictions.Eq("IsVoid", false))
                    .List<LicenseActivity>();
                }
            }
            else
            {
                if (includeVoids)
                {
                    results = CurrentSession.CreateCriteria<LicenseActivity>()
                        .Add(Restrictions.Eq("LicenseId", license.Id))
                        .List<LicenseActivity>();
                }
                else
                {
                    results = CurrentSession.CreateCriteria<LicenseActivity>()
                        .Add(Restrictions.Eq("LicenseId", license.Id))
                        .Add(Restrictions.Eq("IsVoid", false))
                        .List<LicenseActivity>();
                }
            }

            return results;
        }

        public IList<LicenseActivity> GetTotalCheckouts(License in_license, Double licenseLife_minutes, Accounts user = null)
        {
            // A null user becomes id 0, which the int overload treats as all users.
            var userId = 0;
            if (user != null) userId = user.Id;

            return GetTotalCheckouts(in_license.Id, licenseLife_minutes, userId);
        }

        public IList<LicenseActivity> GetTotalCheckouts(int licenseId, Double licenseLife_minutes, int userId = 0)
        {
            IList<LicenseActivity> result = null;
            string query = String.Format(QUERY_seatsAvailable, licenseId, licenseLife_minutes);

            // userId 0 keeps the all-users query. Any other id switches to the per-user query.
            if (userId != 0)
            {
                query = String.Format(QUERY_seatsAvailable_userSpecific, licenseId, licenseLife_minutes, userId);
            }

            result = CurrentSession.CreateSQLQuery(query)
                .AddEntity(typeof(LicenseActivity))
                .List<LicenseActivity>();

            return result;
        }

        public int GetTotalCheckouts_count(int licenseId, Double licenseList_minutes, int userId = 0)
        {
            int result = 0;
            string query = String.Format(QUERY_seatsAvailable_userSpecific, licenseId, licenseList_minutes, userId);

            result = CurrentSession.CreateSQLQuery(query).UniqueResult<int>();

            return result;
        }

        public int GetTotalCheckouts_count(License in_license, Double licenseLife_minutes)
        {
            // Same reload-with-fallback as GetRecent; only the license Id goes into the query.
            License license = CurrentSession.Get<License>(in_license.Id);
            if (license == null) license = in_license;

            string query = String.Format(QUERY_seatsAvailable_count, license.Id, licenseLife_minutes);

            // The distinct-pair count query yields a single scalar, which is read as an int.
            int result = CurrentSession.CreateSQLQuery(query)
                .UniqueResult<int>();
            return result;

        }

        /// <summary>
        /// Throws if license or user is null, before any query runs.
        /// </summary>
        public void Uncheckout(License license, Accounts user, Double licenseLife_minutes, String machineName = "")
        {
            this.Uncheckout(license.Id, user.Id, licenseLife_minutes, machineName);
        }

        public void Uncheckout(int license_id, int user_id, Double licenseLife_minutes, String machineName = "")
        {
            try
            {
                string query;
                // A null or empty machineName selects the query without a machine filter, so that
                // user's recent rows on every machine are voided.
                if (String.IsNullOrEmpty(machineName))
                    query = String.Format(QUERY_uncheckout, license_id, user_id, licenseLife_minutes);
                else
                    query = String.Format(QUERY_uncheckout_with_machine_name, license_id, user_id, licenseLife_minutes);

                ISQLQuery sqlQuery = CurrentSession.CreateSQLQuery(query);
                // The parameter is bound only for the machine query, because the other query has
                // no :machineName placeholder.
                if (!String.IsNullOrEmpty(machineName))
                    sqlQuery.SetString("machineName", machineName);
                sqlQuery.ExecuteUpdate();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so callers cannot tell whether any row was
                // voided.
                log.Error("CAUGHT: trouble releasing license!", e);
            }
        }
    } // end of class
} // end of namespace
