/*
 * Pairs a content id with the storage bucket and the URI that locate it; ToString lists all three
 * fields.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    public class Content_GlobalLocation
    {
        public virtual int ContentId { get; set; }
        public virtual StorageBucket Bucket { get; set; }
        public virtual string Uri { get; set; }

        public override string ToString()
        {
            return String.Format("ContentId: {0}; Bucket: {1}; Uri: {2}", ContentId.ToString(), Bucket.ToString(),Uri);
        }
    }
}
