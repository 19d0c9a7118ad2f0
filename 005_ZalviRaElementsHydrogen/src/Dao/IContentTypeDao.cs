using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IContentTypeDao : IDao<ContentType, int>, ISupportGet<ContentType, int>, ISupportsDeleteDao<ContentType>, ISupportsSave<ContentType, int>
    {
    }
}
