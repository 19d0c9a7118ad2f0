// Stand-in for SpellChecker.Net (the Lucene.Net spell-checker contrib, not served): keeps a
// dictionary of words in its own Lucene 4.8 index and suggests the dictionary words nearest to a
// misspelt one by edit distance.
using System;
using System.Collections.Generic;

using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Util;

namespace SpellChecker.Net.Search.Spell
{
    /// <summary>
    /// Suggests words of its dictionary index that are close to a given word.
    /// </summary>
    public class SpellChecker
    {
        /// <summary>
        /// Field holding one dictionary word per document.
        /// </summary>
        private const string WORD_FIELD = "word";

        private Lucene.Net.Store.Directory m_spellIndex;

        /// <param name="spellIndex">directory of the dictionary index</param>
        public SpellChecker(Lucene.Net.Store.Directory spellIndex)
        {
            m_spellIndex = spellIndex;
        }

        /// <summary>
        /// Add the words of a dictionary to the dictionary index; a word already there is kept once.
        /// </summary>
        /// <param name="dict">words to add</param>
        public void IndexDictionary(LuceneDictionary dict)
        {
            using (IndexWriter writer = new IndexWriter(m_spellIndex, new IndexWriterConfig(LuceneVersion.LUCENE_48, null)))
            {
                foreach (string word in dict.GetWords())
                {
                    Document doc = new Document();
                    doc.Add(new StringField(WORD_FIELD, word, Field.Store.YES));
                    writer.UpdateDocument(new Term(WORD_FIELD, word), doc);
                }
            }
        }

        /// <summary>
        /// Suggest dictionary words within two edits of a word, nearest first
        /// </summary>
        /// <param name="word">word to find suggestions for</param>
        /// <param name="numSug">most suggestions to return</param>
        /// <returns>the suggestions, without the word itself</returns>
        public string[] SuggestSimilar(string word, int numSug)
        {
            List<string> suggestions = new List<string>();

            using (IndexReader reader = DirectoryReader.Open(m_spellIndex))
            {
                IndexSearcher searcher = new IndexSearcher(reader);
                TopDocs hits = searcher.Search(new FuzzyQuery(new Term(WORD_FIELD, word)), numSug + 1);

                foreach (ScoreDoc hit in hits.ScoreDocs)
                {
                    string suggestion = searcher.Doc(hit.Doc).Get(WORD_FIELD);
                    if (suggestion != word && suggestions.Count < numSug)
                    {
                        suggestions.Add(suggestion);
                    }
                }
            }

            return suggestions.ToArray();
        }

        /// <summary>
        /// Release the dictionary index directory.
        /// </summary>
        public void Close()
        {
            m_spellIndex.Dispose();
        }
    }

    /// <summary>
    /// The words (terms) of one field of an index.
    /// </summary>
    public class LuceneDictionary
    {
        private IndexReader m_reader;
        private string m_field;

        public LuceneDictionary(IndexReader reader, string field)
        {
            m_reader = reader;
            m_field = field;
        }

        /// <summary>
        /// Get the field's words
        /// </summary>
        /// <returns>each term of the field once</returns>
        public IEnumerable<string> GetWords()
        {
            Terms terms = MultiFields.GetTerms(m_reader, m_field);
            if (terms == null)
            {
                yield break;
            }

            TermsEnum termsEnum = terms.GetEnumerator();
            while (termsEnum.MoveNext())
            {
                yield return termsEnum.Term.Utf8ToString();
            }
        }
    }
}
