/*
 * Wraps each account, licensing and activation request as one method that fills a new Hashtable
 * with an "action" entry plus that request's arguments, then hands it to the inherited makePost
 * together with the parser that turns the reply into a Response. The class keeps no fields of its
 * own; the username and key go only to the base constructor, so the methods share no state here
 * and can be called in any order. The methods differ only in action name, parameter keys and the
 * parser chosen.
 */
using System.Collections;
using renveLia.WebServices.Components;
using ZalviRa.Elements.Hydrogen.Service.Web;

namespace renveLia.WebServices
{
	public class Accounts : ServiceBase
	{
		/// <summary>
		/// Passes both credentials straight to ServiceBase and does no other setup.
		/// </summary>
		public Accounts(string username, string key) : base(username, key)
		{
		}
		/// <summary>
		/// Fixed relative page name for this service, overriding the base member.
		/// </summary>
		public override string ServiceUrl
		{
			get { return "accounts.aspx"; }
		}

        /// <summary>
        /// Sends the same "e" and "p" keys as getUserByAuthentication and vm_authenticate but with
        /// action "get" and the Account.fromResponseXml parser. The other two use
        /// fromVMAccountResponseXml, so the three return differently parsed Responses for the same
        /// credentials.
        /// </summary>
        public Response authenticate(string username, string password)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "get";
            parameters["e"] = username;
            parameters["p"] = password;
            return makePost(parameters, Account.fromResponseXml);
        }

        public Response getUserByAuthentication(string username, string password)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "getUserByAuthentication";
            parameters["e"] = username;
            parameters["p"] = password;
            return makePost(parameters, Account.fromVMAccountResponseXml);
        }

        public Response vm_authenticate(string username, string password)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "authenticate";
            parameters["e"] = username;
            parameters["p"] = password;
            return makePost(parameters, Account.fromVMAccountResponseXml);
        }

        /// <summary>
        /// The id is stored as a boxed int, not a string. commerce_isLicensed sends the same "id"
        /// key and the same node_licenses parser, so only the action value tells the two lookups
        /// apart.
        /// </summary>
        public Response hydrogen_isLicensed(int userid)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "hydrogen_isLicensed";
            parameters["id"] = userid;
            return makePost(parameters, node_licenses.fromResponseXml);
        }

        public Response commerce_isLicensed(int commerce_accountid)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "commerce_isLicensed";
            parameters["id"] = commerce_accountid;
            return makePost(parameters, node_licenses.fromResponseXml);
        }

        /// <summary>
        /// Follows the same one-id pattern as getHydrogenUserByUserID, and both are parsed by
        /// users.fromResponseXml.
        /// </summary>
        public Response getHydrogenUserByCommerceAccountID(int commerce_accountid)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "getHydrogenUserByCommerceAccountID";
            parameters["id"] = commerce_accountid;
            return makePost(parameters, users.fromResponseXml);
        }

        public Response getHydrogenUserByUserID(int userid)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "getHydrogenUserByUserID";
            parameters["id"] = userid;
            return makePost(parameters, users.fromResponseXml);
        }
                

        /// <summary>
        /// Identical to activateLicense except for the action value "activateByCodeNoMachineCheck".
        /// machineNameStr is sent under "machine_id". accountIDStr is inserted last, but a
        /// Hashtable keeps no insertion order, so argument or insertion order has no effect on what
        /// is sent.
        /// </summary>
        public Response activateLicenseNoMachineCheck(string activationCodeStr, string acmIDStr, string accountIDStr, string machineNameStr, string localIPAddressStr, string osDescription)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "activateByCodeNoMachineCheck";
            parameters["code"] = activationCodeStr;
            parameters["acmid"] = acmIDStr;
            parameters["machine_id"] = machineNameStr;
            parameters["local_ipaddress"] = localIPAddressStr;
            parameters["os_description"] = osDescription;
            parameters["account_id"] = accountIDStr;
            return makePost(parameters, Account.OrderProductActivationResponseXml);
        }

        public Response activateLicense(string activationCodeStr, string acmIDStr, string accountIDStr, string machineNameStr, string localIPAddressStr, string osDescription)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "activateByCode";
            parameters["code"] = activationCodeStr;
            parameters["acmid"] = acmIDStr;
            parameters["machine_id"] = machineNameStr;
            parameters["local_ipaddress"] = localIPAddressStr;
            parameters["os_description"] = osDescription;
            parameters["account_id"] = accountIDStr;
            return makePost(parameters, Account.OrderProductActivationResponseXml);
        }

        /// <summary>
        /// There are two overloads. This one sends action "deactivateUser" with a code list id and
        /// an account id. The single-argument overload sends action "deactivate" with the
        /// activation code itself. Both replies are parsed by Account.FromGenericXml.
        /// </summary>
        public Response deactivateLicense(string accountIDStr, string activationCodeListIDStr)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "deactivateUser";
            parameters["code_id"] = activationCodeListIDStr;
            parameters["account_id"] = accountIDStr;
            return makePost(parameters, Account.FromGenericXml);
        }

        public Response deactivateLicense(string activationCodeStr)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "deactivate";
            parameters["code"] = activationCodeStr;
            return makePost(parameters, Account.FromGenericXml);
        }

        /// <summary>
        /// Converts the int to its string form before storing it, whereas getActivationInfo stores
        /// its id as a boxed int.
        /// </summary>
        public Response getActivations(int accountID)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "getActivations";
            parameters["account_id"] = accountID.ToString();
            return makePost(parameters, Account.ActivationCodesListResponseXml);
        }

        public Response getActivationInfo(int activationid)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "getActivationInfo";
            parameters["activation_code_id"] = activationid;
            return makePost(parameters, Account.ActivationCodeInfoReponseXml);
        }

        /// <summary>
        /// Uses the same activation parser as the activateLicense methods. getAcmActivation does
        /// the same, keyed by "acmid" instead of "account_id".
        /// </summary>
        public Response getAccountActivation(string accountID)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "getAccountActivation";
            parameters["account_id"] = accountID;
            return makePost(parameters, Account.OrderProductActivationResponseXml);
        }

        public Response getAcmActivation(string acmid)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "getAcmActivation";
            parameters["acmid"] = acmid;
            return makePost(parameters, Account.OrderProductActivationResponseXml);
        }

        public Response createAccount(string email, string password, string firstname, string lastname, bool subscribe)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "createAccount";
            parameters["e"] = email;
            parameters["p"] = password;
            parameters["f"] = firstname;
            parameters["l"] = lastname;
            // Sends the flag as the text "yes" or "no" rather than a bool, so true becomes "yes".
            parameters["s"] = (subscribe ? "yes" : "no");
            return makePost(parameters, Account.fromVMAccountResponseXml);
        }

        /// <summary>
        /// Only the "e" entry accompanies the action, and the reply is parsed the same way as
        /// createAccount's.
        /// </summary>
        public Response resetPassword(string email)
        {
            Hashtable parameters = new Hashtable();
            parameters["action"] = "resetPassword";
            parameters["e"] = email;
            return makePost(parameters, Account.fromVMAccountResponseXml);
        }
	}
}
