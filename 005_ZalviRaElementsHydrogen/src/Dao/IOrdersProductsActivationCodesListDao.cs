/*
 * Declares data access for activation code list records, adding a single-record lookup by
 * activation code string through GetActivation.
 */
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IOrdersProductsActivationCodesListDao : IDao<OrdersProductsActivationCodesList, int>, ISupportGet<OrdersProductsActivationCodesList, int>, ISupportsDeleteDao<OrdersProductsActivationCodesList>, ISupportsSave<OrdersProductsActivationCodesList, int>
    {
        OrdersProductsActivationCodesList GetActivation(string activationCode);
    }
}
