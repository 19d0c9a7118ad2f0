using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Lithium.Service
{
    /// <summary>
    /// interface for LithiumSearch
    /// </summary>
    public interface ILuceneService
    {
        #region CRUD
        /// <summary>
        /// Create a new object entry
        /// </summary>
        /// <param name="entities">list of entities to create</param>
        void BatchCreate<T>(List<T> entities);

        /// <summary>
        /// Create a new object entry
        /// </summary>
        /// <param name="entity">entity to create</param>
        void Create(Object entity);

        /// <summary>
        /// Read a persistable object using the given id
        /// </summary>
        /// <typeparam name="T">generic object returned</typeparam>
        /// <param name="id">unique id</param>
        /// <returns>the requested persistan object or null</returns>
        T Read<T>(string id);

        /// <summary>
        /// Update an existing persistable object
        /// </summary>
        /// <param name="entity">object to update</param>
        void Update(Object entity);

        /// <summary>
        /// Delete and existing persistance object
        /// </summary>
        /// <param name="entity">object to delete</param>
        void Delete(Object entity);        

        #endregion

        #region Search/Query

        /// <summary>
        /// Search the entities based on a cache search of the index
        /// 
        /// This is a helper method that is equivilent to the GMail search.  
        /// For details on how to search web search:
        /// http://www.google.com/support/websearch/bin/answer.py?answer=136861&hl=en
        /// https://mail.google.com/support/bin/static.py?page=help.cs&hl=en&topic=1451611
        /// 
        /// An example would be field1:value1
        /// Defaults are that 
        /// AND means (+)
        /// OR means nothing
        /// NOT means (-)
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <returns>list of entities returned</returns>
        IList<T> Find<T>(string query);

        /// <summary>
        /// Search the entities based on a cache search of the index
        /// 
        /// This is a helper method that is equivilent to the GMail search.  
        /// For details on how to search web search:
        /// http://www.google.com/support/websearch/bin/answer.py?answer=136861&hl=en
        /// https://mail.google.com/support/bin/static.py?page=help.cs&hl=en&topic=1451611
        /// 
        /// An example would be field1:value1
        /// Defaults are that 
        /// AND means (+)
        /// OR means nothing
        /// NOT means (-)
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <param name="pageNumber">page to show</param>
        /// <param name="pageSize">number of results on a page</param>  
        /// <param name="count">total number of pages (return value)</param>
        /// <returns>list of entities returned</returns>
        IList<T> Find<T>(string query, int pageNumber, int pageSize, out int count);

        /// <summary>
        /// Query the entities based on a cache query of the index
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <returns>list of entities returned</returns>
        IList<T> Query<T>(string query);

        /// <summary>
        /// Query the entities based on a cache query of the index
        /// </summary>
        /// <param name="query">query to search for</param>
        /// <param name="pageNumber">page to show</param>
        /// <param name="pageSize">number of results on a page</param>  
        /// <param name="count">total number of pages (return value)</param>     
        /// <returns>list of entities returned</returns>
        IList<T> Query<T>(string query, int pageNumber, int pageSize, out int count);

        #endregion Search/Query
    }
}
