/*
 * Gathers a content record and its optional parts (description, file, image and location data,
 * tags, channels) and converts them into the richer Contents model. ToHydrogenObject starts from
 * the base record's own conversion and overlays only the parts that are present, while ToString
 * lists the non-null parts for inspection.
 */
using System.Collections.Generic;
using System.Text;

namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    public class FullContent
    {        
        public virtual Content ContentBase { get; set; }
        public virtual Content_Description Description { get; set; }
        public virtual Content_FileData FileData { get; set; }
        public virtual Content_ImageData ImageData { get; set; }
        public virtual Content_GlobalLocation GlobalLocation { get; set; }
        public virtual Content_Tags Tags { get; set; }
        public virtual List<Channel> Channels { get; set; }

        /// <summary>
        /// Instance wrapper over the static conversion, passing this.
        /// </summary>
        private Contents ToHydrogenObject()
        {
            return ToHydrogenObject(this);
        }

        public static Contents ToHydrogenObject(FullContent c)
        {
            // ContentBase is dereferenced without a check, so it must be set before converting.
            Contents content = c.ContentBase.HydrogenModel();

            // Missing parts are skipped, leaving whatever values HydrogenModel set on those
            // fields.
            if (c.FileData != null)
            {
                content.FileSize = c.FileData.Filesize;
                content.Sha1 = c.FileData.Sha1;
            }

            if (c.Description != null)
            {
                content.Description = c.Description.Description;
            }

            if (c.ImageData != null)
            {
                content.ImageHash = c.ImageData.ImageHash;
                content.Height = c.ImageData.Height;
            }

            return content;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Tags and Channels are not printed.
            if (ContentBase != null) { sb.AppendLine(string.Format("ContentBase: {0}", ContentBase.ToString())); }
            if (Description != null) { sb.AppendLine(string.Format("Description: {0}", Description.ToString())); }
            if (FileData != null) { sb.AppendLine(string.Format("FileData: {0}", FileData.ToString())); }
            if (ImageData != null) { sb.AppendLine(string.Format("ImageData: {0}", ImageData.ToString())); }
            if (GlobalLocation != null) { sb.AppendLine(string.Format("GlobalLocation: {0}", GlobalLocation.ToString())); }

            return sb.ToString();
        }
    }
}
