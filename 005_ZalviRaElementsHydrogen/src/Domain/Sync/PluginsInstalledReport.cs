/*
 * Reports the installed plugins as a list of BeaconEntry items. ToXML serializes the object;
 * FromXML deserializes into a new instance, and CopyFrom moves the list into this one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Helpers;


namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class PluginsInstalledReport : Sync.AReportable2
	{
		
		/// <summary>
		/// Starts with an empty list, so a newly built report never holds a null BeaconEntries.
		/// </summary>
		public PluginsInstalledReport() {
			BeaconEntries = new List<BeaconEntry>();
		}

        public virtual List<BeaconEntry> BeaconEntries { get; set; }




        public override string ToXML()
        {
            return this.Serialize<PluginsInstalledReport>(this);
        }
        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<PluginsInstalledReport>(xml));
        }

        public void CopyFrom(PluginsInstalledReport from)
        {
            // Replaces the constructor's empty list with whatever the deserialized object held.
            BeaconEntries = from.BeaconEntries;
        }


        public override string TypeString
        {
            get { return "PluginsInstalledReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }

    }
}
