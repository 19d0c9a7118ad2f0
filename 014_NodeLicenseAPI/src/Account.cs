/*
 * Holds a customer's account and contact fields, which Helpers writes into license strings and
 * reads back; the constructor starts every field as an empty string rather than null.
 */
using System;

namespace NodeLicenseAPI
{
    public class Account
    {
        public string AccountID {get; set;}
        public string Firstname {get; set;}
        public string Lastname  {get; set;}
        public string Email     {get; set;}
        public string Organization {get;set;}
        
        public Account()
        {
            AccountID=String.Empty;
            Firstname=String.Empty;
            Lastname=String.Empty;
            Email=String.Empty;
            Organization=String.Empty;
        }//Account
    }//class Account
}//namespace NodeLicenseAPI
