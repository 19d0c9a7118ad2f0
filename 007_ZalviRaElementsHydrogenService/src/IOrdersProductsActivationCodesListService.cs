/*
 * Declares plain get, list, create, update and delete operations for
 * OrdersProductsActivationCodesList records. Create returns an int, and Update and Delete take the
 * record.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IOrdersProductsActivationCodesListService {
    OrdersProductsActivationCodesList Get(int i);

    IList<OrdersProductsActivationCodesList> GetAll();

    int Create(OrdersProductsActivationCodesList licenses);

    void Update(OrdersProductsActivationCodesList licenses);

    void Delete(OrdersProductsActivationCodesList licenses);
  }
}
