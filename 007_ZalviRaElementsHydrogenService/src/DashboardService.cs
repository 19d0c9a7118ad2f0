/*
 * Gives dashboard callers one entry point for reading, saving, updating and deleting accounts,
 * content, client applications, channels, content categories, old categories and tags, handing
 * each call straight to the matching DAO. The DAOs come in through the public properties, so each
 * one must be set before its methods are called. Reads run in read-only Spring transactions, and
 * saves and updates run in writable ones; the delete methods carry no Transaction attribute. The
 * only logic beyond delegation is picking the first match in GetContent and filtering
 * unsynchronized content by file extension.
 */
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;
using System.Collections.Generic;
using System.Linq;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class DashboardService : IDashboardService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DashboardService));

        /// <summary>
        /// Backing fields for the DAO properties below; some methods read these fields directly and
        /// others go through the properties, which return the same instances.
        /// </summary>
        private IContentDao contentDao;
        private IAccountDao accountDao;
        private IClientApplicationDao clientApplicationDao;
        private IChannelDao channelDao;
        private IContentCategoryDao categoryDao;
        private IContentOldCategoryDao oldCategoryDao;
        private IContentTagDao tagDao;

        public IContentDao ContentDao
        {
            get { return contentDao; }
            set { contentDao = value; }
        }

        public IAccountDao AccountDao
        {
            get { return accountDao; }
            set { accountDao = value; }
        }

        public IClientApplicationDao ClientApplicationDao
        {
            get { return clientApplicationDao; }
            set { clientApplicationDao = value; }
        }

        public IChannelDao ChannelDao
        {
            get { return channelDao; }
            set { channelDao = value; }
        }

        public IContentCategoryDao CategoryDao
        {
            get { return categoryDao; }
            set { categoryDao = value; }
        }

        public IContentOldCategoryDao OldCategoryDao
        {
            get { return oldCategoryDao; }
            set { oldCategoryDao = value; }
        }

        public IContentTagDao TagDao
        {
            get { return tagDao; }
            set { tagDao = value; }
        }

        [Transaction(ReadOnly = true)]
        public Accounts GetAccount(string email)
        {
            return accountDao.GetByEmail(email);
        }

        [Transaction(ReadOnly = true)]
        public Contents GetContent(string guid)
        {
            // The DAO returns a list for a GUID; a null list and an empty list both end as null
            // here, otherwise the first entry is returned.
            IList<Contents> contents = contentDao.GetByGuid(guid, false);

            if (contents != null)
            {
                return contents.FirstOrDefault<Contents>();
            }
            return null;
        }

        [Transaction(ReadOnly = true)]
        public ClientApplications GetApplication(string guid)
        {
            // Always throws, so no client application can be fetched by GUID through this service.
            throw new System.NotImplementedException("Client Application GET not implemented!");
        }

        [Transaction(ReadOnly = true)]
        public ContentCategory GetCategory(string name)
        {
            // Looks a category up by its name rather than by id, returning whatever the DAO gives
            // when no name matches.
            return categoryDao.Get(name);
        }

        [Transaction]
        public int Save(ClientApplications application)
        {
            // Returns the int produced by the DAO's Save.
            return ClientApplicationDao.Save(application);
        }

        [Transaction]
        public int Save(Accounts account)
        {
            return AccountDao.Save(account);
        }

        [Transaction]
        public int Save(Contents content)
        {
            return ContentDao.Save(content);
        }

        [Transaction]
        public int Save(Channel channel)
        {
            return ChannelDao.Save(channel);
        }

        [Transaction]
        public int Save(ContentCategory category)
        {
            return CategoryDao.Save(category);
        }

        [Transaction]
        public int Save(ContentOldCategory category)
        {
            return OldCategoryDao.Save(category);
        }

        [Transaction]
        public int Save(ContentTag tag)
        {
            return TagDao.Save(tag);
        }

        [Transaction]
        public int Save(System.Collections.Generic.IList<Domain.Contents> contents)
        {
            // The batch overloads pass false to BatchUpdate and always return 0, so the result
            // does not tell how many rows were written.
            this.ContentDao.BatchUpdate(contents, false);
            return 0;
        }

        [Transaction]
        public int Save(System.Collections.Generic.IList<Domain.ClientApplications> apps)
        {
            // Same as the content batch: writes the whole list and reports 0.
            this.clientApplicationDao.BatchUpdate(apps, false);
            return 0;
        }

        [Transaction]
        public void Update(ClientApplications application)
        {
            ClientApplicationDao.Update(application);
        }

        [Transaction]
        public void Update(Accounts account)
        {
            AccountDao.Update(account);
        }

        [Transaction]
        public void Update(Contents content)
        {
            ContentDao.Update(content);
        }

        [Transaction]
        public void Update(Channel channel)
        {
            ChannelDao.Update(channel);
        }

        [Transaction]
        public void Update(System.Collections.Generic.IList<Domain.Contents> contents)
        {
            // Uses the same BatchUpdate call as the batch Save, so the two differ only in return
            // value.
            this.ContentDao.BatchUpdate(contents, false);
        }

        [Transaction]
        public void Update(System.Collections.Generic.IList<Domain.ClientApplications> apps)
        {
            this.clientApplicationDao.BatchUpdate(apps, false);
        }

        /// <summary>
        /// Deletes go straight to the DAO without a Transaction attribute of their own.
        /// </summary>
        public void Delete(ClientApplications application)
        {
            ClientApplicationDao.Delete(application);
        }

        public void Delete(Accounts account)
        {
            AccountDao.Delete(account);
        }

        public void Delete(Contents content)
        {
            ContentDao.Delete(content);
        }

        public void Delete(System.Collections.Generic.IList<Domain.Contents> contents)
        {
            this.ContentDao.BatchDelete(contents);
        }

        public void Delete(System.Collections.Generic.IList<Domain.ClientApplications> apps)
        {
            this.clientApplicationDao.BatchDelete(apps);
        }

        [Transaction(ReadOnly = true)]
        public IList<Contents> GetContent_NonSynchronized(bool includeNonRpc = false)
        {
            // Loads every content row the DAO reports as not yet synchronized, before any
            // filtering.
            var allNewContent = this.ContentDao.GetAllNonSynchronizedContent();

            // By default only RPC files are kept: the lower-cased file name must end with .rpc, so
            // Intro.RPC stays and intro.pdf is dropped; passing true returns the DAO list
            // unchanged.
            if (!includeNonRpc)
            {
                // Remove any non-rpc
                allNewContent = allNewContent.Where(x => x.Filename.ToLower().EndsWith(".rpc")).ToList();
            }

            return allNewContent;
        }

        [Transaction(ReadOnly = true)]
        public IList<string> GetContentGuidsForChannel(Channel channel)
        {
            // Returns the content GUIDs the DAO links to the given channel.
            return this.ContentDao.GetContentGuidsForChannel(channel);
        }
    }
}
