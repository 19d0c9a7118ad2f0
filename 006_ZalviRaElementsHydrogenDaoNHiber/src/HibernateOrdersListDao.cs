/*
 * Reads OrdersList entities through the current NHibernate session, using either a fixed native
 * SQL query or criteria queries filtered on the purchaser. The criteria methods join each order to
 * its Items collection and then collapse repeated orders, so each matching order appears once in
 * the results.
 */
using System;
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Dao;
using NHibernate.Criterion;
using Spring.Stereotype;
using NHibernate;
using NHibernate.Transform;
using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate.SqlCommand;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    /// <summary> Dao object for OrdersList object.</summary>
    [Repository]
    public class HibernateOrdersListDao : HibernateDao<OrdersList>,
      IOrdersListDao
    {

        private const string FloatingOrders = "SELECT distinct ret.* FROM [Hydrogen_DB].[dbo].[orders_list] as ret LEFT OUTER JOIN [Hydrogen_DB].[dbo].[orders_products] d ON ret.commerce_order_id=d.commerce_order_id WHERE d.commerce_product_id=4377 AND commerce_fulfill_date > '2012-01-01'";
        
        public IList<OrdersList> GetFloatingOrders()
        {
            // AddEntity maps the selected ret.* columns onto OrdersList, and DISTINCT drops the
            // repeats an order would otherwise get, one per matching orders_products row.
            IList<OrdersList> results = CurrentSession.CreateSQLQuery(FloatingOrders).AddEntity(typeof(OrdersList)).List<OrdersList>();
            return results;
        }

        public IList<OrdersList> GetOrdersByPurchaserID(int userID)
        {
            IList<OrdersList> results;
            // The inner join on Items drops orders that have no items. The join returns one row
            // per item, so an order with three items comes back three times until
            // DistinctRootEntityResultTransformer reduces it to one.
            results = CurrentSession.CreateCriteria<OrdersList>()
                        .Add(Restrictions.Eq("User.Id", userID))
                        .CreateCriteria("Items", JoinType.InnerJoin)
                        .SetResultTransformer(new DistinctRootEntityResultTransformer())
                        .List<OrdersList>();
            return results;
        }

        /// <summary>
        /// NOTE: hard coded value 4643, which is the membership registration product.
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="earliestDate"></param>
        /// <returns></returns>
        public IList<OrdersList> GetOrdersByPurchaserID(long userID, DateTime earliestDate)
        {
            IList<OrdersList> results;
            // OrderDate must be strictly later than earliestDate. The ProductId test applies to
            // the joined Items, so an order qualifies if any one of its items has that product.
            results = CurrentSession.CreateCriteria<OrdersList>()
                        .Add(Restrictions.Eq("User.Id", (int)userID))
                        .Add(Restrictions.Gt("OrderDate", earliestDate))
                        .CreateCriteria("Items", JoinType.InnerJoin)
                        .Add(Restrictions.Eq("ProductId", 4643))
                        .SetResultTransformer(new DistinctRootEntityResultTransformer())
                        .List<OrdersList>();
            return results;
        }
    }
}
