/*
 * Declares OrdersList data access with floating order listing and purchaser lookups.
 */
using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IOrdersListDao : IDao<OrdersList, int>, ISupportGet<OrdersList, int>, ISupportsDeleteDao<OrdersList>, ISupportsSave<OrdersList, int>
    {
        IList<OrdersList> GetFloatingOrders();
        IList<OrdersList> GetOrdersByPurchaserID(int userID);
        /// <summary>
        /// Takes a long id where the other overload takes int, and adds an earliest date bound.
        /// </summary>
        IList<OrdersList> GetOrdersByPurchaserID(long userID, DateTime earliestDate);
    }
}
