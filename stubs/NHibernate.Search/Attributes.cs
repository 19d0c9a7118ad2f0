// Stand-in for NHibernate.Search (not served): the mapping attributes that mark which members of
// an entity go into its full-text document.
using System;

namespace NHibernate.Search.Attributes
{
    /// <summary>
    /// How a field's value is indexed.
    /// </summary>
    public enum Index
    {
        /// <summary>
        /// Run through the analyzer into words.
        /// </summary>
        Tokenized,
        /// <summary>
        /// Indexed as one term.
        /// </summary>
        UnTokenized,
    }

    /// <summary>
    /// Whether a field's value is kept in the index.
    /// </summary>
    public enum Store
    {
        No,
        Yes,
    }

    /// <summary>
    /// Marks an entity class as searchable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IndexedAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the identifier member; it is indexed as the field "Id" and finds the entity again.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DocumentIdAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a member whose value is indexed under the member's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class FieldAttribute : Attribute
    {
        public FieldAttribute(Index index)
        {
            Index = index;
        }

        public Index Index { get; private set; }

        public Store Store { get; set; }
    }

    /// <summary>
    /// Marks a member (or collection) whose own fields are indexed with the owner, as
    /// "Member.Field".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IndexedEmbeddedAttribute : Attribute
    {
    }
}
