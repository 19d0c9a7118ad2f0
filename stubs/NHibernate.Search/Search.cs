// Stand-in for NHibernate.Search (not served): the full-text session and query that
// ZalviRa.Elements.Lithium's LuceneService uses. The entities of the session are indexed into a
// Lucene 4.8 index by their mapping attributes and the query runs there.
using System;
using System.Collections.Generic;

using NHibernate.Search.Impl;

namespace NHibernate.Search
{
    /// <summary>
    /// Entry point to full-text search over a session.
    /// </summary>
    public static class Search
    {
        /// <summary>
        /// Wrap a session for full-text queries
        /// </summary>
        /// <param name="session">open session whose entities are searched</param>
        /// <returns>the full-text session</returns>
        public static IFullTextSession CreateFullTextSession(ISession session)
        {
            return new FullTextSessionImpl(session);
        }
    }

    /// <summary>
    /// Creates full-text queries over the entities of a session.
    /// </summary>
    public interface IFullTextSession : IDisposable
    {
        /// <summary>
        /// Query the [Indexed] entities of type T
        /// </summary>
        /// <param name="queryString">Lucene query syntax; a term without a field searches "Id"</param>
        IFullTextQuery CreateFullTextQuery<T>(string queryString);

        /// <summary>
        /// Query the entities of every [Indexed] mapped class
        /// </summary>
        /// <param name="luceneQuery">Lucene query</param>
        IFullTextQuery CreateFullTextQuery(Lucene.Net.Search.Query luceneQuery);
    }

    /// <summary>
    /// A full-text query; it runs when its results or size are first read.
    /// </summary>
    public interface IFullTextQuery
    {
        /// <summary>
        /// Number of hits, whatever the first and max results.
        /// </summary>
        int ResultSize { get; }

        IFullTextQuery SetFirstResult(int firstResult);

        IFullTextQuery SetMaxResults(int maxResults);

        IFullTextQuery SetSort(Lucene.Net.Search.Sort sort);

        IList<T> List<T>();

        /// <summary>
        /// The only hit, or default(T) when nothing matches; throws NonUniqueResultException on
        /// several hits.
        /// </summary>
        T UniqueResult<T>();
    }
}
