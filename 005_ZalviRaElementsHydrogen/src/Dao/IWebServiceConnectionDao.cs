/*
 * Declares WebServiceConnection data access with listings by integer type, recent entries limited
 * by count, and unprocessed license checks and logins.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IWebServiceConnectionDao : IDao<WebServiceConnection, int>, ISupportGet<WebServiceConnection, int>, ISupportsSave<WebServiceConnection, int>, ISupportsDeleteDao<WebServiceConnection>
    {
        IList<WebServiceConnection> GetByType(int type);
        IList<WebServiceConnection> GetRecent(int count);
        /// <summary>
        /// Condensed variant of GetRecent that also takes an integer type.
        /// </summary>
        IList<WebServiceConnection> GetRecent_condensed(int count, int iType);
        IList<WebServiceConnection> GetUnprocessedLicenseChecks();
        IList<WebServiceConnection> GetUnprocessedLogins();
    }
}
