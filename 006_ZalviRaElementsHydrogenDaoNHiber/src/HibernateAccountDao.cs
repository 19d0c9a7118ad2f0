/*
 * Reads and writes user accounts on the session inherited from HibernateDao, using both Criteria
 * lookups and raw SQL. CreateLocalUser binds named parameters, the channel methods format integer
 * ids into the SQL text, and the login lookups choose SQL Server or SQLite wording from a flag the
 * caller passes. Single-result lookups cap the query at one row and return null when nothing
 * matches.
 */
using System;
using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using NHibernate.Criterion;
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
    public class HibernateAccountDao : HibernateDao<Accounts>, IAccountDao
    {
        /// <summary>
        /// Values go in by table column order, so the first column of subscriptions receives the
        /// user id and the second the channel id.
        /// </summary>
        private const string SubscribeQuery = "INSERT INTO subscriptions VALUES({0}, {1})";
        private const string UnsubscribeQuery = "DELETE FROM subscriptions WHERE user_id = {0} AND channel_id = {1}";
        /// <summary>
        /// IDENTITY_INSERT lets the account's own Id be stored instead of a generated one. The
        /// commerce_account_id column receives the text 'null', not SQL NULL.
        /// </summary>
        private const string AddLocalUser = "SET IDENTITY_INSERT users ON; INSERT INTO users (id, name, email, created_at, password, salt, first_name, last_name, reseller, admin, company, commerce_account_id) VALUES (:id, :name, :email, :createDate, :password, :salt, :firstName, :lastName, :reseller, :admin, :company, 'null')";
        private const string LastLogin_sqlite = "SELECT * FROM users ORDER BY last_login DESC";
        private const string LastLogin_sql = "SELECT TOP 1 * FROM users ORDER BY last_login DESC";
        /// <summary>
        /// The windows differ: SQLite looks back 30 days from now, while SQL Server looks back one
        /// calendar month from GetDate(). Both order newest first.
        /// </summary>
        private const string RecentLogin_sqlite = "SELECT * FROM users WHERE last_login > date('now','-30 day') ORDER BY last_login DESC";
        private const string RecentLogin_sql = "SELECT TOP 1 * FROM users WHERE last_login > DateAdd(month, -1, GetDate()) ORDER BY last_login DESC";

        /// <summary>
        /// Every value is sent as text through string.Format, so booleans arrive as True or False
        /// and a null property arrives as an empty string. Returns false only for a negative row
        /// count; database errors raise exceptions instead.
        /// </summary>
        public bool CreateLocalUser(Accounts account)
        {
          if (CurrentSession.CreateSQLQuery(AddLocalUser)
            .SetString("id", string.Format("{0}", account.Id))
            .SetString("name", string.Format("{0}", account.Name))
            .SetString("email", string.Format("{0}", account.Email))
            .SetDateTime("createDate", DateTime.UtcNow)
            .SetString("password", string.Format("{0}", account.Password))
            .SetString("salt", string.Format("{0}", account.Salt))
            .SetString("firstName", string.Format("{0}", account.FirstName))
            .SetString("lastName", string.Format("{0}", account.LastName))
            .SetString("reseller", string.Format("{0}", account.IsReseller))
            .SetString("admin", string.Format("{0}", account.IsAdmin))
            .SetString("company", string.Format("{0}", account.Company))
            .ExecuteUpdate() < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Matches the Email property exactly and returns null when no account has that address.
        /// </summary>
        public Accounts GetByEmail(string Email)
        {
            var name = CurrentSession.CreateCriteria<Accounts>()
            .Add(Restrictions.Eq("Email", Email))
            .SetMaxResults(1)
            .UniqueResult<Accounts>();
            return name;
        }

        /// <summary>
        /// Example: userId 7 and channelId 3 run INSERT INTO subscriptions VALUES(7, 3). A negative
        /// affected-row count raises an exception.
        /// </summary>
        public void SubscribeToChannel(int userId, int channelId)
        {
            string insert = string.Format(SubscribeQuery, userId, channelId);
            if (CurrentSession.CreateSQLQuery(insert).ExecuteUpdate() < 0)
            {
                throw new System.Exception("Exception: Could not insert into subscriptions!");
            }
        }

        /// <summary>
        /// Example: user 7 and channel 3 give WHERE user_id = 7 AND channel_id = 3. Deleting no
        /// rows returns 0, which is not treated as an error.
        /// </summary>
        public void UnsubscribeToChannel(int userId, int channelId)
        {
            string delete = string.Format(UnsubscribeQuery, userId, channelId);
            if (CurrentSession.CreateSQLQuery(delete).ExecuteUpdate() < 0)
            {
                throw new System.Exception("Exception: Could not delete from subscriptions!");
            }
        }

        /// <summary>
        /// Passing true selects the SQLite text, which has no row limit of its own;
        /// SetMaxResults(1) supplies it. AddEntity maps the newest last_login row onto Accounts,
        /// and an empty table gives null.
        /// </summary>
        public Accounts GetLastLogin(bool sqlite)
        {
            string query = LastLogin_sql;
            if (sqlite)
            {
                query = LastLogin_sqlite;
            }
            return CurrentSession.CreateSQLQuery(query)
                .AddEntity(typeof (Accounts))
                .SetMaxResults(1).UniqueResult<Accounts>();
        }

        /// <summary>
        /// Uses the same dialect switch as GetLastLogin, but only users inside the recent window
        /// qualify, so null means nobody logged in during that window.
        /// </summary>
        public Accounts GetRecentLogin(bool sqlite)
        {
            string query = RecentLogin_sql;
            if (sqlite)
            {
                query = RecentLogin_sqlite;
            }
            return CurrentSession.CreateSQLQuery(query)
                .AddEntity(typeof (Accounts))
                .SetMaxResults(1).UniqueResult<Accounts>();
        }

        /// <summary>
        /// Reads at most one account whose CommerceAccountId equals id, or returns null.
        /// </summary>
        public Accounts GetByCommerceId(int id)
        {
            return CurrentSession.CreateCriteria<Accounts>()
                .Add(Restrictions.Eq("CommerceAccountId", id))
                .SetMaxResults(1).UniqueResult<Accounts>();
        }

        /// <summary>
        /// Follows the same pattern, keyed on MothershipId.
        /// </summary>
        public Accounts GetByMothershipId(int id)
        {
            return CurrentSession.CreateCriteria<Accounts>()
                .Add(Restrictions.Eq("MothershipId", id))
                .SetMaxResults(1).UniqueResult<Accounts>();
        }
    }

    #endregion
}
