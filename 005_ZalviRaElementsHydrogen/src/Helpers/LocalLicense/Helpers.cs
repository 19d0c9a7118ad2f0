/*
 * Packs license objects into encrypted strings and unpacks them. Writing serializes the license to
 * XML, encrypts it with the key from EncryptKey, then encrypts that Base64 text again with the MD5
 * hash of a machine string. Reading removes the outer layer with the same hashed key, then
 * GetLicenseFromString removes the inner layer and deserializes. Public methods return false on
 * any exception and deliver results through ref parameters.
 */
using System;
using System.IO;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Helpers.LocalLicense
{
    public class Helpers
    {
        private static string EncryptKey()
        {
            // Supplies the inner-layer key. Its UTF-8 bytes become the AES key, so writers and
            // readers depend on the same value, and its byte length must be one AES accepts.
            return "KEY_PLACEHOLDER_";
        }

        /// <summary>
        /// Formats midnight of the given day, so the time part is always 00:00:00. The slashes
        /// become the current culture's date separator, and an impossible month or day throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string DateFormat(int year, int month, int day)
        {
            var date = new DateTime(year,month,day);
            return string.Format("{0:yyyy/MM/dd HH:mm:ss}", date);
        }

        /// <summary>
        /// These private overloads differ only in the Type passed to Serializer. A serialization
        /// failure returns null, which later makes Encrypt throw and the public caller return
        /// false.
        /// </summary>
        private static string CreateLicenseString(Licenses license)
        {
            string xmlizedString = Serializer.SerializeObject(license,typeof(Licenses));

            return xmlizedString;
        }

        private static string CreateLicenseString(Licenses2 license)
        {
            string xmlizedString = Serializer.SerializeObject(license,typeof(Licenses2));

            return xmlizedString;
        }

        private static string CreateLicenseString(FloatingLicenses license)
        {
            string xmlizedString = Serializer.SerializeObject(license,typeof(FloatingLicenses));

            return xmlizedString;
        }

        
        /// <summary>
        /// Expects only the inner layer: it decrypts with the fixed key, then deserializes. Any
        /// Base64, AES or XML exception returns false and leaves license unassigned.
        /// </summary>
        public static bool GetLicenseFromString(string inputStr, ref Licenses license)
        {
            try
            {
                inputStr = CryptorEngine.Decrypt(inputStr, EncryptKey());
                license = Serializer.DeserializeObject(inputStr, typeof(Licenses)) as Licenses;
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }
        /// <summary>
        /// Same as the Licenses overload, except that the exception is written to the console
        /// before returning false.
        /// </summary>
        public static bool GetLicenseFromString(string inputStr, ref Licenses2 license)
        {
            try
            {
                var decryptStr = CryptorEngine.Decrypt(inputStr, EncryptKey());
                license = Serializer.DeserializeObject(decryptStr, typeof(Licenses2)) as Licenses2;
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// MD5 always yields 16 bytes, so the hashed key is a valid AES-128 key for an input string
        /// of any length.
        /// </summary>
        private static byte[] StringHash(string acmStr)
        {
            var hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            var hasharr = hashmd5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(acmStr));
            hashmd5.Clear();

            return hasharr;
        }

        /// <summary>
        /// Reads only the file's first line. The outer layer is removed with the hashed acmStr, and
        /// the still-encrypted result goes to GetLicenseFromString, which removes the inner layer.
        /// </summary>
        public static bool ReadLicenseFile(string filepath, string acmStr, ref Licenses license)
        {
            try
            {

                var stringHashKey = StringHash(acmStr);

                var file = new StreamReader(filepath);
                string line1 = file.ReadLine();

                var decrypt_With_Acm = CryptorEngine.Decrypt(line1, stringHashKey);

                var decrypt_With_Key = CryptorEngine.Decrypt(decrypt_With_Acm, EncryptKey());
                var parsed = GetLicenseFromString(decrypt_With_Acm, ref license);


                file.Close();

                return parsed;

            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Same two-layer read as ReadLicenseFile, but the ciphertext arrives as a string and the
        /// outer key is the MD5 hash of macStr.
        /// </summary>
        public static bool ReadLicensString(string encryptedLicenseCodeStr, string macStr, ref Licenses license)
        {
            try
            {
                var stringHashKey = StringHash(macStr);

                var decrypt_With_Acm = CryptorEngine.Decrypt(encryptedLicenseCodeStr, stringHashKey);

                var decrypt_With_Key = CryptorEngine.Decrypt(decrypt_With_Acm, EncryptKey());
                return GetLicenseFromString(decrypt_With_Acm, ref license);

            }
            catch (Exception)
            {

            }
            return false;
        }

        public static bool ReadLicensString(string encryptedLicenseCodeStr, string macStr, ref Licenses2 license)
        {
            try
            {
                var stringHashKey = StringHash(macStr);

                var decrypt_With_Acm = CryptorEngine.Decrypt(encryptedLicenseCodeStr, stringHashKey);

                var decrypt_With_Key = CryptorEngine.Decrypt(decrypt_With_Acm, EncryptKey());
                return GetLicenseFromString(decrypt_With_Acm, ref license);

            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Writes the two-layer string as the entire file. ReadLicenseFile reads back only the
        /// first line, which works because Base64 contains no line breaks.
        /// </summary>
        private static bool CreateLicenseFile(Licenses license, string filepath, string macStr)
        {

            try
            {
                string encryptStr = string.Empty;
                if (CreateLicenseString(license, macStr, ref encryptStr))
                {
                    System.IO.File.WriteAllText(filepath, encryptStr);
                    return true;
                }
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Builds the two-layer string, then decrypts the outer layer again as a check. resultStr
        /// is assigned only if that round trip reproduces the inner ciphertext; otherwise it stays
        /// empty and false is returned.
        /// </summary>
        public static bool CreateLicenseString(Licenses license, string macStr, ref string resultStr)
        {
            try
            {
                resultStr = string.Empty;

                var stringHashKey = StringHash(macStr);

                //encrypt with key
                var licenseString = CreateLicenseString(license);
                // The inner layer uses the fixed key and the outer layer the hashed machine
                // string. The readers strip the hashed layer first, so this order must match them.
                var encypted = CryptorEngine.Encrypt(licenseString, EncryptKey());

                //encrpt with stringkey
                var encypted2 = CryptorEngine.Encrypt(encypted, stringHashKey);

                var decrypted2 = CryptorEngine.Decrypt(encypted2, stringHashKey);
                var decrypted = CryptorEngine.Decrypt(decrypted2, EncryptKey());

                // The Base64 strings are compared exactly. Because each encryption uses a random
                // IV, the check must decrypt encypted2 rather than encrypt again.
                if (encypted != decrypted2)
                {
                    throw new Exception("Enryption return is different from original value");
                }

                resultStr = encypted2;

                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Licenses2 variant of the same build and round-trip check.
        /// </summary>
        public static bool CreateLicenseString(Licenses2 license, string macStr, ref string resultStr)
        {
            try
            {
                resultStr = string.Empty;

                var stringHashKey = StringHash(macStr);

                //encrypt with key
                var licenseString = CreateLicenseString(license);
                var encypted = CryptorEngine.Encrypt(licenseString, EncryptKey());
                
                //encrpt with stringkey
                var encypted2 = CryptorEngine.Encrypt(encypted, stringHashKey);

                var decrypted2 = CryptorEngine.Decrypt(encypted2, stringHashKey);
                var decrypted = CryptorEngine.Decrypt(decrypted2, EncryptKey());

                if (encypted != decrypted2)
                {
                    throw new Exception("Enryption return is different from original value");
                }

                resultStr = encypted2;

                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// FloatingLicenses variant of the same build and round-trip check.
        /// </summary>
        public static bool CreateLicenseString(FloatingLicenses license, string macStr, ref string resultStr)
        {
            try
            {
                resultStr = string.Empty;

                var stringHashKey = StringHash(macStr);

                //encrypt with key
                var licenseString = CreateLicenseString(license);
                var encypted = CryptorEngine.Encrypt(licenseString, EncryptKey());

                //encrpt with stringkey
                var encypted2 = CryptorEngine.Encrypt(encypted, stringHashKey);

                var decrypted2 = CryptorEngine.Decrypt(encypted2, stringHashKey);
                var decrypted = CryptorEngine.Decrypt(decrypted2, EncryptKey());

                if (encypted != decrypted2)
                {
                    throw new Exception("Enryption return is different from original value");
                }

                resultStr = encypted2;

                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

    }

}
