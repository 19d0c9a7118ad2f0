using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using Dashboard.Components;
using Dashboard.Helpers;
using Xunit;
using ZalviRa.Dashboard.Utility;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Service.Sync;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class ReportsTests
    {
        [Fact]
        public void ALoggedActionReachesTheReportServiceWithTheUsersIdAndIsMarkedReported()
        {
            int port = DownloaderTests.FreePort();
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_ServiceRoot\" value=\"http://127.0.0.1:" + port + "/\"/>"
                + "<add key=\"WEBSERVICE_user\" value=\"\"/><add key=\"WEBSERVICE_key\" value=\"\"/>");
            try
            {
                domain.SetData("port", port);
                domain.DoCallBack(ReportADragAndTheUsage);
                Assert.Equal("7", domain.GetData("user_id"));
                Assert.True((bool)domain.GetData("reported"));
            }
            finally { AppDomain.Unload(domain); }
        }

        // As the program runs: reporting on, a signed-in user, the usage report on its timer. The
        // report service runs here too, so the database is read only once the posts are done.
        private static void ReportADragAndTheUsage()
        {
            var server = new ReportService.ReportServer((int)AppDomain.CurrentDomain.GetData("port"), "errors");
            server.Start();
            Context.InitInstance(true);
            Context.Current.CurrentUser = HydrogenServiceTests.NewAccount("pw");
            string guid = Guid.NewGuid().ToString();
            ReportingHelper.ReportDragAndDrop(guid);
            Func<NameValueCollection> kept = () => { lock (server.Reports) return server.Reports.FirstOrDefault(r => r["data"].Contains(guid)); };
            for (int i = 0; i < 100 && kept() == null; i++)
            {
                ReportingHelper.ReportUsage();
                Thread.Sleep(100);
            }
            IntermediateServices.End(true);
            server.Stop();

            AppDomain.CurrentDomain.SetData("user_id", kept() == null ? null : kept()["user_id"]);
            AppDomain.CurrentDomain.SetData("reported", HydrogenServiceTests.Call("ReportService", s => ((IReportService)s).GetAll(typeof(DragAndDropReport).ToString()))
                .Any(r => r.IsReported && ((DragAndDropReport)r.GetReportableObject()).ContentGuid == guid));
        }

        [Fact]
        public void AnUnsynchronizedItemIsUploadedWithItsChecksumAndComesBackSynchronized()
        {
            var server = new ContentServer.SyncServer(DownloaderTests.FreePort());
            server.Start();
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_Argon\" value=\"" + server.Url + "\"/>");
            try
            {
                domain.DoCallBack(PushANewItem);
                Assert.True((bool)domain.GetData("synchronized"));
                Assert.Equal(0, (int)domain.GetData("failures"));
                string file = (string)domain.GetData("file");
                Assert.Equal(System.IO.File.ReadAllBytes(file), server.Files[Utility.File.GetFileChecksum(file)]);
            }
            finally { AppDomain.Unload(domain); server.Stop(); }
        }

        [Fact]
        public void WithTheServerDownTheFailureCountRisesAndTheItemStaysUnsynchronized()
        {
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_Argon\" value=\"http://127.0.0.1:" + DownloaderTests.FreePort() + "/\"/>");
            try
            {
                domain.DoCallBack(PushANewItem);
                Assert.False((bool)domain.GetData("synchronized"));
                Assert.Equal(1, (int)domain.GetData("failures"));
            }
            finally { AppDomain.Unload(domain); }
        }

        [Fact]
        public void AnItemTheServerLeavesUnsynchronizedIsPushedOnceAfterTheInitialScan()
        {
            var server = new ContentServer.SyncServer(DownloaderTests.FreePort());
            server.Start();
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_Argon\" value=\"" + server.Url + "\"/>");
            try
            {
                domain.DoCallBack(PushAnItemWithANewLocalTag);
                Assert.True((bool)domain.GetData("finished"));
                Assert.False((bool)domain.GetData("synchronized"));
            }
            finally { AppDomain.Unload(domain); server.Stop(); }
        }

        // After its first push the item gets a tag the server lacks, so each merge leaves it
        // unsynchronized; with the initial scan complete the push looks for more work once done.
        private static void PushAnItemWithANewLocalTag()
        {
            // A database of its own, so every unsynchronized record is a file's.
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "data");
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            Context.InitInstance(false);
            Context.Current.CurrentUser = HydrogenServiceTests.NewAccount("pw");
            string file = Path.GetTempFileName();
            System.IO.File.WriteAllText(file, Guid.NewGuid().ToString());
            var content = new Contents { Guid = Guid.NewGuid().ToString(), Title = "Oak", Filename = "oak.rpc", Author = Context.Current.CurrentUser };
            content.Locations.Add(new ContentLocations { LocalUri = file, IsLocal = true });
            IntermediateServices.ContentService.ComputeHash(content, new FileInfo(file), IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.MD5);
            IntermediateServices.ContentService.Create(content);
            ArgonSync.PushAllUnsynchronizedContent(new List<Contents> { content });

            content = IntermediateServices.ContentService.GetContentByGuid(content.Guid);
            var tag = new ContentTag { Value = "shade" };
            IntermediateServices.ContentService.Create(tag);
            content.Tags.Add(new ContentToTag { Content = content, ContentTag = tag, DateAdded = DateTime.UtcNow });
            content.IsSynchronized = false;
            IntermediateServices.ContentService.BatchUpdate(IntermediateServices.ContentService.BatchMerge(new List<Contents> { content }), true);
            Context.Current.INITIAL_SCAN_COMPLETE = true;

            var push = new Thread(() => ArgonSync.PushAllUnsynchronizedContent((object)null)) { IsBackground = true };
            push.Start();
            AppDomain.CurrentDomain.SetData("finished", push.Join(20000));
            AppDomain.CurrentDomain.SetData("synchronized", IntermediateServices.ContentService.GetContentByGuid(content.Guid).IsSynchronized);
        }

        // A new local item with its file's MD5 identity, pushed as the scan pushes what it finds.
        private static void PushANewItem()
        {
            Context.InitInstance(false);
            Context.Current.CurrentUser = HydrogenServiceTests.NewAccount("pw");
            string file = Path.GetTempFileName();
            System.IO.File.WriteAllText(file, Guid.NewGuid().ToString());
            var content = new Contents { Guid = Guid.NewGuid().ToString(), Title = "Oak", Author = Context.Current.CurrentUser };
            content.Locations.Add(new ContentLocations { LocalUri = file, IsLocal = true });
            IntermediateServices.ContentService.ComputeHash(content, new FileInfo(file), IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.MD5);
            IntermediateServices.ContentService.Create(content);

            ArgonSync.PushAllUnsynchronizedContent(new List<Contents> { content });

            AppDomain.CurrentDomain.SetData("file", file);
            AppDomain.CurrentDomain.SetData("synchronized", IntermediateServices.ContentService.GetContentByGuid(content.Guid).IsSynchronized);
            AppDomain.CurrentDomain.SetData("failures", Context.Current.SYNC_FAILURE_COUNT);
        }
    }
}
