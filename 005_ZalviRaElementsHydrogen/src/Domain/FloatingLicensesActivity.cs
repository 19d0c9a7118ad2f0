/*
 * Records one checkout of a floating license: the license, the user id, the checkout time, the
 * machine's name, MAC, public and local IP addresses, and an IsVoid flag.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class FloatingLicensesActivity
    {
        #region Poco Members
        //----------------------------------------------------------

        public virtual int Id { get; set; }

        public virtual FloatingLicenses License { get; set; }

        public virtual int UserId { get; set; }

        public virtual DateTime CheckoutTime { get; set; }

        public virtual string MachineName { get; set; }

        public virtual string MacAddress { get; set; }

        public virtual string IpAddress { get; set; }

        public virtual string LocalIpAddress { get; set; }

        public virtual bool IsVoid { get; set; }

        //----------------------------------------------------------
        #endregion
        //----------------------------------------------------------

        public override string ToString()
        {
            // Builds a newline-separated description. It reads License.Id, so a record whose
            // License is null throws NullReferenceException here. CheckoutTime is printed with the
            // current culture's default date-time pattern.
            return string.Format(
                "Id: {0}\nLicense Id: {1}\nUser Id: {2}\n Checked out at: {3}\nMachine Name: {4}\nMAC Address: {5}\n, IP Address: {6}\nIP Address (local): {7}",
                                    this.Id,
                                    this.License.Id,
                                    this.UserId,
                                    this.CheckoutTime,
                                    this.MachineName,
                                    this.MacAddress,
                                    this.IpAddress,
                                    this.LocalIpAddress
                                );
        }
    }

}
