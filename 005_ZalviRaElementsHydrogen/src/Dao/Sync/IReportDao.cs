/*
 * Declares Report data access in the Sync namespace, adding report save, merge and lookup methods,
 * listings of unreported performances, and typestring-filtered retrieval and processing.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;

namespace ZalviRa.Elements.Hydrogen.Dao.Sync
{
    public interface IReportDao : IDao<Report, int>, ISupportGet<Report, int>, ISupportsDeleteDao<Report>, ISupportsSave<Report, int>
    {
        IList<Report> GetPotentialContent(Accounts account);        
        AReportable2 GetAReportable(int i);
        Report GetReport(int i);
        /// <summary>
        /// SaveReport returns an int id, matching the inherited Save, while SaveOrUpdateReport and
        /// MergeReport return nothing.
        /// </summary>
        int SaveReport(Report report);
        void SaveOrUpdateReport(Report report);
        void MergeReport(Report report);
        List<Report> GetUnreportedPerformances();
        List<Report> GetNextUnreportedPerformances();
        IList<Report> GetRecentErrors(int count, string typestring);
        IList<Report> ProcessReports(string typestring);
        IList<Report> ProcessReportsLimitedRange(int range, string typestring);
        IList<Report> GetAll(string typestring);
    }
}
