using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using OpenMcdf;
using Xunit;
using Dashboard.Components;
using Dashboard.Helpers;
using Dashboard.Models;
using IntermediateServices = ZalviRa.Dashboard.Utility.IntermediateServices;
using ZalviRa.Dashboard.Client.Crawler;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Utility;
using ZalviRa.Elements.Mercury.Core;
using Conversion = Dashboard.Helpers.Conversion.Content;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class CreationTests
    {
        // A new home (so a new database and creation folder) and an image in a folder of its own.
        private static string NewHomeAndImage(string name)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(ScanningTests.NewFolder(), "data"));
            string image = Path.Combine(ScanningTests.NewFolder(), name);
            using (var bitmap = new Bitmap(40, 20)) bitmap.Save(image, ImageFormat.Png);
            CreationService.CreateDirectories();
            return image;
        }

        [Fact]
        public void ImageBecomesRpcContentInTheDatabase()
        {
            var server = new ContentServer.SyncServer(DownloaderTests.FreePort());
            server.Start();
            // A domain of its own: the conversion loads categories, channels and accounts once per domain.
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"URL_Argon\" value=\"" + server.Url + "\"/>");
            try
            {
                domain.DoCallBack(CreateFromAnImage);
                Assert.Equal(HttpStatusCode.Created, domain.GetData("validated"));
                Assert.Equal("Oak Tree", domain.GetData("title"));
                Assert.Equal(24.0, domain.GetData("height"));
                Assert.Equal("oak tree", domain.GetData("stored"));
            }
            finally { AppDomain.Unload(domain); server.Stop(); }
        }

        private static void CreateFromAnImage()
        {
            string image = NewHomeAndImage("Oak Tree.png");
            Context.InitInstance(false);
            Context.Current.CurrentUser = HydrogenServiceTests.NewAccount("pw");

            // As the loader makes the model and NotifyServer asks the content server about the new image and
            // stores the record it answers (NotifyServer itself does not run here), then as CreationControl.MakeRPC creates.
            var model = new CreationModel(new FileInfo(image)) { IsAlive = true };
            Contents request = IntermediateServices.ContentService.ComputeHash(new Contents { Author = Context.Current.CurrentUser }, new FileInfo(image), IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.MD5);
            var webClient = new ArgonWebClient();
            Contents record = webClient.Request<Contents>("contents/validate", RestSharp.Method.POST, request, Context.Current.CurrentUser.MothershipId);
            AppDomain.CurrentDomain.SetData("validated", webClient.statusCode);
            record.Id = 0;
            record.Author = Context.Current.CurrentUser;
            IntermediateServices.ContentService.Create(model.ContentObject = record);
            CreationService.CreationView view = model;
            var creator = new CreationService();
            creator.BeginCreation(model.ImageFileLocation, ref view, model.PreviewImage);
            Contents content = model.ContentObject;
            content.Title = model.Title;
            content.Height = 24;
            content.Filename = "Oak_Tree";
            string path = creator.CreateRpcFromFiles("Custom", ref view, Context.Current.CurrentUser, content);
            var rpc = new RPC(path);
            bool execute = false;
            Conversion.RPCInstanceToContents(rpc, ref content, path, ref execute);
            IntermediateServices.ContentService.Update(content);

            AppDomain.CurrentDomain.SetData("title", rpc.contentName);
            AppDomain.CurrentDomain.SetData("height", rpc.height);
            AppDomain.CurrentDomain.SetData("stored", IntermediateServices.ContentService.GetContentByGuid(rpc.id).Title);
            File.Delete(WinUtil.Directory.CommonApplicationDataImgCache + rpc.id + ".bmp");
        }

        [Fact]
        public void CancelledCreationLeavesNoFile()
        {
            string image = NewHomeAndImage("Pine.png");
            var view = new CreationService.CreationView { IsAlive = true };
            var creator = new CreationService();
            creator.BeginCreation(image, ref view, CreationService.CreatePreview(image));
            // The user closes the item while its file is being written.
            creator.CreationProgressUpdated += percentage => view.IsAlive = false;

            var content = new Contents { Title = "Pine", Filename = "Pine" };
            Assert.Equal("Cancelled", creator.CreateRpcFromFiles("Custom", ref view, new Accounts { Email = "ann@example.com" }, content));
            Assert.False(File.Exists(WinUtil.Directory.LocalApplicationDataRPCCreation + "Pine.rpc"));
        }

        [Fact]
        public void RevitFamilyHeaderBecomesContents()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(ScanningTests.NewFolder(), "data"));
            Context.InitInstance(false);
            string path = Path.Combine(ScanningTests.NewFolder(), "Desk.rfa");
            using (RootStorage family = RootStorage.Create(path))
            using (CfbStream partAtom = family.CreateStream("PartAtom"))
            {
                byte[] header = Encoding.UTF8.GetBytes("<entry xmlns=\"http://www.w3.org/2005/Atom\"><title>Writing Desk</title></entry>");
                partAtom.Write(header, 0, header.Length);
            }

            Contents content;
            RevitFileHelper.RFA2Content(path, "Desk.rfa", out content);
            Assert.Equal("Writing Desk", content.Title);
            Assert.Equal(path, IntermediateServices.ContentService.GetAll().Single().Locations.Single().LocalUri);
        }
    }
}
