using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IIdentityHashMethodDao : IDao<IdentityHashMethod, int>, ISupportGet<IdentityHashMethod, int>, ISupportsDeleteDao<IdentityHashMethod>, ISupportsSave<IdentityHashMethod, int>
    {
    }
}
