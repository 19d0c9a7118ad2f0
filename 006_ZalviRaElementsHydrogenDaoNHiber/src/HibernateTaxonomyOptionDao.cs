/*
 * Loads the taxonomy options for one definition through native SQL. It formats the definition's Id
 * into the WHERE clause and maps the rows onto TaxonomyOptions within a read-only transaction.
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
    public class HibernateTaxonomyOptionDao : HibernateDao<TaxonomyOptions>, ITaxonomyOptionDao
    {
        private const string getOptionsForDefinition = "SELECT * FROM content_taxonomy_options WHERE content_taxonomy_definition_id={0}";

        [Transaction(ReadOnly = true)]
        public IList<TaxonomyOptions> GetAllForDefinition(TaxonomyDefinitions definition)
        {
            // A null definition throws NullReferenceException before any query runs, and an id
            // with no options gives an empty list.
            var query = CurrentSession.CreateSQLQuery(string.Format(getOptionsForDefinition, definition.Id))
                .AddEntity(typeof(TaxonomyOptions));
            return query.List<TaxonomyOptions>();
        }
    }

    #endregion
}
