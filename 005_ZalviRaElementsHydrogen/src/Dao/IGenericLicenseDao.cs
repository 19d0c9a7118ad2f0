/*
 * Declares License data access with lookups by activation code, order, license type and ACM guid,
 * and per-account queries for users or owners.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IGenericLicenseDao : IDao<License, int>, ISupportGet<License, int>, ISupportsDeleteDao<License>, ISupportsSave<License, int>
    {
        License GetByCode(string activationCode);
        /// <summary>
        /// Both optional flags default to false.
        /// </summary>
        IList<License> GetForUser(Accounts account, bool includeVoids = false, bool excludeInactiveLicenses = false);
        IList<License> GetForOwner(Accounts account);
        IList<License> GetForOrder(int orderId);
        IList<License> GetByAcm(string AcmGuid);
        LicensedAcm GetAcm(string Acm);
        IList<License> GetAll_ofType(int licenseType);

    }
}
