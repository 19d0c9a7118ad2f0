/*
 * Defines a taxonomy entry: a text definition belonging to a category id.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class TaxonomyDefinitions
    {
        public virtual int Id { get; set; }
        public virtual int CategoryId { get; set; }
        public virtual string Definition { get; set; }
    }
}
