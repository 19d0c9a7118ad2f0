/*
 * Declares account data access by combining the shared get, save and delete contracts with lookups
 * by email, commerce id or mothership id, and channel subscription changes.
 */
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IAccountDao : IDao<Accounts, int>, ISupportGet<Accounts, int>, ISupportsDeleteDao<Accounts>, ISupportsSave<Accounts, int>
    {
        Accounts GetByEmail(string Email);
        void SubscribeToChannel(int userId, int channelId);
        void UnsubscribeToChannel(int userId, int channelId);
        /// <summary>
        /// Reports its outcome as a bool, unlike the inherited Save, which returns an int id.
        /// </summary>
        bool CreateLocalUser(Accounts account);

        //Default Application Account
        Accounts GetLastLogin(bool sqlite);
        Accounts GetRecentLogin(bool sqlite);

        Accounts GetByCommerceId(int id);

        Accounts GetByMothershipId(int id);
    }
}
