/*
 * Fetches a potential-content record by name in a read-only transaction, delegating to the dao
 * stored in the Service base. That base also supplies the generic create, update, delete and get
 * operations.
 */
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class PotentialContentService : Service<PotentialContent, int>, IPotentialContentService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PotentialContentService));

        public IPotentialContentDao PotentialContentDao
        {
            get { return Dao as IPotentialContentDao; }
            set { Dao = value; }
        }

        [Transaction(ReadOnly = true)]
        public PotentialContent GetByName(string name)
        {
            return PotentialContentDao.GetByName(name);
        }
    }
}
