using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    /// <summary>
    /// Adds a name lookup beside ISupportGet's Get(int). A string argument selects the name
    /// overload, an int argument the id overload.
    /// </summary>
    public interface IChannelDao : IDao<Channel, int>, ISupportGet<Channel, int>, ISupportsDeleteDao<Channel>, ISupportsSave<Channel, int>, ISupportBatchSave<Channel>
    {
        IList<ContentTag> GetAllTags(Channel channel);

        /// <summary>
        /// Retrieve a channel by name.
        /// </summary>
        /// <param name="name">Name of the channel.</param>
        /// <returns>Returns a channel with the specified name.</returns>
        Channel Get(string name);

        IList<Channel> GetFavorites();
        IList<Channel> GetUnsynchronized();
        Channel GetByGuid(string guid);
    }
}
