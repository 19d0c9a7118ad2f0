using System;
using System.Collections.Generic;
using System.Globalization;

using Lucene.Net;
using Lucene.Net.Index;
using Lucene.Net.Util;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Documents;
using ZalviRa.Elements.Lithium.Mapping;
using ZalviRa.Elements.Lithium.Util;
using SpellChecker.Net.Search.Spell;
using Lucene.Net.Analysis.Standard;

namespace ZalviRa.Elements.Lithium.Session
{
    public class LuceneSession : ILuceneSession
    {
        private string m_indexPath;
        private string m_spellPath;
        private bool m_supportSpellCheck;
        private bool m_spellIndexed;        

        public string IndexPath
        {
            get { return m_indexPath; }
            set { m_indexPath = value; }
        }

        public string SpellPath
        {
            get { return m_spellPath; }
            set { m_spellPath = value; }
        }

        public LuceneSession()
        {
            // The defaults do not create these directories and leave spell checking off.
            m_indexPath = "c:\\\\temp\\lithium\\index";
            m_spellPath = "c:\\\\temp\\lithium\\spell";
        }

        public LuceneSession(string indexPath)
        {
            m_indexPath = indexPath;

            if (!System.IO.Directory.Exists(m_indexPath))
            {
                System.IO.Directory.CreateDirectory(m_indexPath);
            }

            m_supportSpellCheck = false;
            m_spellIndexed = false;
        }

        public LuceneSession(string indexPath, string spellpath)
        {
            m_indexPath = indexPath;

            if (!System.IO.Directory.Exists(m_indexPath))
            {
                System.IO.Directory.CreateDirectory(m_indexPath);
            }

            m_spellPath = spellpath;

            if (!System.IO.Directory.Exists(m_spellPath))
            {
                System.IO.Directory.CreateDirectory(m_spellPath);
            }

            m_supportSpellCheck = true;
            m_spellIndexed = false;
        }

        #region ILuceneSession implementation
        /// <summary>
        /// Create a number of new lucene documents
        /// </summary>
        /// <typeparam name="T">type of documents</typeparam>
        /// <param name="objs">list of objs to be mapped as documents</param>
        public void Create<T>(List<T> objs)
        {
            // Each call opens its own writer. A concurrent writer on the same path fails while
            // this one holds the lock.
            IndexWriter writer = new IndexWriter(FSDirectory.Open(m_indexPath), new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48)));
            List<Document> docs = new List<Document>();

            try
            {
                foreach (T obj in objs)
                {
                    object obj0 = obj;
                    PersistentClass clazz = ReflectionHelper.Reflect(obj0);
                    docs.Add(ReflectionHelper.GetDocument(clazz));
                }

                foreach (Document doc in docs)
                {
                    writer.AddDocument(doc);
                }

                // Optimize runs after every batch and merges the whole index, so its cost grows
                // with the index size rather than the batch size.
                writer.ForceMerge(1);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Close releases the index write lock, so it must run even after a failure.
                writer.Dispose();
            }
        }

        /// <summary>
        /// Create a new lucene document
        /// </summary>
        /// <param name="obj">obj to be mapped as a document</param>
        public void Create(object obj)
        {
            IndexWriter writer = new IndexWriter(FSDirectory.Open(m_indexPath), new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48)));

            try
            {
                PersistentClass clazz = ReflectionHelper.Reflect(obj);
                Document doc = ReflectionHelper.GetDocument(clazz);
                writer.AddDocument(doc);
                writer.ForceMerge(1);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                writer.Dispose();
            }
        }

        /// <summary>
        /// Read an object using the given id
        /// </summary>
        /// <typeparam name="T">generic object returned</typeparam>
        /// <param name="id">unique id</param>
        /// <returns>the requested obj or null</returns>
        public T Read<T>(object id)
        {
            // The id is written as the index stores it (invariant culture).
            return Read<T>(Convert.ToString(id, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Read an object using the given id
        /// </summary>
        /// <typeparam name="T">generic object returned</typeparam>
        /// <param name="id">unique id</param>
        /// <returns>the requested obj or null</returns>
        public T Read<T>(string id)
        {        
            return (T)Read(typeof(T), id);
        }

        /// <summary>
        /// Read an object using the given id
        /// </summary>
        /// <param name="type">type to find and return</param>
        /// <param name="id">unique id</param>
        /// <returns>the requested obj or null</returns>
        protected object Read(Type type, string id)       
        {            
            string returnId = id;   

            // Looks the mapping up by the short type name, so two types with the same name resolve
            // to the same mapping.
            PersistentClass clazz = Configuration.GetClassMapping(type.Name);
            object obj = null;

            foreach (Property prop in clazz.Properties)
            {
                if (prop.IsUniqueId)
                {
                    // The id is parsed as query syntax, so characters such as ':' or '*' in the id
                    // change the query's meaning. Only the first hit is returned.
                    Query query = new QueryParser(LuceneVersion.LUCENE_48, prop.Name, new StandardAnalyzer(LuceneVersion.LUCENE_48)).Parse(returnId);
                    // This searcher is never closed.
                    IndexSearcher searcher = new IndexSearcher(DirectoryReader.Open(FSDirectory.Open(m_indexPath)));
                    TopDocs hits = searcher.Search(query, 1);
                    int size = hits.TotalHits;

                    if (size > 0)
                    {
                        Document doc = searcher.Doc(hits.ScoreDocs[0].Doc);
                        clazz = ReflectionHelper.GetPersistentClassFromDoc(doc);
                        obj = ReflectionHelper.ReverseReflect(clazz);
                    }
                    // Only the first unique-id property is used.
                    break;
                }
            }

            return obj;
        }

        /// <summary>
        /// Update an object using the unique id of the object
        /// Create if the object does not exist
        /// </summary>
        /// <param name="obj">object to update</param>
        public void Update(object obj)
        {
            // Delete runs before Create so the old document does not remain beside the new one. If
            // Create fails, the entry is gone and the failure reaches the caller.
            Delete(obj);
            Create(obj);
        }

        /// <summary>
        /// Delete an object
        /// </summary>
        /// <param name="obj">object to delete</param>
        public void Delete(object obj)
        {
            PersistentClass clazz = ReflectionHelper.Reflect(obj);
            IndexWriter writer = new IndexWriter(FSDirectory.Open(m_indexPath), new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48)));
            IndexReader r = DirectoryReader.Open(writer, true);
            IBits liveDocs = MultiFields.GetLiveDocs(r);
            int docNum = -1;

            try
            {
                foreach (Property prop in clazz.Properties)
                {
                    if (prop.IsUniqueId)
                    {
                        // Walks every document in the index, and the first one whose id equals the
                        // object's id is deleted.
                        while (++docNum < r.MaxDoc)
                        {
                            if (liveDocs != null && !liveDocs.Get(docNum))
                                continue;
                            object id = r.Document(docNum).Get(prop.Name);
                            Type type = Type.GetType(prop.TypeName);

                            // Convert.ChangeType turns the stored string into the property type,
                            // so the comparison is value-to-value. A document without this field
                            // (another type's) is passed over.
                            if (id != null && prop.Value.Equals(Convert.ChangeType(id, type)))
                            {
                                writer.TryDeleteDocument(r, docNum);
                                // Only the first match is deleted, so duplicates that already
                                // exist remain.
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (r != null)
                    r.Dispose();
                writer.Dispose();
            }
        }

        /// <summary>
        /// Query without fetching a documents in memory.
        /// Only one query can be called at once.
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <returns>list of objs returned</returns>
        public IList<T> Find<T>(string query)
        {
            List<T> results = new List<T>();

            // Pages here are 1-based, unlike LuceneService, which uses 0-based pages.
            Find(query, 1, int.MaxValue, results);

            return results;
        }

        /// <summary>
        /// Query without fetching a documents in memory.
        /// Only one query can be called at once.
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <param name="pageNumber">page to show</param>
        /// <param name="pageSize">number of results on a page</param>  
        /// <returns>list of objs returned</returns>
        public IList<T> Find<T>(string query, int pageNumber, int pageSize)
        {
            List<T> results = new List<T>();

            Find(query, pageNumber, pageSize, results);

            return results;
        }

        protected void Find(string query, int pageNumber, int pageSize, System.Collections.IList results)
        {
            IndexSearcher searcher = new IndexSearcher(DirectoryReader.Open(FSDirectory.Open(m_indexPath)));

            try
            {
                // Searches only the combined _INDEXED_CONTENT field, not the fields defined by the
                // attributes.
                Query multiQuery = MultiFieldQueryParser.Parse(LuceneVersion.LUCENE_48, query, new[] { "_INDEXED_CONTENT" }, new[] { Lucene.Net.Search.Occur.SHOULD }, new StandardAnalyzer(LuceneVersion.LUCENE_48));

                TopDocs hits = searcher.Search(multiQuery, int.MaxValue);
                
                if (hits.TotalHits > 0)
                {
                    ArrayLocation range = CalculateArrayLocation(hits.TotalHits, pageNumber, pageSize);

                    // The range is 1-based and inclusive, so start - 1 converts it to a Hits
                    // index.
                    for (int i = range.start - 1; i < range.end; i++)
                    {
                        Document doc = searcher.Doc(hits.ScoreDocs[i].Doc);
                        PersistentClass clazz = ReflectionHelper.GetPersistentClassFromDoc(doc);
                        object obj = ReflectionHelper.ReverseReflect(clazz);
                        ArrayHelper.AddItem(results, obj);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                searcher.IndexReader.Dispose();
            }
        }

        /// <summary>
        /// Holds a 1-based inclusive range of hits. A range of 0,0 means nothing to return.
        /// </summary>
        protected struct ArrayLocation
        {
            public int start;
            public int end;
            public ArrayLocation(int istart, int iend)
            {
                start = istart;
                end = iend;
            }
        }

        /// <summary>
        /// Calculate the array location of the list results
        /// </summary>
        /// <param name="totalHits">number of total hits</param>
        /// <param name="pageNumber">page to show</param>
        /// <param name="pageSize">number of results on a page</param>  
        protected ArrayLocation CalculateArrayLocation(int totalHits, int pageNumber, int pageSize)
        {
            ArrayLocation range = new ArrayLocation(0, 0);

            if (totalHits < 1 || pageNumber < 1 || pageSize < 1)
            {
                range.start = 0;
                range.end = 0;
                return range;
            }

            // Example: 25 hits, page 3, size 10 gives start 21 and end min(30,25) = 25.
            int start = 1 + (pageNumber - 1) * pageSize;
            // pageNumber * pageSize can overflow int for large values, for example with pageSize
            // int.MaxValue and pageNumber 2.
            int end = System.Math.Min(pageNumber * pageSize, totalHits);

            if (start > end)
            {
                // A page past the end falls back to the tail. Example: 25 hits, page 5, size 10
                // gives start 26 and end 25, which becomes start 16, the last 10 items.
                start = System.Math.Max(1, end - pageSize + 1);
            }

            range.start = start;
            range.end = end;

            return range;
        }

        /// <summary>
        /// Suggest similar term using spell checker
        /// </summary>
        /// <param name="term">term to find suggestions for</param>
        /// <returns>array of spelling suggestions</returns>
        public string[] SuggestSimilar(string term)
        {
            try
            {
                SpellChecker.Net.Search.Spell.SpellChecker spell = new SpellChecker.Net.Search.Spell.SpellChecker(FSDirectory.Open(m_spellPath));
                // Asks for at most 5 suggestions.
                string[] similarTo = spell.SuggestSimilar(term, 5);
                spell.Close();

                return similarTo;
            }
            catch (System.IO.IOException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Index terms of indexed fields for spelling suggestions
        /// </summary>
        public void IndexSuggestionTerms()
        {
            try
            {
                // The reader is never closed.
                IndexReader reader = DirectoryReader.Open(FSDirectory.Open(m_indexPath));
                SpellChecker.Net.Search.Spell.SpellChecker spell = new SpellChecker.Net.Search.Spell.SpellChecker(FSDirectory.Open(m_spellPath));

                string[] searchableFields = Configuration.GetSearchFields();

                foreach (string fieldName in searchableFields)
                {
                    spell.IndexDictionary(new LuceneDictionary(reader, fieldName));
                }
                // The flag lives only in this instance, so a new session reports false even when a
                // spell index already exists on disk.
                m_spellIndexed = true;
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace.
                throw e;
            }
        }

        /// <summary>
        /// Check to make sure the term suggestions have been indexed
        /// </summary>
        /// <returns>true if true, false otherwise</returns>
        public bool SuggestionTermsIndexed()
        {
            return m_spellIndexed;
        }

        #endregion
    }
}
