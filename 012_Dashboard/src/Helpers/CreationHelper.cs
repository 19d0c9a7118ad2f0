/*
 * Checks a loaded creation file against local storage and the server, then records the content
 * locally and updates its view and list item. NotifyServer hashes the file and, depending on
 * whether the content exists locally and what status the server returns, it finishes at once,
 * merges or creates the local record and downloads the file from S3, or marks the item convertible
 * or failed. Downloads report back through Downloader_DownloadDataCompleted, which receives the
 * same view and item pairing that was passed as download data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ZalviRa.Dashboard.Utility;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Dashboard;
using Dashboard.Components;
using Dashboard.Controls;
using Dashboard.Models;
using WinUtil.Net;
using ZalviRa.Dashboard.Client.Crawler;

namespace Dashboard.Helpers
{
    // This class manages any logic or floating helper methods concerning Creation, that is not suitable to be inside of the CreationModels/CreationViews
    public class CreationHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CreationHelper));
        private static Dictionary<string, ConversionItemModel> GuidToItems = new Dictionary<string, ConversionItemModel>();

        /// <summary>
        /// Couples the creation view with its list entry so both travel as one object argument,
        /// first into NotifyServer and later as the download's additional data.
        /// </summary>
        public class CreationViewAndListItem
        {
            public CreationModel View;
            public ConversionItemModel Item;
        }

        /// <summary>
        /// Takes an object so it can be passed where a delegate takes one argument. The cast and
        /// the read of ImageFileLocation happen before the try, so a wrong argument type or a null
        /// view throws to the caller instead of setting ServerError.
        /// </summary>
        public static void NotifyServer(object creationViewAndListItem)
        {
            log.Debug("ThreadID " + Thread.CurrentThread.ManagedThreadId + " has begun NotifyServer()");
            CreationViewAndListItem value = (CreationViewAndListItem) creationViewAndListItem;
            string filePath = value.View.ImageFileLocation;

            // Notify server that a creation has just been loaded
            try
            {
                FileInfo info = new FileInfo(filePath);
                // Looks up an existing local record by the file's MD5 hash; null means the file is
                // not yet known locally.
                Contents requestContent = IntermediateServices.ContentService.FindContent(info, IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.MD5);
                if (requestContent != null)
                {
                    // A local record with at least one location is already available, so the item
                    // finishes as Preexisting without a server call.
                    if (requestContent.Locations != null && requestContent.Locations.FirstOrDefault() != null)
                    {
                        value.Item.ItemStatus = ConversionItemModel.ConversionStatus.Preexisting;
                        UpdateUIElements(value, requestContent);
                        value.View.IsRendered = true;
                        value.View.CreationOutput = "created";
                        value.View.Status = CreationStatus.Finished;
                        CreationLoaderControl.Fire_AddToCreatableList(value.View);
                        return;
                    }
                    ArgonWebClient webClient = new ArgonWebClient();
                    // The reply status picks the path. 200 OK means the server already holds this
                    // content and the file is downloaded. 201 Created means the content was
                    // registered as new and can be converted here. Any other status is a server
                    // error.
                    Contents contentFromArgon = webClient.Request<Contents>("contents/validate", RestSharp.Method.POST, requestContent, Context.Current.CurrentUser.MothershipId);
                    if (webClient.statusCode == HttpStatusCode.OK)
                    {
                        value.Item.ItemStatus = ConversionItemModel.ConversionStatus.Downloading;
                        string globalURI = GetGlobalURI(contentFromArgon);
                        MergeExistingContent(value, requestContent, contentFromArgon);
                        DownloadFromS3(globalURI, contentFromArgon, value);
                    }
                    else if (webClient.statusCode == HttpStatusCode.Created)
                    {
                        value.Item.ItemStatus = ConversionItemModel.ConversionStatus.Convertible;
                        MergeExistingContent(value, requestContent, contentFromArgon);
                        UpdateUIElements(value, value.View.ContentObject);
                        CreationLoaderControl.Fire_AddToCreatableList(value.View);
                    }
                    else
                    {
                        value.Item.ItemStatus = ConversionItemModel.ConversionStatus.ServerError;
                        log.Debug("Argon call to Validate failed for an unknown reason");
                    }
                }
                else
                {

                    // The file is unknown locally, so a new record is built, authored by the
                    // current user, and hashed so the server can match it.
                    requestContent = new Contents();
                    requestContent.Author = Context.Current.CurrentUser;
                    requestContent = IntermediateServices.ContentService.ComputeHash(requestContent, info, IdentitySource.SourceType.File, IdentityHashMethod.HashMethodType.MD5);
                    ArgonWebClient webClient = new ArgonWebClient();
                    Contents contentFromArgon = webClient.Request<Contents>("contents/validate", RestSharp.Method.POST, requestContent, Context.Current.CurrentUser.MothershipId);
                    if (webClient.statusCode == HttpStatusCode.OK)
                    {
                        value.Item.ItemStatus = ConversionItemModel.ConversionStatus.Downloading;
                        string globalURI = GetGlobalURI(contentFromArgon);
                        CreateNewContent(value, requestContent, contentFromArgon);
                        DownloadFromS3(globalURI, contentFromArgon, value);
                    }
                    else if(webClient.statusCode == HttpStatusCode.Created)
                    {
                        value.Item.ItemStatus = ConversionItemModel.ConversionStatus.Convertible;
                        CreateNewContent(value, requestContent, contentFromArgon);
                        UpdateUIElements(value, value.View.ContentObject);
                        CreationLoaderControl.Fire_AddToCreatableList(value.View);
                    }
                    else
                    {
                        value.Item.ItemStatus = ConversionItemModel.ConversionStatus.ServerError;
                        log.Debug("Argon call to Create failed for an unknown reason");
                    }
                }
            }
            catch(Exception e)
            {
                value.Item.ItemStatus = ConversionItemModel.ConversionStatus.ServerError;
                log.Error("Error in pre-creation validation!", e);
            }
        }

        /// <summary>
        /// Height is converted from inches to the default height units only when it is positive, so
        /// a zero height leaves Height and Units untouched. An empty title keeps the view's current
        /// title.
        /// </summary>
        private static void UpdateUIElements(CreationViewAndListItem pairing, Contents content)
        {
            pairing.View.ContentObject = content;
            pairing.View.Guid = content.Guid;
            if (content.Height > 0)
            {
                pairing.View.Height = (Converter.Height.Convert(content.Height, Constant.Units.Inch, Context.Current.DefaultHeightUnits, true)).ToString();
                pairing.View.Units = Context.Current.DefaultHeightUnits;
            }
            if (!String.IsNullOrEmpty(content.Title))
            {
                pairing.View.Title = content.Title;
            }
        }

        /// <summary>
        /// Folds the server's copy into the existing local record. The local Id and Locations are
        /// kept so Merge and Update target the same row and file, identities and tags are combined
        /// from both sides, and the author is mapped to a local account. The result is hidden and
        /// becomes the view's ContentObject.
        /// </summary>
        private static void MergeExistingContent(CreationViewAndListItem pairing, Contents localContent, Contents argonContent)
        {
            ICollection<ContentIdentity> idsToContent = IntermediateServices.ContentService.MergeContentIdentities(
                    localContent.ContentIdentities, argonContent.ContentIdentities);
            ICollection<ContentToTag> tagsFromArgon = IntermediateServices.ContentService.MergeContentTags(localContent.Tags, argonContent.Tags, argonContent); 

            argonContent.Id = localContent.Id;
            argonContent.Author = RetrieveLocalAccount(argonContent.Author);
            argonContent.ContentIdentities = idsToContent;
            // Points every local identity's Content at the local Id so the identities stay
            // attached to the updated record.
            foreach (ContentIdentity c in localContent.ContentIdentities)
            {
                c.Content.Id = localContent.Id;
            }
            argonContent.Locations = localContent.Locations;
            argonContent.Tags = tagsFromArgon;
            argonContent.IsHidden = true;

            argonContent = IntermediateServices.ContentService.Merge(argonContent);
            IntermediateServices.ContentService.Update(argonContent);
            pairing.View.ContentObject = argonContent;
        }

        /// <summary>
        /// Turns the server's copy into a new local record. localContent is reassigned to the same
        /// object as argonContent, so the IsHidden change below applies to the record that is
        /// created. Ids are reset to 0 so Create inserts new rows, and locations are cleared
        /// because the content was not found locally.
        /// </summary>
        private static void CreateNewContent(CreationViewAndListItem pairing, Contents localContent, Contents argonContent)
        {
            ICollection<ContentIdentity> idsToContent = IntermediateServices.ContentService.MergeContentIdentities(      //swapped local vs argon
                    argonContent.ContentIdentities, localContent.ContentIdentities);
            ICollection<ContentToTag> tagsFromArgon = IntermediateServices.ContentService.MergeContentTags(localContent.Tags, argonContent.Tags, argonContent);
            localContent = argonContent;
            localContent.Id = 0;
            localContent.Author = RetrieveLocalAccount(localContent.Author);
            localContent.ContentIdentities = idsToContent;
            foreach (ContentIdentity c in localContent.ContentIdentities)
            {
                c.Id = 0;
                c.Content.Id = 0;
            }
            localContent.Tags = tagsFromArgon;
            localContent.Locations.Clear();
            argonContent.IsHidden = true;
            IntermediateServices.ContentService.Create(localContent);
            pairing.View.ContentObject = localContent;
        }

        /// <summary>
        /// Builds the target path from the session download directory plus the server filename with
        /// a .download suffix, checks it, subscribes the completion handler and starts the
        /// download. A missing URI or an escaping filename throws ArgumentException, which
        /// NotifyServer turns into ServerError.
        /// </summary>
        protected static void DownloadFromS3(string globalUriToDownload, Contents contentFromArgon, CreationViewAndListItem pairing)
        {
            string fileToDownloadTo = Context.Current.Session.DownloadDirectory;
            // Guarantees a separator before the filename is appended: C:\Dl becomes C:\Dl\, so the
            // file lands inside the folder and not at C:\Dlname.
            if (!fileToDownloadTo.EndsWith("\\"))
            {
                fileToDownloadTo += "\\";
            }

            if (!String.IsNullOrEmpty(globalUriToDownload))
            {
                string downloadDirectory = Path.GetFullPath(fileToDownloadTo);
                fileToDownloadTo += contentFromArgon.Filename + ".download";
                string fullDownloadPath = Path.GetFullPath(fileToDownloadTo);
                // Rejects filenames that resolve outside the directory. For example, ..\x.bin
                // under C:\Dl\ resolves to C:\x.bin.download, which does not start with C:\Dl\.
                if (!fullDownloadPath.StartsWith(downloadDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("The filename supplied for Guid: " + contentFromArgon.Guid +
                        " does not resolve to a location inside the download directory. Cannot download file.");
                }
                // Removing the handler before adding it keeps a single subscription across
                // repeated downloads, so each completion runs the handler once.
                Downloader.DownloadDataCompleted -= new DownloadFileCompletedEventHandler(Downloader_DownloadDataCompleted);
                Downloader.DownloadDataCompleted += new DownloadFileCompletedEventHandler(Downloader_DownloadDataCompleted);
                pairing.View.ContentObject = contentFromArgon;

                // The pairing is handed over as additional data and is read back in the completion
                // handler to update the right view and item.
                Downloader.Download(globalUriToDownload, fileToDownloadTo, pairing);
            }
            else
            {
                throw new ArgumentException("The contentToDownload.Locations[0].GlobalURI was null or empty. ContentToDownload was most likely supplied from Argon, please check Argon's DB for Guid: " +
                    contentFromArgon.Guid + ". Cannot download file without the globalURI address.");
            }
        }

        /// <summary>
        /// Downloads without a pairing are only logged. With a pairing, a file missing at the
        /// reported path is treated as a completed download and the creation finishes as
        /// Preexisting, while a file still present there marks the item Unconvertible.
        /// </summary>
        public static void Downloader_DownloadDataCompleted(object sender, String file, string download_guid = "")
        {
            DownloadItem item = sender as DownloadItem;
            CreationViewAndListItem creationModelPairing = item.AdditionalData as CreationViewAndListItem;
            if (creationModelPairing != null)
            {
                if (!System.IO.File.Exists(file))
                {
                    file = file.Replace(".download", "");
                    creationModelPairing.Item.ItemStatus = ConversionItemModel.ConversionStatus.Preexisting;
                    creationModelPairing.View.IsRendered = true;
                    creationModelPairing.View.CreationOutput = "created";
                    creationModelPairing.View.Status = CreationStatus.Finished;
                    UpdateUIElements(creationModelPairing, creationModelPairing.View.ContentObject);
                    CreationLoaderControl.Fire_AddToCreatableList(creationModelPairing.View);
                }
                else
                {
                    creationModelPairing.Item.ItemStatus = ConversionItemModel.ConversionStatus.Unconvertible;
                }
            }
            else
            {
                // Handle case where initial pre-analysis to Argon was not sucessful and should not have begun downloading new file!
                log.Debug("Download completed without a creation to update");
            }
        }
        /// <summary>
        /// Maps an account from the server to a local one. A matching MothershipId gives the
        /// current user. Otherwise Id 2 maps to local account 2 and every other Id maps to local
        /// account 1, which is also the fallback when the lookup returns null. For example, Id 5
        /// with another MothershipId yields Get(1).
        /// </summary>
        private static Accounts RetrieveLocalAccount(Accounts account)
        {
            // This should return the correct account for a content to be saved under: the current user or one of the built-in accounts
            Accounts validAccount = null;
            if (account.MothershipId == Context.Current.CurrentUser.MothershipId)
            {
                validAccount = Context.Current.CurrentUser;
            }
            else
            {
                if (account.Id == 2)
                {
                    validAccount = IntermediateServices.AccountService.Get(2);
                }
                else
                {
                    validAccount = IntermediateServices.AccountService.Get(1);
                }

                if (validAccount == null)
                {
                    validAccount = IntermediateServices.AccountService.Get(1);
                }
            }
            return validAccount;
        }

        /// <summary>
        /// Prefixes the first location's GlobalUri with the S3 base address, so a/b.jpg becomes
        /// that base followed by a/b.jpg. It returns null when the content, its locations, the
        /// first location or its GlobalUri is missing or empty, and DownloadFromS3 throws on that
        /// null.
        /// </summary>
        protected static string GetGlobalURI(Contents content)
        {
            string locationToDownload = null;
            if (content != null && content.Locations != null)
            {
                ContentLocations loc = content.Locations.FirstOrDefault();
                if (loc != null && !String.IsNullOrEmpty(loc.GlobalUri))
                {
                    locationToDownload = "https://s3.amazonaws.com/" + loc.GlobalUri;
                }
            }
            return locationToDownload;
        }
    }
}
