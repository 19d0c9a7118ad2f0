/*
 * Declares LicensedUser data access plus a lookup of the license and account pair and a registered
 * user count per license.
 */
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ILicensedUserDao : IDao<LicensedUser, int>, ISupportGet<LicensedUser, int>, ISupportsSave<LicensedUser, int>, ISupportsDeleteDao<LicensedUser>
    {        
        LicensedUser GetPair(License license, Accounts account);
        int GetRegisteredUserCount(License license);
    }
}
