using System;

namespace NodeLicenseAPI
{
    /// <summary>
    /// store order information
    /// </summary>
    public class Order
    {
        /// <summary>
        /// OrderID - order ID
        /// </summary>
        public String OrderID { get; set; }
        /// <summary>
        /// ProductID - product ID from the product catalog
        /// </summary>
        public String ProductID { get; set; }
        /// <summary>
        /// OrderProductID - order product ID
        /// </summary>
        public String OrderProductID { get; set; }
        /// <summary>
        /// Date the order was fulfilled
        /// </summary>
        public DateTime FulfillmentDate { get; set; }
        /// <summary>
        /// FulfillmentDate defaults to construction time and is not in the license string, so
        /// reading a license never restores it.
        /// </summary>
        public Order()
        {
            OrderID = String.Empty;
            FulfillmentDate = DateTime.Now;
            ProductID = String.Empty;
        }
    }
}
