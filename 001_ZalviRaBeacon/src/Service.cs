using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Xml.XPath;

namespace ZalviRa.Beacon
{
    /// <summary>
    /// Client of the Beacon update web service at RootUrl. The queries are posted as their
    /// UpdateQuery texts, one per line, to "query"; the reply is an updates element with one update
    /// element per newer release, whose query-id is the line it answers.
    /// </summary>
    public static class Service
    {
        private static string rootUrl = ConfigurationManager.AppSettings.Get("URL_Beacon");

        /// <summary>
        /// Root address of the service, ending in a slash. Starts as the appSettings value
        /// URL_Beacon.
        /// </summary>
        public static string RootUrl
        {
            get { return rootUrl; }
            set { rootUrl = value; }
        }

        /// <summary>
        /// Download address of an installer, with the installation id as {0}.
        /// </summary>
        public static string installDownloadUrl
        {
            get { return rootUrl + "installations/{0}/download"; }
        }

        /// <summary>
        /// Sends all queries in one request and hands the updates found to receiveQueryResults. A
        /// query the service refuses throws InvalidInput; a service that cannot be reached or fails
        /// throws ConnectionError.
        /// </summary>
        public static void Query(UpdateQuery[] queries, ReceiveQueryResults receiveQueryResults)
        {
            string text = string.Join("\n", Array.ConvertAll(queries, query => query.ToString()));
            string reply;
            try
            {
                using (WebClient client = new WebClient())
                {
                    reply = client.UploadString(rootUrl + "query", text);
                }
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.BadRequest)
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        throw new InvalidInput(reader.ReadToEnd());
                    }
                }
                throw new ConnectionError(e.Message);
            }

            List<UpdateInfo> results = new List<UpdateInfo>();
            XPathNodeIterator nodes = new XPathDocument(new StringReader(reply)).CreateNavigator().Select("/updates/update");
            while (nodes.MoveNext())
            {
                UpdateInfo info = new UpdateInfo();
                info.ParseXML(nodes.Current);
                results.Add(info);
            }
            receiveQueryResults(results.ToArray());
        }
    }
}
