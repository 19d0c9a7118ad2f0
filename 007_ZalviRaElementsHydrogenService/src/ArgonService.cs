using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using ZalviRa.Elements.Hydrogen.Dao;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    /// <summary>
    /// Service over three separate Daos, each set through its property or the public field behind
    /// it; a method fails with NullReferenceException if its Dao was never set.
    /// </summary>
    public class ArgonService : IArgonService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ArgonService));

        /// <summary>
        /// These fields are public and back the properties below, so setting either one changes the
        /// same Dao.
        /// </summary>
        public IContentDao m_contentDao;
        public IAccountDao m_accountDao;
        public IChannelDao m_channelDao;


        public IContentDao ContentDao
        {
            get { return m_contentDao; }
            set { m_contentDao = value; }
        }


        public IAccountDao AccountDao
        {
            get { return m_accountDao; }
            set { m_accountDao = value; }
        }


        public IChannelDao ChannelDao
        {
            get { return m_channelDao; }
            set { m_channelDao = value; }
        }

        #region "Content Management"



        /// <summary>
        /// Returns all content records that have been updated on or after sinceThisDate.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="sinceThisDate">The cutoff datetime.</param>
        /// <returns>A list of content records that have been updated on or after the cutoff datetime.</returns>
        [Transaction(ReadOnly = true)]
        public IList<Domain.Contents> GetRecentContent(DateTime sinceThisDate)
        {
            return ContentDao.GetRecentContent(sinceThisDate);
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
            // FirstOrDefault returns null for an empty list, but a null list from GetByGuid would
            // throw here.
            return ContentDao.GetByGuid(contentGuid, false).FirstOrDefault();
        }

        /// <summary>
        /// Retrieves an existing ContentTag.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="tag">The tag to retrieve.</param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public Domain.ContentTag GetContentTag(string tag)
        {
            return ContentDao.GetTag(tag);
        }

        #endregion


        #region "Channel Services"


        /// <summary>
        /// Retreives a single Channel given its Name.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="name">The name of the argument.</param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public Domain.Channel GetChannel(string name)
        {
            return ChannelDao.Get(name);
        }

        /// <summary>
        /// Returns a Channel given its unique gid from Mothership.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="guid">The gid of the Channel.</param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public Domain.Channel GetChannelByGuid(string guid)
        {
            return ChannelDao.GetByGuid(guid);
        }
        #endregion


        #region "Utilitarian (or write) methods"

		/// <summary>
		/// Write methods open a full transaction, unlike the read-only lookups above.
		/// </summary>
		[Transaction]
        public void Update(Domain.Contents content)
        {
            ContentDao.Update(content);
        }

		[Transaction]
        public void BatchUpdate(IList<Domain.Contents> content)
        {
            // The false flag is passed straight to the Dao, as in ChannelService.BatchUpdate.
            ContentDao.BatchUpdate(content, false);
        }

		[Transaction]
        public void Update(Domain.Channel channel)
        {
            ChannelDao.Update(channel);
        }


		[Transaction]
        public void BatchUpdate(IList<Domain.Channel> channel)
        {
            ChannelDao.BatchUpdate(channel, false);
        }

        #endregion

        #region "Account"
        /// <summary>
        /// Retreives a single Account given its email.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public Domain.Accounts GetAccountByEmail(String email)
        {
            return AccountDao.GetByEmail(email);
        }

        /// <summary>
        /// Retrieves a single Account given its Mothership Id.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="mothershipId"></param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public Domain.Accounts GetAccountByMothershipId(int mothershipId)
        {
            // The mothership id is passed as the Dao's primary key to Get.
            return AccountDao.Get(mothershipId);
        }

		[Transaction]
        public void Update(Domain.Accounts account)
        {
            AccountDao.Update(account);
        }

		/// <summary>
		/// Save and Update are separate so a new account is inserted and an existing one is
		/// changed.
		/// </summary>
		[Transaction]
        public void Save(Domain.Accounts account)
        {
            AccountDao.Save(account);
        }
        #endregion

        #region "RPC"


        /// <summary>
        /// Returns all the primary resources owned by this Channel.
        /// This is a read-only operation.
        /// </summary>
        /// <param name="channel">The Channel we want to retrieve the content of.</param>
        /// <returns></returns>
        [Transaction(ReadOnly = true)]
        public IList<String> GetContentGuidsForChannel(Domain.Channel channel)
        {
            return ContentDao.GetContentGuidsForChannel(channel);
        }
        #endregion
    }
}
