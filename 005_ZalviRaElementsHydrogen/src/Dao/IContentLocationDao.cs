using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IContentLocationDao : IDao<ContentLocations, int>, ISupportGet<ContentLocations, int>, ISupportsDeleteDao<ContentLocations>, ISupportsSave<ContentLocations, int>
    {
    }
}
