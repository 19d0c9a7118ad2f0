/*
 * Declares PotentialContent data access with the standard contracts plus a single lookup by name.
 */
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IPotentialContentDao : IDao<PotentialContent, int>, ISupportGet<PotentialContent, int>, ISupportsDeleteDao<PotentialContent>, ISupportsSave<PotentialContent, int>
    {
        PotentialContent GetByName(string name);        
    }
}
