using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace ZalviRa.Elements.Hydrogen.Helpers
{
    /// <summary>
    /// A package is the Base64 of one byte holding the IV length, then the IV, then the DES
    /// ciphertext. For example, a 5-character message pads to one 8-byte block, giving 1 + 8 + 8 =
    /// 17 bytes, which is 24 Base64 characters.
    /// </summary>
    public class SecurityHelper
    {
        public static byte[] KEY = new byte[] {0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef};
        /// <summary>
        /// Encrypt sets Key and IV on this shared instance. Decrypt passes its key and IV
        /// explicitly and does not read the instance's.
        /// </summary>
        static DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        private const int IV_SIZE_HEADER = 1;

        public static string Encrypt(string message, byte[] key)
        {
            string result = "";

            // A null or empty message returns an empty string.
            if (!String.IsNullOrEmpty(message))
            {
                // Characters outside ASCII become '?' here and do not come back unchanged from
                // Decrypt.
                byte[] msgBytes = System.Text.Encoding.ASCII.GetBytes(message);

                // Set private key
                cryptoProvider.Key = key;
                // A fresh IV for each call makes equal messages give different packages; the IV
                // travels in the package.
                cryptoProvider.GenerateIV(); //generate initialization vector

                // Encryptor object
                using (var cryptoMemStream = new MemoryStream())
                {

                    using (var cs = new CryptoStream(cryptoMemStream, cryptoProvider.CreateEncryptor(), CryptoStreamMode.Write))
                    {

                        // Write data into CryptoStream
                        cs.Write(msgBytes, 0, msgBytes.Length);
                        // Writes the padded last block. Without this, the ciphertext read below
                        // would be missing that block.
                        cs.FlushFinalBlock();

                        byte[] cryptoText = new byte[cryptoMemStream.Length];
                        cryptoMemStream.Position = 0;
                        cryptoMemStream.Read(cryptoText, 0, cryptoText.Length);

                        //combine the cipher text with the cryptoProvider's initialization vector
                        byte[] cipherPackage = new byte[IV_SIZE_HEADER + cryptoProvider.IV.Length + cryptoText.Length];
                        // Only the first byte of the 4-byte length is kept. On little-endian hosts
                        // that is the low byte, 8 for DES, so the IV must stay under 256 bytes.
                        System.Buffer.BlockCopy(System.BitConverter.GetBytes(cryptoProvider.IV.Length), 0, cipherPackage, 0, IV_SIZE_HEADER);//copy in the iv length for the decrypter
                        System.Buffer.BlockCopy(cryptoProvider.IV, 0, cipherPackage, IV_SIZE_HEADER, cryptoProvider.IV.Length);//copy in the iv
                        System.Buffer.BlockCopy(cryptoText, 0, cipherPackage, cryptoProvider.IV.Length+IV_SIZE_HEADER, cryptoText.Length);

                        // convert encrypted bytes to base 64 string
                        result = Convert.ToBase64String(cipherPackage);

                    }	// using cs
                }	// using ms
            }	// message not null

            return result;
        }

        public static string Decrypt(string encryptedPackage, byte[] secretKey)
        {
            string result = "";

            // Null or empty input returns an empty string. Text that is not Base64 throws
            // FormatException.
            if (!String.IsNullOrEmpty(encryptedPackage))
            {
                byte[] cipher = Convert.FromBase64String(encryptedPackage);

                byte[] ivSize = new byte[IV_SIZE_HEADER];
                System.Buffer.BlockCopy(cipher, 0, (Array)ivSize, 0, IV_SIZE_HEADER);//extract the iv length for the decrypter

                // Reads the same header byte as ivSize; the IV is taken to be this many bytes.
                int ivLength = Convert.ToInt32(cipher[0]);//convert the length byte to int for use in byte array initializing

                byte[] iv = new byte[ivLength];
                System.Buffer.BlockCopy(cipher, IV_SIZE_HEADER, iv, 0, ivLength);//extract the iv from the encrypted package using the iv size sent over

                // The ciphertext is whatever remains: total - 1 - ivLength, e.g. 17 - 1 - 8 = 8
                // bytes.
                byte[] encryptedText = new byte[cipher.Length - (ivSize.Length + iv.Length)];
                System.Buffer.BlockCopy(cipher, IV_SIZE_HEADER + ivLength, encryptedText, 0, encryptedText.Length);//extract the encrypted text from the encrypted package using the iv size as offset
                using (var ms = new MemoryStream(encryptedText))
                {

                    using (CryptoStream decryptionStream = new CryptoStream(ms, cryptoProvider.CreateDecryptor(secretKey, iv), CryptoStreamMode.Read))//use the iv from the package instead of the cryptoProvider.IV
                    {
                        using (StreamReader reader = new StreamReader(decryptionStream))
                        {
                            // A wrong key or damaged data usually shows up here as a
                            // CryptographicException from the padding check.
                            result = reader.ReadToEnd();
                        }
                    } // using cs
                }//using ms

            }	// message not null

            return result;
        }
    }
}
