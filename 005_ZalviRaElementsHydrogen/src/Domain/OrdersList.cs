/*
 * Order record holding amounts, status and reference ids, the ordering account and its product and
 * activation lists. UpdateDateTimes replaces unset dates with a fixed fallback value and then
 * passes the same call on to the linked account.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;
using static ZalviRa.Elements.Lithium.Attributes.Sort;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class OrdersList
    {
        public virtual int Id { get; set; }
        public virtual int AccountId { get; set; }
        public virtual string EncodedId { get; set; }
        public virtual int BillAmount { get; set; }
        public virtual int DeliveryCost { get; set; }
        public virtual int TaxAmount { get; set; }
        public virtual int PaymentMethodId { get; set; }
        public virtual DateTime OrderDate { get; set; }
        public virtual int ProcessingStageId { get; set; }
        public virtual string AcmId { get; set; }
        public virtual DateTime? FulfillDate { get; set; }
        public virtual string IpAddress { get; set; }
        public virtual string AcmId_License { get; set; }
        public virtual int Currency { get; set; }
        public virtual int ReferralCodeId { get; set; }
        public virtual int FraudRiskLevel { get; set; }
        public virtual int OrderSource { get; set; }
        public virtual Accounts User { get; set; }
        public virtual IList<OrdersProducts> Items { get; set; }
        public virtual IList<OrdersProductsActivationCodesList> Activations { get; set; }

        public OrdersList() { }

        /// <summary>
        /// Treats DateTime.MinValue, the default of an unset DateTime, as missing, and also a null
        /// FulfillDate. User must be set before this is called, since it is used without a null
        /// check.
        /// </summary>
        public void UpdateDateTimes()
        {
            if (OrderDate == null || OrderDate == DateTime.MinValue)
                OrderDate = new DateTime(2001, 1, 1);
            if (FulfillDate == null || FulfillDate == DateTime.MinValue)
                FulfillDate = new DateTime(2001, 1, 1);
            User.UpdateDateTimes();
        }
    }
}
