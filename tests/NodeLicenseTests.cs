using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using NodeLicenseAPI;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class NodeLicenseTests
    {
        private static string LicenseCode()
        {
            var license = new License { Name = "Seat", Start = new DateTime(2026, 1, 2), Stop = new DateTime(2027, 3, 4), ID = 42 };
            license.Account.Email = "someone@example.com";
            license.Order.OrderID = "7";
            return CryptorEngine.Encrypt(Helpers.CreateLicenseString(license), Helpers.EncryptKey());
        }

        [Fact]
        public void LicenseFileReadsBackWithItsMachineKeyOnly()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
            try
            {
                Assert.True(Helpers.CreateLicenseFile(LicenseCode(), path, "machine-a", 1));

                var read = new License();
                Assert.True(Helpers.ReadLicenseFile(path, "machine-a", ref read));
                Assert.Equal(42, read.ID);
                Assert.Equal("someone@example.com", read.Account.Email);
                Assert.Equal(new DateTime(2027, 3, 4), read.Stop);

                var other = new License();
                Assert.False(Helpers.ReadLicenseFile(path, "machine-b", ref other));
                Assert.Equal(0, other.ID);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SealedLicenseFileThatDoesNotParseIsRefused()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
            try
            {
                byte[] machineKey = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("machine-a"));
                File.WriteAllText(path, CryptorEngine.Encrypt(CryptorEngine.Encrypt("Forged&", Helpers.EncryptKey()), machineKey));

                var read = new License();
                Assert.False(Helpers.ReadLicenseFile(path, "machine-a", ref read));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
