/*
 * Wraps the data-layer services behind static methods. Each method hands a delegate to TxProcessor
 * under a service key string such as "ContentService" rather than calling a service directly. The
 * delegate receives a service object and an argument array, casts the service to the matching
 * interface and writes its result into a local captured by the closure, which the wrapper then
 * returns. If the delegate has not assigned that local by the time Add returns, callers get its
 * initial value: null, 0, an empty list, a new object or DateTime.MinValue. Methods routed through
 * AddAsync return nothing, and error handling differs from method to method.
 */
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Service;
using Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;

using System.Threading;

namespace ZalviRa.Dashboard.Utility
{
    public static class IntermediateServices
    {
        /// <summary>
        /// One static logger is shared by every nested class, and the delegates log through it too,
        /// so their messages carry this class's logger name whichever thread runs them.
        /// </summary>
        static ILog log = LogManager.GetLogger(typeof(IntermediateServices));

        /// <summary>
        /// Forwards the wait flag unchanged to TxProcessor.End; no other work is done here.
        /// </summary>
        public static void End(bool wait)
        {
            TxProcessor.End(wait);
        }

        #region IService Methods

        /// <summary>
        /// Uses three service keys. Most methods use "ContentService". Hashing, identity merge and
        /// lookup by identity use "ContentIdentityService". Tag merge and tag creation use
        /// "ContentTagService". Each delegate casts to the interface that matches its key.
        /// </summary>
        public static class ContentService
        {
            public static IList<Contents> GetAll()
            {
                // Null is returned unchanged if the delegate never assigns ret, so callers must be
                // ready for null as well as an empty list.
                IList<Contents> ret = null;
                TxProcessor.Add("ContentService", (service, args) => { ret = ((IContentService)service).GetAll(); });
                return ret;
            }
            public static IList<Contents> GetAllContent_NonSynchronized()
            {
                IList<Contents> ret = null;
                TxProcessor.Add("ContentService", (service, args) => { ret = ((IContentService)service).GetContent_NonSynchronized(); });
                return ret;
            }
            /// <summary>
            /// isSynchronized is captured by the closure and passed straight to
            /// GetAllZalviRaContent_ByStatus; the wrapper does no filtering of its own.
            /// </summary>
            public static IList<Contents> GetAllZalviRaContent(bool isSynchronized)
            {
                IList<Contents> ret = null;
                TxProcessor.Add("ContentService",
                    (service, args) => { ret = ((IContentService)service).GetAllZalviRaContent_ByStatus(isSynchronized); });
                return ret;
            }
            public static IList<string> GetTopTagsPerChannel(Channel channel, int maxResults = 0)
            {
                IList<string> tags = null;
                TxProcessor.Add("ContentService",
                    (service, args) =>
                    {
                        // The as operator gives null instead of throwing when the service is not
                        // an IContentService. A mismatched service under this key therefore fails
                        // as a NullReferenceException on the next line rather than an
                        // InvalidCastException.
                        var svc = service as IContentService;
                        // maxResults defaults to 0 and is forwarded as is, and the third argument
                        // is fixed at true; what those values mean is decided by the service.
                        tags = svc.GetTopTagsForChannel(channel, maxResults, true);
                    });
                return tags;
            }

            public static IList<Contents> GetAllLocalContent()
            {
                IList<Contents> ret = null;
                // Same pattern as GetAll: null is returned if nothing assigns ret.
                TxProcessor.Add("ContentService",
                  (service, args) => { ret = ((IContentService)service).GetAllLocalContent(); });
                return ret;
            }
            public static Contents GetContent(FileInfo file,bool getAll=true)
            {
                Contents contents = null;
                TxProcessor.Add("ContentService",
                  (service, args) => { contents = ((IContentService)service).GetContent(file); });
                return contents;
            }
            /// <summary>
            /// The guid string is passed through without checks, so null or empty values reach the
            /// service unchanged.
            /// </summary>
            public static Contents GetContentByGuid(string guid)
            {
                Contents contents = null;
                TxProcessor.Add("ContentService", 
                                (service, args) => {contents = ((IContentService)service).GetContentByGuid(guid);});
                return contents;
            }
            /// <summary>
            /// Load is tried first, and Get is used only when an exception from the Load delegate
            /// escapes Add. If Add reports the failure some other way, no fallback happens and c
            /// stays null.
            /// </summary>
            public static Contents GetOrLoad(int id)
            {
                Contents c = null;
                try
                {
                    TxProcessor.Add("ContentService",
                      (service, args) => { c = ((IContentService)service).Load(id); });
                }
                catch (Exception)
                {
                    // The caught exception is not captured, so this fixed Debug message is the
                    // only record of the failed Load.
                    log.Debug("Load failed; Get object instead");
                    // The fallback is a second, separate Add on the same key, and an exception
                    // from it propagates to the caller uncaught.
                    TxProcessor.Add("ContentService",
                         (service, args) => { c = ((IContentService)service).Get(id); });
                }
                return c;
            }

            /// <summary>
            /// ComputeHash's return value is not read. The wrapper returns the same content
            /// reference it received, so any hash the service records shows up only through changes
            /// made to that object.
            /// </summary>
            public static Contents ComputeHash(Contents content, FileInfo fileInfo, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
            {
                TxProcessor.Add("ContentIdentityService", (service, args) => { ((IContentIdentityService)service).ComputeHash(content, fileInfo, idSourceType,idHashMethodType); });
                return content;
            }
            public static ICollection<ContentIdentity> MergeContentIdentities(ICollection<ContentIdentity> master, ICollection<ContentIdentity> toBeMerged)
            {
                // Starts as an empty list, so a caller receives a non-null collection when the
                // delegate does not assign a result; otherwise the service's collection replaces
                // it.
                ICollection<ContentIdentity> ret = new List<ContentIdentity>();
                TxProcessor.Add("ContentIdentityService", (service, args) => { ret = ((IContentIdentityService)service).MergeContentIdentities(master, toBeMerged); });
                return ret;
            }

            public static ICollection<ContentToTag> MergeContentTags(ICollection<ContentToTag> master, ICollection<ContentToTag> toBeMerged,Contents content)
            {
                ICollection<ContentToTag> ret = new List<ContentToTag>();
                // Calls the tag service's MergeTagsAtClient, passing content alongside the master
                // and toBeMerged collections as the same references the caller supplied.
                TxProcessor.Add("ContentTagService", (service, args) => { ret = ((IContentTagService)service).MergeTagsAtClient(master, toBeMerged, content); });
                return ret;
            }
            /// <summary>
            /// The two FindContent overloads differ only in the first argument, a string value or a
            /// FileInfo, each sent with the given source type and hash method. Both return null
            /// when no match is assigned.
            /// </summary>
            public static Contents FindContent(string value, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod)
            {
                Contents ret = null;
                TxProcessor.Add("ContentIdentityService",
                    (service, args) => { ret = ((IContentIdentityService)service).FindContent(value,idSourceType,idHashMethod); });
                return ret;
            }
            public static Contents FindContent(FileInfo fileInfo, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethodType)
            {
                Contents ret = null;
                TxProcessor.Add("ContentIdentityService",
                    (service, args) => { ret = ((IContentIdentityService)service).FindContent(fileInfo, idSourceType, idHashMethodType); });
                return ret;
            }
            public static ContentTag GetTag(string tag)
            {
                // Returns null when the delegate does not assign a tag; the tag text is passed
                // through unchanged.
                ContentTag cTag = null;
                TxProcessor.Add("ContentService",
                    (service, args) => { cTag = ((IContentService)service).GetTag(tag); });
                return cTag;
            }
            /// <summary>
            /// Returns the id that the service's Create gives back, or 0 if the delegate does not
            /// assign it.
            /// </summary>
            public static int Create(ContentTag tag)
            {
                int id = 0;
                TxProcessor.Add("ContentTagService",
                    (service, args) => { id = ((IContentTagService)service).Create(tag); });
                return id;
            }

            public static Contents Load(int id)
            {
                // Unlike GetOrLoad, this has no fallback to Get. Its default is a new empty
                // Contents rather than null, so a caller whose delegate never assigned a result
                // still receives a non-null object.
                Contents ret = new Contents();
                TxProcessor.Add("ContentService",
                    (service, args) => { ret = ((IContentService)service).Load(id); });
                return ret;
            }
            public static DateTime GetLastUpdated()
            {
                // DateTime.MinValue is returned when the delegate does not assign a value, so
                // comparisons against it treat everything as newer.
                DateTime ret = DateTime.MinValue;
                TxProcessor.Add("ContentService",
                    (service, args) => { ret = ((IContentService)service).GetLastUpdated(); });
                return ret;
            }
            public static void Update(Contents content)
            {
                // Exceptions that Add propagates are logged at Debug and then rethrown to the
                // caller.
                try
                {
                    TxProcessor.Add("ContentService", (service, args) => {
                        // Both log lines run inside the delegate, so ManagedThreadId records the
                        // thread executing it, which need not be the caller's. A null content
                        // throws at content.Title before the service's Update is reached.
                        log.Debug("ThreadID " + Thread.CurrentThread.ManagedThreadId + " has begun to Update for title " + content.Title);
                        log.Debug(String.Format("Update Content. {0}", content.ToString()));
                        ((IContentService)service).Update(content);
                    });

                }
                catch(Exception e)
                {
                    log.Debug(string.Format("Single item update error {0}", e.ToString()));
                    throw;
                }
            }
            /// <summary>
            /// Errors are logged at Debug and then rethrown to the caller.
            /// </summary>
            public static Contents Merge(Contents content)
            {
                // Starts as a new Contents, so the result is non-null if the delegate never
                // assigns it; otherwise it is whatever the service's Merge returns.
                Contents returnContent = new Contents();
                try
                {
                    TxProcessor.Add("ContentService", (service, args) =>
                    {
                        log.Debug("ThreadID " + Thread.CurrentThread.ManagedThreadId + " has begun to Merge for title " + content.Title);
                        log.Debug(String.Format("Update Content. {0}", content.ToString()));
                        returnContent = ((IContentService)service).Merge(content);
                    });
                }
                catch (Exception e)
                {
                    log.Debug(string.Format("Single item merge error {0}", e.ToString()));
                    throw;
                }
                return returnContent;
            }
            public static int Create(Contents content)
            {
                // Failures are logged at Debug and swallowed here, unlike Update and Merge, which
                // rethrow. A caller sees 0 whenever Create never returned an id, so 0 is the only
                // failure signal.
                int retId = 0;
                
                try
                {
                    TxProcessor.Add("ContentService", (service, args) => {
                        log.Debug(String.Format("Create Content. {0}", content.ToString()));
                      retId =   ((IContentService)service).Create(content);
                    });
                }
                catch (Exception e)
                {
                    log.Debug(string.Format("Single item create error {0}", e.ToString()));
                }
                return retId;
            }
            /// <summary>
            /// Errors are logged at Debug and not rethrown, so a failed batch looks the same as a
            /// successful one to the caller. luceneIndex defaults to false and is passed through to
            /// the service.
            /// </summary>
            public static void BatchUpdate(IList<Contents> localContentToUpdate,bool luceneIndex=false)
            {              
                try
                {
                    TxProcessor.Add("ContentService", (service, args) =>
                    {
                        log.Debug("Batch Update Content");
                        // Each item's ToString is logged before the service call. A null list or a
                        // null element therefore throws in this loop, and BatchUpdate is never
                        // reached for any item.
                        foreach (var content in localContentToUpdate)
                        {
                            log.Debug(String.Format("Batch Update Content loop. {0}", content.ToString()));
                        }
                        ((IContentService)service).BatchUpdate(localContentToUpdate,luceneIndex);
                    });
                }
                catch (Exception e)
                {
                    log.Debug(string.Format("Batch update error {0}", e.ToString()));
                }
            }
            /// <summary>
            /// Behaves like the overload above, but forwards the account in place of luceneIndex;
            /// errors are likewise logged and swallowed.
            /// </summary>
            public static void BatchUpdate(IList<Contents> localContentToUpdate, Accounts currentUser)
            {
                try
                {
                    TxProcessor.Add("ContentService", (service, args) => {
                        log.Debug("Batch Update Content");
                        // As in the other batch methods, a null list or element throws here before
                        // the service is called.
                        foreach (var content in localContentToUpdate)
                        {
                            log.Debug(String.Format("Batch Update Content loop. {0}", content.ToString()));
                        }
                        ((IContentService)service).BatchUpdate(localContentToUpdate,currentUser);
                    });
                }
                catch (Exception e)
                {
                    log.Debug(string.Format("Batch update error {0}", e.ToString()));
                }
            }
            /// <summary>
            /// Returns an empty list, not null, when the delegate does not assign a result or when
            /// an exception escaping Add is caught here. Otherwise it returns the list BatchMerge
            /// gave back.
            /// </summary>
            public static IList<Contents> BatchMerge(IList<Contents> localContentToUpdate)
            {
                IList<Contents> returnList = new List<Contents>();
                try
                {
                    TxProcessor.Add("ContentService", (service, args) =>
                    {
                        log.Debug("Batch Merge Content");
                        foreach (var content in localContentToUpdate)
                        {
                            log.Debug(String.Format("Batch Merge Content loop. {0}", content.ToString()));
                        }
                       returnList = ((IContentService)service).BatchMerge(localContentToUpdate);
                    });
                }
                catch (Exception e)
                {
                    log.Debug(string.Format("Batch merge error {0}", e.ToString()));
                }
                return returnList;
            }
            /// <summary>
            /// Errors are logged at Debug and then rethrown to the caller.
            /// </summary>
            public static void BatchCreate(IList<Contents> listOfContentsToCreate)
            {
                try
                {
                    TxProcessor.Add("ContentService", (service, args) => {
                        log.Debug("Batch Create Content");
                        foreach (var content in listOfContentsToCreate)
                        {
                            log.Debug(String.Format("Batch Create Content loop. {0}", content.ToString()));
                        }
                        ((IContentService)service).BatchCreate(listOfContentsToCreate);
                    });
                }
                catch (Exception e)
                {
                    log.Debug(string.Format("Batch create error {0}", e.ToString()));
                    throw;
                }
            }
            /// <summary>
            /// Unlike the single-argument overload above, errors here are logged at Debug and
            /// swallowed instead of rethrown.
            /// </summary>
            public static void BatchCreate(IList<Contents> listOfContentsToCreate,Accounts currentUser)
            {
                try
                {
                    TxProcessor.Add("ContentService", (service, args) => {
                        log.Debug("Batch Create Content");
                        foreach (var content in listOfContentsToCreate)
                        {
                            log.Debug(String.Format("Batch Create Content loop. {0}", content.ToString()));
                        }
                        ((IContentService)service).BatchCreate(listOfContentsToCreate,currentUser);
                    });
                }
                catch (Exception e)
                {
                    log.Debug(string.Format("Batch create error {0}", e.ToString()));
                }
            }
            /// <summary>
            /// No try block and no per-item logging: anything Add lets through reaches the caller
            /// directly.
            /// </summary>
            public static void BatchDelete(IList<Contents> localContentToDelete)
            {
                TxProcessor.Add("ContentService", (service, args) => { ((IContentService)service).BatchDelete(localContentToDelete); });
            }

            /// <summary>
            /// The path is passed unchanged to RemoveLocations.
            /// </summary>
            public static void RemoveLocations(string path)
            {
                TxProcessor.Add("ContentService", (service, args) => { ((IContentService)service).RemoveLocations(path); });
            }
        }

        public static class RegistryService
        {
            public static List<ClientApplications> GetAllClientStatuses()
            {
                // Defaults to an empty list, so callers get a non-null list even when nothing is
                // assigned; the delegate replaces it with the service's list.
                List<ClientApplications> allInstalled = new List<ClientApplications>();
                TxProcessor.Add("RegistryService",
             (service, args) => { allInstalled = ((IRegistryService)service).GetAllClientStatuses(); });
                return allInstalled;
            }

        }

        public static class PotentialContentService
        {
            public static PotentialContent GetByName(string name)
            {
                // A new PotentialContent is returned when no assignment happens, so a non-null
                // result does not by itself show that the name was found.
                PotentialContent ret=new PotentialContent();
                TxProcessor.Add("PotentialContentService",
                                (service, args) => { ret = ((IPotentialContentService)service).GetByName(name); });
                return ret;
            }

        }

        /// <summary>
        /// The three writes go through AddAsync and give no result back to the caller. Only
        /// GetByUser uses Add and returns a value, null when nothing is assigned.
        /// </summary>
        public static class LicenseLocalService
        {
            public static void DeleteByUser(int id)
            {
                TxProcessor.AddAsync("LicenseLocalService", (service, args) => { ((ILicenseLocalService)service).DeleteByUser(id); });
            }
            public static void Update(LicenseLocal licenseLocal)
            {
                TxProcessor.AddAsync("LicenseLocalService", (service, args) => { ((ILicenseLocalService)service).Update(licenseLocal); }); 
            }
            public static void Delete(LicenseLocal licenseLocal)
            {
                TxProcessor.AddAsync("LicenseLocalService", (service, args) => { ((ILicenseLocalService)service).Delete(licenseLocal); });
            }
            public static IList<LicenseLocal> GetByUser(int id)
            {
                IList<LicenseLocal> ret = null;
                TxProcessor.Add("LicenseLocalService",
                                (service, args) => { ret = ((ILicenseLocalService)service).GetByUser(id); });
                return ret;
            }

        }

        /// <summary>
        /// Posting, action logging and report updates go through AddAsync. The two reads use Add
        /// and catch errors inside their delegates.
        /// </summary>
        public static class ReportService
        {
            public static void PostPerformances(Accounts user)
            {
                TxProcessor.AddAsync("ReportService", (service, args) => { ((Elements.Hydrogen.Service.Sync.IReportService)service).PostPerformances(user); });
            }
            public static void LogAction(Elements.Hydrogen.Domain.Sync.AReportable2 reportable)
            {
                TxProcessor.AddAsync("ReportService", (service, args) => { ((Elements.Hydrogen.Service.Sync.IReportService)service).LogAction(reportable); });
            }
            public static void LogAction(Report report)
            {
                TxProcessor.AddAsync("ReportService", (service, args) => { ((Elements.Hydrogen.Service.Sync.IReportService)service).LogAction(report); });
            }
            public static Elements.Hydrogen.Domain.Sync.AReportable2 GetAReportable2(int index)
            {
                Elements.Hydrogen.Domain.Sync.AReportable2 ret = null;
                TxProcessor.Add("ReportService",
                                (service, args) => { try { ret = ((Elements.Hydrogen.Service.Sync.IReportService)service).GetAReportable(index); } catch (Exception e) { log.Error(e); }});
                return ret;
            }
            public static Report GetReport(int index)
            {
                Report ret = null;
                TxProcessor.Add("ReportService",
                                (service, args) => { try { ret = ((Elements.Hydrogen.Service.Sync.IReportService)service).GetReport(index); } catch (Exception e) { log.Error(e); } });
                return ret;
            }
            public static void UpdateReport(Report report)
            {
                TxProcessor.AddAsync("ReportService", (service, args) => { ((Elements.Hydrogen.Service.Sync.IReportService)service).UpdateReport(report); });
            }            
        }

        public static class ChannelService
        {
            public static Channel GetChannel(int id)
            {
                Channel ret = null;
                // The id is passed both as Add's trailing argument, which the delegate reads back
                // from args[0] into cid, and through the closure. The value sent to Get is the
                // captured id.
                TxProcessor.Add("ChannelService",
                                (service, args) => { var cid = (int)args[0]; ret = ((Elements.Hydrogen.Service.IChannelService)service).Get(id); }, id);
                return ret;
            }

            public static Channel GetChannel(string name)
            {
                Channel ret = null;
                // The name is likewise passed as a trailing argument, but the delegate reads only
                // the captured name.
                TxProcessor.Add("ChannelService",
                                (service, args) => { ret = ((Elements.Hydrogen.Service.IChannelService)service).Get(name); }, name);
                return ret;
            }

            public static IList<Channel> GetAll()
            {
                IList<Channel> ret = null;
                TxProcessor.Add("ChannelService", (service, args) => { ret = ((IChannelService)service).GetAll(); });
                return ret;
            }
            public static IList<Channel> GetFavorites()
            {
                IList<Channel> ret = null;
                TxProcessor.Add("ChannelService", (service, args) => { ret = ((IChannelService)service).GetFavoriteChannels(); });
                return ret;
            }
            public static IList<Channel> GetUnsynchronized()
            {
                IList<Channel> ret = null;
                TxProcessor.Add("ChannelService", (service, args) => { ret = ((IChannelService)service).GetUnsynchronizedChannels(); });
                return ret;
            }
            public static int Create(Channel channel)
            {
                // Returns 0 when the delegate does not assign the id that Create gives back.
                int ret = 0;
                TxProcessor.Add("ChannelService", (service, args) => { ret = ((IChannelService)service).Create(channel); });
                return ret;
            }
            public static void Update(Channel channel)
            {
                // No result and no local error handling; exceptions that Add lets through reach
                // the caller.
                TxProcessor.Add("ChannelService", (service, args) =>{((IChannelService)service).Update(channel);});
            }
           
            public static void BatchUpdate(IList<Channel> channels)
            {
                TxProcessor.Add("ChannelService", (service, args) => { ((IChannelService)service).BatchUpdate(channels); });
            }
            public static IList<ContentTag> GetAllTags(Channel channel)
            {
                IList<ContentTag> tags = null;
                // Returns null when nothing is assigned; the channel object is passed as given.
                TxProcessor.Add("ChannelService",
                                (service, args) => { tags = ((IChannelService)service).GetAllTags(channel); });
                return tags;
            }
        }

        public static class ContentCategoryService
        {
#region IService
            public static IList<ContentCategory> GetAll()
            {
                IList<ContentCategory> ret = null;
                TxProcessor.Add("ContentCategoryService", (service, args) => { ret = ((IContentCategoryService)service).GetAll(); });
                return ret;
            }
            public static ContentCategory GetByName(string categoryName)
            {
                ContentCategory ret = null;
                // Forwards categoryName to GetContentCategoryByName and returns null when nothing
                // is assigned.
                TxProcessor.Add("ContentCategoryService", (service, args) => { ret = ((IContentCategoryService)service).GetContentCategoryByName(categoryName); });
                return ret;
            }
#endregion
        }
        public static class OldContentCategoryService {
            public static IList<ContentOldCategory> GetAll()
            {
                IList<ContentOldCategory> ret = null;
                // This wrapper uses the "ContentOldCategoryService" key and the
                // IContentOldCategoryService interface.
                TxProcessor.Add("ContentOldCategoryService", (service, args) => { ret = ((IContentOldCategoryService)service).GetAll(); });
                return ret;
            }
            public static ContentOldCategory Create(string name)
            {
                ContentOldCategory ret = null;
                // Id is set to 0 before Create, and the id returned by Create is then used to read
                // the stored category back.
                ContentOldCategory category = new ContentOldCategory { Id = 0, Name = name };
                TxProcessor.Add("ContentOldCategoryService", (service, args) =>
                {
                    // Create and Get run in one delegate on the same service instance, so the
                    // result is the re-read record rather than the local object. If Create throws,
                    // Get is not reached and ret stays null.
                    var idsvc = ((IContentOldCategoryService)service);
                    int id = idsvc.Create(category);
                    ret = idsvc.Get(id);
                });
                return ret;
            }

        }

        public static class ContentTypeService
        {
            #region IService
            public static IList<ContentType> GetAll()
            {
                IList<ContentType> ret = null;
                // Returns null when the delegate does not assign the list.
                TxProcessor.Add("ContentTypeService", (service, args) => { ret = ((IContentTypeService)service).GetAll(); });
                return ret;
            }
            #endregion
        }

        public static class AccountService
        {
            #region IService Methods
            public static Accounts Get(int id)
            {
                Accounts ret = null;
                // Get(int) and GetAccount(int) below make the same service call and behave the
                // same way.
                TxProcessor.Add("AccountService", (service, args) => { ret = ((IAccountService)service).Get(id); });
                return ret;
            }

            public static IList<Accounts> GetAll()
            {
                IList<Accounts> ret = null;
                TxProcessor.Add("AccountService", (service, args) => { ret = ((IAccountService)service).GetAll(); });
                return ret;
            }
            #endregion
            #region IAccount Methods
            public static Accounts GetAccountByEmail(string email)
            {
                Accounts ret = null;
                TxProcessor.Add("AccountService", (service, args) => { ret = ((IAccountService)service).GetAccountByEmail(email); });
                return ret;
            }

            public static Accounts GetAccount(string email, string password)
            {
                Accounts ret = null;
                // email and password are passed through as given; no checks or transformations
                // happen here.
                TxProcessor.Add("AccountService", (service, args) => { ret = ((IAccountService)service).GetAccount(email, password); });
                return ret;
            }

            public static Accounts GetLastLoggedInUser(bool sqlite)
            {
                Accounts ret = null;
                // The sqlite flag is forwarded unchanged to GetRecentlyLoggedInUser.
                TxProcessor.Add("AccountService", (service, args) => { ret = ((IAccountService)service).GetRecentlyLoggedInUser(sqlite); });
                return ret;
            }
                public static int Create(Accounts account)
            {
                int ret = 0;
                // Returns 0 when the delegate does not assign the id from Create.
                TxProcessor.Add("AccountService", (service, args) => { ret = ((IAccountService)service).Create(account); });
                return ret;
            }

            public static Accounts GetAccount(int id)
            {
                Accounts ret = null;
                TxProcessor.Add("AccountService", (service, args) => { ret = ((IAccountService)service).Get(id); });
                return ret;
            }

            public static void Update(Accounts account)
            {
                // No result and no local error handling; the account is passed as given.
                TxProcessor.Add("AccountService", (service, args) => { ((IAccountService)service).Update(account); });
            }
            #endregion
        }

        #endregion
    }
}
