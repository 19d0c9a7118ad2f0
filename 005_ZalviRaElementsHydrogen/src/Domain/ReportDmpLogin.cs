/*
 * Records one login: timestamp, integer type, MAC address, machine name, local and other IP
 * address, and OS description. It also holds the user both as an id and as an Accounts reference,
 * three free-text fields and a suspicious flag.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ReportDmpLogin
    {
        public int Id { get; set; }
        public DateTime Timestamp { get; set; }
        public int Type { get; set; }
        public string MacAddress { get; set; }
        public string MachineName { get; set; }
        public string LocalIPAddress { get; set; }
        public string IPAddress { get; set; }
        public string Os_Description { get; set; }
        public int UserId { get; set; }
        public Accounts User { get; set; }
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public bool Suspicious { get; set; }
    }
}
