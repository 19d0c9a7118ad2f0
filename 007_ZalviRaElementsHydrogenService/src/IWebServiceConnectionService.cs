/*
 * CRUD contract for WebServiceConnection records, plus queries by type id and for recent
 * connections.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Dao;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public interface IWebServiceConnectionService
    {
        IList<WebServiceConnection> GetAll();
        WebServiceConnection Get(int i);
        int Create(WebServiceConnection connection);
        void Update(WebServiceConnection connection);
        void Delete(WebServiceConnection connection);

        IList<WebServiceConnection> GetByType(int typeid);
        /// <summary>
        /// Every parameter except count has a default, so callers may pass only count and rely on
        /// suspicious false, type 0 and returnAll true.
        /// </summary>
        IList<WebServiceConnection> GetRecentConnections(int count, bool suspicious = false, int iType = 0, bool returnAll = true);
    }
}
