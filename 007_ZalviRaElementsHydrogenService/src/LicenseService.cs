/*
 * Looks up license records by user, purchaser or order id in read-only transactions. The license
 * data-access object is kept in the Service base's Dao, which also supplies the generic create,
 * update, delete and get calls.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class LicenseService : Service<Licenses, int>, ILicenseService, IService<Licenses, int>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LicenseService));

        /// <summary>
        /// The setter writes the base Dao. The getter casts it with as, yielding null if a
        /// non-license dao was assigned.
        /// </summary>
        public ILicenseDao LicenseDao
        {
            get { return Dao as ILicenseDao; }
            set { Dao = value; }
        }

        [Transaction(ReadOnly = true)]
        public IList<Licenses> GetLicenseByUserID(int id)
        {
            return LicenseDao.GetByUserID(id);
        }

        [Transaction(ReadOnly = true)]
        public IList<Licenses> GetLicenseByPurchaserID(int id)
        {
            return LicenseDao.GetLicenseByPurchaserID(id);
        }

        [Transaction(ReadOnly = true)]
        public IList<Licenses> GetByOrderID(int id)
        {
            return LicenseDao.GetByOrderID(id);
        }
    }
}
