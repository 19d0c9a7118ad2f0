/*
 * Declares get by int, list, create, update and delete for OrdersProducts records, with Create
 * returning an int.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IOrdersProductsService {
    OrdersProducts Get(int i);

    IList<OrdersProducts> GetAll();

    int Create(OrdersProducts licenses);

    void Update(OrdersProducts licenses);

    void Delete(OrdersProducts licenses);
  }
}
