/*
 * Declares ReportDmpLicenseCheck data access with the standard contracts plus a listing of all
 * records within a start and end date.
 */
using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IReportDmpLicenseCheckDao : IDao<ReportDmpLicenseCheck, int>, ISupportGet<ReportDmpLicenseCheck, int>, ISupportsDeleteDao<ReportDmpLicenseCheck>, ISupportsSave<ReportDmpLicenseCheck, int>
    {
        IList<ReportDmpLicenseCheck> GetAllByDateRange(DateTime start, DateTime end);
    }
}
