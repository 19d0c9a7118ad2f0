/*
 * Spring repository for ReportDmpLogin with no members of its own; all persistence comes from the
 * inherited HibernateDao.
 */
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using Common.Logging;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    [Repository]
    public class HibernateReportDmpLoginDao : HibernateDao<ReportDmpLogin>, IReportDmpLoginDao
    {

    } // end of class
} // end of namespace
