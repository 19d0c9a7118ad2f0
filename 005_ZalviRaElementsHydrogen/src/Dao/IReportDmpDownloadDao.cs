using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IReportDmpDownloadDao : IDao<ReportDmpDownload, int>, ISupportGet<ReportDmpDownload, int>, ISupportsDeleteDao<ReportDmpDownload>, ISupportsSave<ReportDmpDownload, int>
    {
        IList<ReportDmpDownload> GetAllByCustomSearch(DateTime start, DateTime end);
    }
}
