/*
 * Stores and reads Report rows through the current NHibernate session, mixing criteria queries
 * with native SQL strings. A Report keeps an assembly name, a type name and XML details, which
 * GetAReportable turns back into a live AReportable2 object. The native queries bind the type
 * through the :typestring parameter. Where a row limit applies, the count is spliced into the TOP
 * {0} placeholder with string.Format before the query is created.
 */
using System;
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Dao.Sync;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;

using NHibernate.Criterion;

using Spring.Stereotype;
using Spring.Transaction.Interceptor;
using NHibernate;
using NHibernate.Transform;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    /// <summary> Dao object for Reporter object.</summary>
    [Repository]
    public class HibernateReportDao : HibernateDao<Report>,
      IReportDao
    {

        private const string GETUNREPORTED = "SELECT * FROM reports WHERE is_reported=0";
        private const string RecentReports = "SELECT TOP {0} * FROM reports WHERE type_string=:typestring ORDER BY timestamp DESC";
        private const string RecentReports_all = "SELECT * FROM reports WHERE type_string=:typestring ORDER BY timestamp DESC";
        private const string UNREPORTED_OF_CERTAIN_TYPE = "SELECT * FROM reports WHERE type_string=:typestring AND is_reported = 0 ORDER BY timestamp DESC";
        private const string UNREPORTED_OF_CERTAIN_TYPE_BY_RANGE = "SELECT TOP {0} * FROM reports WHERE type_string=:typestring AND is_reported = 0 ORDER BY timestamp DESC";

        public AReportable2 GetAReportable(int i)
        {
            // Activator.CreateInstance loads the named assembly, runs the type's parameterless
            // constructor and returns an ObjectHandle. The cast after Unwrap throws
            // InvalidCastException when the stored type does not derive from AReportable2, and
            // FromXML then restores the object's state from Details.
            Report report = CurrentSession.CreateCriteria<Report>()
              .Add(Restrictions.IdEq(i))
              .SetMaxResults(1)
              .UniqueResult<Report>();
            //lets create our object
            System.Runtime.Remoting.ObjectHandle objHandle = Activator.CreateInstance(report.AssemblyString, report.TypeString);
            AReportable2 rep = (AReportable2)objHandle.Unwrap();
            rep.FromXML(report.Details);
            return rep;
        }

        public Report GetReport(int i)
        {
            Report report = CurrentSession.CreateCriteria<Report>()
              .Add(Restrictions.IdEq(i))
              .SetMaxResults(1)
              .UniqueResult<Report>();
            return report;
        }


        /// <summary>
        /// Get the potcontent reports for an account
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public IList<Report> GetPotentialContent(Accounts account)
        {
            // TypeString is matched against Type.ToString(), the namespace-qualified name, so only
            // rows for this account stored with that exact full name are returned.
            return CurrentSession.CreateCriteria<Report>().Add(Restrictions.Eq("User", account)).Add(Restrictions.Eq("TypeString", typeof(ZalviRa.Elements.Hydrogen.Domain.Sync.PotentialContentReport).ToString())).List<Report>();
        }

        public int SaveReport(ZalviRa.Elements.Hydrogen.Domain.Sync.Report report)
        {
            // Save returns the generated identifier as an object, and the cast assumes the Report
            // id is mapped as an int.
            return (int)CurrentSession.Save(report);
        }

        public void SaveOrUpdateReport(ZalviRa.Elements.Hydrogen.Domain.Sync.Report report)
        {
            CurrentSession.SaveOrUpdate(report);
        }

        public void MergeReport(ZalviRa.Elements.Hydrogen.Domain.Sync.Report report)
        {
            // Merge copies the state onto the session's persistent instance and returns that
            // instance. The return value is dropped here, so the passed report itself stays
            // detached.
            CurrentSession.Merge(report);
        }

        /// <summary>
        /// Passing true makes any use of this method a compile error rather than a warning.
        /// </summary>
        [Obsolete("DEPRECATED: Replaced by paged method GetNextUnreportedPerformances()", true)]
        public List<Report> GetUnreportedPerformances()
        {
            try
            {
                ICriteria criteria = CurrentSession.CreateCriteria<Report>().Add(Restrictions.Eq("IsReported", false));
                return criteria.List<Report>() as List<Report>;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Added limit to query for performance.
        /// </summary>
        /// <returns></returns>
        public List<Report> GetNextUnreportedPerformances()
        {
            try
            {
                // Returns at most 2500 rows per call, and with no ordering the database decides
                // which unreported rows make up the batch.
                ICriteria criteria = CurrentSession.CreateCriteria<Report>()
                    .Add(Restrictions.Eq("IsReported", false))
                    .SetMaxResults(2500);
                return criteria.List<Report>() as List<Report>;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public System.Collections.Generic.IList<Report> GetRecentErrors(int count, string typestring)
        {
            string query = RecentReports_all;
            // Zero means no limit. For example, count 10 gives SELECT TOP 10 … newest first, while
            // count 0 keeps the query that returns every row of that type.
            if (count != 0)
            {
                query = string.Format(RecentReports, count.ToString());
            }
            System.Collections.Generic.List<Report> list = CurrentSession.CreateSQLQuery(query)
                .AddEntity(typeof(Report))
                .SetString("typestring", typestring)
                .List<Report>() as System.Collections.Generic.List<Report>;
            return list;
        }

        /// <summary>
        /// Spring's [Transaction] runs the call in a transaction when the object is reached through
        /// a Spring transaction proxy. The query returns unreported rows of the given type, newest
        /// first.
        /// </summary>
        [Transaction]
        public IList<Report> ProcessReports(string typestring)
        {
            return CurrentSession.CreateSQLQuery(UNREPORTED_OF_CERTAIN_TYPE).AddEntity(typeof(Report)).SetString("typestring", typestring).List<Report>() as System.Collections.Generic.List<Report>;
        }

        [Transaction]
        public IList<Report> ProcessReportsLimitedRange(int range, string typestring)
        {
            return CurrentSession.CreateSQLQuery(string.Format(UNREPORTED_OF_CERTAIN_TYPE_BY_RANGE, range)).AddEntity(typeof(Report)).SetString("typestring", typestring).List<Report>() as System.Collections.Generic.List<Report>;
        }

        public IList<Report> GetAll(string typestring)
        {
            return CurrentSession.CreateSQLQuery(RecentReports_all).AddEntity(typeof(Report)).SetString("typestring", typestring).List<Report>() as List<Report>;
        }
    }
}
