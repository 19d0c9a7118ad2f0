/*
 * Looks up PotentialContent entities by title through the current NHibernate session, on top of
 * the generic operations of HibernateDao.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Dao;

using NHibernate.Criterion;

using Spring.Stereotype;
using Spring.Transaction.Interceptor;
using NHibernate;
using NHibernate.Transform;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    /// <summary> Dao object for PotentialContent object.</summary>
    public class HibernatePotentialContentDao : HibernateDao<PotentialContent>, IPotentialContentDao
    {

        public PotentialContent GetByName(string name)
        {
            // Returns null when no title matches. The one-row limit keeps UniqueResult from
            // throwing on duplicate titles, and with no ordering any one match may come back.
            PotentialContent content = CurrentSession.CreateCriteria<PotentialContent>()
              .Add(Restrictions.Eq("Title", name))
              .SetMaxResults(1)
              .UniqueResult<PotentialContent>();
            return content;
        }


    }
}
