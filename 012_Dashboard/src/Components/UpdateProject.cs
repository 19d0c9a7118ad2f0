/*
 * Holds a project's GUID, architecture and description as given to the constructor; GUID and
 * Architecture can be changed later, but Description has no setter and keeps its constructor
 * value.
 */
namespace Dashboard.Components
{
    public class UpdateProject
    {
        //Instance Variables
        protected string m_guid;
        protected string m_architecture;
        protected string m_description;

        //Constructor
        public UpdateProject(string guid, string architecture, string description)
        {
            // Values are stored as passed in, with no null or format check on the GUID.
            m_guid = guid;
            m_architecture = architecture;
            m_description = description;
        }

        public string GUID
        {
            get { return m_guid; }
            set { m_guid = value; }
        }

        public string Architecture
        {
            get { return m_architecture; }
            set { m_architecture = value; }
        }

        public string Description
        {
            get { return m_description; }
        }
    }
}
