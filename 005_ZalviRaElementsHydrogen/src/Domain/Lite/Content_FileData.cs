/*
 * Lightweight record of one content file's hash, size and submission and publish dates. ToString
 * prints the literal text null for an absent date, where Nullable's own ToString would give an
 * empty string. For example, a missing PublishDate makes the output end with "PublishDate: null".
 */
using System;

using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain.Lite
{
    public class Content_FileData
    {
        #region Constructors

        public Content_FileData() { }

        #endregion

        #region Members

        public virtual int ContentId { get; set; }
        public virtual string Sha1 { get; set; }
        public virtual int Filesize { get; set; }
        public virtual Nullable<DateTime> SubmissionDate { get; set; }
        public virtual Nullable<DateTime> PublishDate { get; set; }

        #endregion

        #region Operators

        public override string ToString()
        {
            return string.Format("ContentId: {0}; Sha1: {1}; Filesize: {2}; SubmissionDate: {3}; PublishDate: {4}", 
                    ContentId.ToString(), Sha1, Filesize.ToString(),
                    SubmissionDate.HasValue ? SubmissionDate.ToString() : "null",
                    PublishDate.HasValue ? PublishDate.ToString() : "null");
        }

        #endregion
    }
}
