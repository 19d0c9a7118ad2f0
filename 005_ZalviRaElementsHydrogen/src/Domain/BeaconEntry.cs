/*
 * Plain data holder that pairs an architecture value and a Guid string with a nested details
 * object holding description, path and version strings.
 */
using Newtonsoft.Json;
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class BeaconEntry
    {
        #region Properties

        public ArchitectureTypes Architecture { get; set; }
        public String Guid { get; set; }
        public BeaconEntryDetails Details { get; set; }

        #endregion
    }

    public class BeaconEntryDetails
    {
        #region Properties

        public String Description { get; set; }
        public String Path { get; set; }
        public String Version { get; set; }

        #endregion
    }
}
