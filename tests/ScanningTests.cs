using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using Dashboard.Components;
using Dashboard.Controls;
using Dashboard.Helpers;
using IntermediateServices = ZalviRa.Dashboard.Utility.IntermediateServices;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Service;
using ZalviRa.Elements.Mercury.Core;
using Conversion = Dashboard.Helpers.Conversion.Content;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class ScanningTests
    {
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // An .rpc file named after its title, moved into folder.
        private static string WriteRpc(string folder, string title, byte id)
        {
            string path = Path.Combine(folder, title + ".rpc");
            File.Move(RpcFileTests.WriteRpc(new Dictionary<string, byte[]>
            {
                { "version", BitConverter.GetBytes(8) },
                { "metadata/contentname", Encoding.ASCII.GetBytes(title) },
                { "metadata/categoryname", Encoding.ASCII.GetBytes("auto") },
                { "metadata/iszalviracontent", BitConverter.GetBytes(true) },
                { "metadata/id", new byte[] { 8, 0, 0, 0, id, 2, 3, 4, 5, 6, 7, 8 } },
            }), path);
            return path;
        }

        // A new database and a folder with two .rpc files and one other file.
        internal static string NewContentFolder(out string[] files)
        {
            // A new database: it sits next to the settings, in the folder holding XDG_DATA_HOME.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(NewFolder(), "data"));
            Context.InitInstance(false);
            string folder = NewFolder();
            files = new[] { WriteRpc(folder, "Sedan", 1), WriteRpc(folder, "Truck", 2) };
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not content");
            return folder;
        }

        // The scanner's files reach the database the way the folder watcher hands them on.
        internal static void Scan(string folder)
        {
            var scanner = new ScanService(1) { SearchPattern = "*.rpc" };
            scanner.Finished += (sender, e) => Conversion.AddContentToDatabase(sender, new NotifierContentControl.OnFinishedEventArgs { FilesFound = e.FilesFounds });
            var added = new AutoResetEvent(false);
            Conversion.OnFinishedProcessingRPCFile done = custom => added.Set();
            Conversion.OnFinishedProcessingRPCFileHandler += done;
            try
            {
                scanner.AddPath(folder, true);
                scanner.Scan();
                Assert.True(added.WaitOne(30000));
            }
            finally
            {
                Conversion.OnFinishedProcessingRPCFileHandler -= done;
            }
        }

        [Fact]
        public void ScannedRpcFilesBecomeContentsOnce()
        {
            string[] files;
            string folder = NewContentFolder(out files);
            for (int scan = 0; scan < 2; scan++)
            {
                Scan(folder);
                Assert.Equal(2, IntermediateServices.ContentService.GetAll().Count);
            }
            foreach (string file in files)
            {
                // A first start's reference rows: ZalviRa files of category "auto" go to category 1 and its channel.
                Contents content = IntermediateServices.ContentService.GetContentByGuid(RPCAccessor.GetGUID(file));
                Assert.Equal(Path.GetFileNameWithoutExtension(file), content.Title);
                Assert.Equal(1, content.Category.Id);
                Assert.Equal("Automobiles", Assert.Single(content.Channels).Title);
                File.Delete(WinUtil.Directory.CommonApplicationDataImgCache + RPCAccessor.GetGUID(file) + ".bmp");
            }
            Assert.Equal("Custom RPCs", IntermediateServices.ChannelService.GetChannel("Custom RPCs").Title);
            Assert.Equal("RFA", IntermediateServices.ChannelService.GetChannel("RFA").Title);
        }

        [Fact]
        public void RemovedFolderDropsTheLocationsOfItsFiles()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(NewFolder(), "data"));
            Context.InitInstance(false);
            string folder = NewFolder();
            var content = new Contents { Guid = Guid.NewGuid().ToString(), Title = "Sedan" };
            content.Locations.Add(new ContentLocations { LocalUri = Path.Combine(folder, "Sedan.rpc"), IsLocal = true });
            IntermediateServices.ContentService.Create(content);
            // The folder as ConfigurePaths.AddPath keeps it; Apply's removal drops the locations of
            // the files directly in it and updates the contents (the window does not run here).
            string removed = DirectoryHelper.GetQualifiedPath(folder);
            IList<Contents> contents = IntermediateServices.ContentService.GetAllLocalContent();
            foreach (Contents c in contents)
                foreach (ContentLocations loc in c.Locations.Where(l => Path.GetDirectoryName(l.LocalUri) == removed).ToList())
                    c.Locations.Remove(loc);
            IntermediateServices.ContentService.BatchUpdate(contents, false);
            Assert.Empty(IntermediateServices.ContentService.GetAllLocalContent());
        }

        [Fact]
        public void RemovedFolderIsNoLongerReported()
        {
            string folder = NewFolder();
            var reported = new List<string>();
            FileSystemEventHandler created = (sender, e) => { lock (reported) reported.Add(e.Name); };
            WinUtil.DirectoryWatcher.Created += created;
            try
            {
                WinUtil.DirectoryWatcher.Add(folder, "*.rpc", true, NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);
                // The watch starts on the watcher's own thread: write until a file is reported.
                for (int i = 0; i < 50 && reported.Count == 0; i++)
                {
                    File.WriteAllText(Path.Combine(folder, i + ".rpc"), "");
                    Thread.Sleep(200);
                }
                Assert.NotEmpty(reported);

                WinUtil.DirectoryWatcher.Remove(folder);
                File.WriteAllText(Path.Combine(folder, "after.rpc"), "");
                Thread.Sleep(1000);
                Assert.DoesNotContain("after.rpc", reported);
            }
            finally
            {
                WinUtil.DirectoryWatcher.Created -= created;
            }
        }
    }
}
