/*
 * Reports that a tag, given by its value, was removed from the content with the given guid. ToXML
 * serializes the object; FromXML deserializes into a new instance, and CopyFrom copies contentGuid
 * and tagValue into this one.
 */
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class TagDeletedReport : AReportable2 
    {
        public TagDeletedReport() 
        {

        }

        // will remove a tag from a content
        // DeleteTagFromContent
        public virtual string contentGuid { get; set; }

        public virtual string tagValue { get; set; }
	
        public override string ToXML()
        {
            return this.Serialize<TagDeletedReport>(this);
        }
        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<TagDeletedReport>(xml));
        }

        /// <summary>
        /// Inherited AReportable2 members are not copied; a null from throws
        /// NullReferenceException.
        /// </summary>
        public void CopyFrom(TagDeletedReport from)
        {
            contentGuid = from.contentGuid;
            tagValue = from.tagValue;
        }


        public override string TypeString
        {
            get { return "TagDeletedReport"; }
        }
        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }

    }
}
