/*
 * One product line of an order: order and product ids, two serial numbers, a modified SKU, actual
 * and unit cost, a promo value and a state id, all as plain virtual properties.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class OrdersProducts
    {
        public virtual int Id { get; set; }
        public virtual int OrderId { get; set; }
        public virtual string SerialNumber { get; set; }
        public virtual string SerialNumber_Manufacturer { get; set; }
        public virtual int ProductId { get; set; }
        public virtual string Sku_Modified { get; set; }
        public virtual int Cost_Actual { get; set; }
        public virtual int Cost_Unit { get; set; }
        public virtual int Promo { get; set; }
        public virtual int StateId { get; set; }
    }
}
