using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZalviRa.Dashboard.Utility;
using static ZalviRa.Dashboard.Utility.IntermediateServices;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Lithium;
using ZalviRa.Elements.Mercury.Core;
using Dashboard.Components;
using Dashboard.Controls;
using Dashboard.Helpers.Conversion;
using ZalviRa.Elements.Beryllium.AMCPOC;
using Log = Common.Logging.LogManager;
using Microsoft.Win32;
using System.ServiceModel;
using ZalviRa.Elements.Hydrogen.Dao;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Matches scanned files against the local database, stores new content in batches, queues the
    /// unsynchronized content for sync and tells the interface and the plugin. All entry goes
    /// through one static lock.
    /// </summary>
    public class ContentScanHelper
    {
        #region Initialization

        private static readonly Common.Logging.ILog log = Log.GetLogger(typeof(ContentScanHelper));
        /// <summary>
        /// This lock is static and shared by every scan handler, so overlapping finished scans are
        /// handled one at a time.
        /// </summary>
        private static object _lock = new object();

        #endregion

        #region Support Methods

        /// <summary>
        /// Event handler for any finished directory scan
        /// </summary>
        /// <param name="sender">Object sending the message</param>
        /// <param name="e">Event argument</param>
        public static void m_directoryScanner_Finished(object sender, ZalviRa.Elements.Hydrogen.Service.FinishedEventArgs e)
        {
            // Finished events from several scanners can arrive on different threads. The lock
            // keeps one scan's compare-and-insert from interleaving with another's.
            lock (_lock)
            {
                //get list of already known content from db
                IList<string> fileList = e.FilesFounds.ToList();
                var resultContentList = new List<Contents>();
                // This must run before the insert. It removes already-known paths from fileList,
                // so InsertDiscoveredFiles only gets paths that are not yet in the database.
                resultContentList.AddRange(UpdatePreviouslyKnownContent(ref fileList));

                resultContentList.AddRange(InsertDiscoveredFiles(fileList));
   

                //if some userentered content was found, it will be in the list
                bool customContentFound = resultContentList.Any(x => x.Channels.Any(p => p.Title == "Custom RPCs"));
                

                log.Debug("Initial Scan Synchronized Started");
                // Only unsynchronized contents reach this point, because both helpers filter on
                // IsSynchronized before returning.
                Synchronization.QueueWorker(ArgonSync.PushAllUnsynchronizedContent,resultContentList);



                log.Debug("UPDATE SELECTION TABLED CALLED");
                // This runs after the inserts so the selection table is reloaded with the entries
                // just stored.
                UpdateSelectionTable();


                log.Debug(string.Format("Finished Processing RPC file, custom: {0}", customContentFound));



                //fire a new event so the application knows to enable the button on the screen
                ConfigurePaths.Fire_OnFinishedProcessingFileHandler_event(customContentFound);
            }
        }

        /// <summary>
        /// Compares the scan results with content previous discovered in the database. Returns a list of Content matching the scanned files
        /// </summary>
        /// <param name="scanResults">A reference to the list of scanned files. It is modified to contain the local uri of content not yet discovered in the database.</param>
        private static IList<Contents> UpdatePreviouslyKnownContent(ref IList<string> scanResults)
        {
            bool customContentFound = false;
            IList<Contents> updatedList = new List<Contents>();


            try
            {
                IList<Contents> exisitingContent = null;
                var contentToUpdate = new List<Contents>();

                exisitingContent = IntermediateServices.ContentService.GetAllLocalContent();
                // Files ending in .rfa are left out here, so their locations are never pruned or
                // merged by this scan.
                exisitingContent = exisitingContent.Where(x => !x.Filename.EndsWith(".rfa")).ToList();

                //compare files found on the hard drive to file locations in the database
                //if the local uri is in the database and in the hard drive of the user's machine, it stays
                //ELSE, it is removed

                for (int i = 0; i < exisitingContent.Count; i++)
                {
                    for(int j = 0; j < exisitingContent[i].Locations.Count; j++)
                    {
                        var contentLocation = exisitingContent[i].Locations.ElementAt(j);
                        // A stored location that is missing from the scan is dropped. A matching
                        // one is taken out of scanResults so the same path is not inserted again
                        // as new content.
                        if (!scanResults.Contains(contentLocation.LocalUri))
                        {
                            exisitingContent[i].Locations.Remove(contentLocation);
                            // This undoes the coming j++ after a removal, because the count has
                            // shrunk and the location now at index j still has to be checked.
                            j--;
                        }
                        else
                        {
                            scanResults.Remove(contentLocation.LocalUri);
                        }
                    }
                }


                //update the database
                log.Debug("Performing batch update");
                // If anything in this block throws, the catch only logs and updatedList stays
                // empty, so no known content is returned for sync.
                updatedList = IntermediateServices.ContentService.BatchMerge(exisitingContent);
                Fire_UIUpdateHandler(false, updatedList);

                if (!customContentFound)
                {
                    customContentFound = exisitingContent.Any(x => x.Channels.Any(p => p.Title == "Custom RPCs"));
                }
            }
            catch(Exception e)
            {
                log.Error(string.Format("Error on batch update - {0}", e.Message));
            }
            
            
            
            return updatedList.Where(x => !x.IsSynchronized).ToList(); 

        }

        private static IList<Contents> InsertDiscoveredFiles(IList<string> discoveredFiles)
        {
            ConfigurePaths.Fire_OnBeginNotify();
            ConfigurePaths.Fire_OnNotify(string.Format("Files found: {0}", discoveredFiles.Count));
            log.Debug(string.Format("Files found and not in database count: - {0}", discoveredFiles.Count));
            bool customContentFound = false;

            // The batch size is a tenth of the file count, with a minimum of 10. For example, 250
            // files give batches of 25 and 40 files give batches of 10.
            int numberOfItemsToUpdate = discoveredFiles.Count / 10;
            if(numberOfItemsToUpdate < 10) numberOfItemsToUpdate = 10;

            var updateList = new List<Contents>();
            var resultContentList = new List<Contents>();

            var contentToUpdate = new List<Contents>();


            for (int i = 0; i < discoveredFiles.Count; i++)
            {
                try
                {
                    // A file whose GUID comes back null is skipped and gets no location.
                    var fguid = RPCAccessor.GetGUID(discoveredFiles[i]);


                    if (fguid != null)
                    {

                        Contents content = null;


                        //check the batch list for an existing content entry. This will usually 
                        //take care of the entry
                        if (updateList != null && updateList.Count > 0)
                        {
                            // Files sharing a GUID within the current batch resolve to one
                            // content, which collects every path as a location.
                            content = updateList.Where(p => p.Guid == fguid).FirstOrDefault();
                        }
                            
                        //if its not in the batch list, query the database on it
                        if (content == null)
                        {
                            content = IntermediateServices.ContentService.GetContentByGuid(fguid);
                            if (content != null) 
                            {
                                updateList.Add(content);
                            }
                        }



                        //if not in the database, create the content
                        if (content == null)
                        {
                            content = new Contents();


                            //create and RPC object from the file so we can use the tag
                            //properties in the database.
                            var rpc = new RPC(discoveredFiles[i]);

                            //convert the rpc into content object
                            Conversion.Content.RPCInstanceToContents(rpc, ref content, discoveredFiles[i], ref customContentFound);
                            updateList.Add(content);

                            contentToUpdate.Add(content);


                        }

                        //add the local uri to the list of locations


                        if (content.Locations == null)
                        {
                            content.Locations = new List<ContentLocations>();
                        }


                        content.Locations.Add(new ContentLocations { LocalUri = discoveredFiles[i], IsLocal = true });
                        string msg = string.Format("Updating {0} of {1}.", i + 1, discoveredFiles.Count);
                        ConfigurePaths.Fire_OnNotify(msg);



                        // A flush happens whenever i is a multiple of the batch size, except at i
                        // = 0. With a size of 10, the first flush covers indexes 0 to 10.
                        if (i > 0 && i % numberOfItemsToUpdate == 0)
                        {

                            log.Debug(msg);
                            var subList = IntermediateServices.ContentService.BatchMerge(updateList);
                            
                            IntermediateServices.ContentService.BatchUpdate(subList,true);
                            Fire_UIUpdateHandler(false, subList);

                            resultContentList.AddRange(subList);
                            // The list is cleared so the same contents are not merged again by the
                            // next batch or by the final flush.
                            updateList.Clear();
                        }

                    }
                }
                catch (Exception e)
                {
                    // A file that fails is logged and skipped, and the loop continues with the
                    // next one.
                    log.Error("Error adding content to database. ", e);
                }
            }
            log.Debug(string.Format("Updating remaining {0} contents.", updateList.Count));

            // This stores whatever is left after the last full batch. It also runs when updateList
            // is empty.
            var remainingContents = IntermediateServices.ContentService.BatchMerge(updateList);
            IntermediateServices.ContentService.BatchUpdate(remainingContents,true);
            Fire_UIUpdateHandler(false, remainingContents);


            resultContentList.AddRange(remainingContents);




            ConfigurePaths.Fire_OnEndNotify();

            // All stored contents are reported, synchronized or not, before the filter below is
            // applied.
            ReportingHelper.ReportContent(resultContentList);


            if (!customContentFound)
            {
                customContentFound = updateList.Any(x => x.Channels.Any(p => p.Title == "Custom RPCs"));
            }


            return resultContentList.Where(x => !x.IsSynchronized).ToList();
        }
       


        /// <summary>
        /// Reloads all local content for the network listener, then sends the plugin an
        /// UpdateSelectionTable action.
        /// </summary>
        public static void UpdateSelectionTable(FinishedProcessingRPCFileEventArg arg = null)
        {

            ContentRetriever retriever = new ContentRetriever();

            // A database failure here is only logged. The usage report and the plugin message
            // still go out.
            try
            {
                var content = IntermediateServices.ContentService.GetAllLocalContent();
                
                retriever.setContent(content);
                Context.NetworkListener.setContent(retriever);
                
            }
            catch(Exception e)
            {
                log.Error("Error updating selection table.", e);
            }
            

            
            ReportingHelper.ReportUsage();

            var payload = new ZalviRa.Communications.Models.PluginActionsPayload();
            payload.CurrentAction = ZalviRa.Communications.Models.PluginActionsPayload.Action.UpdateSelectionTable;
            ZalviRa.Communications.Models.Message m = ZalviRa.Communications.Models.Message.CreatePluginActionMessage(payload);
            if (Context.Server != null) Context.Server.Send(m);

            WinUtil.Helpers.MessageHelper.SendRevitWindowMessage();


            //check if Revit is still open and update if not. This is an implementation issue with Revit 2014 because it may or may not send
            //a disconnect message to the plugin on crash.
            if (WinUtil.Helpers.MessageHelper.RevitWindowPtr == IntPtr.Zero) Context.IsRevitConnected = false;


        }


        #endregion



        /// <summary>
        /// Raise the event on finished processing the file
        /// </summary>
        private static void Fire_UIUpdateHandler(bool customContentFound, IList<ZalviRa.Elements.Hydrogen.Domain.Contents> contentList)
        {
            


            // An empty list raises no event.
            if (contentList.Count > 0)
                ConfigurePaths.Fire_OnFinishedProcessingRPCListHandler_event(new FinishedProcessingRPCFileListEventArg { CustomContentFound=customContentFound, contentList = contentList.ToList() });
        }
        
    }
}
