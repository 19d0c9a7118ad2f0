/*
 * Contract for taxonomy options and definitions: it converts between category names and ids, gives
 * get, create, update and delete for both types, and links an option under a definition to a
 * content item.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public interface ITaxonomyService
    {
        /// <summary>
        /// The name lookup returns a long, while the id lookup takes an int.
        /// </summary>
        long GetCategoryByName(string categoryName);
        string GetCategoryById(int categoryId);

        IList<TaxonomyOptions> GetAllOptions(TaxonomyDefinitions definition = null);
        TaxonomyOptions GetOption(int i);
        int Create(TaxonomyOptions option);
        void Update(TaxonomyOptions option);
        void Delete(TaxonomyOptions option);
        /// <summary>
        /// Takes three ids: the content item, the definition and the option to attach under it.
        /// </summary>
        void AddTaxonomyToContent(int contentId, int definitionId, int optionId);

        IList<TaxonomyDefinitions> GetAllDefinitions(int categoryId = 0);
        TaxonomyDefinitions GetDefinition(int i);
        int Create(TaxonomyDefinitions definition);
        void Update(TaxonomyDefinitions definition);
        void Delete(TaxonomyDefinitions definition);
    }
}
