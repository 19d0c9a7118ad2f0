/*
 * Resolves the identity type record for a given source and hash method through an HQL inner join
 * on both; other operations come from the generic base.
 */
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Spring.Stereotype;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    public class HibernateIdentityTypeDao : HibernateDao<IdentityType>, IIdentityTypeDao
    {
        public IdentityType GetIdentityType( IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod)
        {
            // Enum values are cast to int and compared with the stored ids; null is returned when
            // no type matches.
            IdentityType retVal = this.CurrentSession.CreateQuery(
                "Select a from IdentityType a " +
                "inner join a.IdentitySource b " +
                "inner join a.IdentityHashMethod c " +
                "where b.id = :sourceId AND c.id = :hashId"
                )
                .SetParameter("sourceId", (int)idSourceType)
                .SetParameter("hashId", (int)idHashMethod)
                .UniqueResult<IdentityType>();


            return retVal;
        }
    }
}
