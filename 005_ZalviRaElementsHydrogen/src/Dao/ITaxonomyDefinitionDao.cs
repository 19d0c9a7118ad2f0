/*
 * Declares TaxonomyDefinitions data access with per-category listing, category name and id
 * lookups, and NewTaxonomy, which takes a content id, definition id and option id together.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ITaxonomyDefinitionDao : IDao<TaxonomyDefinitions, int>, ISupportGet<TaxonomyDefinitions, int>, ISupportsDeleteDao<TaxonomyDefinitions>, ISupportsSave<TaxonomyDefinitions, int>
    {
        IList<TaxonomyDefinitions> GetAllForCategory(int categoryId);

        long GetCategoryByName(string categoryName);
        string GetCategoryNameById(int categoryId);

        void NewTaxonomy(int contentId, int definitionId, int optionId);
    }
}
