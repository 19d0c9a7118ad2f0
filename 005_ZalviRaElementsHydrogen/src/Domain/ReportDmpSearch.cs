/*
 * Persisted record of one search event for a report: who searched, the search type and terms,
 * channel, location, result count, rank and title, with a timestamp. The copy constructor
 * duplicates all thirteen properties, Id included, so the copy carries the same key as its source.
 */
using System;

using System.Xml.Serialization;
using NHibernate.Search.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ReportDmpSearch 
    {
        #region Constructors

        public ReportDmpSearch() { }

        /// <summary>
        /// obj must be non-null. The string and DateTime values cannot be changed in place, so the
        /// copy shares no mutable state with obj.
        /// </summary>
        public ReportDmpSearch(ReportDmpSearch obj)
        {
            this.Id = obj.Id;
            this.ReportId = obj.ReportId;
            this.UserId = obj.UserId;
            this.SearchType = obj.SearchType;
            this.ResultCount = obj.ResultCount;
            this.Channel = obj.Channel;
            this.Location = obj.Location;
            this.Terms = obj.Terms;
            this.SearchTerm = obj.SearchTerm;
            this.TheTimeStamp = obj.TheTimeStamp;
            this.Guid = obj.Guid;
            this.Rank = obj.Rank;
            this.Title = obj.Title;
        }

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual int UserId { get; set; }
        public virtual int ReportId { get; set; }
        public virtual int SearchType { get; set; }
        public virtual int ResultCount { get; set; }
        public virtual string Channel { get; set; }
        public virtual string Location { get; set; }
        public virtual string Terms { get; set; }
        public virtual string SearchTerm { get; set; }
        public virtual DateTime TheTimeStamp { get; set; }
        public virtual string Guid { get; set; }
        public virtual int Rank { get; set; }
        public virtual string Title { get; set; }

        #endregion
    }
}
