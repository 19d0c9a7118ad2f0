/*
 * Turns XML update records into a tree of plain objects and renders them back as readable text.
 * UpdateInfo is the root: its ParseXML fills the shared VersionedData fields, then hands its
 * project, installation and version child elements to the nested objects it already holds, and
 * Installation passes its architecture element on to Architecture in the same way. Every ParseXML
 * looks up direct children of the element it is given and leaves a field untouched when that child
 * is missing, so a reused object keeps earlier values. UpdateQuery renders a comma-separated
 * request string, and the two exception types prefix their messages with a fixed explanation.
 */
using System;
using System.Xml.XPath;

namespace ZalviRa.Beacon
{
    /// <summary>
    /// Callback shape for code that receives a batch of parsed UpdateInfo records at once.
    /// </summary>
    public delegate void ReceiveQueryResults(UpdateInfo[] queryResults);

    /// <summary>
    /// Base for records that carry an id, a version id and two timestamps; subclasses call
    /// base.ParseXML first and then read their own elements.
    /// </summary>
    public class VersionedData
    {
        private DateTime createdAt;
        private DateTime updatedAt;
        private int versionId;
        private int id;

        public DateTime CreatedAt
        {
            get { return createdAt; }
            set { createdAt = value; }
        }

        public DateTime UpdatedAt
        {
            get { return updatedAt; }
            set { updatedAt = value; }
        }

        public int VersionId
        {
            get { return versionId; }
            set { versionId = value; }
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Emits one "Label: value\n" line per field; the DateTime values use the current culture's
        /// default format, so the text differs between machines.
        /// </summary>
        public override string ToString()
        {
            string s = "";

            s += "Version ID: " + versionId + "\n";
            s += "ID: " + id + "\n";
            s += "Created At: " + createdAt + "\n";
            s += "Updated At: " + updatedAt + "\n";

            return s;
        }

        /// <summary>
        /// Fields whose element is absent keep their current values, which are 0 and
        /// DateTime.MinValue on a new object.
        /// </summary>
        public virtual bool ParseXML(XPathNavigator node)
        {
            // Each lookup starts from a fresh clone, because MoveToChild moves the navigator it is
            // called on; without the clone the next sibling search would start inside the previous
            // child.
            XPathNavigator child = node.Clone();
            if (child.MoveToChild("version-id", string.Empty))
            {
                // ValueAsInt throws on text that is not an integer, and that exception leaves
                // ParseXML, so fields read earlier stay set and later ones are skipped.
                this.versionId = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("id", string.Empty))
            {
                this.id = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("created-at", string.Empty))
            {
                this.createdAt = child.ValueAsDateTime;
            }

            child = node.Clone();
            if (child.MoveToChild("updated-at", string.Empty))
            {
                this.updatedAt = child.ValueAsDateTime;
            }

            // The result is always true; a missing element is not reported as a failure.
            return true;
        }
    }

    /// <summary>
    /// Root record of a query result, holding the nested installation, version and project
    /// alongside its own query and project ids.
    /// </summary>
    public class UpdateInfo : VersionedData
    {
        private int queryId;
        private int projectId;
        private Installation install;
        private Version ver;
        private Project project;

        /// <summary>
        /// The nested objects are created up front so ParseXML can fill them in place and ToString
        /// can call them without null checks; assigning null through the setters makes ToString
        /// throw.
        /// </summary>
        public UpdateInfo()
        {
            this.install = new Installation();
            this.ver = new Version();
            this.project = new Project();
        }

        #region Property Getters/Setters

        public int QueryId
        {
            get { return queryId; }
            set { queryId = value; }
        }

        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        public Installation Install
        {
            get { return this.install; }
            set { this.install = value; }
        }

        public Version Ver
        {
            get { return this.ver; }
            set { this.ver = value; }
        }

        public Project Project
        {
            get { return this.project; }
            set { this.project = value; }
        }

        #endregion Property Getters/Setters

        public override string ToString()
        {
            string s = "";

            s += "-Update-\n";
            s += "Query ID: " + this.queryId + "\n";
            s += "Project ID: " + this.projectId + "\n";
            // Install, Ver and Project each start their own output with a "-Name-" header line, so
            // the nested text follows directly after the update's own lines.
            s += this.install.ToString();
            s += this.ver.ToString();
            s += this.project.ToString();

            return s;
        }

        /// <summary>
        /// Reads the base fields, then the three nested elements, then the two id elements; each
        /// step clones the original node, so the order does not change which elements are found.
        /// </summary>
        public override bool ParseXML(XPathNavigator node)
        {
            XPathNavigator child = node.Clone();
            base.ParseXML(child);

            child = node.Clone();
            if (child.MoveToChild("project", string.Empty))
            {
                // Fills the existing Project object; a project element with no id, code or name
                // children leaves it as it was.
                project.ParseXML(child);
            }

            child = node.Clone();
            if (child.MoveToChild("installation", string.Empty))
            {
                install.ParseXML(child);
            }

            child = node.Clone();
            if (child.MoveToChild("version", string.Empty))
            {
                ver.ParseXML(child);
            }

            child = node.Clone();
            if (child.MoveToChild("query-id", string.Empty))
            {
                this.queryId = child.ValueAsInt;
            }

            child = node.Clone();
            // This project-id comes from the update element itself and is stored apart from
            // Project.ID, which is read from inside the nested project element.
            if (child.MoveToChild("project-id", string.Empty))
            {
                this.projectId = child.ValueAsInt;
            }

            return true;
        }
    }

    /// <summary>
    /// Version metadata in separate major, minor, build and revision numbers plus publishing
    /// details.
    /// </summary>
    public class Version : VersionedData
    {
        private int authorId;
        private int build;
        private string description;
        private bool isPublished;
        private int major;
        private int minor;
        private string name;
        private int projectId;
        private DateTime publishedOn;
        private int revision;


        #region Property Getters/Setters

        public int AuthorId
        {
            get { return authorId; }
            set { authorId = value; }
        }

        public int Build
        {
            get { return build; }
            set { build = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool IsPublished
        {
            get { return isPublished; }
            set { isPublished = value; }
        }

        public int Major
        {
            get { return major; }
            set { major = value; }
        }

        public int Minor
        {
            get { return minor; }
            set { minor = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        public DateTime PublishedOn
        {
            get { return publishedOn; }
            set { publishedOn = value; }
        }

        public int Revision
        {
            get { return revision; }
            set { revision = value; }
        }

        #endregion Property Getters/Setters

        public override string ToString()
        {
            string s = "-Version-\n";
            s += base.ToString();

            s += "Author ID: " + authorId + "\n";
            s += "Build: " + build + "\n";
            s += "Description: " + description + "\n";
            s += "Is Published: " + isPublished + "\n";
            s += "Major: " + major + "\n";
            s += "Minor: " + minor + "\n";
            s += "Name: " + name + "\n";
            s += "Project ID: " + projectId + "\n";
            s += "Published On: " + publishedOn + "\n";
            s += "Revision: " + revision + "\n";


            return s;
        }

        public override bool ParseXML(XPathNavigator node)
        {
            XPathNavigator child = node.Clone();
            base.ParseXML(child);

            child = node.Clone();
            if (child.MoveToChild("author-id", string.Empty))
            {
                this.authorId = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("build", string.Empty))
            {
                this.build = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("description", string.Empty))
            {
                // Value returns the element's concatenated text, so an empty element gives an
                // empty string rather than leaving the field null.
                this.description = child.Value;
            }

            child = node.Clone();
            if (child.MoveToChild("is-published", string.Empty))
            {
                // ValueAsBoolean follows xs:boolean, so "true", "false", "1" and "0" are accepted
                // and other text throws.
                this.isPublished = child.ValueAsBoolean;
            }

            child = node.Clone();
            if (child.MoveToChild("major", string.Empty))
            {
                this.major = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("minor", string.Empty))
            {
                this.minor = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("name", string.Empty))
            {
                this.name = child.Value;
            }

            child = node.Clone();
            if (child.MoveToChild("project-id", string.Empty))
            {
                this.projectId = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("published-on", string.Empty))
            {
                this.publishedOn = child.ValueAsDateTime;
            }

            child = node.Clone();
            if (child.MoveToChild("revision", string.Empty))
            {
                this.revision = child.ValueAsInt;
            }

            return true;
        }
    }

    /// <summary>
    /// Named architecture that an installation targets; it reuses the shared id and timestamp
    /// fields.
    /// </summary>
    public class Architecture : VersionedData
    {
        private string name;

        #region Property Getters/Setters

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #endregion Property Getters/Setters

        public override string ToString()
        {
            // Unlike the other types, the whole text is built in one expression, with the base
            // lines between the header and the name.
            return "-Architecture-\n" + base.ToString() + "Name: " + name + "\n";
        }

        public override bool ParseXML(XPathNavigator node)
        {
            XPathNavigator child = node.Clone();
            base.ParseXML(child);

            child = node.Clone();
            if (child.MoveToChild("name", string.Empty))
            {
                name = child.Value;
            }

            return true;
        }
    }

    /// <summary>
    /// Holds the three values sent with a query and joins them into one string.
    /// </summary>
    public class UpdateQuery
    {
        private string guid;
        private string version;
        private string architecture;

        public string GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Architecture
        {
            get { return architecture; }
            set { architecture = value; }
        }

        public override string ToString()
        {
            // Each part is checked before joining; an empty part throws InvalidInput naming the
            // field, and a null part throws a NullReferenceException from Length instead.
            if (guid.Length == 0) { throw new InvalidInput("the GUID is empty"); }
            if (version.Length == 0) { throw new InvalidInput("the Version is empty"); }
            if (architecture.Length == 0) { throw new InvalidInput("the Architecture is empty"); }

            // For GUID "a1", Version "2.0" and Architecture "x86" the result is "a1,2.0,x86";
            // commas inside a value are not escaped.
            return guid + "," + version + "," + architecture;
        }
    }

    /// <summary>
    /// Project does not derive from VersionedData, so it has no timestamps or version id and its
    /// ParseXML is not an override.
    /// </summary>
    public class Project
    {
        protected int m_id = 0;
        protected string m_name;
        protected string m_code;

        public Project()
        { }

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        override public string ToString()
        {
            // Unlike the other ToString methods, this text has no trailing newline, so whatever
            // follows it in UpdateInfo.ToString begins on the same line as the code.
            return string.Format("-Project-\nID: {0}\nName: {1}\nCode: {2}", ID, Name, Code);
        }

        /// <summary>
        /// Reads id, code and name from the direct children of the given node and, like the others,
        /// always returns true.
        /// </summary>
        public bool ParseXML(XPathNavigator node)
        {
            XPathNavigator child = node.Clone();
            if (child.MoveToChild("id", string.Empty))
            {
                this.ID = child.ValueAsInt;
            }

            child = node.Clone();
            if (child.MoveToChild("code", string.Empty))
            {
                this.Code = child.Value;
            }

            child = node.Clone();
            if (child.MoveToChild("name", string.Empty))
            {
                this.Name = child.Value;
            }

            return true;
        }
    }

    /// <summary>
    /// A downloadable file for one architecture, described by its content type, name and size in
    /// the units the XML supplies.
    /// </summary>
    public class Installation : VersionedData
    {
        private string contentType;
        private string filename;
        private int size;
        private Architecture arch;

        /// <summary>
        /// Arch is created here so ParseXML and ToString can use it without null checks.
        /// </summary>
        public Installation()
        {
            this.arch = new Architecture();
        }

        #region Property Getters/Setters

        public string ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public Architecture Arch
        {
            get { return this.arch; }
            set { this.arch = value; }
        }

        public string DownloadUrl
        {
            // Service.installDownloadUrl is used as a composite format string with this
            // installation's Id as argument {0}; an Id of 0 is substituted like any other value.
            get { return String.Format(Service.installDownloadUrl, Id); }
        }

        #endregion Property Getters/Setters

        public override string ToString()
        {
            string s = "-Installation-\n";
            s += base.ToString();

            s += "Content Type: " + contentType + "\n";
            s += "Filename: " + filename + "\n";
            s += "Size: " + size + "\n";
            s += "Download Url: " + DownloadUrl + "\n";
            s += this.arch.ToString();

            return s;
        }

        public override bool ParseXML(XPathNavigator node)
        {
            XPathNavigator child = node.Clone();
            base.ParseXML(child);

            // child is not re-cloned after the base call, but base.ParseXML works on its own
            // clones, so child still sits on the installation element and this finds its direct
            // architecture child.
            if (child.MoveToChild("architecture", string.Empty))
            {
                arch.ParseXML(child);
            }

            child = node.Clone();
            if (child.MoveToChild("content-type", string.Empty))
            {
                this.contentType = child.Value;
            }

            child = node.Clone();
            if (child.MoveToChild("filename", string.Empty))
            {
                this.filename = child.Value;
            }

            child = node.Clone();
            if (child.MoveToChild("size", string.Empty))
            {
                this.size = child.ValueAsInt;
            }
            return true;
        }
    }

    /// <summary>
    /// Thrown by UpdateQuery.ToString; the caller's text is appended after a fixed prefix asking
    /// for proper input.
    /// </summary>
    public class InvalidInput : Exception
    {
        public InvalidInput(string message) : base("Please provide proper input to the Beacon webservice - " + message)
        { }
    }

    /// <summary>
    /// Its message is the caller's text after a fixed prefix about the internet connection.
    /// </summary>
    public class ConnectionError : Exception
    {
        public ConnectionError(string message) : base("There is a problem with your internet connection - " + message)
        { }
    }
}
