/*
 * Exposes channel lookups and batch updates inside Spring transactions. Each call is forwarded to
 * a channel data-access object held in the generic Service base's Dao slot. Reads run read-only;
 * BatchUpdate runs in a writable transaction.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class ChannelService : Service<Channel, int>, IChannelService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ChannelService));

        /// <summary>
        /// Setting this stores the object as the base Dao. Reading it casts back with as, so it
        /// yields null if Dao holds something that is not an IChannelDao.
        /// </summary>
        public IChannelDao ChannelDao
        {
            get { return Dao as IChannelDao; }
            set { Dao = value; }
        }


        [Transaction(ReadOnly = true)]
        public IList<ContentTag> GetAllTags(Channel channel)
        {
            return ChannelDao.GetAllTags(channel);
        }

        [Transaction(ReadOnly = true)]
        public Channel Get(string name)
        {
            return ChannelDao.Get(name);
        }

        [Transaction(ReadOnly = true)]
        public IList<Channel> GetFavoriteChannels()
        {
            return ChannelDao.GetFavorites();
        }

        [Transaction(ReadOnly = true)]
        public IList<Channel> GetUnsynchronizedChannels()
        {
            return ChannelDao.GetUnsynchronized();
        }

        [Transaction]
        public void BatchUpdate(IList<Channel> channels)
        {
            ((ISupportBatchSave<Channel>)ChannelDao).BatchUpdate(channels, false);
        }
        #region "RPC"

        [Transaction(ReadOnly = true)]
        public Channel GetChannelByGuid(string guid)
        {
            return ChannelDao.GetByGuid(guid);
        }

        #endregion
    }
}
