// Stand-in for the licence server's admin service (not here), which the Dashboard's
// WCFIAdminServiceClient calls over SOAP 1.1 (basicHttpBinding): on 127.0.0.1 it refuses every
// call with the fault the client handles, a FaultException<CustomException> whose
// ExceptionMessage names the refused operation. It grants nothing.
using System.IO;
using System.Net;
using System.Security;
using System.Text;

namespace LicenceServer
{
    public class AdminServer : LocalServer.LocalServer
    {
        /// <summary>
        /// Url is the endpoint address, for the client endpoint in the program's configuration.
        /// </summary>
        public AdminServer(int port)
            : base(port)
        {
            Url += "AdminService.svc";
        }

        protected override void Answer(HttpListenerContext context)
        {
            new StreamReader(context.Request.InputStream).ReadToEnd();
            // SOAPAction is "<namespace>/<contract>/<operation>", quoted.
            string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            byte[] body = Encoding.UTF8.GetBytes(Fault("refused: " + action.Substring(action.LastIndexOf('/') + 1)));
            context.Response.StatusCode = 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            Send(context, body);
        }

        private static string Fault(string message)
        {
            string text = SecurityElement.Escape(message);
            return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault>"
                + "<faultcode>s:Client</faultcode><faultstring xml:lang=\"en-US\">" + text + "</faultstring><detail>"
                + "<CustomException xmlns=\"http://schemas.datacontract.org/2004/07/Dashboard.WCFTesting\">"
                + "<ExceptionMessage>" + text + "</ExceptionMessage></CustomException>"
                + "</detail></s:Fault></s:Body></s:Envelope>";
        }
    }
}
