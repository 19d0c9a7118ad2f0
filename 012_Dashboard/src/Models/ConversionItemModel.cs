using ZalviRa.Elements.Hydrogen.Domain;

namespace Dashboard.Models
{
    /// <summary>
    /// One file dropped on the creation loader: a Revit family or an image to create from.
    /// </summary>
    public class ConversionItemModel
    {
        public enum ConversionStatus
        {
            Loading,
            Convertible,
            Unconvertible,
            ServerError,
            Preexisting,
            Downloading
        }

        public enum EType
        {
            RFA,
            Creation
        }

        public string FilePath { get; set; }
        public string Filename { get; set; }
        public ConversionStatus ItemStatus { get; set; }
        public EType Type { get; set; }
        /// <summary>
        /// The content read from a Revit family.
        /// </summary>
        public Contents Content { get; set; }
    }
}
