/*
 * AES-CBC with PKCS7 padding over UTF-8 text. Output and input are Base64 strings whose first 16
 * bytes are the IV, followed by the ciphertext. The string-key overloads convert the key to UTF-8
 * bytes and delegate to the byte-key overloads, so both sides must use the same key bytes. Each
 * call creates its own provider and shares no state.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZalviRa.Elements.Hydrogen.Helpers.LocalLicense
{
    public class CryptorEngine
    {
        #region Public Methods

        public static string Encrypt(string ToEncrypt, string Key)
        {
            byte[] keyArray;

            keyArray = UTF8Encoding.UTF8.GetBytes(Key);

            return Encrypt(ToEncrypt, keyArray);
        }

        public static string Encrypt(string ToEncrypt, byte[] Key)
        {

            // Only keys longer than 32 bytes are rejected here. AES itself accepts 16, 24 or 32
            // bytes, and any other length throws when assigned to Key.
            if (!(Key.Length <= (256 / 8)))
            {
                throw new Exception("Invalid key: size is greater than 256 bits");
            }

            // A new provider generates a fresh random IV, so encrypting the same text twice gives
            // different output.
            var crypto = new AesCryptoServiceProvider();
            crypto.Key = Key;
            crypto.Mode = CipherMode.CBC;
            crypto.Padding = PaddingMode.PKCS7;

            var iCryptoTransform = crypto.CreateEncryptor();

            byte[] byteArray = UTF8Encoding.UTF8.GetBytes(ToEncrypt);
            byte[] resultArray = iCryptoTransform.TransformFinalBlock(byteArray, 0, byteArray.Length);




            //IV is always 16 bytes
            var finalResult = new byte[resultArray.Length + 16];
            // Copies the IV, then the ciphertext. Example: a 5-byte plaintext pads to one 16-byte
            // block, giving 32 bytes in all and 44 Base64 characters.
            int cArr = 0;
            int cResult = 0;
            for (; cArr < finalResult.Length; cArr++)
            {
                if (cArr < 16)
                {
                    finalResult[cArr] = crypto.IV[cArr];
                }
                else
                {
                    finalResult[cArr] = resultArray[cResult++];
                }
            }

            crypto.Clear();

            return Convert.ToBase64String(finalResult, 0, finalResult.Length);

        }

        public static string Decrypt(string cypherString, string Key)
        {
            byte[] keyArray;
            var cypherStr = Key;

            keyArray = UTF8Encoding.UTF8.GetBytes(cypherStr);

            return Decrypt(cypherString, keyArray);

        }

        public static string Decrypt(string cypherString, byte[] Key)
        {

            // Malformed Base64 throws FormatException. Input that decodes to fewer than 16 bytes
            // throws when sizing resultArr, because the length goes negative.
            var cypherArr = Convert.FromBase64String(cypherString);
            //iv is 16 bytes long
            byte[] ivArr = new byte[16];
            byte[] resultArr = new byte[cypherArr.Length - 16];
            int cCypher = 0;
            int cResult = 0;
            for (; cCypher < cypherArr.Length; cCypher++)
            {
                if (cCypher < 16)
                {
                    ivArr[cCypher] = cypherArr[cCypher];
                }
                else
                {
                    resultArr[cResult++] = cypherArr[cCypher];
                }
            }


            if (!(Key.Length <= (256 / 8)))
            {
                throw new Exception("Invalid key: size is greater than 256 bits");
            }

            var crypto = new AesCryptoServiceProvider();
            crypto.Key = Key;
            crypto.Mode = CipherMode.CBC;
            crypto.Padding = PaddingMode.PKCS7;
            // The IV comes from the message prefix, so it must be set before CreateDecryptor.
            crypto.IV = ivArr;

            var iTransform = crypto.CreateDecryptor();

            try
            {
                // A wrong key or damaged data usually fails PKCS7 padding validation and throws
                // CryptographicException.
                byte[] result = iTransform.TransformFinalBlock(resultArr, 0, resultArr.Length);
                crypto.Clear();
                //utf8
                return UTF8Encoding.UTF8.GetString(result, 0, result.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
    }

}
