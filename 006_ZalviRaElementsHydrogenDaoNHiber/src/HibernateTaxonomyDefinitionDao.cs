/*
 * Looks up content categories and their taxonomy definitions and records taxonomy choices for
 * content, all through native SQL on the shared session. Integer ids are formatted straight into
 * the query text, while the category name lookup binds a named parameter.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using NHibernate;
using Spring.Stereotype;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    #region Using Directives

    #endregion

    #region Code

    // Providing the Repository annotation allows for the Spring Container
    // to be AutoConfigured to create any >> internal << declarations using
    // AutoWiring.
    [Repository]
    public class HibernateTaxonomyDefinitionDao : HibernateDao<TaxonomyDefinitions>, ITaxonomyDefinitionDao
    {
        /// <summary>
        /// The name is bound as :categoryName, so it is passed as a parameter rather than written
        /// into the SQL.
        /// </summary>
        private const string getCategoryIDFromName = "SELECT id FROM content_category WHERE value=:categoryName";

        private const string getCategoryNameFromId = "SELECT value FROM content_category WHERE id={0}";
        private const string getDefinitionsForCategory = "SELECT * FROM content_taxonomy_definitions WHERE content_category_id={0}";
        private const string insertTaxonomy = "INSERT INTO content_taxonomies (content_id, content_taxonomy_definition_id, content_taxonomy_option_id) VALUES({0}, {1}, {2})";

        /// <summary>
        /// Example: categoryId 4 runs SELECT * FROM content_taxonomy_definitions WHERE
        /// content_category_id=4 and maps each row to TaxonomyDefinitions.
        /// </summary>
        public IList<TaxonomyDefinitions> GetAllForCategory(int categoryId)
        {

            var query =
                CurrentSession.CreateSQLQuery(string.Format(getDefinitionsForCategory, categoryId))  
                    .AddEntity(typeof(TaxonomyDefinitions));
            return query.List<TaxonomyDefinitions>();
        }

        /// <summary>
        /// A null name is sent as an empty string.
        /// </summary>
        public long GetCategoryByName(string categoryName)
        {
            object returnId = CurrentSession.CreateSQLQuery(getCategoryIDFromName)
                               .SetString("categoryName", categoryName ?? string.Empty)
                               .SetMaxResults(1).UniqueResult();
            // Returns 0 when no category matches. The unboxing cast expects the id to come back as
            // a long and throws InvalidCastException otherwise.
            return returnId == null ? 0 : (long) returnId;
        }

        /// <summary>
        /// Declares value as a string scalar and returns null when the id has no row.
        /// </summary>
        public string GetCategoryNameById(int categoryId)
        {
            return (string)CurrentSession.CreateSQLQuery(
                string.Format(getCategoryNameFromId, categoryId))
                .AddScalar("value", NHibernateUtil.String)
                .SetMaxResults(1).UniqueResult();
        }

        public void NewTaxonomy(int contentId, int definitionId, int optionId)
        {
            string insert = string.Format(insertTaxonomy, contentId, definitionId, optionId);
            // Throws only on a negative affected-row count; database errors raise their own
            // exceptions.
            if (CurrentSession.CreateSQLQuery(insert).ExecuteUpdate() < 0)
            {
                throw new System.Exception("Exception: Could not insert into content_taxonomies lookup!");
            }
        }
    }

    #endregion
}
