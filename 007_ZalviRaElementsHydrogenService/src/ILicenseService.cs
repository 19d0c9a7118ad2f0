using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Licenses are reached by user id, purchaser id or order id; user and purchaser are separate
  /// keys.
  /// </summary>
  public interface ILicenseService : IService<Licenses, int> {
    /// <summary>
    /// Gets all licenses associated with a userID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    IList<Licenses> GetLicenseByUserID(int id);

    /// <summary>
    /// Gets all licenses associated with a purchaserID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    IList<Licenses> GetLicenseByPurchaserID(int id);

    /// <summary>
    /// Gets all licenses associated with the specified order
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    IList<Licenses> GetByOrderID(int id);
  }
}
