using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Interface for Account
  /// </summary>
  public interface IAccountService {
    Accounts GetAccountByEmail(string email);

    Accounts GetAccount(string email, string password);

    Accounts GetLastLoggedInUser(bool sqlite);

    /// <summary>
    /// Looks an account up by its commerce-side id, as distinct from the local id used by Get and
    /// the mothership id below.
    /// </summary>
    Accounts GetAccountByCommerceId(int id);
    Accounts GetAccountByMothershipId(int id);

    /// <summary>
    /// Links an account to a channel by id; both ids are plain ints, so the caller must already
    /// hold saved records.
    /// </summary>
    void Subscribe(int accountId, int channelId);

    void Unsubscribe(int accountId, int channelId);

    /// <summary>
    /// create the user locally.
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    bool CreateLocalAccount(Accounts account);

    /// <summary>
    /// Log an account in.  will create a corresponding account locally if need be
    /// </summary>
    /// <param name="email"></param>
    /// <param name="password"></param>
    /// <param name="token">SET AS NULL!!! unique token used to identify this machine is sfw</param>
    /// <returns></returns>
    [System.Obsolete("Log in using Service.Web.AccountService.Login", true)]
    Accounts LogIn(string email, string password, string token);

    /// <summary>
    /// The sqlite flag selects which local store is read, as in GetLastLoggedInUser.
    /// </summary>
    Accounts GetRecentlyLoggedInUser(bool sqlite);

    /// <summary>
    /// Takes an account object and returns the matching local record, so the caller gets the stored
    /// copy rather than its own instance.
    /// </summary>
    Accounts RetrieveLocalAccount(Accounts account);

    IList<Accounts> GetAll();

    Accounts Get(int i);

    /// <summary>
    /// Returns the new record's id as an int.
    /// </summary>
    int Create(Accounts account);

    void Update(Accounts account);

    void Delete(Accounts account);
  }
}
