/*
 * Reports a search: the term, the number of results, the result strings and the application
 * version. FromXML deserializes into a new instance, and CopyFrom copies all four properties into
 * this one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class SearchReport : AReportable2
    {
        public virtual string SearchTerm { get; set; }

        /// <summary>
        /// Kept separately from Results; nothing here checks that ResultCount equals Results.Count.
        /// </summary>
        public virtual int ResultCount { get; set; }

        public virtual List<String> Results { get; set; }

        public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<SearchReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<SearchReport>(xml));
        }

        /// <summary>
        /// Results is assigned by reference, so both reports share the list.
        /// </summary>
        public void CopyFrom(SearchReport from)
        {
            SearchTerm = from.SearchTerm;
            ResultCount = from.ResultCount;
            Results = from.Results;
            ApplicationVersion = from.ApplicationVersion;
        }

        public override string TypeString
        {
            get { return "SearchReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
