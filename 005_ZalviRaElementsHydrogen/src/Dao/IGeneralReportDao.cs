/*
 * Declares report queries over Report records: most take a start and end date and return untyped
 * object rows, while a few return typed RegistryReport or ContentReport rows and some search users
 * and licenses by term or account id.
 */
using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IGeneralReportDao : IDao<Report, int>, ISupportGet<Report, int>, ISupportsDeleteDao<Report>, ISupportsSave<Report, int>
    {
        IList<object> GetActivityReportByDate(DateTime start, DateTime end);
        /// <summary>
        /// Overload of the date-range activity report narrowed to one user id.
        /// </summary>
        IList<object> GetActivityReportByDate(int userId, DateTime start, DateTime end);
        IList<object> GetSearchReportByDate(DateTime start, DateTime end);
        IList<object> GetDownloadReportByDate(DateTime start, DateTime end);
        IList<object> GetDragAndDropReportByDate(DateTime start, DateTime end);
        IList<object> GetOrderReportByDate(DateTime start, DateTime end);
        IList<object> GetUniqueLoginReport(DateTime start, DateTime end);
        IList<object> InstallToLoginMatchUp(DateTime start, DateTime end);

        /// <summary>
        /// activeOnly defaults to true, so callers must pass false explicitly to widen the search;
        /// the int overload searches by account id instead of text.
        /// </summary>
        IList<object> UserOrderLicenseSearch(string searchTerm, bool activeOnly = true);
        IList<object> UserOrderLicenseSearch(int accountId, bool activeOnly = true);

        IList<object> UserTextSearch(string searchTerm);

        IList<object> UserLicenseeAudit();
        IList<object> LicenseAuditData();

        IList<RegistryReport> RegistryReportByUser(int userId);
        IList<RegistryReport> RegistryReportAggregate(DateTime start, DateTime end);
        IList<ContentReport> ContentReportAggregate(DateTime start, DateTime end);
                
        IList<object> GetInstallReport(DateTime start, DateTime end);
    }
}
