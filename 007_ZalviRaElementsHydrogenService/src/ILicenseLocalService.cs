/*
 * Declares LicenseLocal storage operations: a fetch and a bulk delete keyed by an int user id,
 * plus get, list, create, update and delete.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface ILicenseLocalService {
    IList<LicenseLocal> GetByUser(int userid);

    void DeleteByUser(int userid);

    LicenseLocal Get(int i);

    IList<LicenseLocal> GetAll();

    int Create(LicenseLocal license);

    void Update(LicenseLocal license);

    void Delete(LicenseLocal license);
  }
}
