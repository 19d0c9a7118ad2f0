/*
 * Declares floating-license operations: lookups by user, owner id, activation code or int,
 * checkout of one license for a user and MachineInformation, and adding, removing and releasing
 * users.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IFloatingLicenseService {
    IList<FloatingLicenses> GetLicensesForUser(Accounts user);

    IList<FloatingLicenses> GetLicensesForOwner(int owner_id);

    FloatingLicenses CheckoutLicense(Accounts user, MachineInformation machineInfo);

    void AddUserToLicense(Accounts user, FloatingLicenses license);

    /// <summary>
    /// Only the string-based AddUserToLicense overloads report an outcome as a bool. The overload
    /// taking a FloatingLicenses object returns void.
    /// </summary>
    bool AddUserToLicense(Accounts user, List<string> AcmIds);

    bool AddUserToLicense(Accounts user, string activationCode, string acmId);

    void RemoveUserFromLicense(Accounts user, FloatingLicenses license);

    FloatingLicenses GetByActivationCode(string activationCode);

    void UncheckoutLicense(FloatingLicenses license, Accounts user);

    void UncheckoutLicense(int license_id, int user_id);

    FloatingLicenses Get(int i);

    IList<FloatingLicenses> GetAll();

    int Create(FloatingLicenses licenses);

    void Update(FloatingLicenses licenses);

    void Delete(FloatingLicenses licenses);
  }
}
