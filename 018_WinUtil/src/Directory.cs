/*
 * Builds Windows paths by joining fixed folder and file names with backslashes, under the local or
 * common application data folder and, for one per-year path, the common program files folder. It
 * also installs the program's embedded resources into local folders. InstallResources reads a
 * Version value from the local configuration XML, and when it is missing or differs from the
 * version passed in, it clears the index Contents folder and rewrites every resource file;
 * otherwise it restores only missing files. Each file is copied out of the executing assembly's
 * manifest resources, found through getResource by matching the end of a resource name against the
 * file name. getResourceStream applies the same suffix search to any assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Common.Logging;

namespace WinUtil
{
    public class Directory
    {
        /// <summary>
        /// One logger shared by every static member; install failures go here instead of being
        /// thrown to the caller.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Directory));

        /// <summary>
        /// Path segments that the properties below join with backslashes; only the first three are
        /// visible outside the class.
        /// </summary>
        public static readonly string ZALVIRA_DIR = "ZalviRa";
        public static readonly string APPLICATION_NAME = "Dashboard";
        public static readonly string SHARED = "Shared";
        private static readonly string RESOURCES = "Resources";
        private static readonly string PRODUCTS = "Products";
        /// <summary>
        /// Besides naming the local database file, this is also the suffix InstallResources
        /// searches for among the embedded resource names.
        /// </summary>
        private static readonly string DATABASE = "dashboard.sq3";
        private static readonly string IMG_CACHE = "imgCache";
        private static readonly string LUCENE_INDEX = "luceneIndex";
        private static readonly string RPC_CREATION = "RPCCreation";
        private static readonly string SOFTWARE_ITEMS_XML = "SoftwareItems.xml";

        /// <summary>
        /// The year is inserted unchecked as the fourth segment after the common program files
        /// folder, so an empty year yields two adjacent backslashes; the folder is neither created
        /// nor required to exist.
        /// </summary>
        public static string RevitContentFolder(string year)
        {
            string path = string.Format("{0}\\{1}\\{2}\\{3}\\{4}\\{5}", 
                Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Autodesk Shared", "Materials",
                year, "assetlibrary_base.fbm", "RPCs");
            return path;
        }

        /// <summary>
        /// Gives a file named after APPLICATION_NAME inside a folder of the same name, e.g.
        /// "&lt;CommonAppData&gt;\&lt;ZALVIRA_DIR&gt;\Dashboard\Dashboard.xml".
        /// </summary>
        public static string CommonApplicationDataConfiguration
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}.xml",
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.APPLICATION_NAME);
            }
        }

        /// <summary>
        /// InstallResources reads the Version element of this file to decide whether every resource
        /// must be rewritten.
        /// </summary>
        public static string LocalApplicationDataConfiguration
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}.xml",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.APPLICATION_NAME);
            }
        }

        /// <summary>
        /// A file path with no trailing separator, unlike the folder properties below.
        /// </summary>
        public static string LocalApplicationDatabase
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.DATABASE);
            }
        }

        /// <summary>
        /// Folder paths in this class end with a backslash so that file names can be appended
        /// directly; image caches sit under SHARED rather than under APPLICATION_NAME.
        /// </summary>
        public static string CommonApplicationDataImgCache
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    Directory.ZALVIRA_DIR, SHARED, Directory.IMG_CACHE);
            }
        }

        public static string LocalApplicationDataImgCache
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Directory.ZALVIRA_DIR, SHARED, Directory.IMG_CACHE);
            }
        }

        public static string CommonApplicationDataLuceneIndex
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.LUCENE_INDEX);
            }
        }

        public static string LocalApplicationDataLuceneIndex
        {
            get
            {
                // For example, this gives "<LocalAppData>\ZalviRa\Dashboard\luceneIndex\", and
                // InstallResources appends "Contents\" to it.
                return string.Format("{0}\\{1}\\{2}\\{3}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.LUCENE_INDEX);
            }
        }

        /// <summary>
        /// Same layout as the index folders, ending in RPC_CREATION.
        /// </summary>
        public static string CommonApplicationDataRPCCreation
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.RPC_CREATION);
            }
        }

        public static string LocalApplicationDataRPCCreation
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.RPC_CREATION);
            }
        }

        /// <summary>
        /// The file path nests two levels below the application folder; InstallResources creates
        /// its parent through GetDirectoryName before copying the file there.
        /// </summary>
        public static string LocalApplicationDataSoftwareItems
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}\\{4}\\{5}",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, Directory.RESOURCES, Directory.PRODUCTS, Directory.SOFTWARE_ITEMS_XML);
            }
        }

        /// <summary>
        /// Because of the trailing backslash, GetDirectoryName on this path returns the Downloads
        /// folder itself, which is why InstallResources can create it that way.
        /// </summary>
        public static string LocalApplicationData_Downloads
        {
            get
            {
                return string.Format("{0}\\{1}\\{2}\\{3}\\",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Directory.ZALVIRA_DIR, Directory.APPLICATION_NAME, "Downloads");
            }
        }

        /// <summary>
        /// Call with the current resource version string; the comparison is exact, so "1.2" and
        /// "1.2.0" count as different and trigger a full rewrite.
        /// </summary>
        public static void InstallResources(string version)
        {
            string databaseWEBLine = "";

            // CreateDirectory also makes missing parents and does nothing when the folder exists;
            // without it GetFiles below would throw on a first run.
            System.IO.Directory.CreateDirectory(Directory.LocalApplicationDataLuceneIndex + "Contents\\");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Directory.LocalApplicationDataSoftwareItems));
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Directory.LocalApplicationData_Downloads));

            // The part after the last backslash of each target doubles as the embedded resource
            // suffix used in the copy loop.
            string[] resourceFiles = { 
                LocalApplicationDatabase,  
                Directory.LocalApplicationDataLuceneIndex + "Contents\\_0.cfs", 
                Directory.LocalApplicationDataLuceneIndex + "Contents\\segments.gen", 
                Directory.LocalApplicationDataLuceneIndex + "Contents\\segments_2"
                ,Directory.LocalApplicationDataSoftwareItems
            };


            // Ends up true when the configuration file is absent, cannot be read or parsed, or
            // holds another version.
            bool overrideAll = false;
            if (File.Exists(Directory.LocalApplicationDataConfiguration))
            {
                try
                {
                    //Check file version
                    string configFileData = null;
                    using (StreamReader oSR = new StreamReader(Directory.LocalApplicationDataConfiguration))
                    {
                        configFileData = oSR.ReadToEnd();
                    }
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(configFileData);
                    XmlNodeList list = doc.GetElementsByTagName("Version");
                    string catversion = "";
                    // Only a single Version element is read; zero or several leave catversion
                    // empty. Text content is preferred, then a Value attribute:
                    // <Version>1.2</Version> and <Version Value="1.2"/> both give "1.2".
                    if (list.Count == 1)
                    {
                        if (list[0].FirstChild != null && list[0].FirstChild.Value != null)
                        {
                            catversion = list[0].FirstChild.Value;
                        }
                        else if (list[0].Attributes != null && list[0].Attributes.GetNamedItem("Value") != null)
                        {
                            catversion = list[0].Attributes.GetNamedItem("Value").Value;
                        }
                    }
                    if (catversion != version)
                    {
                        //Regenerate the resources
                        overrideAll = true;
                    }
                }
                catch (Exception ex)
                {
                    // A parse or read error is treated like a version mismatch, so the resources
                    // are rebuilt rather than left in an unknown state.
                    log.Error("Error determining version of resources - " + ex.Message);
                    overrideAll = true;
                }
            }
            else
            {
                overrideAll = true;
            }

            // Only the Contents folder is emptied here; the database and item list are replaced by
            // the copy loop, which writes every target when overrideAll is set.
            if (overrideAll)
            {
                //Delete existing resources.
                string[] fileArray = System.IO.Directory.GetFiles(Directory.LocalApplicationDataLuceneIndex + "Contents");
                if (fileArray != null)
                {
                    foreach (string file in fileArray)
                    {
                        try
                        {
                            System.IO.File.Delete(file);
                        }
                        catch (Exception e)
                        {
                            // A file that cannot be deleted is logged and skipped, and deletion
                            // goes on with the rest.
                            log.Error("Failed to delete file - " + file, e);
                        }
                    }
                }
            }

            foreach (string filename in resourceFiles)
            {
                // Without a full rewrite, existing files are kept and only missing ones are
                // restored from the assembly.
                if (!File.Exists(filename) || overrideAll)
                {
                    try
                    {
                        // For example "...\Contents\segments_2" becomes "segments_2", and the
                        // first manifest name ending in it is opened.
                        string resource = Directory.getResource(filename.Substring(filename.LastIndexOf('\\') + 1));
                        System.IO.Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resource);
                        // The resource is read in 4096-byte chunks into memory, then written in
                        // one call that replaces any existing file content.
                        byte[] readByteArr = new byte[4096];
                        byte[] byteArr;

                        using (System.IO.MemoryStream tempStream = new System.IO.MemoryStream())
                        {
                            int readCount;
                            while ((readCount = s.Read(readByteArr, 0, readByteArr.Length)) > 0)
                            {
                                tempStream.Write(readByteArr, 0, readCount);
                            }
                            byteArr = tempStream.ToArray();
                        }
                        File.WriteAllBytes(filename, byteArr);
                        if (filename == Directory.LocalApplicationDataConfiguration)
                        {
                            string leftOverXmlData;
                            string rightOverXmlData;
                            using (StreamReader fetchXmlDocObj = new StreamReader(filename))
                            {
                                string xmlDocData = fetchXmlDocObj.ReadToEnd();
                                leftOverXmlData = xmlDocData.Substring(0, xmlDocData.IndexOf("</Paths>"));
                                rightOverXmlData = xmlDocData.Substring(xmlDocData.IndexOf("</Paths>"));
                            }
                            using (StreamWriter sWo = new StreamWriter(filename))
                            {
                                sWo.WriteLine(leftOverXmlData);
                                sWo.WriteLine(databaseWEBLine);
                                sWo.WriteLine(rightOverXmlData);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged with its full exception, and the loop
                        // moves on to the next target.
                        log.Error(string.Format("Error creating resource file: {0} - {1}", filename, ex.ToString()));
                    }
                }
            }

            // When the user-level LOCALAPPDATA variable is unset, it is stored for the user with
            // the local application data folder as its value.
            if (IsOsVersionXP())
            {
                log.Debug("Directory- On XP");
                string envPath = Environment.GetEnvironmentVariable("LOCALAPPDATA", EnvironmentVariableTarget.User);
                if (String.IsNullOrEmpty(envPath))
                {
                    log.Debug("Directory - Creating Environment variable");
                    Environment.SetEnvironmentVariable("LOCALAPPDATA", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), EnvironmentVariableTarget.User);
                }
            }
            try
            {
                // When no full rewrite took place the Contents folder was not emptied, so a
                // leftover write.lock is removed here on its own; failure is only logged.
                if (File.Exists(Directory.LocalApplicationDataLuceneIndex + "Contents\\write.lock"))
                    File.Delete(Directory.LocalApplicationDataLuceneIndex + "Contents\\write.lock");
            }
            catch (Exception ex)
            {
                log.Error("Write.lock exists but can't be deleted...",ex);
            }

        }

        /// <summary>
        /// True for the NT platform with major version 5 or 6, e.g. 5.1 and 6.1 both give true,
        /// while 10.0 gives false.
        /// </summary>
        private static bool IsOsVersionXP()
        {
            bool isXp = false;
            OperatingSystem os = Environment.OSVersion;

            isXp = (os.Platform == PlatformID.Win32NT) && (os.Version.Major >= 5 && !(os.Version.Major > 6));
            return isXp;
        }

        /// <summary>
        /// Scans the executing assembly's manifest names in order and returns the first that ends
        /// with name, using a case-sensitive, culture-sensitive comparison, or an empty string when
        /// none matches.
        /// </summary>
        public static string getResource(string name)
        {
            string[] names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            string resourceName = string.Empty;
            try
            {
                if (names != null)
                {
                    foreach (string rName in names)
                    {
                        if (rName.EndsWith(name))
                        {
                            resourceName = rName;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Resource not found. Requested resource name: {0}.  Error:{1}", name, ex.Message));
            }
            return resourceName;
        }

        /// <summary>
        /// Same suffix search against the given assembly; the name list is fetched outside the try
        /// block, so a null assembly throws to the caller.
        /// </summary>
        public static string getResource(Assembly assembly, string name)
        {
            string[] names = assembly.GetManifestResourceNames();
            string resourceName = string.Empty;
            try
            {
                if (names != null)
                {
                    foreach (string rName in names)
                    {
                        if (rName.EndsWith(name))
                        {
                            resourceName = rName;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Resource not found. Requested resource name: {0}.  Error:{1}", name, ex.Message));
            }
            return resourceName;
        }

        /// <summary>
        /// Returns null when no resource name matches, so callers must check; the caller owns and
        /// disposes the returned stream.
        /// </summary>
        public static System.IO.Stream getResourceStream(Assembly assembly, string name)
        {
            System.IO.Stream stream = null;

            string resourceName = Directory.getResource(assembly, name);

            if (!string.IsNullOrEmpty(resourceName))
            {
                stream = assembly.GetManifestResourceStream(resourceName);
            }

            return stream;
        }
    }
}
