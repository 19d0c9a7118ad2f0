/*
 * Stores a locally held license string with its timestamp and the numeric id of its user.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class LicenseLocal
    {
        public virtual int id { get; set; }
        public virtual string license { get; set; }
        public virtual System.DateTime timestamp { get; set; }
        public virtual int user_id { get; set; }
    }
}
