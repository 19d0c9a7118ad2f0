/*
 * Looks up content categories by name on the shared session; the generic base supplies id lookups,
 * saves and deletes.
 */
using System;
using NHibernate;
using NHibernate.Criterion;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    [Repository]
    public class HibernateContentCategory : HibernateDao<ContentCategory>, IContentCategoryDao
    {
        public ContentCategory Get(string name)
        {
            // Capping at one row keeps UniqueResult from throwing on duplicate names; null comes
            // back when none match.
            return CurrentSession.CreateCriteria<ContentCategory>()
                    .Add(Restrictions.Eq("Name", name))
                    .SetMaxResults(1)
                    .UniqueResult<ContentCategory>();
        }

        [Obsolete("Use Get(string name)",true)]
        public ContentCategory GetCategory(string name)
        {
            return this.Get(name);
        }
    }
}
