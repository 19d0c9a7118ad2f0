/*
 * Indexed keyword entity holding a tokenized KeywordValue and its links to contents. The private
 * list starts empty in the constructor and is reached only through the _doNotUse_ accessor, which
 * hands it to ListHelpers.
 */
using ZalviRa.Elements.Hydrogen.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    [Serializable]
    public class SearchKeywords
    {
        private IList<ContentsToSearchKeywords> m_contentsToSearchKeywords;

        public SearchKeywords()
		{
            m_contentsToSearchKeywords = new List<ContentsToSearchKeywords>();
		}

        [DocumentId]
		public virtual Int32 Id { get; set; }

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        [LithiumSearch]
        public virtual String KeywordValue { get; set; }

		/// <summary>
		/// Auto-property with its own storage, separate from m_contentsToSearchKeywords; it starts
		/// null because the constructor does not set it.
		/// </summary>
		[XmlIgnore]
		public IList<ContentsToSearchKeywords> ContentsToSearchKeywordses { get; set; }

        [XmlIgnore]
        public List<ContentsToSearchKeywords> _doNotUse_ContentsToSearchKewordses
        {
            get
            {
                return ListHelpers.GetListAccessor<ContentsToSearchKeywords>(m_contentsToSearchKeywords);
            }

            set
            {
                ListHelpers.SetListAccessor<ContentsToSearchKeywords>(value, ref m_contentsToSearchKeywords);
            }
        }
    }
}
