/*
 * Finds the content item owning an identity value of a given source and hash method through an HQL
 * join from Contents to its identities; the generic base supplies the rest.
 */
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Spring.Stereotype;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    public class HibernateContentIdentityDao : HibernateDao<ContentIdentity>, IContentIdentityDao
    {
        /// <summary>
        /// Get Contents object backed by
        /// a ContentIdentity value of
        /// a given type (source, hash, value)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="idSourceType"></param>
        /// <param name="idHashMethod"></param>
        /// <returns></returns>
        public Contents Find(string value, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod)
        {
            // The enum members are cast to int and compared with the source and hash-method ids,
            // so their numbers must equal the stored ids. The result is null when nothing matches
            // and an exception when more than one content does.
            Contents retVal = CurrentSession.CreateQuery(
                "select c from Contents c join c.ContentIdentities ids " +
                "where ids.Value = :hashValue AND ids.IdentityType.IdentitySource.Id = :identitySource AND ids.IdentityType.IdentityHashMethod.Id = :identityHashMethod"
                )
                .SetParameter("hashValue", value)
                .SetParameter("identitySource", (int)idSourceType)
                .SetParameter("identityHashMethod", (int)idHashMethod)
                .UniqueResult<Contents>();


            return retVal;
        }
    }
}
