using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IContentTagDao : IDao<ContentTag, int>, ISupportGet<ContentTag, int>, ISupportsDeleteDao<ContentTag>, ISupportsSave<ContentTag, int>
    {
    }
}
