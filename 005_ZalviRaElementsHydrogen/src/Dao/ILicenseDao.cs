/*
 * Declares data access for the Licenses entity, separate from License, with list lookups by user
 * id, purchaser commerce account id, order id, activation code or account.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ILicenseDao : IDao<Licenses, int>, ISupportGet<Licenses, int>, ISupportsDeleteDao<Licenses>, ISupportsSave<Licenses, int>
    {
        IList<Licenses> GetByUserID(int userid);
        IList<Licenses> GetLicenseByPurchaserID(int commerceAccountID);
        IList<Licenses> GetByOrderID(int orderID);
        IList<Licenses> GetByActivationCode(string code);
        IList<Licenses> GetForUser(Accounts account);
    }
}
