using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Lithium.Session
{
    /// <summary>
    /// Works on an index directory chosen by path. Spell-check methods need the constructor that
    /// also takes a spell path.
    /// </summary>
    public interface ILuceneSession
    {
        #region CRUD
        /// <summary>
        /// Create a new lucene document
        /// </summary>
        /// <param name="objs">list of objs to be mapped as documents</param>
        void Create<T>(List<T> objs);

        /// <summary>
        /// Create a new lucene document
        /// </summary>
        /// <param name="obj">obj to be mapped as a document</param>
        void Create(Object obj);

        /// <summary>
        /// Read an object using the given id
        /// </summary>
        /// <typeparam name="T">generic object returned</typeparam>
        /// <param name="id">unique id</param>
        /// <returns>the requested obj or null</returns>        
        T Read<T>(object id);

        /// <summary>
        /// Read an object using the given id
        /// </summary>
        /// <typeparam name="T">generic object returned</typeparam>
        /// <param name="id">unique id</param>
        /// <returns>the requested obj or null</returns>
        T Read<T>(string id);

        /// <summary>
        /// Update an object using the unique id of the object
        /// Create if the object does not exist
        /// </summary>
        /// <param name="obj">object to update</param>
        void Update(object obj);

        /// <summary>
        /// Delete an object
        /// </summary>
        /// <param name="obj">object to delete</param>
        void Delete(object obj);

        #endregion

        #region Search/Query
        /// <summary>
        /// Query without fetching a documents in memory.
        /// Only one query can be called at once.
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <returns>list of objs returned</returns>
        IList<T> Find<T>(string query);

        /// <summary>
        /// Query without fetching a documents in memory.
        /// Only one query can be called at once.
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <param name="pageNumber">page to show</param>
        /// <param name="pageSize">number of results on a page</param>   
        /// <returns>list of objs returned</returns>
        IList<T> Find<T>(string query, int pageNumber, int pageSize);
        #endregion

        #region Suggest
        /// <summary>
        /// Suggest similar term using spell checker
        /// </summary>
        /// <param name="term">term to find suggestions for</param>
        /// <returns>array of spelling suggestions</returns>
        string[] SuggestSimilar(string term);

        /// <summary>
        /// Index terms of indexed fields for spelling suggestions
        /// </summary>
        void IndexSuggestionTerms();

        /// <summary>
        /// Check to make sure the term suggestions have been indexed
        /// </summary>
        /// <returns>true if true, false otherwise</returns>
        bool SuggestionTermsIndexed();
        #endregion Suggest
    }
}
