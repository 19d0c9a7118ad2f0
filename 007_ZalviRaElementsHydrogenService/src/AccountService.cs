using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Service.Web;
using Common.Logging;
using Spring.Transaction.Interceptor;
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class AccountService : Service<Accounts, int>, IAccountService
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(AccountService));

        /// <summary>
        /// Gets or sets the Account DAO.
        /// </summary>
        /// <value>The Account DAO.</value>
        public IAccountDao AccountDao
        {
            // Returns null if the base Dao was set to something other than an IAccountDao.
            get { return Dao as IAccountDao; }
            set { Dao = value; }
        }


        #region AccountService Methods

        /// <summary>
        /// Gets Account object by its email and password.
        /// </summary>
        /// <param name="email">email address of the user.</param>
        /// <param name="password">password of user.</param>
        /// <returns>Account object or null if not found.</returns>
        [Transaction(ReadOnly = true)]
        public Accounts GetAccount(string email, string password)
        {
            // An unknown email returns null, the same result as a wrong password, so callers
            // cannot tell the two apart.
            Accounts account = GetAccountByEmail(email);

            if (account != null && CheckPassword(account, password))
            {
                return account;
            }

            return null;
        }

        /// <summary>
        /// Gets Account object by its email.
        /// </summary>
        /// <param name="email">email address of the user.</param>
        /// <returns>Account object or null if not found.</returns>
        [Transaction(ReadOnly = true)]
        public Accounts GetAccountByEmail(string email)
        {
            return AccountDao.GetByEmail(email);
        }

        /// <summary>
        /// Gets Account object by its Commerce Id.
        /// </summary>
        /// <param name="id">Commerce Id of the account.</param>
        /// <returns>Account object or null if not found.</returns>
        [Transaction(ReadOnly = true)]
        public Accounts GetAccountByCommerceId(int id)
        {
            return AccountDao.GetByCommerceId(id);
        }

        /// <summary>
        /// Gets Account object by its mothership Id.
        /// </summary>
        /// <param name="id">Mothership Id of the account.</param>
        /// <returns>Account object or null if not found.</returns>
        [Transaction(ReadOnly = true)]
        public Accounts GetAccountByMothershipId(int id)
        {
            return AccountDao.GetByMothershipId(id);
        }

        /// <summary>
        /// Subscribes to the channel.
        /// </summary>
        /// <param name="accountId">user's account Id.</param>
        /// <param name="channelId">channel Id.</param>
        [Transaction]
        public void Subscribe(int accountId, int channelId)
        {
            AccountDao.SubscribeToChannel(accountId, channelId);
        }

        /// <summary>
        /// Unsubscribes from the channel.
        /// </summary>
        /// <param name="accountId">user's account Id.</param>
        /// <param name="channelId">channel Id.</param>
        [Transaction]
        public void Unsubscribe(int accountId, int channelId)
        {
            AccountDao.UnsubscribeToChannel(accountId, channelId);
        }

        /// <summary>
        /// Creates a local account using the info availible form the mothership.
        /// </summary>
        /// <param Name="account">Account to create in local database.</param>
        /// <returns>true if successful</returns>
        [Transaction]
        public bool CreateLocalAccount(Accounts account)
        {
            return AccountDao.CreateLocalUser(account);
        }

        /// <summary>
        /// Retrieves the last user that was logged in.
        /// </summary>
        /// <param name="sqlite">determines if sqlite datbase or not</param>
        /// <returns>last user that was logged in</returns>
        [Transaction(ReadOnly = true)]
        public Accounts GetLastLoggedInUser(bool sqlite)
        {
            return AccountDao.GetLastLogin(sqlite);
        }

        /// <summary>
        /// retrieves the most recently logged in user
        /// </summary>
        /// <param name="sqlite">determines if sqlite datbase or not</param>
        /// <returns>the most recently logged in use</returns>
        [Transaction(ReadOnly = true)]
        public Accounts GetRecentlyLoggedInUser(bool sqlite)
        {
            return AccountDao.GetRecentLogin(sqlite);
        }

        /// <summary>
        /// Writes through a transaction because it may insert: the local account is matched by
        /// MothershipId, not by local Id.
        /// </summary>
        [Transaction]
        public Accounts RetrieveLocalAccount(Accounts account)
        {
            Accounts localAccount = null;
            // A null input gives null without touching the database.
            if (account != null)
            {
                localAccount = GetAccountByMothershipId(account.MothershipId);

                if (localAccount == null)
                {
                    // The Id is reset to 0 before saving so the DAO treats the account as new; the
                    // given object itself is stored and returned.
                    account.Id = 0;
                    localAccount = account;
                    AccountDao.Save(localAccount);
                }
                


                
            }

            return localAccount;
        }

        /// <summary>
        /// Gets Account object by its email and password.
        /// </summary>
        /// <param name="email">email address of the user.</param>
        /// <param name="password">password of user.</param>
        /// <param name="token">token of user.</param>
        /// <returns>Account object or null if not found.</returns>
        [Obsolete("Log in using Service.Web.AccountService.Login",true)]
        public Accounts LogIn(string email, string password, String token)
        {
            // Marked obsolete with error=true, so any call to it fails to compile; the body is
            // kept but cannot be reached from compiled callers.
            Accounts user = new Accounts();

            user.Email = email;
            user.Password = password;

            XmlSerializer serializer = new XmlSerializer(typeof(Accounts));

            StringWriter xmlUser = new StringWriter();

            serializer.Serialize(xmlUser, user);
            xmlUser.Close();

            string userString = xmlUser.ToString();

            HttpWebRequest httpWebRequest = null;

            StreamWriter dataToPost;
            try
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create("https://localhost:55977/Account/Login");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "text/xml";

                httpWebRequest.Credentials = CredentialCache.DefaultCredentials;

                dataToPost = new StreamWriter(httpWebRequest.GetRequestStream());

                dataToPost.WriteLine(userString);
                dataToPost.Close();

            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }
            // Get the response.
            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

            Accounts postedUser = null;

            // A StreamReader object is created from the http response.
            using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
            {
                // Call the Deserialize method and cast to the object type.
                try
                {
                    // A response that is not a valid serialized Accounts is logged and returns
                    // null instead of throwing.
                    postedUser = serializer.Deserialize(streamReader) as Accounts;
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                    postedUser = null;
                }
            }

            return postedUser;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Checks that the password the user supplied, matches the information held on for the user in the database.
        /// </summary>
        /// <param name="account">account object for a user in the database.</param>
        /// <param name="cleanPassword">non-hashed password user supplied.</param>
        /// <returns>true if the information indicates that the user indicated the correct password</returns>
        public static bool CheckPassword(Accounts account, string cleanPassword)
        {
            // create the hash
            string saltedAndHashedPass = saltAndHashPassword(account.Salt, cleanPassword);

            // check the hash matches
            if (account.Password == saltedAndHashedPass)
            {
                return true;
            }

            // if it's null or it didnt match the salted password, it didnt work
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Encodes the data to be sent as an array of bytes.
        /// </summary>
        /// <param name="vars">hashtable of the arguments to be passed.</param>
        /// <returns>data encoded as byte array.</returns>
        protected static byte[] encodePostData(Hashtable vars)
        {
            byte[] postData;
            try
            {
                // ASCII encoding turns every non-ASCII character into '?', so keys and values must
                // be plain ASCII to arrive unchanged.
                ASCIIEncoding encoding = new ASCIIEncoding();
                string toSend = buildPostDataString(vars);
                postData = encoding.GetBytes(toSend);
            }
            catch (Exception e)
            {
                // Wraps the failure with the original as the inner exception so the cause is kept.
                Exception throwe = new Exception(e.Message + "Exception Thrown building and encodeing the SendData", e);
                throw throwe;
            }
            return postData;
        }

        /// <summary>
        /// Builds the arguments to be sent as a string.
        /// </summary>
        /// <param name="vars">hashtable of the arguments to be passed.</param>
        /// <returns>data encoded as a string.</returns>
        protected static string buildPostDataString(Hashtable vars)
        {
            // Joins pairs as key=value with '&' between them and none after the last; for example
            // {a:1, b:2} gives "a=1&b=2" in Hashtable order, which is not guaranteed. Values are
            // not URL-encoded. An empty table gives "".
            string toSend = "";
            IDictionaryEnumerator enumer = vars.GetEnumerator();
            int base0 = 0;
            int lastIndex = vars.Count;
            while (enumer.MoveNext())
            {
                toSend += enumer.Key + "=" + enumer.Value;
                // The '&' is skipped only after the last of Count entries, so no trailing
                // separator is produced.
                if (base0 != lastIndex - 1)
                {
                    toSend += "&";
                }
                base0++;
            }
            return toSend;
        }

        /// <summary>
        /// Takes the non salted hashed password and salts it, and hashes it, ready to store in the database.
        /// </summary>
        /// <param name="salt">salt to use</param>
        /// <param name="password">password to hash</param>
        /// <returns>hashed, salted password.</returns>
        protected static string saltAndHashPassword(string salt, string password)
        {
            // The salt is combined with the password first and the result is hashed; CheckPassword
            // relies on this same order to match stored values.
            return Helpers.Security.hashString(Helpers.Security.getSaltedPassword(salt, password));
        }
        #endregion
    }
}
