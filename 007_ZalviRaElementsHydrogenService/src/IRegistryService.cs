using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Registry reads sit beside plain stored records, and IsInstalled checks are run on the
  /// registry.
  /// </summary>
  public interface IRegistryService {
    /// <summary>
    /// Reads application information from the registry
    /// </summary>
    /// <returns></returns>
    List<ClientApplications> GetAllClientStatuses();

    /// <summary>
    /// Check to see if a given application is installed
    /// </summary>
    /// <param name="Application"></param>
    /// <returns></returns>
    bool IsInstalled(ClientApplications Application);

    /// <summary>
    /// For a given registry key, it will return all registry subkeys located underneath
    /// </summary>
    /// <param name="_key"></param>
    /// <returns></returns>
    string[] GetAllSubentries(string _key);

    /// <summary>
    /// Determines whether an application exists or not
    /// </summary>
    /// <param name="app">The client application to check</param>
    /// <returns></returns>
    bool IsInstalled_ByUninstallEntry(ClientApplications app);

    /// <summary>
    /// GetAll returns stored records, not registry data; use GetAllClientStatuses for the registry.
    /// </summary>
    IList<ClientApplications> GetAll();

    ClientApplications Get(int i);

    /// <summary>
    /// Returns the new record's id.
    /// </summary>
    int Create(ClientApplications app);

    void Update(ClientApplications app);

    void Delete(ClientApplications app);
  }
}
