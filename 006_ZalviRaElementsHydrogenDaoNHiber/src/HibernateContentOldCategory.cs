using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;


namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    #region Using Directives
        
    using System;
        
    #endregion

    #region Code

    // Providing the Repository annotation allows for the Spring Container
    // to be AutoConfigured to create any >> internal << declarations using
    // AutoWiring.
    [Repository]
    public class HibernateContentOldCategory : HibernateDao<ContentOldCategory>, IContentOldCategoryDao
    {
        /// <summary>
        /// Matches Name exactly. SetMaxResults(1) keeps UniqueResult from throwing when several
        /// rows share a name, so the first row the database returns wins. Returns null when nothing
        /// matches.
        /// </summary>
        public ContentOldCategory Get(string name)
        {
            return CurrentSession.CreateCriteria<ContentOldCategory>()
            .Add(Restrictions.Eq("Name", name))
            .SetMaxResults(1)
            .UniqueResult<ContentOldCategory>();
        }

        /// <summary>
        /// Kept so older callers still compile. It forwards unchanged to Get(name), so both always
        /// return the same result.
        /// </summary>
        [Obsolete("Use Get(string name)")]
        public ContentOldCategory GetOldCategory(string name)
        {
            return Get(name);
        }

    }

    #endregion
}
