using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IContentToTagDao : IDao<ContentToTag, int>, ISupportGet<ContentToTag, int>, ISupportsDeleteDao<ContentToTag>, ISupportsSave<ContentToTag, int>
    {
    }
}
