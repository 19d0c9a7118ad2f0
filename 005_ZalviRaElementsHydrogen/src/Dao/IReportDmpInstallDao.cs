using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IReportDmpInstallDao : IDao<ReportDmpInstall, int>, ISupportGet<ReportDmpInstall, int>, ISupportsDeleteDao<ReportDmpInstall>, ISupportsSave<ReportDmpInstall, int>
    {
        IList<ReportDmpDownload> GetAllByCustomSearch(DateTime start, DateTime end);
    }
}
