using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Common.Logging;
using OpenMcdf;
using Dashboard.Components;
using Dashboard.Controls;
using ZalviRa.Elements.Hydrogen.Domain;
using static ZalviRa.Dashboard.Utility.IntermediateServices;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Reads Revit family (.rfa) files. A family is an OLE compound file whose stream "PartAtom"
    /// holds its header, an Atom entry naming the family.
    /// </summary>
    public static class RevitFileHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RevitFileHelper));
        private static readonly XNamespace ATOM = "http://www.w3.org/2005/Atom";

        public delegate void OnRFAFinishedProcessingListHandler(FinishedProcessingRPCFileListEventArg arg);
        public static event OnRFAFinishedProcessingListHandler OnRFAFinishedProcessingList;

        public delegate void OnRFAFinishedProcessingHandler(FinishedProcessingRPCFileEventArg arg);
        public static event OnRFAFinishedProcessingHandler OnRFAFinishedProcessing;

        /// <summary>
        /// Stores a content record for the family, titled from its header, in category "rfa" and
        /// channel "RFA" where they exist, and tells the browse view. content stays null when
        /// the file holds no family header.
        /// </summary>
        public static void RFA2Content(string path, string name, out Contents content)
        {
            content = null;
            try
            {
                XElement header;
                using (RootStorage family = RootStorage.OpenRead(path))
                using (CfbStream partAtom = family.OpenStream("PartAtom"))
                {
                    header = XElement.Load(partAtom);
                }
                content = new Contents
                {
                    Title = (string)header.Element(ATOM + "title"),
                    Filename = name,
                    Category = ContentCategoryService.GetAll().FirstOrDefault(x => x.Name == "rfa"),
                    Author = Context.Current.CurrentUser
                };
                content.Locations.Add(new ContentLocations { LocalUri = path, GlobalUri = string.Empty, IsLocal = true });
                Channel channel = ChannelService.GetChannel("RFA");
                if (channel != null)
                {
                    content.Channels.Add(channel);
                }
                ContentService.Create(content);

                if (OnRFAFinishedProcessing != null)
                {
                    OnRFAFinishedProcessing(new FinishedProcessingRPCFileEventArg { RFAContentFound = true });
                }
                if (OnRFAFinishedProcessingList != null)
                {
                    OnRFAFinishedProcessingList(new FinishedProcessingRPCFileListEventArg { RFAContentFound = true, contentList = new List<Contents> { content } });
                }
            }
            catch (Exception e)
            {
                log.Error("Could not read the Revit family " + path, e);
            }
        }
    }
}
