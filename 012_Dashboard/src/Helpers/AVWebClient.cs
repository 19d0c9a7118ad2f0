using System;
using System.Net;
using System.Reflection;

namespace Dashboard.Helpers
{
    public class AVWebClient
    {
        // Return the assembly version 
        public static string Version
        {
            get
            {
                // This is the version of the assembly holding this class, which is not necessarily
                // the entry application's.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        // Return the formatted user agent 
        public static string UserAgent
        {
            get
            {
                return string.Format("ZalviRa Dashboard/{0}", Version);
            }
        }

        // Create a web client, optionally pass the name of the caller application 
        // that will show up in the user agent string 
        //
        // Example user agents:
        // 1 no string paramater - ZalviRa Dashboard/#.#.#.#
        // 2 "QImage" string paramater - ZalviRa Dashboard/#.#.#.#(QImage)
        public static WebClient createWebClient(string applicationName)
        {
            WebClient r = new WebClient();

            // A null or empty name adds nothing. Otherwise a space is included, giving "ZalviRa
            // Dashboard/#.#.#.# (QImage)".
            string inParanents = !string.IsNullOrEmpty(applicationName) ? " (" + applicationName + ")" : string.Empty;

            var useragent = string.Format("{0}{1}", UserAgent, inParanents);

            r.Headers.Add("user-agent", useragent);

            return r;
        }
    }
}
