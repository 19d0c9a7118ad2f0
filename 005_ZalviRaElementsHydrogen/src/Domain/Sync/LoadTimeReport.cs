/*
 * Reports a load time as a double together with the application version. FromXML deserializes into
 * a new instance, and CopyFrom copies LoadTime and ApplicationVersion into this one, leaving
 * inherited AReportable2 members as they were.
 */
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class LoadTimeReport : AReportable2
    {
        public virtual string ApplicationVersion { get; set; }
        public virtual double LoadTime { get; set; }

        public override string ToXML()
        {
            return this.Serialize<LoadTimeReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<LoadTimeReport>(xml));
        }

        public void CopyFrom(LoadTimeReport from)
        {
            LoadTime = from.LoadTime;
            ApplicationVersion = from.ApplicationVersion;
        }


        public override string TypeString
        {
            get { return "LoadTimeReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }

    }
}
