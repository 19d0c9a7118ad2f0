/*
 * Builds, parses and stores license data. CreateLicenseString flattens a License into twelve
 * fields each followed by '&', and GetLicenseFromString decrypts such text with the EncryptKey key
 * and reads the fields back by index. CreateLicenseFile takes an encrypted code string, parses it,
 * re-encrypts the rebuilt license with that key and then with a second AES layer keyed by the MD5
 * hash of acmStr, and writes the result; ReadLicenseFile removes the outer layer with the same
 * acmStr hash and parses the rest. Other methods report host details, which GetMachineID joins
 * into one string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Net;

namespace NodeLicenseAPI {
    public class Helpers{
    #region EncryptKeys

    /// <summary>
    /// The UTF-8 bytes of this string are the inner AES key for every license string, so encrypting
    /// and parsing must both use it.
    /// </summary>
    public static String EncryptKey()
        {
            return "PLACEHOLDERKEY16";
        }//EncryptKey

        /// <summary>
        /// Creates a formated string from the given parameters
        /// This format needs to be remain constant otherwise the license files where not change
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static String DateFormat(int year, int month, int day) 
        {
            // Invalid year, month or day values throw here; the time is always 00:00:00, and '/'
            // prints the current culture's date separator.
            DateTime date = new DateTime(year, month, day);
            return string.Format("{0:yyyy/MM/dd HH:mm:ss}",date);
        }

        /// <summary>
        /// Field order sets the indexes GetLicenseFromString reads (0 Name to 11 ID); every field,
        /// the last included, ends with '&amp;', so a split gives 13 parts, and a field containing
        /// '&amp;' would move every later index.
        /// </summary>
        public static String CreateLicenseString(License license)
        {
            String startStr;
            String endStr;

            // Only year, month and day are kept, so any time of day on Start or Stop is lost.
            startStr = DateFormat(license.Start.Year, license.Start.Month, license.Start.Day);
            endStr = DateFormat(license.Stop.Year, license.Stop.Month, license.Stop.Day);

            String tmpStr = string.Empty;
            tmpStr += license.Name+"&";
            tmpStr += startStr+"&";
            tmpStr += endStr+"&";
            tmpStr += license.Account.Firstname+"&";
            tmpStr += license.Account.Lastname+"&";
            tmpStr += license.Account.Organization + "&";
            tmpStr += license.Account.Email + "&";
            tmpStr += license.Order.OrderID + "&";
            tmpStr += license.Order.ProductID + "&";
            tmpStr += license.Order.OrderProductID + "&";
            tmpStr += license.Account.AccountID + "&";
            tmpStr += license.ID + "&";
            return tmpStr;
        }//CreateLicenseString

        /// <summary>
        /// Returns false instead of throwing on any failure; license may then be partly filled,
        /// since fields are assigned as they are read.
        /// </summary>
        public static Boolean GetLicenseFromString(String inputStr, ref License license)
        {
            String[] str;

            try
            {
                // inputStr must be Base64 text produced by CryptorEngine.Encrypt with the
                // EncryptKey key.
                inputStr = CryptorEngine.Decrypt(inputStr, EncryptKey());
                str = inputStr.Split('&');

                license.Name = str[0];

                // Parsing uses the current culture, so it must read the format DateFormat wrote.
                license.Start = System.Convert.ToDateTime(str[1]);
                license.Stop = System.Convert.ToDateTime(str[2]);

                license.Account.Firstname = str[3];
                license.Account.Lastname = str[4];
                license.Account.Organization = str[5];
                license.Account.Email = str[6];
                license.Order.OrderID = str[7];
                license.Order.ProductID = str[8];
                license.Order.OrderProductID = str[9];
                license.Account.AccountID = str[10];
                // Fewer than twelve parts, or a non-numeric ID, throws and leads to the false
                // return.
                license.ID = System.Convert.ToInt32(str[11]);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }//GetLicenseFromString
    
    #endregion

        /// <summary>
        /// Returns the last IPv4 address listed for this host, or "?" when there is none; a DNS
        /// lookup failure throws.
        /// </summary>
        public static String GetIPAddress() {
            IPHostEntry host;
            String str = "?";
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                // InterNetwork is the IPv4 address family.
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    str = ip.ToString();
                }
            }//foreach
            return str;
        }//method GetIPAddress    

        public static String GetMachineName() {
            return Environment.MachineName;
        }//method GetMachineName   

        public static String GetOSVersion() {
            return Environment.OSVersion.ToString();
        }//method GetOSVersion   

        private static String GetProcessorCount() {
            return Environment.ProcessorCount.ToString();
        }//method GetProcessorCount   

        /// <summary>
        /// The three parts are joined with no separator.
        /// </summary>
        private static String GetMachineDescription(){
            return GetMachineName() + GetOSVersion() + GetProcessorCount();
        }//method GetMachineDescription 

        private static String GetMachineID() {
            String descript = GetMachineDescription();
            //returns the number modulos 16
            int x = descript.Length % 16;
            //if the length modulo 16 is zero
            if (x == 0) {
                // When the length is already a multiple of 16, the raw description comes back, not
                // a hash.
                return descript;
            }//if
            //pad with '-' until the length is a multiple of 16
            for (int k = x; k != 0; k=(k+1) % 16) {
                // Example: length 37 gives x = 5, so k runs from 5 to 15 and eleven '-' are added,
                // reaching 48.
                descript += '-';
            }//for
            return Convert.ToBase64String(StringHash(descript));
        }//method GetMachineID  

        /// <summary>
        /// MD5 always yields 16 bytes, so the result works as an AES-128 key for the outer license
        /// layer.
        /// </summary>
        private static byte[] StringHash(String acmStr) {
            MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
            byte[] hashkey = hashMD5.ComputeHash(UTF8Encoding.UTF8.GetBytes(acmStr));
            hashMD5.Clear();
            return hashkey;
        }//method StringHash

    /// <summary>
    /// Reads only the first line of the file; acmStr must equal the value given to
    /// CreateLicenseFile, and any exception yields false.
    /// </summary>
    public static Boolean ReadLicenseFile(String filepath, String acmStr, ref License license) {

            try {
                byte[] hashkey = Helpers.StringHash(acmStr);
                StreamReader reader = new StreamReader(filepath);
                String str = reader.ReadLine();
                str = CryptorEngine.Decrypt(str, hashkey);
                CryptorEngine.Decrypt(str, Helpers.EncryptKey());
                // str still holds the inner Base64 ciphertext here; GetLicenseFromString applies
                // the EncryptKey decryption itself.
                Boolean parsed = Helpers.GetLicenseFromString(str, ref license);
                reader.Close();
                return parsed;
            }
            catch (Exception) {
            }
            return false;
        }//method ReadLicenseFile

        /// <summary>
        /// Create License file
        /// </summary>
        /// <param name="codeStr"></param>
        /// <param name="filepath"></param>
        /// <param name="acmStr"></param>
        /// <param name="activationID"></param>
        /// <returns></returns>
        public static Boolean CreateLicenseFile(String codeStr,String filepath, String acmStr, int activationID) {
            // codeStr must be a license string encrypted with the EncryptKey key; it is parsed and
            // rebuilt, so only the fields CreateLicenseString writes reach the file.
            try {

                License license = new License();

                if(!Helpers.GetLicenseFromString(codeStr, ref license))
                {
                    return false;
                }

                byte[] hashkey = Helpers.StringHash(acmStr);
                string str = CryptorEngine.Encrypt(Helpers.CreateLicenseString(license),Helpers.EncryptKey());
                // The outer layer is keyed by the MD5 hash of acmStr, so the same acmStr is needed
                // to read the file back.
                string str2 = CryptorEngine.Encrypt(str, hashkey);
                
                //Begin testing the encyrtion/decryption of the key - If they are different need to try again
                string de64Str = CryptorEngine.Decrypt(str2, hashkey);
                string de128Str = CryptorEngine.Decrypt(de64Str, Helpers.EncryptKey());

                // A round-trip mismatch throws, so the method returns false and no file is
                // written.
                if (str != de64Str)
                {
                    throw new Exception("Enryption return is different from original value");
                }
                //End testing 

                File.WriteAllText(filepath,str2);
                return true;
            }
            catch (Exception){
            
            }
            // Any exception, file write errors included, ends here with false.
            return false;
        }//method CreateLicenseFile



       
    }//class Helpers
}//Namespace NodeLicense
