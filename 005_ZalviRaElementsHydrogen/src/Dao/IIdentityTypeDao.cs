/*
 * Declares IdentityType data access, adding a lookup keyed by the pair of identity source type and
 * hash method.
 */
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IIdentityTypeDao : IDao<IdentityType, int>, ISupportGet<IdentityType, int>, ISupportsDeleteDao<IdentityType>, ISupportsSave<IdentityType, int>
    {
        IdentityType GetIdentityType(IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod);
    }
}
