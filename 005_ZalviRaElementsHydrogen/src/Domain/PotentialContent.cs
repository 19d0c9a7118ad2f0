/*
 * Flat record of an Id, retailer, title, collection and formats strings and a 64-bit Phash value,
 * with no behaviour of its own.
 */
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class PotentialContent
    {
        public virtual int Id { get; set; }
        public virtual string Retailer { get; set; }
        public virtual string Title { get; set; }
        public virtual long Phash { get; set; }
        public virtual string Collection { get; set; }
        public virtual string Formats { get; set; }
    }
}
