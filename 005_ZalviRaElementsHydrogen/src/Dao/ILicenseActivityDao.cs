/*
 * Declares LicenseActivity data access: recent activity for a license, undoing checkouts, and
 * counting or listing checkouts, each offered both with entity objects and with raw integer ids.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ILicenseActivityDao : IDao<LicenseActivity, int>, ISupportGet<LicenseActivity, int>, ISupportsSave<LicenseActivity, int>, ISupportsDeleteDao<LicenseActivity>
    {
        // ---- methods
        IList<LicenseActivity> GetRecent(License in_license, double hoursAgo, bool includeVoids = false);
        void Uncheckout(int license_id, int user_id, double hoursAgo, string machineName = "");
        void Uncheckout(License license, Accounts user, double hoursAgo, string machineName = "");

        int GetTotalCheckouts_count(License in_license, double licenseLife);
        /// <summary>
        /// userId defaults to 0 and the entity overload's user defaults to null, so the per-user
        /// argument can be omitted.
        /// </summary>
        int GetTotalCheckouts_count(int licenseId, double licenseLife, int userId = 0);
        IList<LicenseActivity> GetTotalCheckouts(License in_license, double licenseLife, Accounts user = null);
        IList<LicenseActivity> GetTotalCheckouts(int licenseId, double licenseLife, int userId = 0);
    }
}
