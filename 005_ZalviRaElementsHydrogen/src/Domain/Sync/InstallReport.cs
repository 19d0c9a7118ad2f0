/*
 * Reports an install: application version, time, numeric timestamp, machine name, user name,
 * operating system and a list of MAC addresses. ToXML serializes the object; FromXML parses a new
 * instance, and CopyFrom moves its properties into this one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class InstallReport : AReportable2
    {
        public virtual string ApplicationVersion { get; set; }

        /// <summary>
        /// XmlAttribute makes XmlSerializer write this as a UTC_Time attribute on the root element
        /// instead of as a child element.
        /// </summary>
        [XmlAttribute("UTC_Time")]
        public virtual DateTime Time { get; set; }

        /// <summary>
        /// Stored separately: nothing here derives Timestamp from Time or checks that the two
        /// agree.
        /// </summary>
        public long Timestamp { get; set; }

        public virtual string MachineName { get; set; }

        public virtual string UserName { get; set; }

        public virtual string OperatingSystem { get; set; }

        /// <summary>
        /// Written as a MAC_List element with one MAC child per address.
        /// </summary>
        [XmlArrayItem("MAC")]
        [XmlArray("MAC_List")]
        public virtual List<string> MacAddress { get; set; }

        public override string ToXML()
        {
            return this.Serialize<InstallReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<InstallReport>(xml));
        }

        /// <summary>
        /// Copies every property declared here and shares the MacAddress list reference.
        /// </summary>
        public void CopyFrom(InstallReport from)
        {
            ApplicationVersion = from.ApplicationVersion;
            Time = from.Time;
            Timestamp = from.Timestamp;
            MachineName = from.MachineName;
            UserName = from.UserName;
            OperatingSystem = from.OperatingSystem;
            MacAddress = from.MacAddress;
        }


        public override string TypeString
        {
            get { return "InstallReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
