/*
 * Reports a drag-and-drop by the application guid, the content guid and the application version.
 * ToXML serializes the whole object; FromXML parses a new instance, and CopyFrom copies all three
 * strings into this one. Any property added later must also be added to CopyFrom, or it is lost on
 * read.
 */
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class DragAndDropReport : AReportable2
    {
        public virtual string ApplicationGuid { get; set; }

        public virtual string ContentGuid { get; set; }

        public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<DragAndDropReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<DragAndDropReport>(xml));
        }

        /// <summary>
        /// Inherited AReportable2 members are not copied here.
        /// </summary>
        public void CopyFrom(DragAndDropReport from)
        {
            ApplicationGuid = from.ApplicationGuid;
            ContentGuid = from.ContentGuid;
            ApplicationVersion = from.ApplicationVersion;
        }

        public override string TypeString
        {
            get { return "DragAndDropReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }

}
