/*
 * Gives transactional access to ContentType records by placing a content-type data-access object
 * in the generic Service base. That base provides the create, update, delete, get, load and
 * get-all calls.
 */
using System;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class ContentTypeService : Service<ContentType, int>, IContentTypeService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ContentTypeService));

        /// <summary>
        /// The getter casts the base Dao with as, so it gives null if a dao of another kind was
        /// assigned.
        /// </summary>
        public IContentTypeDao ContentTypeDao
        {
            get { return Dao as IContentTypeDao; }
            set { Dao = value; }
        }

        [Transaction(ReadOnly = true)]
        public ContentType GetContentTypeByName(string contentType)
        {
            throw new NotImplementedException("SCHEDULED FOR VERSION 2");
        }
    }
}
