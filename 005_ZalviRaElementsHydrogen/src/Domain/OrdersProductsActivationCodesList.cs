/*
 * Records one activation code issued for a product in a commerce order, with creation and
 * modification times and an integer active flag.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class OrdersProductsActivationCodesList
    {
        public virtual int id { get; set; }
        public virtual int commerce_order_id { get; set; }
        public virtual int commerce_product_id { get; set; }
        public virtual string activation_code { get; set; }
        public virtual DateTime create_date { get; set; }
        public virtual DateTime modify_date { get; set; }
        public virtual int active { get; set; }
    
    }
}
