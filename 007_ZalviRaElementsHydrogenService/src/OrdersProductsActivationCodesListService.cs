using Common.Logging;

using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;


namespace ZalviRa.Elements.Hydrogen.Service
{
	/// <summary>
	/// Service for the activation code lists of ordered products.
	/// </summary>
    public class OrdersProductsActivationCodesListService : Service<OrdersProductsActivationCodesList, int>, IOrdersProductsActivationCodesListService
	{
		/// <summary>
		/// The logger is keyed to LicenseService, so entries from this class appear under that
		/// name.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(LicenseService));
        /// <summary>
		/// Gets or sets the activation codes list DAO.
		/// </summary>
		/// <value>The  DAO.</value>
        public IOrdersProductsActivationCodesListDao LicenseDao
		{
			get
			{
                return Dao as IOrdersProductsActivationCodesListDao;
			}
			set
			{
				Dao = value;
			}
		}
	}
}
