/*
 * Gives hash method records the generic base's lookups, saves, merges and deletes, with nothing
 * added.
 */
using NHibernate;
using NHibernate.Criterion;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Spring.Stereotype;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    public class HibernateIdentityHashMethodDao : HibernateDao<IdentityHashMethod>, IIdentityHashMethodDao { }
}
