/*
 * Content type lookup of an Id and a Name, both indexed as tokenized, unstored NHibernate.Search
 * fields so Contents can embed them.
 */
using ZalviRa.Elements.Lithium.Attributes;
using Newtonsoft.Json;
using NHibernate.Search.Attributes;
using System;
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class ContentType
    {
        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
        [LithiumSearch]
        public virtual int Id { get; set; }

        [Field(Index.Tokenized, Store = NHibernate.Search.Attributes.Store.No)]
		[LithiumSearch]
		public virtual string Name { get; set; }
    }
}
