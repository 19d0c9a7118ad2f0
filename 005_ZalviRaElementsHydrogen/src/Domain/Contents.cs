using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;
using static ZalviRa.Elements.Lithium.Attributes.Sort;
using System.Globalization;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    /// <summary>
    /// Entity indexed by NHibernate.Search; the members marked Field or IndexedEmbedded become the
    /// searchable fields of each content document.
    /// </summary>
    [Indexed]
    public class Contents
    {
        #region Contstructors
        /// <summary>
        /// The collections start empty, not null, so ToString and MergeLists can iterate Channels
        /// on a freshly built object.
        /// </summary>
        public Contents()
        {
            m_setOfChannels = new List<Channel>();
            m_setOfTags = new List<ContentToTag>();
            m_setOfLocations = new List<ContentLocations>();
            m_setOfContentIdentities = new List<ContentIdentity>();
        }
        #endregion

        #region Properties
        public virtual String Guid { get; set; }
        public virtual String FileHash { get; set; }
        public virtual int FileSize { get; set; }
        public virtual Boolean IsSynchronized { get; set; }
        public virtual Accounts Author { get; set; }
        public virtual String Description { get; set; }
        public virtual String ImageHash { get; set; }
        public virtual String Sha1 { get; set; }
        public virtual int OldCategoryId { get; set; }
        public virtual int Height { get; set; }
        public virtual String RpcId { get; set; }
        #endregion

        [DocumentId]
        [LithiumSearch]
        public virtual int Id { get; set; }

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
		[LithiumSearch]
		public virtual String Filename { get; set; }

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
		[LithiumSearch(Default = true)]
		public virtual String Title { get; set; }

        /// <summary>
        /// Untokenized lowercase copy of Title, so alphabetical sorting ignores case. It is null
        /// when Title is null or empty.
        /// </summary>
        [Field(Index.UnTokenized, Store = NHibernate.Search.Attributes.Store.No)]
        [LithiumSearch(SortType = SortTypeEnum.Alphabetical)]
        public virtual String TitleSort 
        { 
            get
            {
                if (!String.IsNullOrEmpty(Title))
                {
                    return Title.ToLower();
                }
                return null;
            }

            // TitleSort is derived from Title; a value read back (from JSON or a mapping) is
            // dropped so that it cannot replace the display title.
            set
            {
            }
        }

        [IndexedEmbedded]
		[LithiumSearchEmbedded]
		public virtual ContentCategory Category { get; set; }

        [IndexedEmbedded]
		[LithiumSearchEmbedded]
		public virtual ContentOldCategory OldCategory { get; set; }

        [IndexedEmbedded]
		[LithiumSearchEmbedded]
		public virtual ContentType ContentType { get; set; }

        /// <summary>
        /// Kept out of JSON; the wire form goes through Proxy_SubmissionDate as a string.
        /// </summary>
        [JsonIgnore]
        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
		[LithiumSearch]
		public virtual DateTime? SubmissionDate { get; set; }

        /// <summary>
        /// JSON form of SubmissionDate: an empty string stands for null, otherwise the round-trip
        /// "O" format, shaped like yyyy-MM-ddTHH:mm:ss.fffffffZ once the Kind is Utc.
        /// </summary>
        [JsonProperty(PropertyName = "SubmissionDate")]
        public string Proxy_SubmissionDate
        {
            get
            {
                // Reading this property also rewrites SubmissionDate with Utc Kind as a side
                // effect.
                if (SubmissionDate == null)
                {
                    return String.Empty;
                }
                else
                {
                    // The ORM is for some reason removing the Kind from the datetime when reading it from the database
                    // therefore we are setting a the timezone explicitly to UTC since we are saving dates in UTC
                    SubmissionDate = DateTime.SpecifyKind(SubmissionDate.Value, DateTimeKind.Utc);
                    return SubmissionDate.Value.ToString("O");
                }
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    SubmissionDate = null;
                }
                else
                {
                    // AdjustToUniversal turns a Z or offset value into UTC while parsing; the
                    // SpecifyKind below only relabels the value as Utc and never shifts the clock
                    // time.
                    SubmissionDate = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                    // The ORM is for some reason removing the Kind from the datetime when reading it from the database
                    // therefore we are setting a the timezone explicitly to UTC since we are saving dates in UTC
                    SubmissionDate = DateTime.SpecifyKind(SubmissionDate.Value, DateTimeKind.Utc);
                }
            }
        }

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        [JsonIgnore]
		[LithiumSearch]
        public virtual DateTime? PublishDate { get; set; }

        /// <summary>
        /// JSON form of PublishDate with the same rules as Proxy_SubmissionDate: empty string for
        /// null, "O" format otherwise.
        /// </summary>
        [JsonProperty(PropertyName = "PublishDate")]
        public string Proxy_PublishDate
        {
            get
            {
                if (PublishDate == null)
                {
                    return String.Empty;
                }
                else
                {
                    // The ORM is for some reason removing the Kind from the datetime when reading it from the database
                    // therefore we are setting a the timezone explicitly to UTC since we are saving dates in UTC
                    PublishDate = DateTime.SpecifyKind(PublishDate.Value, DateTimeKind.Utc);
                    return PublishDate.Value.ToString("O");
                }
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    PublishDate = null;
                }
                else
                {
                    PublishDate = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                    // The ORM is for some reason removing the Kind from the datetime when reading it from the database
                    // therefore we are setting a the timezone explicitly to UTC since we are saving dates in UTC
                    PublishDate = DateTime.SpecifyKind(PublishDate.Value, DateTimeKind.Utc);
                }
            }
        }

		[LithiumSearch]
		[Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        public virtual Boolean IsHidden { get; set; }

		[Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
		[LithiumSearch]
		public virtual Boolean IsZalviRa { get; set; }

		#region Collections
        /// <summary>
        /// Not written by ToXML, because XmlSerializer skips members marked XmlIgnore.
        /// </summary>
        [IndexedEmbedded]
		[LithiumSearchEmbedded]
        [XmlIgnore]
        public virtual ICollection<ContentLocations> Locations
        {
            get
            {
                return m_setOfLocations;
            }

            set
            {
                m_setOfLocations = value;
            }
        }

        [IndexedEmbedded]
		[LithiumSearchEmbedded]
        [XmlIgnore]
        public virtual ICollection<Channel> Channels
        {
            get
            {
                return m_setOfChannels;
            }

            set
            {
                m_setOfChannels = value;
            }
        }

		[LithiumSearchEmbedded]
        [IndexedEmbedded]
        [XmlIgnore]
        public virtual ICollection<ContentToTag> Tags
        {
            get
            {
                return m_setOfTags;
            }

            set
            {
                m_setOfTags = value;
            }
        }

        [LithiumSearchEmbedded]
        [IndexedEmbedded]
        [XmlIgnore]
        public virtual ICollection<ContentIdentity> ContentIdentities
        {
            get
            {
                return m_setOfContentIdentities;
            }

            set
            {
                m_setOfContentIdentities = value;
            }
        }
        #endregion

        #region Private Members
        private ICollection<Channel> m_setOfChannels;
        private ICollection<ContentToTag> m_setOfTags;
        private ICollection<ContentLocations> m_setOfLocations;
        private ICollection<ContentIdentity> m_setOfContentIdentities;
        #endregion
        #region Equals

        /// <summary>
        /// Guid is compared by value, but the three collections are compared with ==, which on
        /// ICollection checks reference identity, not content.
        /// </summary>
        public bool Equals(Contents other)
        {
            if (other == null)
                return false;

            if ((this.Guid == other.Guid) &&
                (this.Channels == other.Channels) &&
                (this.ContentIdentities == other.ContentIdentities) &&
                (this.Tags == other.Tags))
                return true;
            else
                return false;
        }

        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if (obj == null) return false;
            Contents other = obj as Contents;
            if (other == null) return false;
            return Equals(other);
        }

        /// <summary>
        /// From Guid alone, as Equals compares it and not Id; a Contents with no Guid yet hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Guid == null ? 0 : this.Guid.GetHashCode();
        }

        // this will check if the objects are the same or if both are null
        public static bool operator ==(Contents obj1, Contents obj2)
        {
            // The casts to object keep these null checks from calling this overload again.
            if (((object)obj1 == null) || ((object)obj2 == null))
                return System.Object.Equals(obj1, obj2);

            return obj1.Equals(obj2);
        }

        //this will do the notequals check
        public static bool operator !=(Contents obj1, Contents obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return !System.Object.Equals(obj1, obj2);

            return !(obj1.Equals(obj2));
        }
        #endregion

        /// <summary>
        /// XML snapshot built with XmlSerializer; the collections are left out because of their
        /// XmlIgnore.
        /// </summary>
        public string ToXML()
        {
            XmlSerializer ser = new XmlSerializer(typeof(Contents));

            System.IO.StringWriter sw = new System.IO.StringWriter();

            ser.Serialize(sw, this);

            return sw.ToString();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Multi-line dump for logs; a null member prints as "NULL", and ContentIdentities shows
        /// only its count.
        /// </summary>
        public override string ToString()
        {
            string tags = string.Empty;
            string channels = string.Empty;

            foreach (Channel c in this.Channels)
            {
                channels += c.ToString();
            }

            string result = string.Format("Author: {0}\r\n                        Category: {1}\r\n                        Channels: {2}\r\n                        ContentType: {3}\r\n                        Description: {4}\r\n                        FileHash: {5}                    \r\n                        FileSize: {6}\r\n                        Guid: {7}\r\n                        Height: {8}\r\n                        ImageHash: {9}\r\n                        IsZalviRa: {10}\r\n                        IsHidden: {11}\r\n                        OldCategory: {12}\r\n                        OldCategoryId: {13}\r\n                        PublishDate: {14}\r\n                        RPCId: {15}\r\n                        Sha1: {16}\r\n                        SubmissionDate: {17}\r\n                        Tags: {18}\r\n                        Title: {19}\r\n                        TitleSort: {20}\r\n                        Id: {21}\r\n                        IsSynchronized: {22}\r\n                        ContentIdentities: {23}",
                (this.Author == null ? "NULL" : this.Author.Email),
                (this.Category == null ? "NULL" : this.Category.Name),
                (channels == null ? "NULL" : channels),
                (this.ContentType == null ? "NULL" : this.ContentType.Name),
                (this.Description == null ? "NULL" : this.Description),
                (this.FileHash == null ? "NULL" : this.FileHash),
                (this.FileSize),
                (this.Guid == null ? "NULL" : this.Guid),
                this.Height,
                (this.ImageHash == null ? "NULL" : this.ImageHash),
                (this.IsZalviRa),
                (this.IsHidden),
                (this.OldCategory == null ? "NULL" : this.OldCategory.Name),
                (this.OldCategoryId),
                (this.PublishDate == null ? "NULL" : this.PublishDate.ToString()),
                (this.RpcId == null ? "NULL" : this.RpcId),
                (this.Sha1 == null ? "NULL" : this.Sha1),
                (this.SubmissionDate == null ? "NULL" : this.SubmissionDate.ToString()),
                (tags == null ? "NULL" : tags),
                (this.Title == null ? "NULL" : this.Title),
                (this.TitleSort == null ? "NULL" : this.TitleSort),
                (this.Id),
                (this.IsSynchronized),
                (this.ContentIdentities == null ? "NULL" : this.ContentIdentities.Count.ToString()));

            return result;
        }


        /// <summary>
        /// Update this object with values from another Content object's non-null values
        /// Used when updating an object in the db.
        ///     can also use this straight together with merge, if we consider this object the valid and the 
        ///     source of truth to which we want to compare any "standalone" content objects.
        /// </summary>
        /// <param name="c"></param>
        public void CopyFrom(Contents c)
        {
            // Rules for every line below: a null, zero or false value in c never overwrites this
            // object, and the booleans can only go from false to true. c itself must not be null.
            this.Author = (c.Author != null && c.Author != this.Author) ? c.Author : this.Author;
            this.Category = (c.Category != null && c.Category != this.Category) ? c.Category : this.Category;
            this.ContentType = (c.ContentType != null && c.ContentType != this.ContentType) ? c.ContentType : this.ContentType;
            this.Description = (c.Description != null && c.Description != this.Description) ? c.Description : this.Description;
            this.FileHash = (c.FileHash != null && c.FileHash != this.FileHash) ? c.FileHash : this.FileHash;
            this.Filename = (c.Filename != null && c.Filename != this.Filename) ? c.Filename : this.Filename;
            this.FileSize = (c.FileSize != 0 && c.FileSize != this.FileSize) ? c.FileSize : this.FileSize;
            this.Guid = (c.Guid != null && c.Guid != this.Guid) ? c.Guid : this.Guid;
            this.Height = (c.Height != 0 && c.Height != this.Height) ? c.Height : this.Height;
            this.ImageHash = (c.ImageHash != null && c.ImageHash != this.ImageHash) ? c.ImageHash : this.ImageHash;
            this.IsZalviRa = ((c.IsZalviRa == true) && (c.IsZalviRa != this.IsZalviRa)) ? c.IsZalviRa : this.IsZalviRa;
            this.IsHidden = ((c.IsHidden == true) && (c.IsHidden != this.IsHidden)) ? c.IsHidden : this.IsHidden;
            this.OldCategory = (c.OldCategory != null && c.OldCategory != this.OldCategory) ? c.OldCategory : this.OldCategory;
            this.OldCategoryId = (c.OldCategoryId != 0 && c.OldCategoryId != this.OldCategoryId) ? c.OldCategoryId : this.OldCategoryId;
            this.PublishDate = (c.PublishDate != null && c.PublishDate != this.PublishDate) ? c.PublishDate : this.PublishDate;
            this.RpcId = (c.RpcId != null && c.RpcId != this.RpcId) ? c.RpcId : this.RpcId;
            this.Sha1 = (c.Sha1 != null && c.Sha1 != this.Sha1) ? c.Sha1 : this.Sha1;
            this.SubmissionDate = (c.SubmissionDate != null && c.SubmissionDate != this.SubmissionDate) ? c.SubmissionDate : this.SubmissionDate;
            this.Title = (c.Title != null && c.Title != this.Title) ? c.Title : this.Title;
            this.TitleSort = (c.TitleSort != null && c.TitleSort != this.TitleSort) ? c.TitleSort : this.TitleSort;
        }

        /// <summary>
        /// Update this object with values from another Content object's non-null values
        ///     also updates the lists (adds new items in them) if the other object has additional non-null values
        /// </summary>
        /// <param name="c"></param>
        public void Merge(Contents c)
        {
            // Scalar fields are copied first, then the list entries from c are added.
            this.CopyFrom(c);
            this.MergeLists(c);
        }

        /// <summary>
        /// Only Channels are merged. A channel counts as present when its Title matches an existing
        /// one. New channels get Id 0 so the ORM treats them as new rows. This mutates the channel
        /// objects owned by c, and it throws if this.Channels is null.
        /// </summary>
        public void MergeLists(Contents c)
        {
            if (c.Channels != null && c.Channels.Count > 0)
            {
                foreach (Channel channel in c.Channels)
                {
                    if (this.Channels.Where(x => x.Title == channel.Title).FirstOrDefault() == null)
                    {
                        channel.Id = 0;
                        this.Channels.Add(channel);
                    }
                }
            }
        }
    }
}
