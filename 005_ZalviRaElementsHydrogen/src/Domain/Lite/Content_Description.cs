/*
 * Pairs a content id with its description text; ToString renders, for example, "ContentId: 5;
 * Description: Chair;".
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    public class Content_Description
    {
        public virtual int ContentId { get; set; }
        public virtual string Description { get; set; }

        public override string ToString()
        {
            return String.Format("ContentId: {0}; Description: {1};", ContentId.ToString(), Description);
        }
    }
}
