/*
 * Queries Licenses by user, activation code, purchaser or order through Criteria on the shared
 * session. Most lookups run in read-only transactions and turn any exception into a null result,
 * so callers must tell null (failure) apart from an empty list (no matches). GetByOrderID has
 * neither the attribute nor the catch, so its exceptions propagate.
 */
using NHibernate.Criterion;
using System.Collections.Generic;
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
    public class HibernateLicenseDao : HibernateDao<Licenses>, ILicenseDao
    {
        /// <summary>
        /// Matches User_id against a raw id, whereas GetForUser takes an Accounts and reads its Id.
        /// </summary>
        [Transaction(ReadOnly = true)]
        public IList<Licenses> GetByUserID(int userid)
    {
      try
      {
        return CurrentSession
     .CreateCriteria<Licenses>()
     .Add(Restrictions.Eq("User_id", userid))
     .List<Licenses>() as List<Licenses>;
      }
      catch (System.Exception)
      {
      }
        return null;
    }

    /// <summary>
    /// Matches on User_id, the user's id. Failures return null.
    /// </summary>
    [Transaction(ReadOnly = true)]
      public IList<Licenses> GetForUser(Accounts user)
    {
      // A null user throws inside the try, so that case also comes back as null.
      try
      {
        return CurrentSession
    .CreateCriteria<Licenses>()
    .Add(Restrictions.Eq("User_id", user.Id))
    .List<Licenses>();
      }
      catch (System.Exception)
      {
        return null;
      }    
    }

    /// <summary>
    /// Returns every license whose Commerce_activation_code equals code, as a list that may hold
    /// several rows.
    /// </summary>
    [Transaction(ReadOnly = true)]
    public IList<Licenses> GetByActivationCode(string code)
    {
      try
      {
        return CurrentSession
            .CreateCriteria<Licenses>()
            .Add(Restrictions.Eq("Commerce_activation_code", code))
            .List<Licenses>() as List<Licenses>;
      }
      catch (System.Exception)
      {
      }
        return null;
    }

    /// <summary>
    /// Keyed on the Commerce_account_purchasing_agent property.
    /// </summary>
    [Transaction(ReadOnly = true)]
    public IList<Licenses> GetLicenseByPurchaserID(int commerceAccountID)
    {
      try
      {
          return CurrentSession
              .CreateCriteria<Licenses>()
              .Add(Restrictions.Eq("Commerce_account_purchasing_agent", commerceAccountID))
              .List<Licenses>() as List<Licenses>;
      }
      catch (System.Exception)
      {
          return null;
      }
      
    }

        /// <summary>
        /// Returns an empty list when the order has no licenses.
        /// </summary>
        public IList<Licenses> GetByOrderID(int orderID)
        {
           IList<Licenses> selectLL = CurrentSession
              .CreateCriteria<Licenses>()
              .Add(Restrictions.Eq("Commerce_order_id", orderID))
              .List<Licenses>();
           return selectLL;

        }
    }

    #endregion
}
