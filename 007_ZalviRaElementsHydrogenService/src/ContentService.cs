/*
 * Mediates between callers and the content data-access object. It queries content records, matches
 * a file on disk to its record, works out which tags are new, and creates, updates, merges or
 * deletes content in batches. Every method except GetNewTags carries a Spring transaction
 * attribute, read-only for queries. GetContent reads a GUID from the file, then narrows several
 * records by hash and size. GetNewTags diffs tag lists and resolves ids through GetTag. The batch
 * writers log the exception message before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;
using ZalviRa.Elements.Mercury.Core;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class ContentService : Service<Contents, int>, IContentService, IService<Contents, int>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ContentService));

        public IContentDao ContentDao
        {
            get { return Dao as IContentDao; }
            set { Dao = value; }
        }

        public IContentToTagDao TagDao { get; set; }

        public ContentTagService ContentTagService { get; set; }
        /// <summary>
        /// Returns the date of the last content update.
        /// </summary>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public DateTime GetLastUpdated()
        {
            return ContentDao.GetLastUpdated();
        }

        /// <summary>
        /// Returns a content knowing its unique primary resource ID.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="contentGuid">The unique identifier of a primary resource.</param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public Domain.Contents GetContentByGuid(string contentGuid)
        {
            Domain.Contents content = null;

            var res = ContentDao.GetByGuid(contentGuid, false);
            // A null result and an empty list both leave content null, so callers get null rather
            // than an exception when no record has the GUID.
            if (res != null && res.Count > 0)
            {
                content = res.FirstOrDefault();
            }

            return content;
        }

        [Transaction(ReadOnly = true)]
        public IList<Domain.Contents> GetContent_NonSynchronized(bool includeNonRpc = false)
        {
            var content = ContentDao.GetAllNonSynchronizedContent();

            // By default only records whose Filename ends in .rpc, ignoring case, are kept; for
            // example Intro.RPC stays and intro.txt is dropped.
            if (!includeNonRpc)
            {

                content = content.Where(x => x.Filename.ToLower().EndsWith(".rpc")).ToList();
            }
            return content;
        }

        [Transaction(ReadOnly = true)]
        public IList<Contents> GetAllZalviRaContent_ByStatus(bool IsSynchronized)
        {
            return this.ContentDao.GetAllZalviRaContent_ByStatus(IsSynchronized);
        }

        [Transaction(ReadOnly = true)]
        public Contents GetContent(FileInfo fileInfo)
        {
            if (fileInfo == null) return null;

            var guid = string.Empty;
            // If the GUID cannot be read, the error is logged and the lookup below still runs with
            // guid left as the empty string.
            try
            {
                guid = RPCAccessor.GetGUID(fileInfo.FullName);
            }
            catch (Exception ex)
            {
                log.Error("Couldn't retrieve type for " + fileInfo.FullName + " Exception: " + ex.Message);
            }

            var contentList = ContentDao.GetByGuid(guid, false);


            Domain.Contents content = null;
            if (contentList != null)
            {
                // Exactly one match is returned as is. Zero or several matches fall through to the
                // hash and size checks; with zero matches each check finds nothing and the warning
                // below is logged.
                if (contentList.Count == 1)
                    content = contentList[0];
                else
                {
                    //SHA1 check....
                    var sha1 = string.Empty;
                    using (var inputStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
                    {
                        // The hash is rendered as uppercase hex with BitConverter's dashes
                        // removed, e.g. 0A-1B-... becomes 0A1B.... Sha1 is then compared with
                        // case-sensitive ==, so a stored lowercase hash never matches.
                        sha1 = BitConverter.ToString(new System.Security.Cryptography.SHA1CryptoServiceProvider().ComputeHash(inputStream)).Replace("-", "");
                    }

                    content = contentList.FirstOrDefault(x => x.Sha1 == sha1);

                    if (content == null)
                    {
                        // Without a hash match, the first record whose FileSize equals the file's
                        // length in bytes is taken.
                        content = contentList.FirstOrDefault(x => x.FileSize == fileInfo.Length);
                        if (content == null)
                        {
                            // As a last resort a record with FileSize 0 is taken and its size
                            // filled in from the file. The change is made only on the returned
                            // object, since nothing here saves it.
                            content = contentList.FirstOrDefault(x => x.FileSize == 0);
                            if (content != null)
                            {
                                content.FileSize = (int)fileInfo.Length;
                            }
                            else log.Warn(string.Format("File does not exist in database - {0}.", fileInfo.FullName));
                        }
                    }
                }
            }
            return content;
        }

        [Transaction(ReadOnly = true)]
        public IList<string> GetTopTagsForChannel(Domain.Channel channel, int maxResults, bool sqlite = false)
        {
            // The sqlite flag is passed straight to the dao's GetTopTags along with the channel
            // and the result cap.
            return ContentDao.GetTopTags(channel, maxResults, sqlite);
        }

        [Transaction(ReadOnly = true)]
        public IList<Contents> GetAllLocalContent()
        {
            return ContentDao.GetAllLocalContent();
        }

        [Transaction(ReadOnly = true)]
        public ContentTag GetTag(string tag)
        {
            return ContentDao.GetTag(tag);
        }

        /// <summary>
        /// Returns the incoming tags that ContentTagComparer does not match to any tag in
        /// masterTagList, treating a null master list as empty. Except also drops duplicates among
        /// the incoming tags. Each returned tag gets its Id from GetTag by Value, or 0 when no
        /// stored tag exists; these are the caller's own objects, changed in place. Example:
        /// incoming a and b, master a, stored b with Id 7 gives a list holding b with Id 7.
        /// </summary>
        public List<ContentTag> GetNewTags(List<ContentTag> incomingTags, List<ContentTag> masterTagList)
        {
            if (masterTagList == null) masterTagList = new List<ContentTag>();
            //by using the ContentTagComparer we avoid having to re-inject tags that are already in the database
            //the only additional overhead is having to retrieve the inserted tag id
            var newTagsList = incomingTags.Except(masterTagList, new ContentTagComparer()).ToList(); ;

            Domain.ContentTag temp;
            foreach (var newTag in newTagsList)
            {
                temp = GetTag(newTag.Value);
                if (temp == null)
                {
                    newTag.Id = 0;
                }
                else
                {
                    newTag.Id = temp.Id;
                }
            }
            return newTagsList;
        }

        /// <summary>
        /// Returns all content records that have been updated on or after sinceThisDate.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="sinceThisDate">The cutoff datetime.</param>
        /// <returns>A list of content records that have been updated on or after the cutoff datetime.</returns>
        [Transaction(ReadOnly = true)]
        public IList<Contents> GetRecentContent(DateTime sinceThisDate)
        {
            return ContentDao.GetRecentContent(sinceThisDate);
        }

        /// <summary>
        /// Gets the content for a specific tag.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="tag">The name of the tag.</param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public IList<Contents> GetByTag(string tag)
        {
            return ContentDao.GetByTag(tag);
        }

        [Transaction(ReadOnly = true)]
        public IList<Contents> GetByTags_OR(List<string> tags)
        {
            return ContentDao.GetByTags_OR(tags);
        }

        [Transaction(ReadOnly = true)]
        public IList<Contents> GetByTags_AND(List<string> tags)
        {
            return ContentDao.GetByTags_AND(tags);
        }

        [Transaction]
        public Contents Merge(Contents content)
        {
            return ContentDao.Merge(content);
        }

        [Transaction]
        public void BatchCreate(IList<Contents> contents)
        {
            try
            {
                ContentDao.BatchSave(contents);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                throw ex;
            }
        }

        [Transaction]
        public void BatchCreate(IList<Contents> contents, Accounts author)
        {
            // The author is assigned to every record before the batch save, so the records keep it
            // even if the save then fails.
            foreach (Contents content in contents)
            {
                content.Author = author;
            }

            try
            {
                ContentDao.BatchSave(contents);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// luceneIndex is passed to the dao unchanged; the author overload below always passes
        /// false.
        /// </summary>
        [Transaction]
        public void BatchUpdate(IList<Contents> contents, bool luceneIndex = false)
        {
            try
            {
                ContentDao.BatchUpdate(contents, luceneIndex);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                throw;
            }
        }

        [Transaction]
        public void BatchUpdate(IList<Contents> contents, Accounts author)
        {
            foreach (Contents content in contents)
            {
                content.Author = author;
            }

            try
            {
                ContentDao.BatchUpdate(contents, false);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                throw;
            }
        }

        [Transaction]
        public IList<Contents> BatchMerge(IList<Contents> collection)
        {
            try
            {
                // The dao's merged list is returned; on failure the message is logged and the
                // exception rethrown.
                return ContentDao.BatchMerge(collection);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                throw;
            }
        }

        [Transaction]
        public void BatchDelete(IList<Contents> contents)
        {

            try
            {
                ContentDao.BatchDelete(contents);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                throw ex;
            }
        }

        [Transaction]
        public void RemoveLocations(string path)
        {
            ContentDao.RemoveLocations(path);
        }
    }
}
