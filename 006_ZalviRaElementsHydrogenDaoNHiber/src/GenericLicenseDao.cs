/*
 * Reads License and LicensedAcm records through the current NHibernate session. Criteria queries
 * handle lookups on mapped properties, and native SQL joins the license, license_to_acm, acm and
 * license_user_pool tables. AddEntity maps the native rows back to entities, so each native query
 * selects the full column set of the mapped table. Single-record lookups limit the query to one
 * row before UniqueResult, so they return null instead of throwing when nothing matches.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using Common.Logging;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    [Repository]
    public class GenericLicenseDao : HibernateDao<License>, IGenericLicenseDao
    {
        /// <summary>
        /// acm.value is compared with LIKE, so wildcard characters in the bound acmValue act as
        /// patterns, not literal text.
        /// </summary>
        private const String QUERY_LicensesByAcm = "SELECT l.* FROM license l inner join license_to_acm lta on l.id=lta.license_id inner join acm a on lta.acm_id=a.id WHERE a.value like :acmValue";
        /// <summary>
        /// The {0} slot receives the account id through String.Format. This variant puts no filter
        /// on lup.active, so pool rows come back whether active or not.
        /// </summary>
        private const String QUERY_LicensesByUser_includesVoids = "SELECT l.* FROM license l inner join license_user_pool lup on l.id=lup.license_id WHERE lup.user_id={0}";
        /// <summary>
        /// Same join as the query above, but only user-pool rows with lup.active=1 are kept.
        /// </summary>
        private const String QUERY_LicensesByUser = "SELECT l.* FROM license l inner join license_user_pool lup on l.id=lup.license_id WHERE lup.user_id={0} and lup.active=1";
        private const String QUERY_GetAcm = "SELECT * FROM acm WHERE value LIKE :acmValue";

        public IList<License> GetAll_ofType(int licenseType)
        {
            // Equality on the mapped TypeId property. An unknown type gives an empty list, not
            // null.
            return CurrentSession.CreateCriteria(typeof(License))
                                  .Add(Restrictions.Eq("TypeId", licenseType))
                                  .List<License>();
        }

        public LicensedAcm GetAcm(String Acm)
        {
            // A null Acm is bound as an empty string, not a null parameter. At most one matching
            // acm row is mapped to LicensedAcm.
            return (LicensedAcm)CurrentSession.CreateSQLQuery(QUERY_GetAcm)
                .AddEntity(typeof(LicensedAcm))
                .SetString("acmValue", Acm ?? String.Empty)
                .SetMaxResults(1)
                .UniqueResult();
        }

        public License GetByCode(String activationCode)
        {
            return CurrentSession.CreateCriteria(typeof(License))
                .Add(Restrictions.Eq("ActivationCode", activationCode))
                .SetMaxResults(1).UniqueResult<License>();
        }

        public IList<License> GetByAcm(String AcmGuid)
        {
            // A null guid is bound as an empty string, the same way as in GetAcm.
            return CurrentSession.CreateSQLQuery(QUERY_LicensesByAcm)
                .AddEntity(typeof(License))
                .SetString("acmValue", AcmGuid ?? String.Empty)
                .List<License>();
        }

        public IList<License> GetForUser(Accounts account, bool includeVoids = false, bool excludeInactiveLicenses = false)
        {
            // Example: includeVoids false, excludeInactiveLicenses true and account.Id 7 give "...
            // WHERE lup.user_id=7 and lup.active=1 AND l.active = 1". Appending with AND works
            // only because both base queries end in a WHERE clause.
            string queryLicense = "";
            if (includeVoids)
            {
                queryLicense = String.Format(GenericLicenseDao.QUERY_LicensesByUser_includesVoids, account.Id);
            }
            else
            {
                queryLicense = String.Format(GenericLicenseDao.QUERY_LicensesByUser, account.Id);
            }
            if (excludeInactiveLicenses)
            {
                queryLicense += " AND l.active = 1";
            }
            IList<License> seatLicenses_active = CurrentSession.CreateSQLQuery(queryLicense)
                .AddEntity(typeof(License))
                .List<License>();
            return seatLicenses_active;
        }


        public IList<License> GetForOwner(Accounts account)
        {
            // One OR restriction covers both roles, so a license whose Owner and Administrator are
            // the same account appears once.
            return CurrentSession.CreateCriteria(typeof(License))
                .Add(Restrictions.Or(Restrictions.Eq("Owner", account), Restrictions.Eq("Administrator", account)))
                .List<License>();
        }

        public IList<License> GetForOrder(int orderId)
        {
            // "Order.Id" compares against the identifier of the associated order.
            return CurrentSession.CreateCriteria(typeof(License))
                .Add(Restrictions.Eq("Order.Id", orderId))
                .List<License>();
        }
    } // end of class
} // end of namespace
