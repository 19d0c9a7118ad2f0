using System;
using System.ComponentModel;
using System.ServiceModel;

using Common.Logging;

using Dashboard.WCFTesting;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Proxies to the admin (licence) service and the shared handling of their failed calls.
    /// </summary>
    public static class WCFProxyHelper
    {
        /// <summary>
        /// A client for the endpoint in App.config, with the caller's completion handlers added.
        /// </summary>
        public static WCFIAdminServiceClient CreateWCFProxy(Action<WCFIAdminServiceClient> addHandlers)
        {
            WCFIAdminServiceClient client = new WCFIAdminServiceClient();
            if (addHandlers != null)
                addHandlers(client);
            return client;
        }

        /// <summary>
        /// Logs a call that completed with an error (the service's own message for a refusal) and
        /// aborts its proxy. e.Error may be null when the call succeeded with a refusing result.
        /// </summary>
        public static void WCFErrorHandler(object sender, AsyncCompletedEventArgs e, ILog log)
        {
            FaultException<CustomException> fault = e.Error as FaultException<CustomException>;
            if (fault != null)
                log.Error("Admin service refused the call - " + fault.Detail.ExceptionMessage);
            else
                log.Error("Admin service call failed - " + (e.Error == null ? "no result" : e.Error.Message));
            Abort(sender);
        }

        /// <summary>
        /// Logs an exception thrown while handling a call's result and aborts its proxy.
        /// </summary>
        public static void WCFGenericErrorHandler(object sender, Exception ex, ILog log)
        {
            log.Error("Admin service call could not be handled - " + ex.Message, ex);
            Abort(sender);
        }

        private static void Abort(object sender)
        {
            ICommunicationObject client = sender as ICommunicationObject;
            if (client != null)
                client.Abort();
        }
    }
}
