/*
 * Reads ReportDmpLicenseCheck rows whose Timestamp falls in a given range, logging the error
 * instead of throwing when the query fails.
 */
using System;
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Dao;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;
using NHibernate;
using NHibernate.Transform;
using ZalviRa.Elements.Hydrogen.Domain;

using Common.Logging;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    /// <summary> Dao object for ReportDmpLicenseCheck object.</summary>
    [Repository]
    public class HibernateReportDmpLicenseCheckDao : HibernateDao<ReportDmpLicenseCheck>,
      IReportDmpLicenseCheckDao
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(HibernateReportDmpLicenseCheckDao));

        public IList<ReportDmpLicenseCheck> GetAllByDateRange(DateTime start, DateTime end)
        {
            IList<ReportDmpLicenseCheck> results = null;
            try
            {
                // Both bounds are inclusive and are joined by & into one conjunction. Rows come
                // back highest Id first, and a range with no rows yields an empty list.
                results = CurrentSession.CreateCriteria<ReportDmpLicenseCheck>()
                                .Add(Restrictions.Le("Timestamp", end) & Restrictions.Ge("Timestamp", start))
                                .AddOrder(Order.Desc("Id"))
                                .List<ReportDmpLicenseCheck>();
            }
            catch (Exception ex)
            {
                // After a logged failure results is still null, so callers must handle null as
                // well as an empty list.
                log.Error(ex.ToString());
            }
            return results;
        }
    }
}
