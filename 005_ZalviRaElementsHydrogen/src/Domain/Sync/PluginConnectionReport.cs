/*
 * Holds two AReportable2 report types that share one pattern: ToXML serializes the object, FromXML
 * deserializes into a new instance, and CopyFrom moves the declared properties into this one.
 * PluginConnectionReport records a plugin guid, connection type, application version and session
 * id. ContentReport, placed in a Deprecated region, carries lists of content guids and deprecated
 * guids. Each returns its own class name as TypeString, and both return the same assembly string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class PluginConnectionReport : AReportable2
    {

        public virtual string PluginGuid { get; set; }

        public virtual PluginConnectionType ConnectionType { get; set; }

        public virtual string ApplicationVersion { get; set; }

        public virtual string SessionId { get; set; }

        public override string ToXML()
        {
            return this.Serialize<PluginConnectionReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<PluginConnectionReport>(xml));
        }

        /// <summary>
        /// Copies all four declared properties; inherited members are left unchanged.
        /// </summary>
        public void CopyFrom(PluginConnectionReport from)
        {
            ConnectionType = from.ConnectionType;
            PluginGuid = from.PluginGuid;
            ApplicationVersion = from.ApplicationVersion;
            SessionId = from.SessionId;
        }

        public override string TypeString
        {
            get { return "PluginConnectionReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }

    #region Deprecated ContentReport

    /// <summary>
    /// Each list is written as a wrapper element with one child per guid, using GUIDS and GUID for
    /// the current guids.
    /// </summary>
    public class ContentReport : AReportable2
    {

        [XmlArrayItem("GUID")]
        [XmlArray("GUIDS")]
        public virtual List<string> guids { get; set; }

        /// <summary>
        /// These element names are spelled DEPRCATEDGUIDS and DEPRCATEDGUID exactly; changing the
        /// spelling changes the XML that readers expect.
        /// </summary>
        [XmlArrayItem("DEPRCATEDGUID")]
        [XmlArray("DEPRCATEDGUIDS")]
        public virtual List<string> deprecatedGuids { get; set; }

        public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<ContentReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<ContentReport>(xml));
        }

        /// <summary>
        /// Both lists are assigned by reference, so this report shares them with from.
        /// </summary>
        public void CopyFrom(ContentReport from)
        {
            guids = from.guids;
            deprecatedGuids = from.deprecatedGuids;
            ApplicationVersion = from.ApplicationVersion;
        }


        public override string TypeString
        {
            get { return "ContentReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }

    }
    #endregion
}
