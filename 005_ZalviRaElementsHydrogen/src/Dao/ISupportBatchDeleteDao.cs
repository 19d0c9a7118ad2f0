/*
 * Declares a list-based delete contract that entity DAOs mix in.
 */
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ISupportBatchDeleteDao<TEntity>
    {
        void BatchDelete(IList<TEntity> entities);
    }
}
