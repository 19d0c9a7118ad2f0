using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Helpers.LocalLicense;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class HydrogenTests
    {
        [Fact]
        public void ReportSurvivesItsXmlRoundTripWithItsDetails()
        {
            var report = new Report();
            // The test host has no entry assembly: the report's own assembly is named all the same.
            report.SetReportableObject(new SearchReport { SearchTerm = "oak", ResultCount = 2 });

            var back = new Report();
            back.FromXML(report.ToXML());

            var search = Assert.IsType<SearchReport>(back.GetReportableObject());
            Assert.Equal("oak", search.SearchTerm);
            Assert.Equal(2, search.ResultCount);
            Assert.Equal(report.Timestamp, back.Timestamp);

            var potential = new PotentialContentReport { pContents = new List<PotentialContent>(), pHashes = new List<string> { "42" }, ApplicationVersion = "1.2" };
            var potentialBack = new PotentialContentReport();
            potentialBack.FromXML(potential.ToXML());
            Assert.Equal("42", Assert.Single(potentialBack.pHashes));
            Assert.Equal("1.2", potentialBack.ApplicationVersion);
        }

        [Fact]
        public void ContentsKeepsItsTitleAndDatesThroughJson()
        {
            var contents = new Contents { Title = "Oak Tree", Guid = "g-1" };

            var back = JsonConvert.DeserializeObject<Contents>(contents.ToJson());

            Assert.Equal("Oak Tree", back.Title);
            Assert.Equal("oak tree", back.TitleSort);

            // A date sent with an offset keeps its instant on a machine outside UTC.
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
            TimeZoneInfo.ClearCachedData();
            try
            {
                back = JsonConvert.DeserializeObject<Contents>("{\"SubmissionDate\":\"2020-01-01T10:00:00+02:00\"}");
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
            Assert.Equal(new DateTime(2020, 1, 1, 8, 0, 0, DateTimeKind.Utc), back.SubmissionDate);
        }

        [Fact]
        public void ContentsWithoutAGuidYetCanBeKeptInASet()
        {
            var contents = new Contents { Title = "Oak Tree" };

            var set = new HashSet<Contents> { contents };

            Assert.Contains(contents, set);
        }

        [Fact]
        public void LocalLicenceStringReadsBackAndATamperedOrForgedOneDoesNot()
        {
            var licence = new Licenses2 { Commerce_activation_code = "CODE-1", Owner_email = "a@b.c" };
            string text = "";
            Assert.True(ZalviRa.Elements.Hydrogen.Helpers.LocalLicense.Helpers.CreateLicenseString(licence, "00-11-22", ref text));

            var back = new Licenses2();
            Assert.True(ZalviRa.Elements.Hydrogen.Helpers.LocalLicense.Helpers.ReadLicensString(text, "00-11-22", ref back));
            Assert.Equal("CODE-1", back.Commerce_activation_code);

            int middle = text.Length / 2;
            string tampered = text.Substring(0, middle) + (text[middle] == 'A' ? 'B' : 'A') + text.Substring(middle + 1);
            var other = new Licenses2();
            Assert.False(ZalviRa.Elements.Hydrogen.Helpers.LocalLicense.Helpers.ReadLicensString(tampered, "00-11-22", ref other));
            Assert.Null(other.Commerce_activation_code);

            // Sealed as CreateLicenseString seals one (the program's key, then the machine's), but no licence.
            var key = (string)typeof(ZalviRa.Elements.Hydrogen.Helpers.LocalLicense.Helpers).GetMethod("EncryptKey", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            byte[] machineKey = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("00-11-22"));
            string forged = CryptorEngine.Encrypt(CryptorEngine.Encrypt("Forged&", key), machineKey);
            Assert.False(ZalviRa.Elements.Hydrogen.Helpers.LocalLicense.Helpers.ReadLicensString(forged, "00-11-22", ref other));
            Assert.Null(other.Commerce_activation_code);
        }
    }
}
