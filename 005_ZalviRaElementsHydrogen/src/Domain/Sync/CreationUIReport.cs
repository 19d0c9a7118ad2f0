/*
 * Reports that the creation UI was opened or closed, as an AReportable2 whose only payload is
 * CreationAction. ToXML serializes the object; FromXML deserializes into a new instance, and
 * CopyFrom copies CreationAction back into this one.
 */
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class CreationUIReport : AReportable2
    {
        public enum CreationActionEnum
        {
            /// <summary>
            /// close takes the value 1 implicitly, following open's 0.
            /// </summary>
            open = 0,
            close
        };

        public virtual CreationActionEnum CreationAction { get; set; }

        public override string ToXML()
        {
            return this.Serialize<CreationUIReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<CreationUIReport>(xml));
        }

        /// <summary>
        /// Only CreationAction is copied; inherited AReportable2 members keep this instance's
        /// values.
        /// </summary>
        public void CopyFrom(CreationUIReport from)
        {
            CreationAction = from.CreationAction;
        }

        public override string TypeString
        {
            get { return "CreationUIReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
