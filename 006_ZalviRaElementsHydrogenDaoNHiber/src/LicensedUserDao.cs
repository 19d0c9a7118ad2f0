/*
 * Queries the LicensedUser link between licenses and accounts. It finds the pairing for one
 * license and account, and counts the active registrations on a license.
 */
using System;
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using Common.Logging;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    [Repository]
    public class LicensedUserDao : HibernateDao<LicensedUser>, ILicensedUserDao
    {

        public LicensedUser GetPair(License license, Accounts account)
        {
            // User is matched by entity and LicenseId by the license's id. Returns null when the
            // account is not registered to the license.
            return CurrentSession.CreateCriteria(typeof(LicensedUser))
            .Add(Restrictions.Eq("User", account))
            .Add(Restrictions.Eq("LicenseId", license.Id))
            .SetMaxResults(1).UniqueResult<LicensedUser>();
        }

        public int GetRegisteredUserCount(License license)
        {
            // Counts non-null User values among the active rows for the license. The count
            // projection makes the result a single int.
            return CurrentSession.CreateCriteria(typeof(LicensedUser))
                .Add(Restrictions.Eq("LicenseId", license.Id))
                .Add(Restrictions.Eq("IsActive", true))
            .SetProjection(Projections.Count("User"))
            .SetMaxResults(1).UniqueResult<int>();
        }
    }
}
