using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class ErrorReport : AReportable2
    {
        // Store any and all errors in a json format (stored as a string)
        public virtual string Errors { get; set; }

        public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<ErrorReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<ErrorReport>(xml));
        }

        public void CopyFrom(ErrorReport from)
        {
            // To XmlSerializer, Errors is plain text. Its JSON is escaped in the XML and comes
            // back unchanged.
            Errors = from.Errors;
            ApplicationVersion = from.ApplicationVersion;
        }

        /// <summary>
        /// This literal stays fixed even if the class is renamed.
        /// </summary>
        public override string TypeString
        {
            get { return "ErrorReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }

    }
}
