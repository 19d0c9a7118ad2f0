/*
 * Reads report rows through a native SQL query mapped onto ReportDmpDownload. The query pulls
 * every report_dmp_draganddrop row with search_type 1, newest id first. On any exception it logs
 * an error and returns null instead of throwing, so null means failure and an empty list means no
 * rows.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;
using System;
using Common.Logging;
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
    public class HibernateReportDmpDownloadDao : HibernateDao<ReportDmpDownload>, IReportDmpDownloadDao
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(HibernateReportDmpDragAndDropDao));

        private const string UNREPORTED_OF_CERTAIN_TYPE =
            "SELECT * FROM report_dmp_draganddrop WHERE search_type=1 ORDER BY id DESC";

        public IList<ReportDmpDownload> GetAllByCustomSearch(DateTime start, DateTime end)
        {
            List<ReportDmpDownload> resultList = null;
            try
            {
                var query =
                    CurrentSession.CreateSQLQuery(UNREPORTED_OF_CERTAIN_TYPE)
                        .AddEntity(typeof(ReportDmpDownload));
                resultList = query.List<ReportDmpDownload>() as List<ReportDmpDownload>;
            }
            catch (Exception)
            {
                // Only this fixed message is logged; the exception details are not recorded.
                log.Error("GetAllByCustomSearch() - Help!");
            }
            return resultList;
        }
    }

    #endregion
}
