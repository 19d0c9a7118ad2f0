using System;

namespace ZalviRa.Elements.Lithium.Mapping
{
    /// <summary>
    /// Options for how a field value is kept in the index.
    /// </summary>
    public enum Store
    {
        /// <summary>
        /// Store the original field value in the index. This is useful for short texts like a document’s 
        /// title which should be displayed with the results. The value is stored in its original form, i.e. 
        /// no analyzer is used before it is stored.
        /// </summary>
        Yes,
        /// <summary>
        /// Do not store the field value in the index.
        /// </summary>
        No,
        /// <summary>
        /// Store the original field value in the index in a compressed form. This is useful for long texts 
        /// like a document’s body text which have to be displayed with the results. The value is stored in its original form, i.e. no analyzer is used before it is stored.
        /// </summary>
        Compress,
    }
    /// <summary>
    /// Options for how a field value is tokenized and indexed.
    /// </summary>
    public enum Index
    {
        /// <summary>
        /// Do not index the field value. This field can thus not be searched, but one can still access its 
        /// contents provided it is stored.
        /// </summary>
        No,
        /// <summary>
        /// Index the tokens produced by running the field’s value through an Analyzer. This is useful for 
        /// common text.
        /// </summary>
        Tokenized,
        /// <summary>
        /// Index the field’s value without using an Analyzer, so it can be searched. As no analyzer is used the 
        /// value will be stored as a single term. This is useful for unique Ids like product numbers.
        /// </summary>
        Untokenized,
        /// <summary>
        /// Index the tokens produced by running the field’s value through an Analyzer, and also separately disable 
        /// the storing of norms.
        /// 
        /// Norms are an index-time calculated score multiplier for performance. They allow for documents to be scored 
        /// at index time instead of query time. Norms take up 1 byte of space per indexed field for every document in 
        /// the index.
        /// </summary>
        NoNorms,
    }
    /// <summary>
    /// This Occur uses Pascal case and lives in the Mapping namespace, unlike Attributes.Occur.
    /// GetOccur accepts only the Attributes version.
    /// </summary>
    public enum Occur
    {
        //
        // Summary:
        //     Use this operator for clauses that must appear in the matching documents.
        Must = 0,
        //
        // Summary:
        //     Use this operator for clauses that must not appear in the matching documents.
        //     Note that it is not possible to search for queries that only consist of a MUST_NOT
        //     clause.
        MustNot = 1,
        //
        // Summary:
        //     Use this operator for clauses that should appear in the matching documents.
        //     For a BooleanQuery with no MUST clauses one or more SHOULD clauses must match
        //     a document for the BooleanQuery to match.
        Should = 2,
    }
}
