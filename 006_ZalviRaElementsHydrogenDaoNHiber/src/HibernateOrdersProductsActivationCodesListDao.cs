using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    #region Using Directives
        
    #endregion

    #region Code

    // Providing the Repository annotation allows for the Spring Container
    // to be AutoConfigured to create any >> internal << declarations using
    // AutoWiring.
    [Repository]
    public class HibernateOrdersProductsActivationCodesListDao : HibernateDao<OrdersProductsActivationCodesList>, IOrdersProductsActivationCodesListDao
    {
        /// <summary>
        /// Looks up one activation-code row by its code. If duplicates exist, the first row
        /// returned is used, and null means the code is unknown.
        /// </summary>
        public OrdersProductsActivationCodesList GetActivation(string activationCode)
        {
            // The property name here must match the mapping exactly, including its underscore, or
            // NHibernate fails when the query runs.
            var act = CurrentSession.CreateCriteria<OrdersProductsActivationCodesList>()
            .Add(Restrictions.Eq("activation_code", activationCode))
            .SetMaxResults(1)
            .UniqueResult<OrdersProductsActivationCodesList>();
            return act;
        }
    }

    #endregion
}
