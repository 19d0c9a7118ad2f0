using ZalviRa.Elements.Hydrogen.Domain;
using System;
using System.Collections.Generic;
using System.IO;

namespace ZalviRa.Elements.Hydrogen.Service {
  public interface IContentService : IService<Contents, int> {

    /// <summary>
    /// Get a piece of content by guid/identifier
    /// </summary>
    /// <param name="contentGuid"></param>
    /// <returns></returns>
    Contents GetContentByGuid(String contentGuid);

    /// <summary>
    /// Content outside RPC is left out unless includeNonRpc is true.
    /// </summary>
    IList<Contents> GetContent_NonSynchronized(bool includeNonRpc = false);

    /// <summary>
    /// The flag picks synchronized or unsynchronized content.
    /// </summary>
    IList<Contents> GetAllZalviRaContent_ByStatus(bool IsSynchronized);

    /// <summary>
    /// Finds content by a file on disk, not by guid.
    /// </summary>
    Contents GetContent(FileInfo fileInfo);

    IList<Contents> GetAllLocalContent();

    IList<Contents> GetRecentContent(DateTime sinceThisDate);

    /// <summary>
    /// Get all Content objects that are tagged with the supplied tag
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    IList<Contents> GetByTag(String tag);

    /// <summary>
    /// Get all Content Objects that contain one or more of these tags.
    /// </summary>
    /// <param name="tags"></param>
    /// <returns></returns>
    IList<Contents> GetByTags_OR(List<String> tags);

    /// <summary>
    /// Get all contents that are tagged with ALL of the supplied tags.
    /// </summary>
    /// <param name="tags"></param>
    /// <returns></returns>
    IList<Contents> GetByTags_AND(List<String> tags);

    ContentTag GetTag(string tag);

    /// <summary>
    /// Returns the incoming tags that are missing from the master list.
    /// </summary>
    List<ContentTag> GetNewTags(List<ContentTag> incomingTags, List<ContentTag> masterTagList);

    /// <summary>
    /// maxResults caps the count; sqlite picks the local store, false by default.
    /// </summary>
    IList<String> GetTopTagsForChannel(Channel channel, int maxResults, bool sqlite = false);

    /// <summary>
    /// Returns the merged instance, which the caller should use in place of the one passed in.
    /// </summary>
    Contents Merge(Contents content);

    DateTime GetLastUpdated();

    /// <summary>
    /// Removes stored locations under the given path.
    /// </summary>
    void RemoveLocations(string path);

    #region BATCH CRUD
    void BatchCreate(IList<Contents> contents);

    /// <summary>
    /// This overload records the given account as author on the created content.
    /// </summary>
    void BatchCreate(IList<Contents> contents, Accounts author);

    /// <summary>
    /// Lucene indexing is skipped unless luceneIndex is true.
    /// </summary>
    void BatchUpdate(IList<Contents> contents, bool luceneIndex = false);

    void BatchUpdate(IList<Contents> contents, Accounts author);

    /// <summary>
    /// Returns the merged instances, which callers should keep in place of the inputs.
    /// </summary>
    IList<Contents> BatchMerge(IList<Contents> collection);

    void BatchDelete(IList<Contents> contents);
    #endregion
  }
}
