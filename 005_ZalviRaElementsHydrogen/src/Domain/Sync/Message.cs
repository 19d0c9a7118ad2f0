/*
 * Base sync message holding an action and sender details such as addresses, machine name and user
 * fields, written as indented JSON through ASerializable2.
 */
using Newtonsoft.Json;
using System;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class Message : ASerializable2
    {
        public ActionType Action { get; set; }
        public String ApplicationVersion { get; set; }
        public String IPAddress { get; set; }
        public String LocalIPAddress { get; set; }
        public String MAC { get; set; }
        public String MachineName { get; set; }
        public String OperatingSystemDescription { get; set; }
        public String User { get; set; }
        public String UserKey { get; set; }

        /// <summary>
        /// PopulateObject sets only the properties present in the JSON and leaves the others
        /// unchanged.
        /// </summary>
        public override void FromJSON(string json)
        {
            JsonConvert.PopulateObject(json, this);
        }

        public override string ToJSON()
        {
            return Serialize<Message>(this);
        }
    }
}
