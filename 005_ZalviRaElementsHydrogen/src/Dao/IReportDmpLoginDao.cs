using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IReportDmpLoginDao : IDao<ReportDmpLogin, int>, ISupportGet<ReportDmpLogin, int>, ISupportsDeleteDao<ReportDmpLogin>, ISupportsSave<ReportDmpLogin, int>
    {
    }
}
