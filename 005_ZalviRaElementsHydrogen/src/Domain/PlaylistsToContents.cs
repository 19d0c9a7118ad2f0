/*
 * Link row joining one playlist to one content item. DateAdded is kept as a string, so this type
 * does no date parsing or ordering by time.
 */
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class PlaylistsToContents
    {
        #region Constructors

        public PlaylistsToContents() { }

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual Playlists Playlist { get; set; }
        public virtual Contents Content { get; set; }
        public virtual string DateAdded { get; set; }

        #endregion
    }
}
