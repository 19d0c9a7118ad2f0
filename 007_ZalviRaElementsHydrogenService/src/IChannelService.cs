using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service {
  /// <summary>
  /// Channel lookups are by name, by guid or by int id; the three are separate keys.
  /// </summary>
  public interface IChannelService {
    /// <summary>
    /// Return a list based on aggregate of tags and count available for the client
    /// </summary>
    /// <returns></returns>
    IList<ContentTag> GetAllTags(Channel channel);

    /// <summary>
    /// Get a channel by its name.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    Channel Get(string name);

    IList<Channel> GetFavoriteChannels();

    /// <summary>
    /// Lists the channels whose sync has not yet been done, for the sync pass to pick up.
    /// </summary>
    IList<Channel> GetUnsynchronizedChannels();

    void BatchUpdate(IList<Channel> channels);

    Channel GetChannelByGuid(string guid);

    Channel Get(int id);

    IList<Channel> GetAll();

    /// <summary>
    /// Returns the new channel's id.
    /// </summary>
    int Create(Channel objectname);

    void Update(Channel objectname);

    void Delete(Channel objectname);
  }
}
