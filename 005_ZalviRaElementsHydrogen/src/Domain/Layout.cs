/*
 * Holds a layout's id, hex color and text. NHibernate.Search indexes each one tokenized but does
 * not store it in the index, so the values can be searched but must be read back from the entity.
 */
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class Layout
    {
        [LithiumSearch]
        [Field(Index.Tokenized, Store = Store.No)]
        public virtual string Id { get; set; }

        [LithiumSearch]
        [Field(Index.Tokenized, Store = Store.No)]
        public virtual string ColorHex { get; set; }

        [LithiumSearch]
        [Field(Index.Tokenized, Store = Store.No)]
        public virtual string Text { get; set; }
    }

}
