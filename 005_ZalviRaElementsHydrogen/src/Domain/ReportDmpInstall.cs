/*
 * Records one install tied to a report id: when it happened, plus the machine name, user name,
 * operating system and MAC address.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ReportDmpInstall
    {
        public virtual int Id { get; set; }
        public virtual int ReportId { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual string MachineName { get; set; }
        public virtual string UserName { get; set; }
        public virtual string OperatingSystem { get; set; }
        public virtual string MacAddress { get; set; }
    }
}
