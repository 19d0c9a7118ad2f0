namespace Dashboard.Components
{
    /// <summary>
    /// A product found installed on this machine: the update entry's guid, architecture ("32" or
    /// "64") and description, with its installed version and folder.
    /// </summary>
    public class InstalledProduct : UpdateProject
    {
        public InstalledProduct(string guid, string version, string path, string architecture, bool installed, string description)
            : base(guid, architecture, description)
        {
            Version = version;
            Path = path;
        }

        public string Version { get; set; }

        public string Path { get; set; }
    }
}
