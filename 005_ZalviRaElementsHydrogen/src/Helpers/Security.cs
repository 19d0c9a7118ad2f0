using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ZalviRa.Elements.Hydrogen.Helpers
{
    /// <summary>
    /// Password hashing for AccountService.CheckPassword, matching Accounts.SetPassword: SHA-256
    /// over the UTF-8 password bytes followed by the salt bytes, as Base64.
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// ISO-8859-1 maps each byte to one character and back, so the salted bytes pass through
        /// a string unchanged.
        /// </summary>
        private static readonly Encoding BYTE_ENCODING = Encoding.GetEncoding(28591);

        /// <summary>
        /// The password's UTF-8 bytes followed by the Base64-decoded salt, one character a byte.
        /// </summary>
        public static string getSaltedPassword(string salt, string password)
        {
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password ?? String.Empty);
            byte[] saltBytes = Convert.FromBase64String(salt ?? String.Empty);
            return BYTE_ENCODING.GetString(passwordBytes.Concat(saltBytes).ToArray());
        }

        /// <summary>
        /// Base64 of the SHA-256 of the string's bytes.
        /// </summary>
        public static string hashString(string value)
        {
            using (HashAlgorithm hashAlg = new SHA256Managed())
            {
                return Convert.ToBase64String(hashAlg.ComputeHash(BYTE_ENCODING.GetBytes(value)));
            }
        }
    }
}
