/*
 * Declares ReportDmpSearch data access plus GetAllByCustomSearch, whose only parameters are a
 * start and end date.
 */
using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IReportDmpSearchDao : IDao<ReportDmpSearch, int>, ISupportGet<ReportDmpSearch, int>, ISupportsDeleteDao<ReportDmpSearch>, ISupportsSave<ReportDmpSearch, int>
    {
        IList<ReportDmpSearch> GetAllByCustomSearch(DateTime start, DateTime end);
    }
}
