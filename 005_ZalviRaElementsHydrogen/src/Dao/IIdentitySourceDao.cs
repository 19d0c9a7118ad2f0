using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IIdentitySourceDao : IDao<IdentitySource, int>, ISupportGet<IdentitySource, int>, ISupportsDeleteDao<IdentitySource>, ISupportsSave<IdentitySource, int>
    {
    }
}
