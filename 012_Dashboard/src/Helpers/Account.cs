using System;

using Common.Logging;

using Dashboard.Components;
using ZalviRa.Elements.Hydrogen.Domain;
using static ZalviRa.Dashboard.Utility.IntermediateServices;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Signing in, creating an account and reloading the last account, against the accounts kept
    /// in the local database.
    /// </summary>
    public static class Account
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Account));

        /// <summary>
        /// Signs in and makes the account current; throws with a message naming the user or password
        /// when they do not match.
        /// </summary>
        public static void Login(string email, string password)
        {
            Accounts account = AccountService.GetAccount(email, password);
            if (account == null)
                throw new Exception("Invalid user name or password.");

            account.LastLogin = DateTime.Now;
            AccountService.Update(account);
            Context.Current.CurrentUser = account;
            log.Info("Logged in " + email);
        }

        /// <summary>
        /// Returns 1 when the account was created, 0 when the passwords differ, -1 when it could not
        /// be created.
        /// </summary>
        public static int CreateAccount(string email, string password, string confirmPassword, string firstName, string lastName, bool isAdmin)
        {
            if (password != confirmPassword)
                return 0;
            try
            {
                Accounts account = new Accounts();
                account.Email = email;
                account.FirstName = firstName;
                account.LastName = lastName;
                account.Name = firstName + " " + lastName;
                account.IsAdmin = isAdmin;
                account.SetPassword(password);
                AccountService.Create(account);
                return 1;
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
