using System;

namespace ZalviRa.Elements.Lithium.Attributes
{
    /// <summary>
    /// Marks a member as a search field of its class. AttributeHelper.BuildClass reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class LithiumSearchAttribute : Attribute
    {
        public LithiumSearchAttribute()
        {
            Occur = Occur.SHOULD;
            SortType = Sort.SortTypeEnum.NULL;
        }

        /// <summary>
        /// How a match in this field counts toward a hit.
        /// </summary>
        public Occur Occur { get; set; }

        /// <summary>
        /// True when the field is searched by default.
        /// </summary>
        public bool Default { get; set; }

        /// <summary>
        /// How the field sorts; NULL when it is not sortable.
        /// </summary>
        public Sort.SortTypeEnum SortType { get; set; }
    }

    /// <summary>
    /// Marks a member whose type's search fields are searched as part of this class, under the
    /// member's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class LithiumSearchEmbeddedAttribute : Attribute
    {
    }
}
