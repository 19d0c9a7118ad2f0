/*
 * Reads report_dmp_search rows with search_type 1 through native SQL and maps them onto
 * ReportDmpSearch entities, newest id first. Failures are caught, logged with a fixed message
 * under this class's logger, and returned as null, while a query that matches nothing yields an
 * empty list.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;
using System;
using Common.Logging;
using System.Security;
using NHibernate.SqlCommand;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    #region Using Directives
        
    #endregion

    #region Code

    // Providing the Repository annotation allows for the Spring Container
    // to be AutoConfigured to create any >> internal << declarations using
    // AutoWiring.
    [Repository]
    public class HibernateReportDmpSearchDao : HibernateDao<ReportDmpSearch>, IReportDmpSearchDao
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(HibernateReportDmpSearchDao));

        /// <summary>
        /// The search_type value is fixed in the SQL text, and no parameters are bound.
        /// </summary>
        private const string UNREPORTED_OF_CERTAIN_TYPE =
            "SELECT * FROM report_dmp_search WHERE search_type=1 ORDER BY id DESC";

        public IList<ReportDmpSearch> GetAllByCustomSearch(DateTime start, DateTime end)
        {
            List<ReportDmpSearch> resultList = null;
            try
            {
                var query =
                    CurrentSession.CreateSQLQuery(UNREPORTED_OF_CERTAIN_TYPE)
                        .AddEntity(typeof(ReportDmpSearch));
                resultList = query.List<ReportDmpSearch>() as List<ReportDmpSearch>;
            }
            catch (Exception)
            {
                // Only this text reaches the log, not the exception.
                log.Error("GetAllByCustomSearch() - Help!");
            }
            return resultList;
        }
    }

    #endregion
}
