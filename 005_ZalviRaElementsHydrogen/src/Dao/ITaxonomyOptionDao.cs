/*
 * Declares TaxonomyOptions data access, adding a listing of options for a given
 * TaxonomyDefinitions entity.
 */
using System.Collections.Generic;

using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ITaxonomyOptionDao : IDao<TaxonomyOptions, int>, ISupportGet<TaxonomyOptions, int>, ISupportsDeleteDao<TaxonomyOptions>, ISupportsSave<TaxonomyOptions, int>
    {
        IList<TaxonomyOptions> GetAllForDefinition(TaxonomyDefinitions definition);
    }
}
