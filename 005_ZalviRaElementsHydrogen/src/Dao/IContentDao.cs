/*
 * Declares data access for Contents records, inheriting single and batch get, save, update, merge
 * and delete, and adding lookups by guid, filename pattern, date, tags, channel and
 * synchronization state.
 */
using System;
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IContentDao : IDao<Contents, int>, ISupportGet<Contents, int>,
                                    ISupportsDeleteDao<Contents>, ISupportsSave<Contents, int>, 
                                    ISupportBatchSave<Contents>, ISupportBatchDeleteDao<Contents>
    {        
        /// <summary>
        /// forRAS defaults to false, so callers passing only a guid get the default lookup; the
        /// list return type allows more than one match per guid.
        /// </summary>
        IList<Contents> GetByGuid(string guid, bool forRAS = false);
        DateTime GetLastUpdated();        

        IList<Contents> GetLikeFilename(string filename);
        IList<Contents> GetAllLocalContent();
        IList<Contents> GetRecentContent(DateTime SinceThisDate);

        IList<Contents> GetByTag(string tag);
        /// <summary>
        /// The OR and AND variants take the same List of tag strings, so callers pick the combining
        /// rule by method name.
        /// </summary>
        IList<Contents> GetByTags_OR(List<string> tags);
        IList<Contents> GetByTags_AND(List<string> tags);
        
        // Local Location
        void RemoveLocations(string location);

        IList<string> GetTopTags(Channel channel, int maxResults, bool sqlite = false);
        ContentTag GetTag(string tag);

        IList<string> GetContentGuidsForChannel(Channel channel);
        IList<Contents> GetAllNonSynchronizedContent();
        IList<Contents> GetAllZalviRaContent_ByStatus(bool IsSynchronized);
    }
}
