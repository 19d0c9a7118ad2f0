/*
 * Flat view of a content item's image data: content id, image hash, three dimensions, three
 * offsets and an integer height, with a one-line text form.
 */
namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    public class Content_ImageData
    {
        public virtual int ContentId { get; set; }
        public virtual string ImageHash { get; set; }
        public virtual float DimensionX { get; set; }
        public virtual float DimensionY { get; set; }
        public virtual float DimensionZ { get; set; }
        public virtual float OffsetX { get; set; }
        public virtual float OffsetY { get; set; }
        public virtual float OffsetZ { get; set; }
        public virtual int Height { get; set; }

        public override string ToString()
        {
            // Lists the fields in declaration order, separated by semicolons. Floats use the
            // current culture, so 1.5 may print as 1,5, and a null ImageHash prints as nothing.
            // For example, ContentId 7 and Height 3 give text that starts "ContentId: 7;" and ends
            // "Height: 3;".
            return string.Format("ContentId: {0}; ImageHash: {1}; DimensionX: {2}; DimensionY: {3}; DimensionZ: {4}; OffsetX: {5}; OffsetY: {6}; OffsetZ: {7}; Height: {8};",
                                    ContentId.ToString(),
                                    ImageHash,
                                    DimensionX.ToString(),
                                    DimensionY.ToString(),
                                    DimensionZ.ToString(),
                                    OffsetX.ToString(),
                                    OffsetY.ToString(),
                                    OffsetZ.ToString(),
                                    Height.ToString()
                                );
        }
    }
}
