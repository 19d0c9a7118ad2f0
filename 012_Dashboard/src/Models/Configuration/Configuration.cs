/*
 * Holds the application's user settings and moves them between this object and XML. It can also
 * fall back to an older session format or to a bundled default file. Most settings are wrapped in
 * Item objects that carry an Override flag. The nested collections read their child elements with
 * an XmlReader one at a time, and each Path child is handed to its own reader. Read and
 * DefaultConfiguration start from init defaults and then take over the deserialized members
 * through FromXML and CopyFrom. Write serializes the whole object back to the per-user
 * configuration path.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;

using Common.Logging;

using Dashboard.Models.Deprecated;
using Dashboard.Utilities;

namespace Dashboard.Models.Configuration
{
    public class Configuration : ASerializable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Configuration));

        #region Data Members
        /// <summary>
        /// One watched directory: its path text, whether subfolders are included, and the Override
        /// flag inherited from Item. Only Recursive raises PropertyChanged; PathString has no
        /// change notification.
        /// </summary>
        public class Path : Item, System.IEquatable<Path>, System.ComponentModel.INotifyPropertyChanged
        {
            public string PathString { get; set; }

            private bool m_recursive;
            public bool Recursive
            {
                get { return m_recursive; }
                set
                {
                    // Notifies only on an actual change, so setting the same value again raises
                    // nothing.
                    if (m_recursive != value)
                    {
                        m_recursive = value;
                        OnPropertyChanged("Recursive");
                    }
                }
            }

            public Path()
            {
                this.PathString = null;
                this.Recursive = false;
            }

            /// <summary>
            /// Copies only PathString and Recursive; the Override flag is not taken from other.
            /// </summary>
            public Path(Path other)
            {
                this.PathString = other.PathString;
                this.Recursive = other.Recursive;
            }

            public override void FromXML(string xml)
            {
                base.FromXML(xml);
            }

            public override string ToXML()
            {
                return base.ToXML();
            }

            /// <summary>
            /// Expects the reader on the opening Path element, whose Override attribute is read
            /// first. It then reads child elements until the loop reaches an end-element node,
            /// normally the closing Path tag, and returns with the reader there so the caller's
            /// next Read moves past it.
            /// </summary>
            public override void FromXML(XmlReader reader)
            {
                string attr = reader.GetAttribute("Override");
                // Convert.ToBoolean accepts True or False in any letter case and throws
                // FormatException on other text.
                if (!string.IsNullOrEmpty(attr))
                    Override = System.Convert.ToBoolean(attr);
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case "PathString":
                                if (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    string content = reader.ReadString();
                                    // An empty element leaves PathString unchanged.
                                    if (!string.IsNullOrEmpty(content))
                                        this.PathString = content;
                                }
                                break;

                            case "Recursive":
                                if (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    string content = reader.ReadString();
                                    if (!string.IsNullOrEmpty(content))
                                        Recursive = System.Convert.ToBoolean(content);
                                }
                                break;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                        return;
                }
            }

            /// <summary>
            /// Writes the form FromXML reads, e.g. &lt;Path
            /// Override="True"&gt;&lt;PathString&gt;C:\Models&lt;/PathString&gt;&lt;Recursive&gt;False&lt;/Recursive&gt;&lt;/Path&gt;.
            /// The attribute is omitted when Override is false, and Convert.ToString writes the
            /// bool as True or False.
            /// </summary>
            public override void ToXML(XmlWriter writer)
            {
                writer.WriteStartElement("Path");
                if (Override)
                    writer.WriteAttributeString("Override", "True");
                writer.WriteStartElement("PathString");
                writer.WriteString(this.PathString);
                writer.WriteEndElement();
                writer.WriteStartElement("Recursive");
                writer.WriteString(System.Convert.ToString(Recursive));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            /// <summary>
            /// Compares only PathString (ordinal and case-sensitive) and Recursive; the Item part
            /// is checked by Equals(object) and the operators.
            /// </summary>
            public bool Equals(Path other)
            {
                if (other == null)
                    return false;

                if (PathString == other.PathString
                && Recursive == other.Recursive)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Both the Item part and the two Path fields must match.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                Path path = obj as Path;
                if (path == (Path)null)
                    return false;
                else
                    return (base.Equals(obj) && Equals(path));
            }

            /// <summary>
            /// Combines the same parts that Equals(object) compares, so equal paths produce equal
            /// hashes.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode() ^
                       PathString.GetHashCode() ^
                       Recursive.GetHashCode();
            }

            /// <summary>
            /// With either side null this falls back to object.Equals: both null gives true, one
            /// null gives false. The casts to object keep the null test from calling this operator
            /// again.
            /// </summary>
            public static bool operator ==(Path path1, Path path2)
            {
                if ((object)path1 == null || (object)path2 == null)
                    return object.Equals(path1, path2);

                return (((Item)path1).Equals((Item)path2) && path1.Equals(path2));
            }

            /// <summary>
            /// path1 == null calls the == operator above with a null argument, which it settles
            /// through object.Equals without coming back here.
            /// </summary>
            public static bool operator !=(Path path1, Path path2)
            {
                if (path1 == null || path2 == null)
                    return !object.Equals(path1, path2);

                return !(((Item)path1).Equals((Item)path2) && path1.Equals(path2));
            }

            /// <summary>
            /// E.g. PathString C:\Models with Recursive true gives "PathString:C:\Models ,
            /// Recursive:True " followed by a newline and a tab.
            /// </summary>
            public override string ToString()
            {
                string formatStr =
                    "PathString:{0} , Recursive:{1} \n\t";
                return string.Format(formatStr
                                   , PathString, Recursive, base.ToString());
            }

            #region INotifyPropertyChanged Implementation
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            private void OnPropertyChanged(string property)
            {
                if (PropertyChanged != null)
                {
                    System.ComponentModel.PropertyChangedEventArgs args = new System.ComponentModel.PropertyChangedEventArgs(property);
                    PropertyChanged(this, args);
                }
            }
            #endregion INotifyPropertyChanged Implementation
        }

        /// <summary>
        /// Reads child Path elements into Values; writing is left to the Collection base.
        /// </summary>
        public class PathCollection : Collection<System.Collections.Generic.List<Path>, Path>
        {
            public override void FromXML(string xml)
            {
                base.FromXML(xml);
            }

            public override string ToXML()
            {
                return base.ToXML();
            }

            /// <summary>
            /// Expects the reader on the collection's own element. Each Path child is parsed by
            /// Path.FromXML and appended, so reading into a non-empty Values adds to it. The
            /// collection's closing tag is consumed with ReadEndElement before returning, leaving
            /// the reader after it.
            /// </summary>
            public override void FromXML(XmlReader reader)
            {
                // If the list is null, instantiate it.
                if (Values == null)
                    Values = new System.Collections.Generic.List<Path>();

                // The Override attribute is looked for only when the element has attributes.
                var atts = reader.AttributeCount;
                if (atts > 0)
                {
                    string attr = reader.GetAttribute("Override");
                    if (!string.IsNullOrEmpty(attr))
                        Override = System.Convert.ToBoolean(attr);
                }

                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case "Path":
                                var path = new Path();
                                path.FromXML(reader);
                                Values.Add(path);
                                break;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reads RecentSearch children into an observable collection, which raises change
        /// notifications as entries are added.
        /// </summary>
        public class RecentSearchCollection : Collection<System.Collections.ObjectModel.ObservableCollection<RecentSearch>, RecentSearch>
        {
            public override void FromXML(XmlReader reader)
            {
                // If the list is null, instantiate it.
                if (Values == null)
                    Values = new System.Collections.ObjectModel.ObservableCollection<RecentSearch>();

                // A self-closing element has no children and no end tag; returning here keeps the
                // loop from reading on into the parent's later nodes.
                if (reader.IsEmptyElement)
                    return;

                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case "RecentSearch":
                                var recent = new RecentSearch();
                                recent.FromXML(reader);
                                Values.Add(recent);
                                break;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                        return;
                    }
                }
            }
        }

        public class RecentDownloadCollection : Collection<System.Collections.ObjectModel.ObservableCollection<RecentDownload>, RecentDownload>
        {
            /// <summary>
            /// Same steps as RecentSearchCollection, for RecentDownload children.
            /// </summary>
            public override void FromXML(XmlReader reader)
            {
                // If the list is null, instantiate it.
                if (Values == null)
                    Values = new System.Collections.ObjectModel.ObservableCollection<RecentDownload>();

                if (reader.IsEmptyElement)
                    return;

                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case "RecentDownload":
                                var recent = new RecentDownload();
                                recent.FromXML(reader);
                                Values.Add(recent);
                                break;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Ordered list of ints stored as repeated int elements.
        /// </summary>
        public class TabOrderListCollection : Collection<System.Collections.Generic.List<int>, int>
        {
            public override void FromXML(XmlReader reader)
            {
                // If the list is null, instantiate it.
                if (Values == null)
                    Values = new System.Collections.Generic.List<int>();

                var atts = reader.AttributeCount;
                if (atts > 0)
                {
                    string attr = reader.GetAttribute("Override");
                    if (!string.IsNullOrEmpty(attr))
                        Override = System.Convert.ToBoolean(attr);
                }

                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        // The name is lower-cased, so Int or INT elements also match.
                        switch (reader.Name.ToLower())
                        {
                            case "int":
                                // Empty elements are skipped; Convert.ToInt32 throws
                                // FormatException or OverflowException on text that is not a
                                // 32-bit integer.
                                string content = reader.ReadString();
                                if (!string.IsNullOrEmpty(content))
                                    Values.Add(System.Convert.ToInt32(content));
                                break;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                        return;
                    }
                }
            }
            /// <summary>
            /// Writes only the attribute and the int elements, not an enclosing element, so the
            /// caller must already have opened the element the attribute belongs to. E.g. Values 3
            /// and 1 give &lt;int&gt;3&lt;/int&gt;&lt;int&gt;1&lt;/int&gt;.
            /// </summary>
            public override void ToXML(XmlWriter writer)
            {
                if (Override)
                    writer.WriteAttributeString("Override", "True");
                foreach (int id in Values)
                {
                    writer.WriteStartElement("int");
                    writer.WriteString(System.Convert.ToString(id));
                    writer.WriteEndElement();
                }
            }
        }

        public Item<bool> AutodetectLicenses { get; set; }
        public Item<bool> AutoUpdate { get; set; }

        public Item<string> DownloadDirectory { get; set; }
        public Item<string>FullPathDirectory { get; set; }
        public PathCollection Paths { get; set; }

        public RecentSearchCollection RecentSearches { get; set; }
        public RecentDownloadCollection RecentDownloads { get; set; }

        public Item<bool> StayLoggedIn { get; set; }
        public Item<bool> ShowHelpScreen { get; set; }

        public TabOrderListCollection TabOrderList { get; set; }

        public Item<string> Version { get; set; }

        public Item<int> ViewportRenderSize { get; set; }
        public Item<int> ViewportRenderAntiAlias { get; set; }
        public Item<SyncStateEnum> SyncState { get; set; }
        #endregion Data Members

        #region Constructors
        /// <summary>
        /// Read and DefaultConfiguration call init again after this, which replaces every member
        /// with fresh defaults.
        /// </summary>
        public Configuration()
        {
            init();
        }

        /// <summary>
        /// Each Item is created before its Value is set, since setting Value through a null
        /// property would throw NullReferenceException. The collections get empty Values here so
        /// later Add calls and loops have a list to work on.
        /// </summary>
        public void init()
        {
            AutodetectLicenses = new Item<bool>();
            AutoUpdate = new Item<bool>();
            DownloadDirectory = new Item<string>();
            FullPathDirectory = new Item<string>();

            StayLoggedIn = new Item<bool>();
            ShowHelpScreen = new Item<bool>();

            Version = new Item<string>();

            RecentSearches = new RecentSearchCollection();
            RecentDownloads = new RecentDownloadCollection();
            Paths = new PathCollection();
            TabOrderList = new TabOrderListCollection();

            AutodetectLicenses.Value = true;
            AutoUpdate.Value = true;
            DownloadDirectory.Value = WinUtil.Directory.LocalApplicationData_Downloads;
            FullPathDirectory.Value = string.Empty;

            RecentSearches.Values = new System.Collections.ObjectModel.ObservableCollection<RecentSearch>();
            RecentDownloads.Values = new System.Collections.ObjectModel.ObservableCollection<RecentDownload>();
            Paths.Values = new System.Collections.Generic.List<Path>();
            TabOrderList.Values = new System.Collections.Generic.List<int>();

            // Assigning a plain value to an Item property works only through a conversion from
            // that value to Item<T>, and it replaces the property with the Item that conversion
            // returns.
            StayLoggedIn = true;
            ShowHelpScreen = true;

            Version = string.Empty;

            // The viewport and sync settings are set only through that conversion and are never
            // created with new.
            ViewportRenderAntiAlias = 1;
            ViewportRenderSize = 1500;

            SyncState = SyncStateEnum.SyncStart;
        }
        #endregion Constructors

        /// <summary>
        /// Returns true when any watched path equals directory after directory's trailing backslash
        /// is made to match that path's form. E.g. path C:\Models\ with directory C:\Models: a
        /// backslash is appended and they match. The comparison is case-sensitive, and an empty
        /// Paths list gives false. The adjusted directory carries into the next iteration, where it
        /// is adjusted again for that path.
        /// </summary>
        public bool PathIsBeingWatched(string directory)
        {
            bool watched = false;
            foreach (var path in Paths.Values)
            {
                if (path.PathString.EndsWith("\\") && !directory.EndsWith("\\"))
                    directory = string.Format("{0}\\", directory);
                else if (!path.PathString.EndsWith("\\") && directory.EndsWith("\\"))
                    directory = directory.Substring(0, directory.Length - 1); // Get directory w/o trailing slash.
                if (path.PathString == directory)
                    watched = true;
            }
            return watched;
        }

        /// <summary>
        /// Shows a warning box with msg and caption when the item is overridden; the result tells
        /// the caller whether that happened.
        /// </summary>
        public static bool IsOverride(IConfigurationItem item, string msg, string caption)
        {
            if (item.Override)
            {
                MessageBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The whole object is serialized through ASerializable.Serialize; the XmlReader and
        /// XmlWriter overloads below throw, so only the string overloads work at this level.
        /// </summary>
        public override string ToXML()
        {
            return Serialize(this);
        }

        public override void FromXML(XmlReader reader)
        {
            throw new System.NotImplementedException();
        }

        public override void ToXML(XmlWriter writer)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Deserializes into a separate instance and then takes over its members through CopyFrom,
        /// since an object cannot replace itself.
        /// </summary>
        public override void FromXML(string xml)
        {
            var c = Deserialize<Configuration>(xml);
            this.CopyFrom(c);
        }

        /// <summary>
        /// Copies references, not contents: afterwards both objects share the same Item and
        /// collection instances, so a change through one shows in the other.
        /// </summary>
        public void CopyFrom(Configuration other)
        {
            AutodetectLicenses = other.AutodetectLicenses;
            AutoUpdate = other.AutoUpdate;
            DownloadDirectory = other.DownloadDirectory;
            FullPathDirectory = other.FullPathDirectory;
            Paths = other.Paths;
            RecentDownloads = other.RecentDownloads;
            RecentSearches = other.RecentSearches;
            ShowHelpScreen = other.ShowHelpScreen;
            StayLoggedIn = other.StayLoggedIn;
            TabOrderList = other.TabOrderList;
            Version = other.Version;
            ViewportRenderAntiAlias = other.ViewportRenderAntiAlias;
            ViewportRenderSize = other.ViewportRenderSize;
            SyncState = other.SyncState;
        }

        /// <summary>
        /// Merges settings from the deprecated session format. The four directory and update
        /// settings and Version are assigned. Paths, recent downloads, recent searches and tab
        /// order entries are appended to what this object already holds, so Paths.Values must be
        /// non-null, which init ensures. StayLoggedIn, ShowHelpScreen, the viewport settings and
        /// SyncState keep their current values.
        /// </summary>
        public void CopyFrom(SessionConfiguration other)
        {
            AutodetectLicenses = other.AutodetectLicenses;
            AutoUpdate = other.AutoUpdate;
            DownloadDirectory = other.DownloadDirectory;
            FullPathDirectory = other.FullPathDirectory;

            foreach (var p in other.Paths)
            {
                // Each session path becomes a new Path, so later edits do not touch the session
                // objects.
                var path =
                    new Path()
                    {
                        PathString = p.PathString,
                        Recursive = p.Recursive
                    };
                Paths.Values.Add(path);
            }

            foreach (var recent in other.RecentDownloads)
                RecentDownloads.Add(recent);

            foreach (var recent in other.RecentSearches)
                RecentSearches.Add(recent);

            foreach (int id in other.TabOrderList)
                TabOrderList.Add(id);

            Version = other.Version;
        }

        #region Static
        /// <summary>
        /// Builds defaults, then loads the common file when globalConfig is true and the per-user
        /// file otherwise. An InvalidOperationException while reading falls back to the deprecated
        /// session settings, giving null if those are missing too. Any other exception, such as a
        /// missing file, gives null, so callers must handle a null result.
        /// </summary>
        public static Configuration Read(bool globalConfig = false)
        {
            Configuration configuration = new Configuration();
            configuration.init();
            string path;
            try
            {
                if (globalConfig)
                    path = WinUtil.Directory.CommonApplicationDataConfiguration;
                else
                    path = WinUtil.Directory.LocalApplicationDataConfiguration;

                log.Debug( "Attempting to read configuration from " + path );
                configuration.FromXML(File.ReadAllText(path));
            }
            catch (System.InvalidOperationException)
            {
                log.Warn("Error reading expected configuration file.");
                var session = SessionConfiguration.Read();

                if (session != null)
                {
                    configuration.CopyFrom(session);
                }
                else
                    configuration = null;
            }
            catch (System.Exception)
            {
                log.Warn("Unexpected error occurred");
                return null;
            }
            return configuration;
        }

        /// <summary>
        /// Copies the default file embedded in the WinUtil assembly to the per-user configuration
        /// path, overwriting it, and then loads that text. On any failure the error is logged and
        /// the init defaults are returned, never null.
        /// </summary>
        public static Configuration DefaultConfiguration()
        {
            Configuration configuration = new Configuration();
            configuration.init();
            try
            {
                var os = WinUtil.Directory.getResourceStream(Assembly.GetAssembly(typeof(WinUtil.Directory)), "WinUtil.Resources.dashboard.xml");
                // The file is written and the object parsed from the same string, so the file on
                // disk matches the returned settings.
                string data = "";
                using (StreamReader sr = new StreamReader(os))
                using (StreamWriter sw = new StreamWriter(WinUtil.Directory.LocalApplicationDataConfiguration))
                {
                    data = sr.ReadToEnd();
                    sw.Write(data);
                }
                configuration.FromXML(data);
            }
            catch (System.Exception ex)
            {
                log.Error("Error reading default configuration.", ex);
            }

            return configuration;
        }

        public void Write() { Write(this); }

        /// <summary>
        /// Serializes to the per-user configuration path, creating or overwriting the file. Errors
        /// while serializing or writing are logged by the inner handler, and errors opening the
        /// file by the outer one. None of them reach the caller, who gets no sign of failure.
        /// </summary>
        public static void Write(Configuration configuration)
        {
            try
            {
                log.Debug("Attempting to write to configuration file - " + WinUtil.Directory.LocalApplicationDataConfiguration);
                using (StreamWriter writer = new StreamWriter(WinUtil.Directory.LocalApplicationDataConfiguration))
                {
                    try
                    {
                        string data = configuration.ToXML();
                        writer.Write(data);
                    }
                    catch (System.Exception)
                    {
                        log.Error("Could not write to " + WinUtil.Directory.LocalApplicationDataConfiguration);
                    }
                    finally
                    {
                        writer.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.Error("Unexpected error - " + ex.ToString());
            }
        }
        #endregion Static
    }
}
