/*
 * Persisted record pairing a local and a global URI for one content location. Only IsLocal is
 * marked for the full-text index, so searches can match on that flag but not on either URI.
 */
using System;

using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ContentLocations
    {
        #region Constructors

        public ContentLocations() { }

        #endregion

        #region Members
        
	    public virtual int Id { get; set; }
        public virtual string LocalUri { get; set; }
        public virtual string GlobalUri { get; set; }
        [LithiumSearch][Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        public virtual bool IsLocal { get; set; }

        #endregion
    }
}
