// Stand-in for the report web service and its error-report endpoint (not here): on 127.0.0.1 it
// keeps the reports posted to {URL_ServiceRoot}Service/Call, in the form
// ZalviRa.Elements.Hydrogen.Service.Web.ReportService sends them, and the error reports posted to
// {URL_ServiceRoot}{URL_EndPoint_Error}.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ReportService
{
    public class ReportServer : LocalServer.LocalServer
    {
        private readonly string m_errorEndPoint;

        /// <summary>
        /// Url is the root address, for the URL_ServiceRoot setting.
        /// </summary>
        public ReportServer(int port, string errorEndPoint)
            : base(port)
        {
            m_errorEndPoint = "/" + errorEndPoint;
            Reports = new List<NameValueCollection>();
            Errors = new List<string>();
        }

        /// <summary>
        /// The fields of each report kept, "data" decrypted when "enc" was set.
        /// </summary>
        public List<NameValueCollection> Reports { get; private set; }

        /// <summary>
        /// The body of each error report.
        /// </summary>
        public List<string> Errors { get; private set; }

        /// <summary>
        /// A report (action=report with data) is kept and answered with Status 1 in the
        /// /zalvira/response envelope; any other call gets Status 0. An error report is kept and
        /// answered 200; other paths get 404.
        /// </summary>
        protected override void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string reply = string.Empty;
            if (path == "/Service/Call")
            {
                NameValueCollection fields = HttpUtility.ParseQueryString(body);
                bool kept = fields["action"] == "report" && fields["data"] != null;
                if (kept)
                {
                    if (string.Equals(fields["enc"], "true", StringComparison.OrdinalIgnoreCase))
                        fields["data"] = SecurityHelper.Decrypt(fields["data"], SecurityHelper.KEY);
                    lock (Reports)
                    {
                        Reports.Add(fields);
                    }
                }
                reply = "<zalvira><response><status>" + (kept ? 1 : 0) + "</status><message>"
                    + (kept ? "report kept" : "unknown call") + "</message><data/></response></zalvira>";
                context.Response.ContentType = "text/xml; charset=utf-8";
            }
            else if (path == m_errorEndPoint)
            {
                lock (Errors)
                {
                    Errors.Add(body);
                }
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            Send(context, bytes);
        }
    }
}
