/*
 * Reports that a content item, named by its guid, was downloaded, along with the application
 * version. FromXML deserializes into a fresh instance, and CopyFrom then copies guid and
 * ApplicationVersion into this one, since the existing object must be updated.
 */
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class DownloadedContentReport : AReportable2
    {
        public virtual string ApplicationVersion { get; set; }

        public virtual string guid { get; set; }

        public override string ToXML()
        {
            return this.Serialize<DownloadedContentReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<DownloadedContentReport>(xml));
        }

        /// <summary>
        /// Copies only these two properties; a null from throws NullReferenceException.
        /// </summary>
        public void CopyFrom(DownloadedContentReport from)
        {
            guid = from.guid;
            ApplicationVersion = from.ApplicationVersion;
        }


        public override string TypeString
        {
            get { return "DownloadedContentReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }

    }
}
