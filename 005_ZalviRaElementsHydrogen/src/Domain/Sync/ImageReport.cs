/*
 * Reports a list of image file names together with the application version. FromXML deserializes
 * into a new instance, and CopyFrom transfers both properties, so the loaded list becomes this
 * report's list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Helpers;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync 
{
    // Report for Image names like {guid}.jpg
    public class ImageReport : AReportable2
    {

        /// <summary>
        /// XmlSerializer writes the list as an IMAGES element with one IMAGE child per name, for
        /// example &lt;IMAGES&gt;&lt;IMAGE&gt;a.jpg&lt;/IMAGE&gt;&lt;/IMAGES&gt;.
        /// </summary>
        [XmlArray("IMAGES")]
        [XmlArrayItem("IMAGE")]
        public virtual List<string> imageNames { get; set; }

        public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<ImageReport>(this);
        }

        public override void FromXML(string xml)
        {
            CopyFrom(this.Deserialize<ImageReport>(xml));
        }

        /// <summary>
        /// The list reference is shared, not duplicated, so changes made through either report show
        /// in both.
        /// </summary>
        public void CopyFrom(ImageReport from)
        {
            imageNames = from.imageNames;
            ApplicationVersion = from.ApplicationVersion;
        }

        public override string TypeString
        {
            get { return "ImageReport"; }
        }

        public override string AssemblyString
        {
            // Need to replace backslash AssemblyQualifiedName with dot notation
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
