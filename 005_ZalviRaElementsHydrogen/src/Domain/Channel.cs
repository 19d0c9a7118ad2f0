/*
 * Holds one channel record: author, creation time, display text, color and three flags, with a
 * string Guid kept beside the integer key. Every property is virtual so NHibernate can stand in
 * lazy-loading proxies, and Id is marked as the search document identifier.
 */
using System;
using NHibernate.Search.Attributes;
using Newtonsoft.Json;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class Channel
    {
        public Channel() { }

        [DocumentId]
        [LithiumSearch]
        public virtual int Id { get; set; }

        public virtual Accounts Author { get; set; }

        public virtual DateTime? CreatedAt { get; set; }

        public virtual string Title { get; set; }

        public virtual string Description { get; set; }

        public virtual string Color { get; set; }

        public virtual bool IsOfficial { get; set; }

        public virtual bool IsFavorite { get; set; }

        public virtual bool IsSynchronized { get; set; }

        public virtual string Guid { get; set; }

        //----------------------------------------------------------
        #region Custom Methods
        //----------------------------------------------------------

        public override string ToString()
        {
            // Renders the whole object, nested Author included, as JSON using Newtonsoft's default
            // settings.
            return JsonConvert.SerializeObject(this);
        }

        //----------------------------------------------------------
        #endregion
        //----------------------------------------------------------

    }

}
