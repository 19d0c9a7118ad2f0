/*
 * Reports a viewport action (switchmode, render or dragdrop) for the content with the given guid.
 * ToXML serializes the object; FromXML deserializes into a new instance, and CopyFrom copies
 * ContentGuid and ViewportAction into this one.
 */
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class ViewportReport : AReportable2
    {
        /// <summary>
        /// Explicit values 0, 1 and 2 keep the stored integers stable if members are reordered or
        /// added.
        /// </summary>
        public enum ViewportActionEnum
        {
            switchmode  = 0,
            render      = 1,
            dragdrop    = 2
        };

        public virtual string ContentGuid { get; set; }

        // will be int :(action switchmode, render, dragdrop)
        public virtual ViewportActionEnum ViewportAction { get; set; }


        public override string ToXML()
        {
            return this.Serialize<ViewportReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<ViewportReport>(xml));
        }

        public void CopyFrom(ViewportReport from)
        {
            ContentGuid = from.ContentGuid;
            ViewportAction = from.ViewportAction;
        }


        public override string TypeString
        {
            get { return "ViewportReport"; }
        }
        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
