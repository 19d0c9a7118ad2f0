using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    #region Using Directives
        
    #endregion

    #region Code

    // Providing the Repository annotation allows for the Spring Container
    // to be AutoConfigured to create any >> internal << declarations using
    // AutoWiring.
    [Repository]
    public class HibernateClientApplicationDao : HibernateDao<ClientApplications>, IClientApplicationDao
    {

    }

    #endregion
}
