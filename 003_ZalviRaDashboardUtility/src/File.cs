using System;
using System.IO;
using System.Security.Cryptography;

namespace ZalviRa.Dashboard.Utility
{
    public static class File
    {
        /// <summary>
        /// MD5 of the file's bytes as lower-case hex.
        /// </summary>
        public static string GetFileChecksum(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = System.IO.File.OpenRead(path))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
