// Stand-in for the accounts web service (not here) that renveLia.WebServices.Accounts posts to:
// on 127.0.0.1 it answers the form posts to accounts.aspx from the accounts it holds, in the
// /zalvira/response envelope. It grants no licence: every licence and activation request is
// refused.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;

namespace AccountsService
{
    public class AccountsServer : LocalServer.LocalServer
    {
        private class Account
        {
            public int Id;
            public int CommerceAccountId;
            public string Email;
            public string Salt;
            public string PasswordHash;
            public string FirstName;
            public string LastName;
            public DateTime CreatedAt;
        }

        private readonly List<Account> m_accounts = new List<Account>();

        /// <summary>
        /// Url is the root address, for the URL_ServiceRoot setting; the server answers below
        /// accounts.aspx only, so the report server can share the port.
        /// </summary>
        public AccountsServer(int port)
            : base(port, "accounts.aspx/")
        {
            Requests = new List<NameValueCollection>();
        }

        /// <summary>
        /// The fields of each request answered, in the order they came.
        /// </summary>
        public List<NameValueCollection> Requests { get; private set; }

        /// <summary>
        /// Holds an account; returns its id.
        /// </summary>
        public int AddAccount(string email, string password, string firstName, string lastName, int commerceAccountId)
        {
            lock (m_accounts)
            {
                string salt = Guid.NewGuid().ToString("N");
                m_accounts.Add(new Account { Id = m_accounts.Count + 1, CommerceAccountId = commerceAccountId, Email = email,
                    Salt = salt, PasswordHash = Hash(salt, password), FirstName = firstName, LastName = lastName, CreatedAt = DateTime.UtcNow });
                return m_accounts.Count;
            }
        }

        protected override void Answer(HttpListenerContext context)
        {
            byte[] body = new byte[0];
            if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/accounts.aspx")
            {
                NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                lock (Requests)
                {
                    Requests.Add(form);
                }
                body = Encoding.UTF8.GetBytes(Answer(form));
                context.Response.ContentType = "text/xml; charset=utf-8";
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            Send(context, body);
        }

        /// <summary>
        /// Account actions answer with the account found (status 1) or status 0; "get" and the
        /// getHydrogenUser actions wrap the account's fields in a users element. Any other action,
        /// the licence ones among them, is refused.
        /// </summary>
        private string Answer(NameValueCollection form)
        {
            Account account = null;
            bool asUsers = false;
            lock (m_accounts)
            {
                switch (form["action"])
                {
                    case "get":
                        asUsers = true;
                        account = m_accounts.Find(a => a.Email == form["e"] && a.PasswordHash == Hash(a.Salt, form["p"]));
                        break;
                    case "authenticate":
                    case "getUserByAuthentication":
                        account = m_accounts.Find(a => a.Email == form["e"] && a.PasswordHash == Hash(a.Salt, form["p"]));
                        break;
                    case "getHydrogenUserByUserID":
                        asUsers = true;
                        account = m_accounts.Find(a => a.Id.ToString() == form["id"]);
                        break;
                    case "getHydrogenUserByCommerceAccountID":
                        asUsers = true;
                        account = m_accounts.Find(a => a.CommerceAccountId.ToString() == form["id"]);
                        break;
                    case "resetPassword":
                        account = m_accounts.Find(a => a.Email == form["e"]);
                        break;
                    case "createAccount":
                        if (m_accounts.Exists(a => a.Email == form["e"]))
                            return Reply(0, "an account with this email exists", null, false);
                        account = m_accounts[AddAccount(form["e"], form["p"], form["f"], form["l"], 0) - 1];
                        break;
                    default:
                        return Reply(0, "refused: " + form["action"], null, false);
                }
            }
            if (account == null)
                return Reply(0, form["p"] == null ? "no such account" : "Invalid user name or password.", null, false);
            return Reply(1, "ok", account, asUsers);
        }

        private static string Reply(int status, string message, Account account, bool asUsers)
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("zalvira");
                writer.WriteStartElement("response");
                writer.WriteElementString("status", status.ToString());
                writer.WriteElementString("message", message);
                writer.WriteStartElement("data");
                if (account != null)
                {
                    if (asUsers)
                        writer.WriteStartElement("users");
                    writer.WriteElementString("id", account.Id.ToString());
                    writer.WriteElementString("name", account.FirstName + " " + account.LastName);
                    writer.WriteElementString("email", account.Email);
                    writer.WriteElementString("updated_at", account.CreatedAt.ToString("s"));
                    writer.WriteElementString("created_at", account.CreatedAt.ToString("s"));
                    writer.WriteElementString("password", account.PasswordHash);
                    writer.WriteElementString("salt", account.Salt);
                    writer.WriteElementString("first_name", account.FirstName);
                    writer.WriteElementString("last_name", account.LastName);
                    writer.WriteElementString("reseller", bool.FalseString);
                    writer.WriteElementString("admin", bool.FalseString);
                    writer.WriteElementString("company", "");
                    writer.WriteElementString("commerce_account_id", account.CommerceAccountId.ToString());
                    writer.WriteElementString("active", bool.TrueString);
                    if (asUsers)
                        writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return xml.ToString();
        }

        private static string Hash(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password))).Replace("-", "");
        }
    }
}
