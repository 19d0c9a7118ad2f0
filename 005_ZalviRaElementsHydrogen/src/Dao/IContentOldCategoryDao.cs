using System;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    /// <summary>
    /// GetOldCategory is marked obsolete with error set to true, so any call to it is a compile
    /// error. Get(string) replaces it and overloads ISupportGet's Get(int).
    /// </summary>
    public interface IContentOldCategoryDao : IDao<ContentOldCategory, int>, ISupportGet<ContentOldCategory, int>,
                                              ISupportsDeleteDao<ContentOldCategory>, ISupportsSave<ContentOldCategory, int>,
                                              ISupportBatchSave<ContentOldCategory>, ISupportBatchDeleteDao<ContentOldCategory>
    {
        /// <summary>
        /// Gets a category by Name.  DEPRECATED.  Replaced with <see cref="Dao.IContentOldCategoryDao.Get"/>
        /// </summary>
        /// <param name="name">Name of the "Old" category.</param>
        /// <returns>A content category with the specified name.</returns>
        [Obsolete("Use Get(string name)", true)]
        ContentOldCategory GetOldCategory(string name);

        /// <summary>
        /// Retrieve a category by name.
        /// </summary>
        /// <param name="name">Name of the category.</param>
        /// <returns>Returns a old category with the specified name.</returns>
        ContentOldCategory Get(string name);
    }
}
