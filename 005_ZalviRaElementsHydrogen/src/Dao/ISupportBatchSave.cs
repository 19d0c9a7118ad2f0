/*
 * Declares batch save, update and merge over a list of entities.
 */
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ISupportBatchSave<TEntity>
    {
        void BatchSave(IList<TEntity> entities);
        /// <summary>
        /// luceneIndex defaults to false.
        /// </summary>
        void BatchUpdate(IList<TEntity> entities, bool luceneIndex = false);
        IList<TEntity> BatchMerge(IList<TEntity> entities);
    }
}
