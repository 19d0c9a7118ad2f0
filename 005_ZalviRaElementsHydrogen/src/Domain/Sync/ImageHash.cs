/*
 * Pairs an account with a list of image hash strings. FromXML deserializes a fresh instance with
 * the inherited helper and copies both properties across.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class ImageHash : ASerializable
    {
        #region Properties

        public virtual Accounts User { get; set; }
        public virtual List<string> ImageHashes { get; set; }

        #endregion

        #region Helper Methods

        public override string ToXML()
        {
            return Serialize<ImageHash>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(Deserialize<ImageHash>(xml));
        }

        /// <summary>
        /// Assigns references, so afterwards both objects share the same Accounts and list
        /// instances.
        /// </summary>
        public void CopyFrom(ImageHash from)
        {
            this.User = from.User;
            this.ImageHashes = from.ImageHashes;
        }

        #endregion
    }
}
