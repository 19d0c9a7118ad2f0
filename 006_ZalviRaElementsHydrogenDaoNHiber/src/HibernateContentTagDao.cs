/*
 * Gives ContentTag entities only the inherited HibernateDao operations; the class is internal and
 * adds no members of its own.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;


namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    #region Using Directives
    using global::NHibernate.Criterion;

        
    #endregion

    #region Code

    internal class HibernateContentTagDao : HibernateDao<ContentTag>, IContentTagDao
    {

    }

    #endregion
}
