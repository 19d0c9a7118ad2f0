/*
 * Reports client applications, each as a ClientApplications entry, together with the application
 * version. ToXML serializes the object; FromXML deserializes into a new instance, and CopyFrom
 * copies Apps and ApplicationVersion into this one.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync 
{
    // Report with logged in applications registered against HWC
    public class RegistryReport : AReportable2
    {
        // List of Application with Authentication Level
        [XmlArray("Applications")]
        [XmlArrayItem("Application")]
        public virtual List<ClientApplications> Apps { get; set; }

		public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<RegistryReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<RegistryReport>(xml));
        }

        /// <summary>
        /// Apps is assigned by reference, so this report and from share one list.
        /// </summary>
        public void CopyFrom(RegistryReport from)
        {
            Apps = from.Apps;
            ApplicationVersion = from.ApplicationVersion;
        }

        public override string TypeString
        {
            get { return "RegistryReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
