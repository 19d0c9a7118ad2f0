/*
 * Persisted playlist with an Id, a creator account reference, and a title, description and
 * creation time. Its contents are joined through PlaylistsToContents rather than held here.
 */
using System;

using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class Playlists
    {
        #region Constructors

        public Playlists() { }

        #endregion

        #region Members
        
	    public virtual int Id { get; set; }
        
        //mothership
        public virtual Accounts Creator { get; set; }

        // hydrogen
        public virtual string Title { get; set; }
        public virtual string Description { get; set; }
        public virtual DateTime CreationDate { get; set; }

        #endregion
    }
}
