namespace ZalviRa.Elements.Lithium.Attributes
{
    /// <summary>
    /// A sortable field of a class, as AttributeHelper collects it from LithiumSearchAttribute.SortType.
    /// </summary>
    public class Sort
    {
        /// <summary>
        /// How a field sorts. LuceneService casts these values straight to Lucene's SortFieldType.
        /// </summary>
        public enum SortTypeEnum
        {
            /// <summary>
            /// Not sortable.
            /// </summary>
            NULL = -1,
            /// <summary>
            /// Sorts by the field's string value.
            /// </summary>
            Alphabetical = (int)Lucene.Net.Search.SortFieldType.STRING,
        }

        public Sort(SortTypeEnum sortType)
        {
            SortType = sortType;
        }

        /// <summary>
        /// Name of the field to sort by.
        /// </summary>
        public string Name { get; set; }

        public SortTypeEnum SortType { get; set; }
    }
}
