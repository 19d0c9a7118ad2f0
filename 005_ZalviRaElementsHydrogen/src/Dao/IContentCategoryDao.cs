using System;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    /// <summary>
    /// GetCategory is marked obsolete with error set to true, so any call to it fails to compile.
    /// Get(string) replaces it and overloads ISupportGet's Get(int).
    /// </summary>
    public interface IContentCategoryDao : IDao<ContentCategory, int>, ISupportGet<ContentCategory, int>,
                                           ISupportsDeleteDao<ContentCategory>, ISupportsSave<ContentCategory, int>,
                                           ISupportBatchSave<ContentCategory>, ISupportBatchDeleteDao<ContentCategory>
    {
        /// <summary>
        /// Gets a category by Name.  DEPRECATED.  Replaced with <see cref="Dao.IContentCategoryDao.Get"/>
        /// </summary>
        /// <param name="name">Name of the category.</param>
        /// <returns>A content category with the specified name.</returns>
        [Obsolete("Use Get(string name)", true)]
        ContentCategory GetCategory(string name);

        /// <summary>
        /// Retrieve a category by name.
        /// </summary>
        /// <param name="name">Name of the category.</param>
        /// <returns>Returns a category with the specified name.</returns>
        ContentCategory Get(string name);
    }
}
