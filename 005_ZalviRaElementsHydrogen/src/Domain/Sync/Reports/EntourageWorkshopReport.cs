/*
 * Reports an action in the workshop named here (create style, apply style or style count) together
 * with an integer count. ToXML serializes the object; FromXML deserializes into a new instance,
 * and CopyFrom copies Action and Count into this one. Unlike most sibling reports, its properties
 * are not virtual.
 */
using System;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync.Reports
{
    public class EntourageWorkshopReport : AReportable2
    {
        /// <summary>
        /// Values are fixed at 0, 1 and 2, so the stored numbers stay stable if members are
        /// reordered.
        /// </summary>
        public enum EntorageWorkshopAction
        {
            kCreateStyle = 0,
            kApplyStyle = 1,
            kStyleCount = 2
        };

        public EntorageWorkshopAction Action { get; set; }

        public int Count { get; set; }

        public override string ToXML()
        {
            return this.Serialize<EntourageWorkshopReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<EntourageWorkshopReport>(xml));
        }

        public void CopyFrom(EntourageWorkshopReport from)
        {
            Action = from.Action;
            Count = from.Count;
        }

        public override string TypeString
        {
            get { return "EntourageWorkshopReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
