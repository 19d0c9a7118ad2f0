/*
 * Reads and deletes LicenseLocal rows for one user. Reads use a Criteria query on the mapped
 * user_id property, and deletes run native SQL against the license_local table.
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
    public class HibernateLicenseLocalDao : HibernateDao<LicenseLocal>, ILicenseLocalDao
    {
        /// <summary>
        /// The user id is formatted into {0}.
        /// </summary>
        private const string DeleteUserQuery = "DELETE FROM license_local where user_id = {0}";

        [Spring.Transaction.Interceptor.TransactionAttribute(ReadOnly = true)]
        public IList<LicenseLocal> GetByUser(int userid)
        {
            try
            {
                // Any exception is caught and the method falls through to return null, so callers
                // must treat null as a failed read.
                return CurrentSession.CreateCriteria(typeof(LicenseLocal))
                    .Add(Restrictions.Eq("user_id", userid))
                    .List<LicenseLocal>() as List<LicenseLocal>;
            }
            catch (Exception) { }

            return null;
        }

        [Spring.Transaction.Interceptor.TransactionAttribute(ReadOnly = true)]
        public void DeleteByUser(int userId)
        {
            // The user id is formatted straight into the DELETE statement.
            string deleteQuery = String.Format(DeleteUserQuery, userId);
            // ExecuteUpdate returns the number of affected rows. Zero deleted rows still counts as
            // success; only a negative count raises.
            if (CurrentSession.CreateSQLQuery(deleteQuery).ExecuteUpdate() < 0)
            {
                throw new Exception("Exception: Could not delete from license_local!");
            }
        }
    } // end of class
} // end of namespace
