// Stand-in for NHibernate.Search (not served): builds the Lucene 4.8 index of a session's entities
// from their Indexed, DocumentId, Field and IndexedEmbedded attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Store;
using LuceneVersion = Lucene.Net.Util.LuceneVersion;
using NHibernate.Metadata;
using NHibernate.Search.Attributes;

namespace NHibernate.Search.Impl
{
    internal class FullTextSessionImpl : IFullTextSession
    {
        /// <summary>
        /// Stored field holding the position of the document's entity in the entity list.
        /// </summary>
        internal const string ENTITY_FIELD = "_ENTITY";

        /// <summary>
        /// Field searched by query terms that name none.
        /// </summary>
        private const string DEFAULT_FIELD = "Id";

        private ISession m_session;
        private List<Lucene.Net.Store.Directory> m_indexes = new List<Lucene.Net.Store.Directory>();

        public FullTextSessionImpl(ISession session)
        {
            m_session = session;
        }

        public IFullTextQuery CreateFullTextQuery<T>(string queryString)
        {
            Lucene.Net.Search.Query query;
            try
            {
                query = new QueryParser(LuceneVersion.LUCENE_48, DEFAULT_FIELD, new StandardAnalyzer(LuceneVersion.LUCENE_48)).Parse(queryString);
            }
            catch (ParseException e)
            {
                throw new SearchException("Unable to parse query: " + queryString, e);
            }

            return CreateQuery(query, m_session.CreateCriteria(typeof(T)).List());
        }

        public IFullTextQuery CreateFullTextQuery(Lucene.Net.Search.Query luceneQuery)
        {
            List<object> entities = new List<object>();
            foreach (IClassMetadata metadata in m_session.SessionFactory.GetAllClassMetadata().Values)
            {
                if (Attribute.IsDefined(metadata.MappedClass, typeof(IndexedAttribute)))
                {
                    foreach (object entity in m_session.CreateCriteria(metadata.EntityName).List())
                    {
                        entities.Add(entity);
                    }
                }
            }

            return CreateQuery(luceneQuery, entities);
        }

        public void Dispose()
        {
            foreach (Lucene.Net.Store.Directory index in m_indexes)
            {
                index.Dispose();
            }
            m_indexes.Clear();
        }

        /// <summary>
        /// Index the entities and make a query over them
        /// </summary>
        private IFullTextQuery CreateQuery(Lucene.Net.Search.Query query, IList entities)
        {
            RAMDirectory index = new RAMDirectory();
            m_indexes.Add(index);

            try
            {
                using (IndexWriter writer = new IndexWriter(index, new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48))))
                {
                    for (int i = 0; i < entities.Count; i++)
                    {
                        Document doc = new Document();
                        doc.Add(new StoredField(ENTITY_FIELD, i));
                        AddFields(doc, entities[i], "");
                        writer.AddDocument(doc);
                    }
                }
            }
            catch (Exception e)
            {
                throw new SearchException("Unable to index the entities", e);
            }

            return new FullTextQueryImpl(index, query, entities);
        }

        /// <summary>
        /// Add the fields of an entity, and of its embedded entities under "Member.", to a document
        /// </summary>
        private static void AddFields(Document doc, object entity, string prefix)
        {
            foreach (PropertyInfo info in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                bool isId = Attribute.IsDefined(info, typeof(DocumentIdAttribute));
                FieldAttribute field = (FieldAttribute)Attribute.GetCustomAttribute(info, typeof(FieldAttribute));
                bool embedded = Attribute.IsDefined(info, typeof(IndexedEmbeddedAttribute));
                if (!isId && field == null && !embedded)
                {
                    continue;
                }

                object value = info.GetValue(entity, null);
                if (value == null)
                {
                    continue;
                }

                string name = prefix + info.Name;
                if (embedded)
                {
                    IEnumerable items = value as IEnumerable;
                    foreach (object item in items ?? new[] { value })
                    {
                        AddFields(doc, item, name + ".");
                    }
                    continue;
                }

                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                Field.Store store = isId || field.Store == Attributes.Store.Yes ? Field.Store.YES : Field.Store.NO;
                if (isId || field.Index == Attributes.Index.UnTokenized)
                {
                    doc.Add(new StringField(name, text, store));
                }
                else
                {
                    doc.Add(new TextField(name, text, store));
                }
            }
        }
    }
}
