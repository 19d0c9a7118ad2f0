using ZalviRa.Elements.Hydrogen.Domain.Lite;

namespace ZalviRa.Elements.Hydrogen.Dao.Lite
{
    /// <summary>
    /// Works on the lightweight Content entity from Domain.Lite. It has the same name as
    /// Dao.IContentDao, so files using both namespaces must qualify it. Its GetByGuid returns a
    /// single Content or a FullContent, never a list.
    /// </summary>
    public interface IContentDao : IDao<Content, int>, ISupportGet<Content, int>,
                                   ISupportsDeleteDao<Content>, ISupportsSave<Content, int>, 
                                   ISupportBatchSave<Content>, ISupportBatchDeleteDao<Content>
    {
        /// <summary>
        /// Gets only the Content table for the given guid.
        /// </summary>
        /// <param name="guid">The guid of the Content to find.</param>
        /// <returns>Returns the Content only.</returns>
        Content GetByGuid(string guid);

        /// <summary>
        /// Gets all of the data with regard to Content, excluding tags
        /// </summary>
        /// <param name="guid">The guid of the Content to find.</param>
        /// <param name="getImageData">Get associated Image Data</param>
        /// <param name="getLocationData">Get associated Location Data</param>
        /// <param name="getFileData">Get associated File Data</param>
        /// <param name="getDescription">Get associated Description</param>
        /// <returns>Returns a FullContent object including appropriate associated content.</returns>
        FullContent GetByGuid(string guid, bool getImageData, bool getLocationData, bool getFileData, bool getDescription);
    }
}
