/*
 * Bucket record of an Id, a name and an optional creation time. ToString prints them on one line,
 * with "null" when CreatedAt is unset.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    public class StorageBucket
    {
        public virtual int Id { get; set; }
        public virtual string Bucket { get; set; }
        public virtual DateTime? CreatedAt { get; set; }
        
        public override string ToString()
        {
            return string.Format("Id: {0}; Bucket: {1}; CreatedAt: {2}",
                Id.ToString(),Bucket,(CreatedAt.HasValue ? CreatedAt.ToString() : "null"));
        }  
    }
}
