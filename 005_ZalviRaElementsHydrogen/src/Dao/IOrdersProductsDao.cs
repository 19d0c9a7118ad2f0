using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IOrdersProductsDao : IDao<OrdersProducts, int>, ISupportGet<OrdersProducts, int>, ISupportsDeleteDao<OrdersProducts>, ISupportsSave<OrdersProducts, int>
    {
    }
}
