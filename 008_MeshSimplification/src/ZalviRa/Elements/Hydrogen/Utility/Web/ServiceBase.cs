/*
 * Sends form-encoded HTTP POST requests to a service whose root comes from the URL_ServiceRoot app
 * setting, adding credential and machine fields to each request. makePost fills the caller's
 * Hashtable, encodes it through encodePostData and buildPostDataString, and writes it. It then
 * reads the whole response body as text and hands it to ResponseParser.parse with the given
 * parser. Subclasses supply their path segment by overriding ServiceUrl, and each stage rethrows
 * failures as a plain Exception naming the stage, with the original as the inner exception.
 */
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace ZalviRa.Elements.Hydrogen.Utility.Web
{
    public class ServiceBase
    {
        /// <summary>
        /// username and key are not stored; the credentials sent come from the WEBSERVICE_user and
        /// WEBSERVICE_key app settings.
        /// </summary>
        public ServiceBase(string username, string key)
            : this()
        {
        }

        public ServiceBase()
        {
        }

        public virtual string ServiceUrl
        {
            get { return string.Empty; }
        }

        protected string ServicePath
        {
            get
            {
                // Plain concatenation, so the setting and ServiceUrl must supply any slash between
                // them; the base ServiceUrl adds nothing.
                return string.Format("{0}{1}", ConfigurationManager.AppSettings.Get("URL_ServiceRoot"), ServiceUrl);
            }
        }

        public static string GetIPAddress()
        {
            // Returns an empty string, so the ipaddress field is always sent empty.
            string ipAddresses = "";

            return ipAddresses;
        }

        public Response makePost(Hashtable vars, string url, ResponseParser.DataParser parser)
        {
            //boilerplate stuff, company_user, company_key, mac addresses
            vars["cu"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_user");
            // These keys overwrite any caller values with the same name, and the caller's
            // Hashtable is changed in place.
            vars["ck"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_key");
            vars["mac"] = MachineInformation.GetMacAddress();
            vars["machine_name"] = MachineInformation.GetMachineName();
            vars["local_ipaddress"] = MachineInformation.GetIPAddress();
            vars["ipaddress"] = ServiceBase.GetIPAddress();
            vars["os_description"] = MachineInformation.GetOSVersion();
            // GetName().ToString() gives the full assembly display name, not only the version.
            vars["application_version"] = System.Reflection.Assembly.GetEntryAssembly().GetName().ToString();

            StringBuilder sb = new StringBuilder();
            byte[] buf = encodePostData(vars);

            HttpWebRequest req;
            try
            {
                // Send data to a remote device
                req = (HttpWebRequest)WebRequest.Create(ServicePath + url);
                // The protocol, method, content type and length have to be set before
                // GetRequestStream, since HttpWebRequest rejects changes once the request has
                // started.
                req.ProtocolVersion = HttpVersion.Version10;
                req.Method = "POST";
                // Sets the ContentType property of the WebRequest.
                req.ContentType = "application/x-www-form-urlencoded";
                // Sets the ContentLength property of the WebRequest.
                req.ContentLength = buf.Length;
                Stream reqStrm = req.GetRequestStream();
                reqStrm.Write(buf, 0, buf.Length);
                reqStrm.Close();
            }
            catch (Exception e)
            {
                // The new message is the original text followed directly by the stage name.
                Exception wlex = new Exception(e.Message + "Exception Thrown executing SendData", e);
                throw wlex;
            }

            try
            {
                // Get response
                // The reader and response are disposed once the body is read, releasing the
                // connection.
                using (HttpWebResponse resp = (HttpWebResponse)(req.GetResponse()))
                using (StreamReader respStrm = new StreamReader(resp.GetResponseStream()))
                {
                    sb.Append(respStrm.ReadToEnd());
                }
            }
            catch (Exception e)
            {
                Exception wlex = new Exception(e.Message + "Exception thrown formatting response", e);
                throw wlex;
            }

            return ResponseParser.parse(sb.ToString(), parser);
        }
        protected byte[] encodePostData(Hashtable vars)
        {
            byte[] buf;
            try
            {
                // Values arrive already URL-encoded, so they are ASCII; keys are written without
                // encoding.
                ASCIIEncoding enc = new ASCIIEncoding();
                string sVals = buildPostDataString(vars);
                buf = enc.GetBytes(sVals);
            }
            catch (Exception e)
            {
                Exception wlex = new Exception(e.Message + "Exception Thrown building and encodeing the SendData", e);
                throw wlex;
            }
            return buf;
        }
        protected string buildPostDataString(Hashtable vars)
        {
            string sVals = "";
            IDictionaryEnumerator myEnumerator = vars.GetEnumerator();
            int i = 0;
            int cnt = vars.Count;


            while (myEnumerator.MoveNext())
            {
                // Pairs are joined as key=value with & between them and none after the last. {a:
                // "x y", b: 2} gives a=x+y&b=2 or b=2&a=x+y, because Hashtable order is not
                // defined, and a null value throws on ToString.
                sVals = sVals + myEnumerator.Key + "=" + HttpUtility.UrlEncode(myEnumerator.Value.ToString()) + "";
                if (i != cnt - 1) { sVals += "&"; }
                i++;
            }

            return sVals;
        }
    }
}
