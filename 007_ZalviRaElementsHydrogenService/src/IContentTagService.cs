using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Responsible for providing crud between content and tags.  Also
  /// contains hydrogen specific merging methods.
  /// </summary>
  public interface IContentTagService : IService<ContentToTag, int> {
    /// <summary>
    /// Returns the new tag's id.
    /// </summary>
    int Create(ContentTag tag);

    ContentTag Get(int i);

    /// <summary>
    /// Get the content so that we can push it.
    /// </summary>
    /// <param name="tag"></param>
    void Refresh(ContentTag tag);

    #region MERGING Methods
    /// <summary>
    /// merges the tag arrays between Argon and Hydrogen server side.
    /// </summary>
    /// <param name="master">the master copy - typically the receiver of the info</param>
    /// <param name="toBeMerged">The copy that will be merged into the master</param>
    /// <param name="content">The content involved with these transactions</param>
    /// <returns></returns>
    ICollection<ContentToTag> MergeTagsAtServer(ICollection<ContentToTag> master,
      ICollection<ContentToTag> toBeMerged, Contents content, int userId);

    /// <summary>
    /// merges the tag arrays between Argon and Hydrogen on the client side API
    /// </summary>
    /// <param name="master">the master copy - typically the receiver of the info</param>
    /// <param name="toBeMerged">The copy that will be merged into the master</param>
    /// <param name="content">The content involved with these transactions</param>
    /// <returns></returns>
    ICollection<ContentToTag> MergeTagsAtClient(ICollection<ContentToTag> master,
      ICollection<ContentToTag> toBeMerged, Contents content);

    /// <summary>
    /// Sends the most recently updated tags to Argon
    /// </summary>
    /// <param name="master"></param>
    /// <returns></returns>
    ICollection<ContentToTag> CalculateReturnTags(ICollection<ContentToTag> master, int senderId);
    #endregion
  }
}
