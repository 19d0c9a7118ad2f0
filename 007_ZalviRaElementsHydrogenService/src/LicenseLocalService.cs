/*
 * Serves local license records per user on top of the generic Service base, forwarding user
 * lookups and bulk deletes to a license DAO that is stored as the base class's Dao.
 */
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class LicenseLocalService : Service<LicenseLocal, int>, ILicenseLocalService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AccountService));

        /// <summary>
        /// Reads and writes the base Dao; if the stored DAO is not an ILicenseLocalDao, the getter
        /// returns null and the calls below throw.
        /// </summary>
        public ILicenseLocalDao LicenseLocalDao
        {
            get
            {
                return Dao as ILicenseLocalDao;
            }
            set
            {
                Dao = value;
            }
        }

        #region ILicenseLocalService Members

        [Transaction(ReadOnly = true)]
        public IList<LicenseLocal> GetByUser(int userid)
        {
            return LicenseLocalDao.GetByUser(userid);
        }

        [Transaction]
        public void DeleteByUser(int userid)
        {
            LicenseLocalDao.DeleteByUser(userid);
        }

        #endregion
    }
}
