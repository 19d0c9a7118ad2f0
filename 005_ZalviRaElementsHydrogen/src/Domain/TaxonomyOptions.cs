/*
 * Holds one option text under a taxonomy definition, which it references directly.
 */
namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class TaxonomyOptions
    {
        public virtual int Id { get; set; }
        public virtual TaxonomyDefinitions Definition { get; set; }
        public virtual string Option { get; set; }
    }
}
