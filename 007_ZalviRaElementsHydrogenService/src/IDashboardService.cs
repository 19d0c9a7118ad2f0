/*
 * Declares dashboard lookups, each keyed by a single string, plus Save, Update and Delete
 * overloads chosen by argument type. Save returns an int for every type. Update and Delete return
 * nothing and exist only for applications, accounts and contents, not for categories or tags.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IDashboardService {
    Accounts GetAccount(string email);

    Contents GetContent(string guid);

    ClientApplications GetApplication(string guid);

    ContentCategory GetCategory(string name);

    IList<string> GetContentGuidsForChannel(Channel channel);

    IList<Contents> GetContent_NonSynchronized(bool includeNonRpc = false);

    int Save(ClientApplications application);

    int Save(Accounts account);

    int Save(Contents content);

    /// <summary>
    /// The list overload returns one int for the whole batch, not one per item.
    /// </summary>
    int Save(IList<Contents> contents);

    int Save(IList<ClientApplications> apps);

    int Save(ContentCategory category);

    int Save(ContentOldCategory category);

    int Save(ContentTag tag);

    void Update(ClientApplications application);

    void Update(Accounts account);

    void Update(Contents content);

    void Update(IList<Contents> contents);

    void Update(IList<ClientApplications> apps);

    void Delete(ClientApplications application);

    void Delete(Accounts account);

    void Delete(Contents content);

    void Delete(IList<Contents> contents);

    void Delete(IList<ClientApplications> apps);
  }
}
