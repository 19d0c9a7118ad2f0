using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Common.Logging;

namespace Dashboard.Models.Deprecated
{
    /// <summary>
    /// The settings file in the format used before Configuration: plain values, no Override flags.
    /// Read only, to carry old settings over.
    /// </summary>
    public class SessionConfiguration
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SessionConfiguration));

        public class Path
        {
            public string PathString;
            public bool Recursive;
        }

        public bool AutodetectLicenses = true;
        public bool AutoUpdate = true;
        public string DownloadDirectory = string.Empty;
        public string FullPathDirectory = string.Empty;
        public List<Path> Paths = new List<Path>();
        public List<RecentDownload> RecentDownloads = new List<RecentDownload>();
        public List<RecentSearch> RecentSearches = new List<RecentSearch>();
        public List<int> TabOrderList = new List<int>();
        public string Version = string.Empty;

        /// <summary>
        /// Reads the per-user settings file in the old format; null when it is missing or in
        /// another format.
        /// </summary>
        public static SessionConfiguration Read()
        {
            try
            {
                using (var reader = new StreamReader(WinUtil.Directory.LocalApplicationDataConfiguration))
                {
                    return new XmlSerializer(typeof(SessionConfiguration)).Deserialize(reader) as SessionConfiguration;
                }
            }
            catch (System.Exception ex)
            {
                log.Warn("Could not read the old session configuration - " + ex.Message);
                return null;
            }
        }
    }
}
