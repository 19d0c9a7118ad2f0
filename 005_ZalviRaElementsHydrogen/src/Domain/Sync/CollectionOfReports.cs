/*
 * Bundles a list of Report objects and an application version into one AReportable2, so several
 * reports travel as a single document. ToXML serializes the whole object. FromXML parses into a
 * new instance, and CopyFrom then moves its properties into this one, because a method cannot
 * replace the object it runs on.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class CollectionOfReports : AReportable2
    {
        /// <summary>
        /// These attributes make XmlSerializer write the list as a Reports element holding one
        /// Report element per item.
        /// </summary>
        [XmlArrayItem("Report")]
        [XmlArray("Reports")]
        public virtual List<Report> CollectionOfReportableObjects { get; set; }

        public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<CollectionOfReports>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<CollectionOfReports>(xml));
        }

        /// <summary>
        /// Assigns the list reference, so both instances share one list afterwards; inherited
        /// AReportable2 members are not copied.
        /// </summary>
        public void CopyFrom(CollectionOfReports from)
        {
            CollectionOfReportableObjects = from.CollectionOfReportableObjects;
            ApplicationVersion = from.ApplicationVersion;
        }

        public override string TypeString
        {
            get { return "CollectionOfReports"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
