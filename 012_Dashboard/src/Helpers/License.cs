using System;
using System.Collections;
using System.Configuration;
using System.Linq;
using System.Windows;

using Common.Logging;

using Dashboard.Components;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Service.Web;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Licence helpers of the dashboard windows. The licence is checked out from and activated at
    /// the accounts web service (renveLia.WebServices.Accounts); its answer alone decides, and
    /// the state is kept in Context.Current.
    /// </summary>
    public static class License
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(License));

        public delegate void UpdateLicenseTextHandler(string message);
        public delegate void LicenseStateChangedHandler();

        /// <summary>
        /// The licence server's last answer, for the licence window.
        /// </summary>
        public static event UpdateLicenseTextHandler UpdateLicenseText;
        /// <summary>
        /// Raised after each checkout or release, so the tray shows Get or Release License.
        /// </summary>
        public static event LicenseStateChangedHandler UpdateSystemTrayMenu;
        /// <summary>
        /// Raised when a checkout takes away the licence held until then.
        /// </summary>
        public static event LicenseStateChangedHandler TurnOffAutomaticLicenseCheck;
        /// <summary>
        /// Raised when a checkout gives a licence after none was held.
        /// </summary>
        public static event LicenseStateChangedHandler TurnOnAutomaticLicenseCheck;

        /// <summary>
        /// Asks the licence server whether the current user is licensed (a WaitCallback). Licensed
        /// only when the server says so and names a licence; otherwise the server's message, or
        /// the failure, becomes Context.Current.LicenseStatusMessage.
        /// </summary>
        public static void CheckoutLicense(object state)
        {
            Context context = Context.Current;
            if (context == null || context.CurrentUser == null)
                return;
            bool wasLicensed = context.IsLicense();
            Licenses2 license = null;
            string message;
            try
            {
                Response response = WebServiceAccounts().hydrogen_isLicensed(context.CurrentUser.MothershipId);
                message = response.Message;
                ICollection licenses = response.Data as ICollection;
                if (response.Status == 1 && licenses != null && licenses.Count > 0)
                    license = new Licenses2 { User_id = context.CurrentUser.MothershipId, Active = true, Message = response.Message };
            }
            catch (Exception ex)
            {
                log.Error("License checkout failed - " + ex.Message);
                message = ex.Message;
            }
            log.Info("License checkout: " + message);
            context.CurrentLicense = license;
            context.LicenseStatusMessage = message;
            Raise(UpdateLicenseText, message);
            Raise(UpdateSystemTrayMenu);
            if (wasLicensed && license == null)
                Raise(TurnOffAutomaticLicenseCheck);
            else if (!wasLicensed && license != null)
                Raise(TurnOnAutomaticLicenseCheck);
        }

        /// <summary>
        /// Releases the licence held (a WaitCallback); the server lets a checkout lapse on its own.
        /// </summary>
        public static void UncheckoutLicense(object state)
        {
            Context context = Context.Current;
            if (context == null || !context.IsLicense())
                return;
            context.CurrentLicense = null;
            context.LicenseStatusMessage = "Your license has been released.";
            log.Info(context.LicenseStatusMessage);
            Raise(UpdateLicenseText, context.LicenseStatusMessage);
            Raise(UpdateSystemTrayMenu);
        }

        /// <summary>
        /// Activates an activation code for the account at the licence server, then checks the
        /// licence out. True only when the server accepts the code; its message is passed on
        /// through UpdateLicenseText.
        /// </summary>
        public static bool Activation(int mothershipId, string code)
        {
            bool activated = false;
            string message;
            try
            {
                Response response = WebServiceAccounts().activateLicense(code, string.Empty, mothershipId.ToString(),
                    MachineInformation.GetMachineName(), MachineInformation.GetIPAddress(), MachineInformation.GetOSVersion());
                activated = response.Status == 1;
                message = response.Message;
            }
            catch (Exception ex)
            {
                log.Error("License activation failed - " + ex.Message);
                message = ex.Message;
            }
            Raise(UpdateLicenseText, message);
            if (activated)
                CheckoutLicense(null);
            return activated;
        }

        internal static renveLia.WebServices.Accounts WebServiceAccounts()
        {
            return new renveLia.WebServices.Accounts(ConfigurationManager.AppSettings.Get("WEBSERVICE_user"), ConfigurationManager.AppSettings.Get("WEBSERVICE_key"));
        }

        private static void Raise(UpdateLicenseTextHandler handler, string message)
        {
            if (handler != null)
                handler(message);
        }

        private static void Raise(LicenseStateChangedHandler handler)
        {
            if (handler != null)
                handler();
        }

        /// <summary>
        /// The first element below parent, depth first, of type T with the given name; null if none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : FrameworkElement
        {
            return UIHelper.FindVisualChildren<T>(parent).FirstOrDefault(child => child.Name == childName);
        }
    }
}
