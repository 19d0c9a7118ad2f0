/*
 * Holds one license's name, validity period, ID and linked Order and Account; the constructor
 * creates both so Helpers can set their fields without null checks.
 */
using System;

namespace NodeLicenseAPI
{
    public class License
    {
        #region Properties
        public Order Order { get; set; }
        public Account Account { get; set; }

        public String Name { get; set; }

        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public int ID { get; set; }
        #endregion Properties

        public License()
        {
            ID = 0;
            Order = new Order();
            Account = new Account();
        }
    }//Licene

    
}//Namespace NodeLicensing
