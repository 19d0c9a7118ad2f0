/*
 * Reports that the tag UI was opened or closed through TagAction. ToXML serializes the object;
 * FromXML deserializes into a new instance, and CopyFrom copies TagAction back, leaving inherited
 * members unchanged.
 */
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class TagUIReport : AReportable2
    {
        public enum TagActionEnum
        {
            /// <summary>
            /// close takes the value 1 implicitly, after open's 0.
            /// </summary>
            open = 0,
            close
        };

        public virtual TagActionEnum TagAction { get; set; }


        public override string ToXML()
        {
            return this.Serialize<TagUIReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<TagUIReport>(xml));
        }

        public void CopyFrom(TagUIReport from)
        {
            TagAction = from.TagAction;
        }

        public override string TypeString
        {
            get { return "TagUIReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
