// Stand-in for the licence server's admin service (not here), which the Dashboard's
// WCFIAdminServiceClient calls over SOAP 1.1 (basicHttpBinding): on 127.0.0.1 it refuses every
// call with the fault the client handles, a FaultException<CustomException> whose
// ExceptionMessage names the refused operation. It grants nothing.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    public class AdminServer
    {
        private readonly HttpListener m_listener = new HttpListener();

        public AdminServer(int port)
        {
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            Url = "http://127.0.0.1:" + port + "/AdminService.svc";
        }

        /// <summary>
        /// The endpoint address, for the client endpoint in the program's configuration.
        /// </summary>
        public string Url { get; private set; }

        public void Start()
        {
            m_listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                new StreamReader(context.Request.InputStream).ReadToEnd();
                // SOAPAction is "<namespace>/<contract>/<operation>", quoted.
                string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
                byte[] body = Encoding.UTF8.GetBytes(Fault("refused: " + action.Substring(action.LastIndexOf('/') + 1)));
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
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
