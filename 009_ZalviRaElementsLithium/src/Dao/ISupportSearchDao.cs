/*
 * Declares string-query search over stored entities, returning either every match or one page of
 * matches.
 */
using System.Collections.Generic;

namespace ZalviRa.Elements.Lithium.Dao
{
    public interface ISupportSearchDao<TEntity>
    {
        IList<T> Find<T>(string query);

        IList<T> Find<T>(string query, int pageNumber, int pageSize);
    }
}
