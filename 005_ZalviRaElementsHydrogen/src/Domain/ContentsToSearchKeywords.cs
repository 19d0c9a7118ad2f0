/*
 * Link row joining a Contents item to a SearchKeywords entry; the keyword is embedded in the
 * search index and the content is kept out of XML.
 */
using System;
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    [Serializable]
    public class ContentsToSearchKeywords
    {
        [DocumentId]
        public virtual Int32 Id { get; set; }

        [XmlIgnore]
        public virtual Contents Content { get; set; }

        [IndexedEmbedded]
        [LithiumSearchEmbedded]
        public virtual SearchKeywords SearchKeyword { get; set; }
    }
}
