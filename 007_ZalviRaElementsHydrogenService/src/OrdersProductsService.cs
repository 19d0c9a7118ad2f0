/*
 * Service for OrdersProducts entities keyed by int, built on the generic Service base. It adds
 * only a typed view of the base Dao and a static logger. Setting LicenseDao stores the value in
 * the base Dao.
 */
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class OrdersProductsService:Service<OrdersProducts,int>,IOrdersProductsService
    {
        #region logger
        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger(typeof(LicenseService));
        #endregion logger

        public ZalviRa.Elements.Hydrogen.Dao.IOrdersProductsDao LicenseDao
        {
            get
            {
                // The `as` cast yields null when the Dao held by the base is not an
                // IOrdersProductsDao.
                return Dao as IOrdersProductsDao;
            }
            set
            {
                this.Dao = value;
            }
        }

        public OrdersProductsService() 
            : base()
        {
        }
    }
}
