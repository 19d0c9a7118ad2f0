/*
 * Gives transactional access to ContentOldCategory records by placing a matching data-access
 * object in the generic Service base. That base provides the create, update, delete, get, load and
 * get-all operations.
 */
using System;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class ContentOldCategoryService : Service<ContentOldCategory, int>, IContentOldCategoryService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ContentOldCategoryService));

        /// <summary>
        /// The setter writes the base Dao. The getter casts it with as, returning null when the
        /// stored dao is not an IContentOldCategoryDao.
        /// </summary>
        public IContentOldCategoryDao ContentOldCategoryDao
        {
            get { return Dao as IContentOldCategoryDao; }
            set { Dao = value; }
        }

        [Transaction(ReadOnly = true)]
        public ContentOldCategory GetContentOldCategoryByName(string ContentOldCategory)
        {
            throw new NotImplementedException("SCHEDULED FOR VERSION 2");
        }
    }
}
