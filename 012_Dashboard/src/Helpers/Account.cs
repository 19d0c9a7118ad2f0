using System;

using Common.Logging;

using Dashboard.Components;
using renveLia.WebServices.Components;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Service.Web;
using static ZalviRa.Dashboard.Utility.IntermediateServices;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Signing in and creating an account at the accounts web service (renveLia.WebServices.Accounts),
    /// and reloading the last account from the local database, which keeps a record of each account
    /// signed in.
    /// </summary>
    public static class Account
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Account));

        /// <summary>
        /// Signs in at the accounts service, updates the local record of the account from its reply
        /// (creating the record the first time) and makes it current; throws with the server's
        /// message when it refuses the user or password.
        /// </summary>
        public static void Login(string email, string password)
        {
            Response response = License.WebServiceAccounts().authenticate(email, password);
            if (response.Status == 0)
                throw new Exception(response.Message);

            users user = (users)response.Data;
            Accounts account = AccountService.GetAccountByEmail(email) ?? new Accounts();
            account.MothershipId = (int)user.id;
            account.Email = user.email;
            account.Name = user.name;
            account.FirstName = user.first_name;
            account.LastName = user.last_name;
            account.Password = user.password;
            account.Salt = user.salt;
            account.IsAdmin = user.admin;
            account.IsReseller = user.reseller;
            account.Company = user.company;
            account.CommerceAccountId = (int)user.commerce_account_id;
            account.LastLogin = DateTime.Now;
            if (account.Id == 0)
                AccountService.Create(account);
            else
                AccountService.Update(account);
            Context.Current.CurrentUser = account;
            log.Info("Logged in " + email);
        }

        /// <summary>
        /// Registers the account at the accounts service. Returns 1 when it was created, 0 when the
        /// passwords differ, -1 when it could not be registered (the email is taken, or the service
        /// failed).
        /// </summary>
        public static int CreateAccount(string email, string password, string confirmPassword, string firstName, string lastName, bool isAdmin)
        {
            if (password != confirmPassword)
                return 0;
            try
            {
                Response response = License.WebServiceAccounts().createAccount(email, password, firstName, lastName, false);
                if (response.Status == 0)
                    log.Error("Could not create the account " + email + " - " + response.Message);
                return response.Status == 0 ? -1 : 1;
            }
            catch (Exception ex)
            {
                log.Error("Could not create the account " + email + " - " + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Makes the most recently signed-in account current; throws when there is none.
        /// </summary>
        public static void LoadPreviousAccount()
        {
            Accounts account = AccountService.GetLastLoggedInUser(true);
            if (account == null)
                throw new Exception("No previous user.");
            Context.Current.CurrentUser = account;
        }
    }
}
