namespace ZalviRa.Elements.Lithium.Attributes
{
    /// <summary>
    /// AttributeHelper.GetOccur maps these three values to Lucene's Occur. Any new value throws
    /// there until it is mapped.
    /// </summary>
    public enum Occur
    {
        //
        // Summary:
        //     Use this operator for clauses that must appear in the matching documents.
        MUST = 0,
        //
        // Summary:
        //     Use this operator for clauses that must not appear in the matching documents.
        //     Note that it is not possible to search for queries that only consist of a MUST_NOT
        //     clause.
        MUSTNOT = 1,
        //
        // Summary:
        //     Use this operator for clauses that should appear in the matching documents.
        //     For a BooleanQuery with no MUST clauses one or more SHOULD clauses must match
        //     a document for the BooleanQuery to match.
        SHOULD = 2,
    }
}
