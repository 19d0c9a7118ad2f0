/*
 * Encrypts and decrypts strings with AES in CBC mode with PKCS7 padding, exchanging Base64 text.
 * The string-key overloads turn the key into UTF-8 bytes and hand off to the byte-key overloads,
 * so the same key text must be given to both directions. The byte-key Encrypt puts the 16-byte IV
 * in front of the ciphertext before Base64 encoding, and the byte-key Decrypt splits the first 16
 * bytes back off as the IV, so these two methods must keep that layout in step.
 */
using System;
using System.Text;
using System.Security.Cryptography;


namespace NodeLicenseAPI
{
    public class CryptorEngine
    {
        #region AES_128bit
        /// encrypt
        public static string Encrypt(string ToEncrypt, string Key)
        {
            // With useHashing false the key text's UTF-8 bytes become the AES key directly, so
            // their count must be an AES key length (16, 24 or 32 bytes).
            bool useHashing = false;
            byte[] keyArray;
            if (useHashing)
            {
                MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
                keyArray = hashMD5.ComputeHash(UTF8Encoding.UTF8.GetBytes(Key));
                hashMD5.Clear();
            }
            else
            {
                keyArray = UTF8Encoding.UTF8.GetBytes(Key);
            }//else
            return Encrypt(ToEncrypt, keyArray);
        }//method Encrypt

        public static string Encrypt(string ToEncrypt, byte[] Key)
        {
            // Keys over 32 bytes are rejected here; any other length AES does not support makes
            // the Key setter below throw instead.
            if (Key.Length > 32)
            {
                throw new Exception("Invalid key: size is greater than 256 bits");
            }
            AesCryptoServiceProvider AesProvider = new AesCryptoServiceProvider();
            AesProvider.Key = Key;
            AesProvider.Mode = CipherMode.CBC;
            AesProvider.Padding = PaddingMode.PKCS7;
            // No IV is set, so the encryptor uses the provider's generated IV, which is copied
            // into the output so Decrypt can recover it.
            ICryptoTransform cTransform = AesProvider.CreateEncryptor();
            byte[] ciphertext = UTF8Encoding.UTF8.GetBytes(ToEncrypt);
            // The array holds the UTF-8 plaintext; PKCS7 pads it to the next multiple of 16, e.g.
            // 20 bytes of text give 32 ciphertext bytes, then 48 bytes with the IV.
            byte[] resultArray = cTransform.TransformFinalBlock(ciphertext, 0, ciphertext.Length);
            
            // Layout of the result: bytes 0 to 15 are the IV, bytes 16 onward are the ciphertext.
            byte[] result = new byte[(resultArray.Length) + 16];
            int i = 0;
            int j = 0;
            
            for (; i < result.Length; i++)
            {
                if (i < 16)
                {
                    result[i] = AesProvider.IV[i];
                }
                else
                {
                    result[i] = resultArray[j++];
                }//else
            }//for   
             
            AesProvider.Clear();
            return Convert.ToBase64String(result, 0, result.Length);
        }//method Encrypt

        
        public static string Decrypt(string cypherString, string Key)
        {
            bool useHashing = false;
            byte[] keyArray;
            String tmpKey = Key;
            if (useHashing)
            {
                MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
                keyArray = hashMD5.ComputeHash(UTF8Encoding.UTF8.GetBytes(tmpKey));
                hashMD5.Clear();
            }
            else
            {
                // Uses the same key conversion as the string-key Encrypt, so text encrypted there
                // decrypts here.
                keyArray = UTF8Encoding.UTF8.GetBytes(tmpKey);
            }//else
            return Decrypt(cypherString, keyArray);
        }//method Decrypt

        public static string Decrypt(string cypherString, byte[] Key)
        {
            // Input must be Base64 of at least 16 bytes; shorter input gives a negative array
            // length below and throws.
            byte[] cypherArray = Convert.FromBase64String(cypherString);
            byte[] secretIV=new byte[16];
            byte[] toDecryptArray=new byte[cypherArray.Length-16];
            
            int i=0;
            int j=0;
            for (; i < cypherArray.Length; i++)
            {
                if (i < 16)
                {
                    secretIV[i]= cypherArray[i];
                }
                else
                {
                    toDecryptArray[j++]=cypherArray[i];
                }//else
            }//for
            // The key length is checked only after the IV split, with the same 32-byte limit as
            // Encrypt.
            if (Key.Length > 32)
            {
                throw new Exception("Invalid key: size is greater than 256 bits");
            }

            AesCryptoServiceProvider AesProvider = new AesCryptoServiceProvider();
            AesProvider.Key = Key;
            AesProvider.Mode = CipherMode.CBC;
            AesProvider.Padding = PaddingMode.PKCS7;
            // The IV comes from the message itself, matching the layout the byte-key Encrypt
            // wrote.
            AesProvider.IV = secretIV;
            ICryptoTransform cTransform = AesProvider.CreateDecryptor();
            try
            {
                // A wrong key or altered ciphertext usually fails here with a padding error, which
                // is passed on to the caller.
                byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                AesProvider.Clear();
                return UTF8Encoding.UTF8.GetString(resultArray, 0, resultArray.Length);
            }//try
            catch (Exception exp)
            {
                throw (exp);
            }//catch
        }//method Decrypt
        #endregion AES_128bit
    };//class CryptorEngine
}//namespace NodeLicenseAPI
