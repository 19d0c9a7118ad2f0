/*
 * Contract for logging and reading sync reports, as Report or AReportable2 items, plus per-account
 * queries and posting performances.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;

namespace ZalviRa.Elements.Hydrogen.Service.Sync
{
    public interface IReportService
    {
        int LogAction(Report report);
        int LogAction(AReportable2 reportableItem);

        AReportable2 GetAReportable(int i);
        Report GetReport(int i);

        void PostPerformances(Accounts currentUser);
        /// <summary>
        /// GetAll and GetRecent both filter by a type string, and GetRecent also caps the result at
        /// count.
        /// </summary>
        IList<Report> GetAll(string typestring);
        bool HasReportedPotentialContent(Accounts account);

        void UpdateReport(Report report);
        IList<Report> GetRecent(int count, string typestring);
    }
}
