// Stand-in for NHibernate.Search (not served): runs a Lucene 4.8 query over the index of a
// session's entities and returns the matching entities.
using System;
using System.Collections;
using System.Collections.Generic;

using Lucene.Net.Index;
using Lucene.Net.Search;

namespace NHibernate.Search.Impl
{
    internal class FullTextQueryImpl : IFullTextQuery
    {
        private Lucene.Net.Store.Directory m_index;
        private Query m_query;
        private IList m_entities;
        private Sort m_sort;
        private int m_firstResult;
        private int m_maxResults = int.MaxValue;

        public FullTextQueryImpl(Lucene.Net.Store.Directory index, Query query, IList entities)
        {
            m_index = index;
            m_query = query;
            m_entities = entities;
        }

        public int ResultSize
        {
            get { return Run().Count; }
        }

        public IFullTextQuery SetFirstResult(int firstResult)
        {
            m_firstResult = firstResult;
            return this;
        }

        public IFullTextQuery SetMaxResults(int maxResults)
        {
            m_maxResults = maxResults;
            return this;
        }

        public IFullTextQuery SetSort(Sort sort)
        {
            m_sort = sort;
            return this;
        }

        public IList<T> List<T>()
        {
            List<T> results = new List<T>();
            List<object> hits = Run();

            for (int i = m_firstResult; i < hits.Count && results.Count < m_maxResults; i++)
            {
                results.Add((T)hits[i]);
            }

            return results;
        }

        public T UniqueResult<T>()
        {
            List<object> hits = Run();
            if (hits.Count > 1)
            {
                throw new NonUniqueResultException(hits.Count);
            }

            return hits.Count == 0 ? default(T) : (T)hits[0];
        }

        /// <summary>
        /// Run the query
        /// </summary>
        /// <returns>the matching entities, in score or sort order</returns>
        private List<object> Run()
        {
            List<object> hits = new List<object>();

            try
            {
                using (IndexReader reader = DirectoryReader.Open(m_index))
                {
                    IndexSearcher searcher = new IndexSearcher(reader);
                    int size = Math.Max(1, reader.MaxDoc);
                    TopDocs topDocs = m_sort == null ? searcher.Search(m_query, size) : searcher.Search(m_query, size, m_sort);

                    foreach (ScoreDoc scoreDoc in topDocs.ScoreDocs)
                    {
                        int entity = searcher.Doc(scoreDoc.Doc).GetField(FullTextSessionImpl.ENTITY_FIELD).GetInt32Value().Value;
                        hits.Add(m_entities[entity]);
                    }
                }
            }
            catch (Exception e)
            {
                throw new SearchException("Unable to run query: " + m_query, e);
            }

            return hits;
        }
    }
}
