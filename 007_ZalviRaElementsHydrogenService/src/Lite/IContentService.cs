/*
 * Lite content contract: it inherits the generic CRUD keyed by int and adds lookups by a string
 * guid.
 */
using ZalviRa.Elements.Hydrogen.Domain.Lite;

namespace ZalviRa.Elements.Hydrogen.Service.Lite
{
    public interface IContentService : IService<Content, int>
    {
        Content GetContentByGuid(string contentGuid);
        /// <summary>
        /// Each optional data flag defaults to false.
        /// </summary>
        FullContent GetFullContentByGuid(string contentGuid, bool getImageData = false, bool getLocationData = false, bool getFileData = false, bool getDescription = false);
    }
}
