/*
 * Link row that attaches a ContentTag to a Contents item, with an author, an added date and a void
 * flag; its scalar fields are marked for NHibernate.Search indexing. ActiveTagValue exposes the
 * tag text only while the link is not void. Equality is by value: the typed Equals compares tag
 * text, content Guid, author MothershipId, void flag and tag, and the object override and both
 * operators route to it.
 */
using ZalviRa.Elements.Lithium.Attributes;
using Newtonsoft.Json;
using NHibernate.Search.Attributes;
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    /// <summary>
    /// Content IDs to Tag IDs
    /// </summary>
    public class ContentToTag
    {
        [LithiumSearch]
        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        public virtual int Id { get; set; }

        private DateTime? m_DateAdded;

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        [LithiumSearch]
        public virtual DateTime? DateAdded
        {
            get
            {
                return m_DateAdded;
            }
            // Relabels the value as UTC. SpecifyKind changes only the Kind, so 10:00 with Kind
            // Unspecified stays 10:00 and is then read as UTC.
            set
            {
                if (value == null)
                {
                    m_DateAdded = null;
                }
                else
                {
                    m_DateAdded = DateTime.SpecifyKind(value.Value, DateTimeKind.Utc);
                }
            }
        }

        public virtual Accounts Author { get; set; }

        /// <summary>
        /// Non-indexable as 'Content' is the entity. 
        /// </summary>
        public virtual Contents Content { get; set; }

        /// <summary>
        /// Non-indexable as 'ContentTag' is the entity. 
        /// </summary>
        public virtual ContentTag ContentTag { get; set; }

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        [LithiumSearch]
        public virtual bool IsVoid { get; set; }

        /// <summary>
        /// Returns null for void links and otherwise ContentTag.Value, which needs ContentTag set.
        /// The empty setter discards any assigned value.
        /// </summary>
        [LithiumSearch(Default = true)]
        [JsonIgnore]
        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        public virtual string ActiveTagValue 
        {
            get
            {
                if (this.IsVoid)
                {
                    return null;
                }

                return this.ContentTag.Value;
            }

            set
            {
            }

        }

        public override string ToString()
        {
            // Placeholder {7} is Environment.NewLine, so the text starts on a new line; unset
            // references print as NULL.
            string result = string.Format(
                "{7}Id: {0}\r\n                        DateAdded: {1}\r\n                        Author: {2}\r\n                        ContentId {3}\r\n                        TagId: {4}\r\n                        TagValue: {5}\r\n                        IsVoid: {6}",
                this.Id,
                (this.DateAdded == null ? "NULL" : this.DateAdded.ToString()),
                (this.Author == null ? "NULL" : this.Author.Email),
                (this.Content == null ? "NULL" : this.Content.Id.ToString()),
                ((this.ContentTag == null) ? "NULL" : this.ContentTag.Id.ToString()),
                ((this.ContentTag == null) ? "NULL" : this.ContentTag.Value),
                (this.IsVoid.ToString()),
                Environment.NewLine);

            return result;
        }

        /// <summary>
        /// Content and Author must be set on both objects, because their Guid and MothershipId are
        /// read without null checks. ContentTag is compared with its own == operator.
        /// </summary>
        public bool Equals(ContentToTag other)
        {
            if (other == null)
                return false;

            if ((this.ActiveTagValue == other.ActiveTagValue) &&
                (this.Content.Guid == other.Content.Guid) &&
                (this.Author.MothershipId == other.Author.MothershipId) &&
                (this.IsVoid == other.IsVoid) &&
                (this.ContentTag == other.ContentTag))
                return true;
            else
                return false;
        }

        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if (obj == null) return false;
            ContentToTag other = obj as ContentToTag;
            if (other == null) return false;
            return Equals(other);
        }

        /// <summary>
        /// XOR of the content and tag hashes; throws if either is null, so both must be set before
        /// the object is used as a hash key.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Content.GetHashCode() ^ this.ContentTag.GetHashCode();
        }

        /// <summary>
        /// Casting to object skips this overload and avoids recursion; two nulls compare equal, one
        /// null compares unequal.
        /// </summary>
        public static bool operator ==(ContentToTag obj1, ContentToTag obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return System.Object.Equals(obj1, obj2);

            return obj1.Equals(obj2);
        }

        public static bool operator !=(ContentToTag obj1, ContentToTag obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return !System.Object.Equals(obj1, obj2);

            return !(obj1.Equals(obj2));
        }
    }
}
