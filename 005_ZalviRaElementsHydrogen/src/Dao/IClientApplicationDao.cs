using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IClientApplicationDao : IDao<ClientApplications, int>, ISupportGet<ClientApplications, int>, ISupportsDeleteDao<ClientApplications>, ISupportsSave<ClientApplications, int>, ISupportBatchSave<ClientApplications>, ISupportBatchDeleteDao<ClientApplications>
    {
    }
}
