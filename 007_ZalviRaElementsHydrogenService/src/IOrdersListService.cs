using ZalviRa.Elements.Hydrogen.Domain;
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Orders are keyed by purchaser.
  /// </summary>
  public interface IOrdersListService : IService<OrdersList, int> {
    /// <summary>
    /// Retrieves a list of OrdersList associated with a userID
    /// </summary>
    /// <param name="userID"></param>
    /// <returns></returns>
    IList<OrdersList> GetOrdersByPurchaserID(int userID);

    /// <summary>
    /// This overload takes a long id and an earliest date, to leave out older orders.
    /// </summary>
    IList<OrdersList> GetOrdersByPurchaserID(long userID, DateTime earliestDate);

    /// <summary>
    /// Return a list of Orders that are floating licenses
    /// </summary>
    /// <returns></returns>
    IList<OrdersList> GetFloatingOrders();
  }
}
