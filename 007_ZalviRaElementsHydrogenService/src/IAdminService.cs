using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Methods that are used within the dashboard application.  Useful to make these calls be
  /// part of its own service in case service breaking changes need to take place.
  /// </summary>
  public interface IAdminService {

    #region Search for stuff

    /// <summary>
    /// Takes a text string and seraches all places to see if it is a matching order, user or license number
    /// </summary>
    /// <param name="searchTerm"></param>
    /// <returns></returns>
    IList<object> UserOrderLicenseSearch(string searchTerm, bool activeOnly = true);

    /// <summary>
    /// Find an order (or orders) by user ID.
    /// </summary>
    /// <param name="accountId">Id of a user as seen in the users table</param>
    /// <param name="activeOnly">should we check activeOnly listings Licenses table</param>
    /// <returns></returns>
    IList<object> UserOrderLicenseSearch(int accountId, bool activeOnly = true);

    /// <summary>
    /// search based on a string input.  Looks for matches based on
    /// number of users, lists with more users are matched higher
    /// </summary>
    /// <param name="searchTerm"></param>
    /// <returns></returns>
    IList<object> UserTextSearch(string searchTerm);

    IList<object> UserLicenseeAudit();

    IList<object> LicenseAuditData();
    #endregion

    #region CRUD - License
    License Get(int id);

    /// <summary>
    /// Licenses are matched by the ACM guid string, not by account or order.
    /// </summary>
    IList<License> GetLicenses(string AcmGuid);

    IList<License> GetLicenses(int licenseType);
    License GetLicense(string ActivationCode);

    /// <summary>
    /// By default voided licenses are left out and inactive ones are kept; both flags widen or
    /// narrow that.
    /// </summary>
    IList<License> GetLicenses_Registered(Accounts account, bool includeVoids = false, bool excludeInactiveLicenses = false);

    IList<License> GetLicenses_Owned(Accounts account);

    /// <summary>
    /// Get a list of licenses by it's orderId in the database
    /// </summary>
    /// <param name="orderId">integer</param>
    /// <returns></returns>
    IList<License> GetLicenseByOrder(int orderId);

    /// <summary>
    /// Seat counts depend on the user and the machine, so the same license can report different
    /// numbers for different machines.
    /// </summary>
    int GetAvailableSeats(License license, int userId, MachineInformation machineInfo);

    /// <summary>
    /// The _DW variant is a separate seat calculation; callers must pick the one that matches the
    /// checkout call they use.
    /// </summary>
    int GetAvailableSeats_DW(License license, int userId, MachineInformation machineInfo);

    /// <summary>
    /// check out all available licenses for this user.
    /// </summary>
    /// <param name="user"></param>
    /// <returns></returns>
    IList<License> CheckoutLicense(Accounts user, MachineInformation machineInfo, ref List<string> licenseAdministratorEmails);

    /// <summary>
    /// Each pair holds a license and a flag, so the caller learns the outcome per license rather
    /// than getting one filtered list.
    /// </summary>
    IList<KeyValuePair<License, bool>> CheckoutLicense_DW(Accounts user, MachineInformation machineInfo);

    /// <summary>
    /// Add a seat to this user's network acm
    /// </summary>
    /// <param name="user"></param>
    /// <param name="license"></param>
    /// <param name="overrideState"></param>
    /// <returns></returns>
    bool Register(Accounts user, License license, bool overrideState = false);

    /// <summary>
    /// An empty seededACM is the default, so this overload can't be told apart by arguments alone;
    /// pass the string by name when the overrideState overload is also in play.
    /// </summary>
    bool Register(Accounts user, License license, string seededACM = "");

    /// <summary>
    /// An empty AcmGuid is the default when no network ACM is given.
    /// </summary>
    bool Register(Accounts user, string ActivationCode, string AcmGuid = "");

    /// <summary>
    /// Registers the user against several network ACMs in one call, returning one success flag for
    /// all.
    /// </summary>
    bool Register(Accounts user, List<string> networkAcms);

    bool Register_DW(Accounts user, string activationCode);

    void Unregister(Accounts user, License license);

    /// <summary>
    /// An empty machine name is the default, so callers that know the machine should pass it.
    /// </summary>
    void RelinquishCheckout(Accounts user, License license, string machineName = "");

    /// <summary>
    /// hoursAgo is a double, so fractional windows such as 0.5 for the last thirty minutes are
    /// allowed.
    /// </summary>
    IList<LicenseActivity> ShowActivity(License license, double hoursAgo);

    /// <summary>
    /// Takes the old and the new license in that order; swapping them moves the renewal data the
    /// wrong way.
    /// </summary>
    void MigrateRenewalData(License oldLicense, License newLicense);

    /// <summary>
    /// Returns the saved license's id.
    /// </summary>
    int Save(License license);

    void Update(License license);
    #endregion

    IList<License> GetLicenses();

    LicensedAcm GetAcm(string guid);
  }
}
