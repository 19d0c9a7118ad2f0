/*
 * Queries and edits content records, mixing NHibernate criteria over the mapped Contents entity
 * with raw SQL held in the constants below for tag intersection, top-tag ranking, location rows
 * and demo cleanup. Each query runs on the base class's CurrentSession, so it joins whatever
 * session and transaction the caller's context has open. ResetDemoRFA is different: it hands its
 * results to BatchDelete, which commits in a separate session. Raw SQL returns entities only where
 * AddEntity maps the content table's columns onto Contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    [Repository]
    public class HibernateContentDao : HibernateDao<Contents>, IContentDao
    {
        #region Query Strings

        /// <summary>
        /// Used by GetLikeFilename; the bound value carries the % wildcards, so the stored filename
        /// only has to contain it.
        /// </summary>
        private const string getLikeFilenameQuery = "SELECT * FROM content WHERE filename LIKE :filename";

        #region Content Locations
        /// <summary>
        /// In each location statement string.Format writes the content id into {0}, while the
        /// directory is bound as the :directory parameter.
        /// </summary>
        private const string newFileLocation = "INSERT INTO content_location (content_id, local_uri) VALUES({0}, :directory)";
        private const string deleteFileLocation = "DELETE FROM content_location WHERE content_id={0}";
        private const string updateFileLocation = "UPDATE content_location SET local_uri=:directory WHERE content_id={0}";
        private const string getContentLocation = "SELECT local_uri FROM content_location WHERE content_id={0}";
        #endregion

        /// <summary>
        /// Wraps the INTERSECT chain built by GetByTags_AND; {0} receives the whole chain, so the
        /// outer query returns full content rows for ids found in every branch.
        /// </summary>
        private const string MultiTermSearch_AND_base = "select * from content where id in ( {0} )";
        /// <summary>
        /// One branch per tag: {0} becomes the tag's index, giving parameter names :tag0, :tag1 and
        /// so on, which must match the names bound in GetByTags_AND.
        /// </summary>
        private const string MultiTermSearch_AND_child = "SELECT distinct ret.id FROM content ret " +
                            "INNER JOIN content_to_tag ctt ON ret.id=ctt.content_id " +
                            "INNER JOIN content_tag ct ON ctt.tag_id=ct.id " +
                            "WHERE  ct.value like :tag{0}";

        #region DEMO2013

        private const string DEMO_GetRFAContent = "SELECT ret.* FROM content ret inner join channel_to_content chtc on ret.id=chtc.content_id where chtc.channel_id=1021";
        private const string DEMO_SetDemoToHidden = "UPDATE content SET is_hidden=1 WHERE description like '%DEMO2013%'";
        private const string DEMO_DeleteRFAContent = "DELETE FROM content WHERE id in " +
                            "(" +
                            "SELECT ret.id FROM content ret inner join channel_to_content chtc on ret.id=chtc.content_id " +
                            "where chtc.channel_id=1021 " +
                            ")";
        #endregion

        private const string RemoveLocationsQuery = "DELETE FROM content_location WHERE local_uri like :location";

        private const string ImageHashSimilarity = "SELECT c.* FROM content c inner join " +
                                    "(" +
                                    "SELECT id, " +
                                    "((64 - dbo.BITCOUNT(dbo.ConvertToBase((CAST(image_hash as float) ^ CAST('{0}' as float)),2 ))) * 100 ) / 64.0  as similarity " +
                                    "FROM content WHERE image_hash > 0 " +
                                    ") as resultset " +
                                    "ON c.id=resultset.id " +
                                    "WHERE resultset.similarity > {1} " +
                                    "ORDER BY resultset.similarity DESC";

        /// <summary>
        /// {0} is the row count and {1} the channel id; only tag links with void = 0 are counted,
        /// and tags come back most used first. The _sqlite forms put the count in LIMIT because
        /// SQLite has no TOP.
        /// </summary>
        private const string TopNTagsPerChannel = "SELECT top {0} ct.value FROM content_to_tag ctt inner join content_tag ct ON ctt.tag_id=ct.id " +
                                    "where content_id in ( select content_id FROM channel_to_content where channel_id='{1}') AND ctt.void = 0 group by ct.value order by count(ct.value) desc";

        private const string TopNTagsPerChannel_sqlite = "SELECT ct.value FROM content_to_tag ctt inner join content_tag ct ON ctt.tag_id=ct.id " +
                            "where content_id in ( select content_id FROM channel_to_content where channel_id='{1}') AND ctt.void = 0 group by ct.value order by count(ct.value) desc LIMIT {0}";

        /// <summary>
        /// The _all forms drop the row limit, so the channel id moves to {0}.
        /// </summary>
        private const string TopNTagsPerChannel_all = "SELECT ct.value FROM content_to_tag ctt inner join content_tag ct ON ctt.tag_id=ct.id " +
                                    "where content_id in ( select content_id FROM channel_to_content where channel_id='{0}') AND ctt.void = 0 group by ct.value order by count(ct.value) desc";

        private const string TopNTagsPerChannel_sqlite_all = "SELECT ct.value FROM content_to_tag ctt inner join content_tag ct ON ctt.tag_id=ct.id " +
                            "where content_id in ( select content_id FROM channel_to_content where channel_id='{0}') AND ctt.void = 0 group by ct.value order by count(ct.value) desc";


        #endregion
        [Obsolete("Remove from Content.Locations list", true)]
        public void RemoveLocations(string location)
        {
            // For location "/media" the bound pattern is "/media%", so rows for /media/a and for
            // /media2 are both removed.
            CurrentSession.CreateSQLQuery(RemoveLocationsQuery)
                .SetParameter("location", location + "%")
                .ExecuteUpdate();
        }

        /// <summary>
        /// The two lookup paths follow different rules: forRAS runs raw SQL with LIKE and skips
        /// hidden rows, while the default path matches Guid exactly and includes hidden content.
        /// Both return an empty list when nothing matches.
        /// </summary>
        public IList<Contents> GetByGuid(string guid, bool forRAS=false)
        {
            IList<Contents> returnList = null;

            if (forRAS)
            {
                // For export manager performance
                string linqStr = "SELECT * FROM content WHERE guid like :guid AND is_hidden=0";
                // The guid is bound unchanged, so LIKE acts as an equality test unless the caller
                // puts % or _ in it.
                returnList = CurrentSession.CreateSQLQuery(linqStr)
                                         .AddEntity(typeof(Contents))
                                         .SetParameter("guid", guid)
                                         .List<Contents>();

            }
            else
            {
                returnList = CurrentSession.CreateCriteria<Contents>()
                             .Add(Restrictions.Eq("Guid", guid))
                             .List<Contents>();
            }
 
            return returnList;
        }

        /// <summary>
        /// Obsolete with error set to true, so any call site fails to compile.
        /// </summary>
        [Obsolete("Use GetByGuid(string location)", true)]
        [Transaction(ReadOnly = true)]
        public Contents GetByGuidReadOnly(string guid)
        {
            try
            {
                // Select fetch mode loads each listed association with its own query instead of a
                // join; UniqueResult throws when more than one row shares the guid, and the catch
                // turns that into null.
                Contents returnObj = CurrentSession.CreateCriteria<Contents>()
                                .Add(Restrictions.Eq("Guid", guid))
                                    .SetFetchMode("Author", global::NHibernate.FetchMode.Select)
                                    .SetFetchMode("Locations", global::NHibernate.FetchMode.Select)
                                    .SetFetchMode("Channels", global::NHibernate.FetchMode.Select)
                                    .SetFetchMode("Locations", global::NHibernate.FetchMode.Select)
                                    .SetFetchMode("Category", global::NHibernate.FetchMode.Select)
                                    .SetFetchMode("ContentType", global::NHibernate.FetchMode.Select)
                                    .SetFetchMode("OldCategory", global::NHibernate.FetchMode.Select)
                                .UniqueResult<Contents>();

                // Evicting detaches the result, so later edits to it are not written at flush.
                CurrentSession.Evict(returnObj);
                return returnObj;
            }
            catch (Exception)
            {
                return null;
            }
        }

 
        /// <summary>
        /// Returns the newest PublishDate
        /// this is useful for determining if a 
        /// client is out of sync with the remote
        /// server
        /// </summary>
        /// <returns></returns>
        public DateTime GetLastUpdated()
        {
            // On an empty table UniqueResult<DateTime> gives default(DateTime), DateTime.MinValue.
            DateTime mostRecentDate = CurrentSession.CreateCriteria<Contents>()
                .AddOrder(Order.Desc(Projections.Property("PublishDate")))
                .SetMaxResults(1)
                .SetProjection(Projections.Property("PublishDate"))
                .UniqueResult<DateTime>();
            
            return mostRecentDate;
        }

        [Obsolete("Not recommended method to identify Content objects", true)]
        public IList<Contents> GetByFilename(string filename)
        {
            try
            {
                // Exact match on Filename; any query failure is swallowed and reported as null
                // rather than an empty list.
                IList<Contents> retVal = CurrentSession.CreateCriteria<Contents>()
                                    .Add(Restrictions.Eq("Filename", filename))
                                    .List<Contents>();
                return retVal;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Finds content whose filename contains the given name
        /// without its prefix and extension
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        [Obsolete("Not recommended method to identify Content objects", true)]
        public IList<Contents> GetLikeFilename(string filename)
        {
            // Strips through the first underscore and then from the last dot: "abc_photo.jpg"
            // gives "photo" (IndexOf 3, then LastIndexOf 5). Without an underscore nothing is cut
            // here; without a dot Remove(-1) throws ArgumentOutOfRangeException.
            filename = filename.Remove(0, filename.IndexOf('_') + 1);
            filename = filename.Remove(filename.LastIndexOf('.'));

            return CurrentSession.CreateSQLQuery(getLikeFilenameQuery)
                .AddEntity(typeof(Contents))
                .SetParameter("filename", "%" + filename + "%")
                .List<Contents>();
        }



        public IList<Contents> GetAllLocalContent()
        {
            // The inner join on Locations keeps only content with at least one location flagged
            // IsLocal. The distinct root transformer collapses the repeated rows a content gets
            // when it has several such locations.
            return CurrentSession.CreateCriteria<Contents>()
            .CreateCriteria("Locations", global::NHibernate.SqlCommand.JoinType.InnerJoin)
                .Add(Restrictions.Eq("IsLocal", true))
            .SetResultTransformer(new global::NHibernate.Transform.DistinctRootEntityResultTransformer())
            .List<Contents>();
        }

        public IList<Contents> GetAllNonSynchronizedContent()
        {
            // Unlike GetAllZalviRaContent_ByStatus(false), this does not exclude hidden or
            // non-ZalviRa content.
            return CurrentSession.CreateCriteria<Contents>()
                    .Add(Restrictions.Eq("IsSynchronized", false))
            .List<Contents>();
        }

        public IList<Contents> GetAllZalviRaContent_ByStatus(bool IsSynchronized)
        {
            // Both branches require IsZalviRa true and IsHidden false; they differ only in whether
            // IsSynchronized must be true or false.
            if (IsSynchronized)
                return CurrentSession.CreateCriteria<Contents>()
                .Add(Restrictions.Eq("IsZalviRa", true))
                .Add(Restrictions.Eq("IsHidden", false))
                .Add(Restrictions.Eq("IsSynchronized", true))
                .List<Contents>();
        
            return CurrentSession.CreateCriteria<Contents>()
            .Add(Restrictions.Eq("IsZalviRa", true))
            .Add(Restrictions.Eq("IsHidden", false))
            .Add(Restrictions.Eq("IsSynchronized", false))
            .List<Contents>();
        }

        public IList<string> GetTopTags(Channel channel, int maxResults, bool sqlite=false)
        {
            string query = "";

            // Zero or a negative count selects the unbounded query. For maxResults 5 and channel
            // id 7 the server form reads SELECT top 5 ... channel_id='7', and the sqlite form ends
            // in LIMIT 5.
            if (maxResults <= 0) 
            {
                query = string.Format(TopNTagsPerChannel_all, channel.Id);

                if (sqlite)
                    query = string.Format(TopNTagsPerChannel_sqlite_all, channel.Id);
            }
            else
            {
                query = string.Format(TopNTagsPerChannel, maxResults, channel.Id);

                if (sqlite)
                    query = string.Format(TopNTagsPerChannel_sqlite, maxResults, channel.Id);
            }

             // Each row is a single tag value column, so List<string> receives the values
             // directly.
             IList<string> retList = CurrentSession.CreateSQLQuery(query).List<string>();
            return retList;
        }

        public IList<Contents> GetRecentContent(DateTime SinceThisDate)
        {
            // Gt is strict: content published exactly at SinceThisDate is left out, so passing
            // GetLastUpdated's result returns only later items.
            IList<Contents> retList = CurrentSession.CreateCriteria<Contents>()
                                        .Add(Restrictions.Gt("PublishDate", SinceThisDate))
                                        .List<Contents>();
            return retList;
        }

        public IList<Contents> GetByTag(string tag)
        {
            IList<Contents> retList = new List<Contents>();

           // Walks Tags to the ContentTag entity and compares its Value exactly, without the
           // lowercasing GetTag applies.
           retList = CurrentSession.CreateCriteria<Contents>()
            .CreateCriteria("Tags", global::NHibernate.SqlCommand.JoinType.InnerJoin)
            .CreateCriteria("ContentTag")
            .Add(Restrictions.Eq("Value", tag))
            .List<Contents>();

           return retList;
        }

        /////////////////////////////////////////////////////////
        /// // \\ WORKING WITH MULTIPLE TERM SEARCH //
        /// /////////////////////////////////////////////
        public IList<Contents> GetByTags_AND(List<string> tags)
        {
            IList<Contents> retList = new List<Contents>();

            string combinedString = "";

            // For tags ["red","car"] the loop builds branch0 INTERSECT branch1, and the base query
            // becomes select * from content where id in ( branch0 INTERSECT branch1 ). Only
            // content carrying both tags is returned.
            for (int x = 0; x < tags.Count; x++)
            {
                if (x > 0)
                    combinedString += " INTERSECT " + string.Format(MultiTermSearch_AND_child, x);
                else
                    combinedString += string.Format(MultiTermSearch_AND_child, x);
            }

            string query = string.Format(MultiTermSearch_AND_base, combinedString);
            ISQLQuery sqlQuery = CurrentSession.CreateSQLQuery(query);
            // Binds each tag to the :tagN name used in the matching branch; the values reach LIKE
            // as given, so a % inside a tag widens its branch.
            for (int x = 0; x < tags.Count; x++)
                sqlQuery.SetParameter("tag" + x, tags[x]);
            retList = sqlQuery
                .AddEntity(typeof(Contents))
                .List<Contents>();

            return retList;
        }

        public IList<Contents> GetByTags_OR(List<string> tags)
        {
            IList<Contents> retList = new List<Contents>();

            // Any one tag in the list is enough. No distinct transformer is set here, so content
            // matched through several listed tags can appear more than once.
            retList = CurrentSession.CreateCriteria<Contents>()
                        .CreateCriteria("Tags", global::NHibernate.SqlCommand.JoinType.InnerJoin)
                        .CreateCriteria("ContentTag")
                        .Add(Restrictions.In("Value", tags))
                        .List<Contents>();

            return retList;
        }

        public ContentTag GetTag(string tag)
        {
            // The search value is lowercased and trimmed, so " Red " is searched as "red"; a null
            // tag throws NullReferenceException before the query runs.
            ContentTag retVal = CurrentSession.CreateCriteria<ContentTag>()
                               .Add(Restrictions.Eq("Value", tag.ToLower().Trim()))
                                .SetMaxResults(1)
                               .UniqueResult<ContentTag>();
            return retVal;
        }



        #region Content Locations

        /// <summary>
        /// Adds location string to the database, associating a 
        /// local file with the Content object in the database
        /// </summary>
        /// <param name="content"></param>
        /// <param name="directory"></param>
        [Obsolete("Add to Contents.Locations list", true)]
        public void NewContentLocation(Contents content, string directory = "")
        {
            // Inserts a new row rather than replacing one, so two calls for one content leave two
            // location rows.
            CurrentSession.CreateSQLQuery(
                string.Format(newFileLocation, content.Id)
                )
                .SetParameter("directory", directory)
                .ExecuteUpdate();
        }

        [Obsolete("Adjust Contents.Locations list", true)]
        public void UpdateContentLocation(Contents content, string directory)
        {
            // Updates every location row of the content, not one chosen row.
            CurrentSession.CreateSQLQuery(string.Format(updateFileLocation, content.Id) )
                .SetParameter("directory", directory)
                .ExecuteUpdate();
        }

        [Obsolete("Remove from Contents.Locations list", true)]
        public void DeleteContentLocation(Contents content)
        {
            // Removes all location rows for the content's id.
            CurrentSession.CreateSQLQuery(string.Format(deleteFileLocation, content.Id))
                .ExecuteUpdate();
        }

        [Obsolete("Retrieve from the content object", true)]
        public string GetContentLocation(Contents Content)
        {
            // Takes the first local_uri row; the as cast gives null when the content has no
            // location row.
            return CurrentSession.CreateSQLQuery(
                string.Format(getContentLocation, Content.Id)
                ).SetMaxResults(1).UniqueResult() as String;
        }

        #endregion


        #region DEMO setup
        /// <summary>
        /// Returns a list of demo content
        /// </summary>
        /// <returns></returns>
        [Obsolete("DEPRECATED: Demo function", true)]
        public IList<Contents> GetContent_DEMO()
        {
            IList<Contents> retList = CurrentSession.CreateCriteria<Contents>()
                                        .Add(Restrictions.Like("Description", "%DEMO2013%") )
                                        .List<Contents>();
            return retList;
        }


        /// <summary>
        ///  For DEMO2013 purposes ONLY
        /// </summary>
        [Obsolete("DEPRECATED: Demo function", true)]
        public void ResetDemo()
        {
            // Hides matching content in place by setting is_hidden rather than deleting it.
            CurrentSession.CreateSQLQuery(DEMO_SetDemoToHidden).ExecuteUpdate();
        }

        [Obsolete("DEPRECATED: Demo function", true)]
        public void ResetDemoRFA()
        {
            // The rows are loaded into the current session but deleted by BatchDelete in its own
            // new session and transaction, which commits on its own.
            IList<Contents> retList = CurrentSession.CreateSQLQuery(DEMO_GetRFAContent).AddEntity(typeof(Contents)).List<Contents>();
            BatchDelete(retList);
        }

        #endregion


        /// <summary>
        /// Used for Export Manager Emulation for Searching 
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public IList<string> GetContentGuidsForChannel(Channel channel)
        {

            // Inner join on Channels with the Guid restriction applied to the joined channel, so
            // only content linked to that channel qualifies.
            IList<string> retVal = CurrentSession.CreateCriteria<Contents>()
            .CreateCriteria("Channels", global::NHibernate.SqlCommand.JoinType.InnerJoin)
                .Add(Restrictions.Eq("Guid", channel.Guid))
            .SetResultTransformer(new global::NHibernate.Transform.DistinctRootEntityResultTransformer())
            .SetProjection(Projections.Property("Guid"))
            .List<string>();

            return retVal;
        }
    }
}
