using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IReportDmpDragAndDropDao : IDao<ReportDmpDragAndDrop, int>, ISupportGet<ReportDmpDragAndDrop, int>, ISupportsDeleteDao<ReportDmpDragAndDrop>, ISupportsSave<ReportDmpDragAndDrop, int>
    {
        IList<ReportDmpDragAndDrop> GetAllByCustomSearch(DateTime start, DateTime end);
    }
}
