/*
 * Fetches drag-and-drop report rows with one fixed native SQL query. A query failure is logged
 * instead of being raised to the caller.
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
    public class HibernateReportDmpDragAndDropDao : HibernateDao<ReportDmpDragAndDrop>, IReportDmpDragAndDropDao
    {
        /// <summary>
        /// Selects the rows with search_type=1, newest id first.
        /// </summary>
        private const string UNREPORTED_OF_CERTAIN_TYPE = "SELECT * FROM report_dmp_draganddrop WHERE search_type=1 ORDER BY id DESC";

        /// <summary>
        /// One logger is shared by all instances of this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(HibernateReportDmpDragAndDropDao));

        public IList<ReportDmpDragAndDrop> GetAllByCustomSearch(DateTime start, DateTime end)
        {
            List<ReportDmpDragAndDrop> results = null;
            try
            {
                // If the query throws, results stays null and an error is logged. A null return
                // therefore signals failure, while an empty list means no matching rows.
                results = CurrentSession.CreateSQLQuery(UNREPORTED_OF_CERTAIN_TYPE)
                                        .AddEntity(typeof(ReportDmpDragAndDrop))
                                        .List<ReportDmpDragAndDrop>() as List<ReportDmpDragAndDrop>;
            }
            catch (Exception) { log.Error("GetAllByCustomSearch() - Help!"); }

            return results;
        }

    } // end of calss
} // end of namespace
