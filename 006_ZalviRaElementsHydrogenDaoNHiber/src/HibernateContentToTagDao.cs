/*
 * Internal data access class for ContentToTag that relies wholly on inherited HibernateDao members
 * and has no Repository attribute.
 */
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    internal class HibernateContentToTagDao : HibernateDao<ContentToTag>, IContentToTagDao
    {

    }
}
