using System;
using System.IO;
using System.Linq;
using Dashboard.Components;
using Dashboard.Helpers;
using Xunit;
using ZalviRa.Communications.Models;
using ZalviRa.Elements.Mercury.Core;
using IntermediateServices = ZalviRa.Dashboard.Utility.IntermediateServices;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class HostsTests
    {
        [Fact]
        public void AfterAScanAPlugInGetsTheSelectionTableOfTheScannedContent()
        {
            int port = DownloaderTests.FreePort();
            AppDomain domain = HydrogenServiceTests.ProgramDomain("<add key=\"PORT_NetworkListener\" value=\"" + port + "\"/>");
            try
            {
                domain.SetData("port", port);
                domain.DoCallBack(ScanAndAsk);
                Assert.Equal(domain.GetData("expected"), domain.GetData("table"));
                // No Revit window is open, so Revit counts as gone.
                Assert.False((bool)domain.GetData("revit"));
            }
            finally { AppDomain.Unload(domain); }
        }

        // As the program runs: the start-up started the listener, Revit's add-in has said hello;
        // a scan stores the content, then updates the selection tables.
        private static void ScanAndAsk()
        {
            string[] files;
            ScanningTests.Scan(ScanningTests.NewContentFolder(out files));
            Context.RevitMessageReceived(Message.CreateHandshake(Constants.clientName));
            ContentScanHelper.UpdateSelectionTable();
            try
            {
                AppDomain.CurrentDomain.SetData("expected", files.Select(file => BerylliumTests.Expected(IntermediateServices.ContentService.GetContentByGuid(RPCAccessor.GetGUID(file)))).ToList());
                AppDomain.CurrentDomain.SetData("table", BerylliumTests.AskForSelectionTable((int)AppDomain.CurrentDomain.GetData("port")).OrderBy(item => (string)item[0]).ToList());
            }
            finally { Context.NetworkListener.Stop(); }
            AppDomain.CurrentDomain.SetData("revit", Context.IsRevitConnected);
            foreach (string file in files)
                File.Delete(WinUtil.Directory.CommonApplicationDataImgCache + RPCAccessor.GetGUID(file) + ".bmp");
        }

        [Fact]
        public void RevitsMessagesTellWhetherItIsThereAndWhatItCanPlace()
        {
            Context.InitInstance(false);
            Context.RevitMessageReceived(Message.CreateHandshake(Constants.clientName));
            Assert.True(Context.IsRevitConnected);

            string held = Guid.NewGuid().ToString();
            bool updated = false;
            Context.OnRevitSelectionTableUpdatedHandler raised = () => updated = true;
            Context.OnRevitSelectionTableUpdated += raised;
            try
            {
                var table = new PluginActionsPayload { CurrentAction = PluginActionsPayload.Action.SetSelectionTable, Details = held };
                // The Server hands on the message as it reads it from the pipe.
                Context.RevitMessageReceived(Message.Deconstruct(Message.CreatePluginActionMessage(table).Construct()));
            }
            finally { Context.OnRevitSelectionTableUpdated -= raised; }
            Assert.True(updated);
            Assert.True(Context.Current.DoesRevitSelectionTableContain(held));
            Assert.False(Context.Current.DoesRevitSelectionTableContain(Guid.NewGuid().ToString()));

            Context.RevitMessageReceived(Message.CreateHandshake(Constants.clientName + "_closed"));
            Assert.False(Context.IsRevitConnected);
        }
    }
}
