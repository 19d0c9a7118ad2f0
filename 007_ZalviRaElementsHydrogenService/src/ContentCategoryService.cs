/*
 * Gives transactional access to ContentCategory records by placing a category data-access object
 * in the generic Service base. That base supplies the create, update, delete, get, load and
 * get-all calls.
 */
using System;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class ContentCategoryService : Service<ContentCategory, int>, IContentCategoryService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ContentCategoryService));

        /// <summary>
        /// The setter stores into the base Dao. The getter casts with as, so it returns null if the
        /// stored dao is not an IContentCategoryDao.
        /// </summary>
        public IContentCategoryDao ContentCategoryDao
        {
            get { return Dao as IContentCategoryDao; }
            set { Dao = value; }
        }

        [Transaction(ReadOnly = true)]
        public ContentCategory GetContentCategoryByName(string ContentCategory)
        {
            throw new NotImplementedException("SCHEDULED FOR VERSION 2");
        }
    }
}
