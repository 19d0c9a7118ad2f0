using System;
using System.IO;
using System.Security.Cryptography;

namespace Dashboard.Helpers.Database
{
    class RijndaelPasswordProcessor
    {
        // Placeholder: supply the real 32-byte key.
        static byte[][] key = {
            new byte[32]
        };

        // Placeholder: supply the real 16-byte IV.
        static byte[][] iv = {
            new byte[16]
        };

        // Placeholder: supply the real encrypted password.
        static byte[][] pass = {
            new byte[48]
        };

        /// <summary>
        /// Each jagged array is flattened row by row in order, so a key split across rows gives the
        /// same bytes as a single row.
        /// </summary>
        public string Decode()
        {
            MemoryStream keyStream = new MemoryStream();
            foreach (var bytes in key)
            {
                // A new MemoryStream starts at position 0, so each Append lands after the previous
                // chunk.
                keyStream.Append(bytes);
            }
            MemoryStream ivStream = new MemoryStream();
            foreach (var bytes in iv)
            {
                ivStream.Append(bytes);
            }
            MemoryStream passwordStream = new MemoryStream();
            foreach (var bytes in pass)
            {
                passwordStream.Append(bytes);
            }

            string password = DecryptStringFromBytes(passwordStream.ToArray(), keyStream.ToArray(), ivStream.ToArray());
            return password;
        }

        /// <summary>
        /// Empty arrays are rejected with the same exception as null ones.
        /// </summary>
        string DecryptStringFromBytes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("Wrong");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Wrong");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Wrong");

            // Declare the string used to hold 
            // the decrypted text. 
            string plainText = null;
            // Create an RijndaelManaged object 
            // with the specified key and IV. 
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                // The key must be 16, 24 or 32 bytes, and the IV must be 16 bytes to match the
                // default 128-bit block, or these setters throw.
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);
                // With the default CBC mode and PKCS7 padding, the ciphertext must be a whole
                // number of 16-byte blocks. The 48 bytes here are three blocks. A wrong key or IV
                // usually fails the padding check and throws inside ReadToEnd.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        {
                            // The reader defaults to UTF-8, so the plaintext must have been
                            // encoded that way.
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {

                                // Read the decrypted bytes from the decrypting stream 
                                // and place them in a string.
                                plainText = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }
            return plainText;
        }
    }


    public static class MemoryStreamExtensions
    {

        public static void Append(this MemoryStream stream, byte value)
        {
            Append(stream, new[] { value });
        }

        /// <summary>
        /// Writes at the current position, not necessarily at the end of the stream.
        /// </summary>
        public static void Append(this MemoryStream stream, byte[] values)
        {
            stream.Write(values, 0, values.Length);
        }

    }
}
