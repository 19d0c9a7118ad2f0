/*
 * Holds two AReportable2 reports that each carry a list of interaction records defined as nested
 * structs. PluginInteractionReport's records hold a plugin guid, user id, interaction type,
 * session id and 64-bit timestamp; RPCInteractionReport's records add an RPC guid. Both follow the
 * shared pattern: ToXML serializes the object, FromXML deserializes a new instance, and CopyFrom
 * copies the list into this one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class PluginInteractionReport : AReportable2
    {
        /// <summary>
        /// As a struct, each record is copied when read from the list. To change a field, read the
        /// element, change the copy and store it back at the same index.
        /// </summary>
        public struct PluginInteraction
        {
            public String PluginGuid { get; set; }

            public UInt32 UserId { get; set; }

            public String InteractionType { get; set; }

            public String SessionId { get; set; }

            public Int64 InteractionTimeStamp { get; set; }

            /// <summary>
            /// Get-only, so XmlSerializer, which writes only public read-write properties, leaves
            /// it out of the XML.
            /// </summary>
            public String TypeString
            {
                get { return "PluginInteraction"; }
            }
        }

        /// <summary>
        /// XmlSerializer writes only public members, so this protected field never appears in the
        /// serialized report.
        /// </summary>
        protected System.Xml.Serialization.XmlSerializer xmlSer;

        public virtual List<PluginInteraction> InteractionList { get; set; }

        public override string ToXML()
        {
            return this.Serialize<PluginInteractionReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<PluginInteractionReport>(xml));
        }

        /// <summary>
        /// Copies only the list reference; the structs inside stay the same stored values.
        /// </summary>
        public void CopyFrom(PluginInteractionReport from)
        {
            InteractionList = from.InteractionList;
        }


        public override string TypeString
        {
            get { return "PluginInteractionReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }

    #region For Use With EMA Tracking
    public class RPCInteractionReport : AReportable2
    {
        /// <summary>
        /// Same layout as PluginInteraction plus RpcGuid; it is also a value type, so list elements
        /// are copies.
        /// </summary>
        public struct RPCInteraction
        {

            public String PluginGuid { get; set; }

            public UInt32 UserId { get; set; }

            public String InteractionType { get; set; }

            public String SessionId { get; set; }

            public String RpcGuid { get; set; }

            public Int64 InteractionTimeStamp { get; set; }

            /// <summary>
            /// Get-only, so XmlSerializer leaves it out.
            /// </summary>
            public String TypeString
            {
                get { return "RPCInteraction"; }
            }
        }

        public virtual List<RPCInteraction> InteractionList { get; set; }

        public override string ToXML()
        {
            return this.Serialize<RPCInteractionReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<RPCInteractionReport>(xml));
        }

        /// <summary>
        /// Shares the list with from.
        /// </summary>
        public void CopyFrom(RPCInteractionReport from)
        {
            InteractionList = from.InteractionList;
        }


        public override string TypeString
        {
            get { return "RPCInteractionReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
    #endregion
}
