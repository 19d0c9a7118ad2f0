/*
 * Spring repository for ContentLocations with no members of its own; all persistence comes from
 * the inherited HibernateDao.
 */
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    [Repository]
    public class HibernateContentLocationDao : HibernateDao<ContentLocations>, IContentLocationDao
    {

    }
}
