/*
 * Two persisted category types marked for NHibernate.Search indexing, each with Id and Name fields
 * that are tokenized but not stored in the index. ContentCategory also pulls its Layout's indexed
 * fields into its own index entry through IndexedEmbedded; ContentOldCategory has the same two
 * fields without the layout.
 */
using System;

using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ContentCategory
    {
        #region Constructors

        public ContentCategory() { }

        #endregion

        #region Members

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)][LithiumSearch]
	    public virtual int Id { get; set; }
        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)][LithiumSearch]
	    public virtual string Name { get; set; }
        [IndexedEmbedded][LithiumSearchEmbeddedAttribute]
        public virtual Layout Layout { get; set; }

        #endregion
    }

    public class ContentOldCategory
    {
        #region Constructors

        public ContentOldCategory() { }

        #endregion

        #region Members

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)][LithiumSearch]
	    public virtual int Id { get; set; }
        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)][LithiumSearch]
	    public virtual string Name { get; set; }

        #endregion
    }
}
