/*
 * Pushes locally unsynchronized content to the Argon server in chunks of up to 20 items, then
 * merges the server's replies back into the local store. The public entry point takes an optional
 * list. Under one static lock, the private overload builds a queue of chunks and posts each chunk
 * to contents/bulkcreate. Returned items flagged synchronized are merged straight back, returned
 * items not yet synchronized get their file uploaded first, and both groups are written through
 * BatchMerge and BatchUpdate. Subscribers are told to stop the sync timer before work starts,
 * receive each finished chunk, and are told to restart the timer at the end, after the shared
 * failure counter in Context.Current is updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.Threading;

using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Dashboard.Utility;
using System.IO;

using Dashboard.Components;

using ZalviRa.Dashboard.Client.Crawler;


namespace Dashboard.Helpers
{
    public class ArgonSync
    {
        #region Static Properties
        private static readonly ILog log = LogManager.GetLogger(typeof(ArgonSync));
        /// <summary>
        /// Static lock shared by every caller, so only one push pass runs at a time; a second
        /// caller blocks until the first pass, including its timer re-enable, has finished.
        /// </summary>
        private static object m_syncLock = new object();
        public delegate void OnFinishedBatchUpdateContentHandler( List<Contents> arg );
        /// <summary>
        /// Raised after each chunk is written back locally, with both the items taken as returned
        /// and the items whose files went through the upload step.
        /// </summary>
        public static event OnFinishedBatchUpdateContentHandler OnFinishedBatchUpdateContent;
        public delegate void OnSyncTimerDisableHandler();
        public static event OnSyncTimerDisableHandler OnSyncTimerDisable;
        public delegate void OnSyncTimerEnableHandler();
        /// <summary>
        /// Raised after the failure counter is updated, whether the pass failed or not, provided no
        /// exception escapes the loop.
        /// </summary>
        public static event OnSyncTimerEnableHandler OnSyncTimerEnable;
        #endregion

        #region Synchronization
        /// <summary>
        /// This call begins the process of syncing the data currently in
        /// the ARGON-C database.
        /// </summary>
        public static void PushAllUnsynchronizedContent( object syncList )
        {
			// A non-null argument that is not an IList<Contents> becomes null through the as cast,
			// so it takes the same path as null and pushes every unsynchronized local item.
			if (syncList != null)
			    PushAllUnsynchronizedContent(syncList as IList<Contents>);
			else 
				PushAllUnsynchronizedContent((IList<Contents>)null);
        }
		/// <summary>
		/// Each chunk goes through these steps in order: bulk create on the server, local merge of
		/// returned synchronized items, file upload for the rest, then a local write of the
		/// uploaded items. A failed request or local write stops the chunk loop at once. A failed
		/// upload is recorded, but the remaining items and chunks of the current round still go
		/// through.
		/// </summary>
		private static void PushAllUnsynchronizedContent( IList<Contents> syncList )
        {
            // single thread this beast
            lock ( m_syncLock )
            {
                log.Debug( "ThreadID " + Thread.CurrentThread.ManagedThreadId + " has begun to PushAllUnsynchronizedContent()" );

                //First thing we should do is call any delegate so the synctimer stops.
                if (OnSyncTimerDisable != null)
                    OnSyncTimerDisable();

                // Chunks come from the caller's list when one is given, otherwise from a fresh
                // read of all unsynchronized local content.
                Queue<List<Contents>> syncQueue;
                if ( syncList != null )
                {
                    syncQueue = QueueContentList( syncList );
                }
                else
                {
                    syncQueue = GetQueueOfUnsynchronizedContent();
                }

                // syncFail covers request and upload failures, dataFail covers local merge and
                // write failures; either one makes the whole pass count as failed.
                bool syncFail = false;
                bool dataFail = false;
                // Guids of chunks finished in this pass, used when refilling the queue so they are
                // not sent again in the same pass.
                HashSet<string> pushedGuids = new HashSet<string>();

                while ( syncQueue.Count > 0 )
                {
                    ArgonWebClient argonServices = new ArgonWebClient();
                    List<Contents> argonList = new List<Contents>();
                    int i = 0;
                    int max = syncQueue.Count;

                    // Iterates over a snapshot because chunks are dequeued inside the loop, and
                    // changing a Queue while enumerating it throws.
                    foreach ( var toSync in syncQueue.ToList() )
                    {
                        log.Debug( "ThreadID " + Thread.CurrentThread.ManagedThreadId + " is Syncing Chunk " + (i + 1) + " of " + max );
                        // argonList is reused across chunks, so it is emptied before each reply is
                        // added.
                        argonList.Clear();

                        try
                        {

                            // Posts the chunk as an array under the current user's MothershipId
                            // and takes the server's copies of the items as the reply.
                            argonList.AddRange(

                            argonServices.Request<List<Contents>>( "contents/bulkcreate",
                                        RestSharp.Method.POST,
                                        toSync.ToArray(),
                                        Context.Current.CurrentUser.MothershipId )

                                    );

                        }
                        catch ( Exception ex )
                        {
                            log.Debug( "ThreadID " + Thread.CurrentThread.ManagedThreadId + " Failed to create chunk " + (i + 1) + " of Content on Argon" );
                            log.Error( String.Format( "SYNC FAILURE IN RETRIEVAL, ERROR: {0}", ex.ToString() ) );
                            syncFail = true;
							// The failed chunk and all later ones stay in the queue; the check
							// after the chunk loop then ends the pass.
							break;
                        }

                        // An empty reply skips all local work, but the chunk is still dequeued and
                        // its Guids recorded below.
                        if ( argonList.Count > 0 )
                        {
                            // upload the file attached, we want to set sync flags to false for the ones that fail
                            // download content, merge content back locally to tag all bulk uploaded files as synchronized
                            IList<Contents> uploadList = argonList.Where( x => x.IsSynchronized == false ).ToList();
                            // The server's IsSynchronized flag splits the reply: unsynchronized
                            // items still need their file uploaded, the others only need merging
                            // into the local records.
                            IList<Contents> downloadList = argonList.Where( x => x.IsSynchronized == true ).ToList();

                            List<Contents> listToPush;
                            try
                            {
                                // Copies local-only data such as Id, Locations and Channels onto
                                // the server copies before BatchMerge and BatchUpdate write them.
                                downloadList = MergeContentFromArgon( toSync.ToList(), downloadList );

                                listToPush = IntermediateServices.ContentService.BatchMerge( downloadList ).ToList();
                                IntermediateServices.ContentService.BatchUpdate( listToPush, true );
                            }
                            catch ( Exception ex )
                            {
                                log.Error( String.Format( "DATA UPDATE FAILURE IN CONTENT SYNCHRONIZATION, ERROR: {0}", ex.ToString() ) );
                                dataFail = true;
                                break;
                            }

                            Contents originalContent = null;

                            for ( int x = 0; x < uploadList.Count; x++ )
                            {
								List<Contents> tempToSync = toSync;
                                // Matches the reply item to the chunk's local item by Guid; a
                                // reply item with no local match counts as a data failure and
                                // stops the upload loop.
                                originalContent = ( from y in tempToSync where y.Guid == uploadList[ x ].Guid select y ).FirstOrDefault();
                                if ( originalContent == null )
                                {
                                    log.Error( String.Format( "DATA UPDATE FAILURE IN CONTENT SYNCHRONIZATION, no local item for {0}", uploadList[ x ].Guid ) );
                                    dataFail = true;
                                    break;
                                }
                                try
                                {
                                    log.Debug( "ThreadID " + Thread.CurrentThread.ManagedThreadId + " is Uploading File for " + uploadList[ x ].Title + " in chunk " + i );
                                    UploadFile( uploadList[ x ].Guid );
                                    uploadList[ x ] = MergeContentItem( originalContent, uploadList[ x ] );
                                }
                                catch ( Exception ex )
                                {
                                    // On a failed upload the item is still merged but forced to
                                    // unsynchronized, so it is written back that way and left for
                                    // a later pass; the remaining uploads continue.
                                    uploadList[ x ] = MergeContentItem( originalContent, uploadList[ x ] );
                                    uploadList[ x ].IsSynchronized = false;
                                    log.Error( String.Format( "SYNC FAILURE IN UPLOAD CONTENT for {0}, ERROR: {1}", uploadList[ x ].Title, ex.ToString()  ) );
                                    syncFail = true;
									continue;
                                }
                            }

                            if ( dataFail == true )
                                break;

                            // merge all the content back into the database, the locations and all, thenupdate it
                            try
                            {
                                // Uploaded items are written back here, including ones whose
                                // upload failed, so their merged state is saved either way.
                                var uploadListReal = IntermediateServices.ContentService.BatchMerge(uploadList).ToList();

                                IntermediateServices.ContentService.BatchUpdate(uploadListReal, true);

                                // listToPush now holds both groups from this chunk, which is what
                                // subscribers receive.
                                listToPush.AddRange( uploadListReal );

                                if ( OnFinishedBatchUpdateContent != null )
                                    OnFinishedBatchUpdateContent( listToPush );
                            }
                            catch ( Exception ex )
                            {
                                log.Error( String.Format( "DATA UPDATE FAILURE IN CONTENT SYNCHRONIZATION, ERROR: {0}", ex.ToString() ) );
                                dataFail = true;
								break;
                            }
                        }

                        ++i;
                        // A chunk is dequeued and its Guids recorded only after its local writes
                        // succeed, so any break above leaves it unmarked.
                        syncQueue.Dequeue();
                        pushedGuids.UnionWith( toSync.Select( c => c.Guid ) );
                    }

                    // Upload failures do not stop the chunk loop, so the pass ends here once the
                    // current round is done.
                    if ( syncFail == true || dataFail == true )
                        break;

                    // if there's still stuff to sync, make sure we havent't added more stuff while we were syncing
                    if ( syncQueue.Count == 0 && Context.Current.INITIAL_SCAN_COMPLETE)
                    {
                        // Picks up items that became unsynchronized during the pass. Excluding
                        // pushedGuids keeps items just sent, including ones left unsynchronized by
                        // the tag merge, from being queued again.
                        syncQueue = QueueContentList( IntermediateServices.ContentService.GetAllContent_NonSynchronized().Where( c => !pushedGuids.Contains( c.Guid ) ).ToList() );
                    }
                }

                if ( syncFail == true || dataFail == true )
                {
                    // A failed pass raises the count by one up to 6: 5 becomes 6, and 6 stays 6. A
                    // clean pass resets it to 0.
                    if ( Context.Current.SYNC_FAILURE_COUNT < 6 )
                        Context.Current.SYNC_FAILURE_COUNT++;
                }
                else
                {
                    Context.Current.SYNC_FAILURE_COUNT = 0;
                }

                if(OnSyncTimerEnable != null)
                    OnSyncTimerEnable();
            }
        }

        //This returns a Queue of chunked blocks so each block can be sent at once allowing the user to be blocked as little as possible
        private static Queue<List<Contents>> GetQueueOfUnsynchronizedContent()
        {
            Queue<List<Contents>> syncQueue = new Queue<List<Contents>>();

            IList<Contents> listToChunk = IntermediateServices.ContentService.GetAllContent_NonSynchronized();

            syncQueue = QueueContentList( listToChunk );
            return syncQueue;
        }
        //This does the deed of chunking everything up in the list and puts it in queues, this is shared by 
        //GetQueueOfUnsynchronizedContent and the private interface for PushAllUnsynchronizedContent( object syncList ).
        private static Queue<List<Contents>> QueueContentList( IList<Contents> listToChunk )
        {
            Queue<List<Contents>> syncQueue = new Queue<List<Contents>>();

            // An empty list gives an empty queue, so the caller's loop never runs and the pass
            // counts as clean.
            if ( listToChunk.Count > 0 )
            {
                int MAX_PER_REQUEST = 20;
                int loop = 0;
                List<Contents> actual_list = new List<Contents>( MAX_PER_REQUEST ); // create a default capacity list

                #region Perform a queue dance
                foreach ( var content in listToChunk )
                {
                    // A full chunk is enqueued only when the next item arrives. For 45 items the
                    // queue ends as 20, 20 and 5; for 40 it is 20 and 20.
                    if ( loop == MAX_PER_REQUEST )
                    {
                        // ADD TO QUEUE
                        syncQueue.Enqueue( actual_list );
                        // RESET
                        actual_list = new List<Contents>( MAX_PER_REQUEST ); // create a default capacity list
                        loop = 0;
                    }

                    actual_list.Add( content );
                    ++loop;
                }

                if ( loop != MAX_PER_REQUEST + 1 )
                {
                    // The last, possibly partial chunk is enqueued here.
                    syncQueue.Enqueue( actual_list );
                }
                #endregion
            }
            return syncQueue;
        }
        #endregion

        #region Internal Methods
        private static void UploadFile( string guid )
        {
            // Looks the item up locally by Guid and throws when it is missing; the caller treats
            // any throw as an upload failure.
            Contents contentToSend = IntermediateServices.ContentService.GetContentByGuid( guid );
            if ( contentToSend == null )
                throw new ArgumentException( "The content object requested to upload does not exist in the local database." );

            // Only the first location is used. A missing location or LocalUri is rejected before
            // any request is sent.
            ContentLocations loc = contentToSend.Locations.FirstOrDefault();

            if ( loc == null || loc.LocalUri == null )
            {
                throw new ArgumentException( "The content object requested does not have a Location or LocalURI associated with it." );
            }
            var argonServices = new ArgonWebClient();
            // The form fields sent with the file are the current user object and a checksum of the
            // local file under the md5Hash key.
            var dictionary = new Dictionary<string, object>(){
                {"userAccount" ,  Context.Current.CurrentUser},
                {"md5Hash" ,  ZalviRa.Dashboard.Utility.File.GetFileChecksum(loc.LocalUri)}
                };
            string uploadResult = argonServices.FileUploadRequest<string>(
                "file", loc.LocalUri, dictionary
            );

            // The reply is compared case-insensitively to success; anything else throws, so the
            // caller marks the item unsynchronized.
            if ( uploadResult.ToLower() != "success" )
                throw new Exception( "Failed to upload file successfully." );

            log.Debug( "Successfully uploaded file to the server!" );
        }
		/// <summary>
		/// Replaces each server item in place with its merged version, matching local items by
		/// Guid, and returns the same list.
		/// </summary>
		private static IList<Contents> MergeContentFromArgon( IList<Contents> originalList, IList<Contents> argonList )
		{
			Contents originalContent;
			for ( int i = 0; i < argonList.Count; i++ )
			{
				originalContent = ( from x in originalList where x.Guid == argonList[ i ].Guid select x ).FirstOrDefault();
				argonList[ i ] = ArgonSync.MergeContentItem( originalContent, argonList[ i ] );
			}

			return argonList;
		}
				
        private static Contents MergeContentItem( Contents originalContent, Contents argonContent )
        {
            // Reloads the local item by Id, so the merge starts from the stored record rather than
            // the chunk's copy.
            originalContent = IntermediateServices.ContentService.GetOrLoad(originalContent.Id);

            argonContent.Id = originalContent.Id;
            // The server's Author is kept only when its MothershipId is 1; otherwise the local
            // author is restored.
            if (argonContent.Author.MothershipId != 1)
				argonContent.Author = originalContent.Author;
            argonContent.Locations = originalContent.Locations;
            argonContent.OldCategory = originalContent.OldCategory;
            argonContent.Channels = originalContent.Channels;

            // Identities from both sides are merged, then each one is pointed at the local Id.
            argonContent.ContentIdentities = IntermediateServices.ContentService.MergeContentIdentities( originalContent.ContentIdentities, argonContent.ContentIdentities );
            foreach ( var identity in argonContent.ContentIdentities )
            {
                identity.Content.Id = argonContent.Id;
            }
            // Local tags absent from the server's tags, compared with ContentToTagComparer, keep
            // the item unsynchronized so a later pass sends it again.
            var toBeRemovedTags = originalContent.Tags.Except( argonContent.Tags, new ZalviRa.Elements.Hydrogen.Helpers.ContentToTagComparer() ).ToList();
            if ( toBeRemovedTags.Count > 0 )
            {
                // must have a local tag that hasn't been synchronized
                argonContent.IsSynchronized = false;
            }
            else
            {
                argonContent.IsSynchronized = true;
            }
            // Tags are merged only after the flag is set, so the comparison above sees the
            // server's unmerged tags.
            argonContent.Tags = IntermediateServices.ContentService.MergeContentTags( originalContent.Tags, argonContent.Tags, argonContent );

            return argonContent;
        }
        #endregion
    }
}
