/*
 * Loads lightweight Content rows by Guid and can build a FullContent from them. The base content
 * is read first. Image, location, file and description parts, each stored as its own entity keyed
 * by ContentId, are then fetched one query apiece, and only when the base exists and that part's
 * flag is set. GetFullObject by id is not available and throws NotImplementedException.
 */
using System;
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using ZalviRa.Elements.Hydrogen.Dao.Lite;
using ZalviRa.Elements.Hydrogen.Domain.Lite;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate.Lite
{
    [Repository]
    public class ContentDao : HibernateDao<Content>, Dao.Lite.IContentDao
    {
        public FullContent GetFullObject(int contentId)
        {
            throw new NotImplementedException("Contact developers.");
        }

        public Content GetByGuid(String guid)
        {
            Content result = null;

            // Returns the first Content whose Guid matches, or null.
            result = CurrentSession.CreateCriteria(typeof(Content))
                .Add(Restrictions.Eq("Guid", guid))
                .SetMaxResults(1).UniqueResult<Content>();

            return result;
        }

        public FullContent GetByGuid(String guid, bool getImageData, bool getLocationData, bool getFileData, bool getDescription)
        {
            // A FullContent object is always returned. If the guid matches nothing, ContentBase is
            // null and every optional part is left unset.
            FullContent returnResult = new FullContent();

            returnResult.ContentBase = GetByGuid(guid);

            // Guarding here keeps the part queries from reading Id off a null ContentBase.
            if (returnResult.ContentBase != null)
            {
                if (getImageData)
                {
                    // Each part query takes at most one row. A part with no stored row leaves its
                    // property null even when its flag is true.
                    returnResult.ImageData = CurrentSession.CreateCriteria(typeof(Content_ImageData))
                        .Add(Restrictions.Eq("ContentId", returnResult.ContentBase.Id))
                        .SetMaxResults(1).UniqueResult<Content_ImageData>();
                }

                if (getLocationData)
                {
                    returnResult.GlobalLocation = CurrentSession.CreateCriteria(typeof(Content_GlobalLocation))
                        .Add(Restrictions.Eq("ContentId", returnResult.ContentBase.Id))
                        .SetMaxResults(1).UniqueResult<Content_GlobalLocation>();
                }

                if (getFileData)
                {
                    returnResult.FileData = CurrentSession.CreateCriteria(typeof(Content_FileData))
                        .Add(Restrictions.Eq("ContentId", returnResult.ContentBase.Id))
                        .SetMaxResults(1).UniqueResult<Content_FileData>();
                }

                if (getDescription)
                {
                    returnResult.Description = CurrentSession.CreateCriteria(typeof(Content_Description))
                        .Add(Restrictions.Eq("ContentId", returnResult.ContentBase.Id))
                        .SetMaxResults(1).UniqueResult<Content_Description>();
                }
            }

            return returnResult;
        }
    }// end of class
} // end of namespace
