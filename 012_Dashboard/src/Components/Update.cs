using ZalviRa.Beacon;

namespace Dashboard.Components
{
    /// <summary>
    /// A newer release the update service offers for an installed product.
    /// </summary>
    public class Update
    {
        protected InstalledProduct m_product;
        protected UpdateInfo m_updateInfo;
        protected string m_tempInstallFilename;

        public Update(InstalledProduct product, UpdateInfo updateInfo)
        {
            m_product = product;
            m_updateInfo = updateInfo;
        }

        /// <summary>
        /// The release's project name, as the service gives it.
        /// </summary>
        public string Name
        {
            get { return m_updateInfo.Project.Name; }
        }

        public InstalledProduct Product
        {
            get { return m_product; }
        }

        public UpdateInfo UpdateInfo
        {
            get { return m_updateInfo; }
        }

        /// <summary>
        /// The file the installer is downloaded to and started from.
        /// </summary>
        public string TempInstallFilename
        {
            get { return m_tempInstallFilename; }
            set { m_tempInstallFilename = value; }
        }

        public bool DoInstall
        {
            get { return m_product.DoInstall; }
        }
    }
}
