/*
 * Declares LicenseLocal data access, adding a per-user listing and a per-user delete keyed by
 * integer user id.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ILicenseLocalDao : IDao<LicenseLocal, int>, ISupportGet<LicenseLocal, int>, ISupportsDeleteDao<LicenseLocal>, ISupportsSave<LicenseLocal, int>
    {
        IList<LicenseLocal> GetByUser(int userid);
        void DeleteByUser(int userid);
    }
}
