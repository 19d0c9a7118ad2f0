/*
 * Holds a tag as an Id plus a text Value. Equality, hashing and the == and != operators all depend
 * on Value alone, so Id never affects comparison. For example, {Id 1, "red"} and {Id 2, "red"}
 * compare equal, and a HashSet keeps only one of them.
 */
using System;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ContentTag : IEquatable<ContentTag>
    {
        public virtual int Id { get; set; }
        public virtual string Value { get; set; }

        public bool Equals(ContentTag other)
        {
            if (other == null)
                return false;

            // String == compares content and treats two null Values as equal.
            return (this.Value == other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            ContentTag objAsPart = obj as ContentTag;
            if (objAsPart == null)
                return false;
            else
                return Equals(objAsPart);
        }

        public override int GetHashCode()
        {
            // Hashes the same field that Equals compares, so equal tags share a bucket; a null
            // Value hashes to 0.
            return Value == null ? 0 : Value.GetHashCode();
        }

        public static bool operator ==(ContentTag contentTag1, ContentTag contentTag2)
        {
            // The casts to object make these checks compare references instead of re-entering this
            // operator. Object.Equals then returns true only when both sides are null.
            if ((object)contentTag1 == null || (object)contentTag2 == null)
                return Object.Equals(contentTag1, contentTag2);

            return contentTag1.Equals(contentTag2);
        }

        public static bool operator !=(ContentTag contentTag1, ContentTag contentTag2)
        {
            // This null test goes through the overloaded == above, which handles nulls itself.
            if (contentTag1 == null || contentTag2 == null)
                return !Object.Equals(contentTag1, contentTag2);

            return !(contentTag1.Equals(contentTag2));
        }

        public override string ToString()
        {
            return String.Format("Id:{0} , Value:{1}", Id, Value);
        }
    }
}
