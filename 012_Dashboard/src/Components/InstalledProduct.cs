namespace Dashboard.Components
{
    /// <summary>
    /// An installed client application as the update service is asked about it. Values are stored
    /// as given.
    /// </summary>
    public class InstalledProduct
    {
        protected string m_guid;
        protected string m_version;
        protected string m_path;
        protected string m_architecture;
        protected bool m_doInstall;
        protected string m_description;

        public InstalledProduct(string guid, string version, string path, string architecture, bool doInstall, string description)
        {
            m_guid = guid;
            m_version = version;
            m_path = path;
            m_architecture = architecture;
            m_doInstall = doInstall;
            m_description = description;
        }

        public string GUID
        {
            get { return m_guid; }
        }

        public string Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// Install folder handed to an .msi installer as TARGETDIR; empty leaves it to the installer.
        /// </summary>
        public string Path
        {
            get { return m_path; }
        }

        public string Architecture
        {
            get { return m_architecture; }
        }

        /// <summary>
        /// Whether updates of this product are installed.
        /// </summary>
        public bool DoInstall
        {
            get { return m_doInstall; }
        }

        public string Description
        {
            get { return m_description; }
        }
    }
}
