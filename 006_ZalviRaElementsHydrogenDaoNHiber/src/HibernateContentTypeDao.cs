using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;

using NHibernate.Criterion;

using Spring.Stereotype;
using Spring.Transaction.Interceptor;
using NHibernate;
using NHibernate.Transform;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    /// <summary> Dao object for ContentType object.</summary>
    [Repository]
    public class HibernateContentTypeDao : HibernateDao<ContentType>,
      IContentTypeDao
    {
    }
}
