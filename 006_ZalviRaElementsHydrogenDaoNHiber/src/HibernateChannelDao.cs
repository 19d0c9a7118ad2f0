/*
 * Looks up Channel records by title, guid and flag values through NHibernate Criteria. Tags come
 * from a native SQL query that goes from channel_to_content through content_to_tag to content_tag,
 * collecting the tags used by any content in a channel. Single-channel lookups return null when
 * nothing matches.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Spring.Stereotype;
using Spring.Data.NHibernate;
using ZalviRa.Elements.Hydrogen.Domain;
using System;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    public class HibernateChannelDao : HibernateDao<Channel>, IChannelDao
    {
        /// <summary>
        /// DISTINCT over ct.* means a tag shared by several contents of the same channel appears
        /// only once. The channel id fills the quoted {0}.
        /// </summary>
        private const String TagsPerChannel = "SELECT distinct ct.* FROM content_to_tag ctt " +
                                              "inner join content_tag ct ON ctt.tag_id=ct.id " +
                                              "where content_id in ( " +
                                              "select content_id FROM channel_to_content where channel_id='{0}' )";
        /// <summary>
        /// Matches Title against the name, ignoring case. A null name throws before the query runs.
        /// </summary>
        public Channel Get(string name)
        {
            // At most one row is fetched, so if several channels share a title only one is
            // returned.
            return CurrentSession.CreateCriteria(typeof(Channel))
            .Add(Restrictions.Eq("Title", name.ToLower()).IgnoreCase())
            .SetMaxResults(1).UniqueResult<Channel>();
        }


        public IList<ContentTag> GetAllTags(Channel channel)
        {
            // The channel's Id is formatted into the query text. A null channel throws here,
            // before any SQL runs.
            string query = String.Format(TagsPerChannel, channel.Id);
            IList<ContentTag> tags = CurrentSession.CreateSQLQuery(query)
                .AddEntity(typeof(ContentTag))
                .List<ContentTag>();

            return tags;
        }

        public IList<Channel> GetFavorites()
        {
            // Returns every channel whose IsFavorite flag is true. The list is empty, not null,
            // when none match.
            return CurrentSession.CreateCriteria(typeof(Channel))
            .Add(Restrictions.Eq("IsFavorite", true))
            .List<Channel>();
        }

        public IList<Channel> GetUnsynchronized()
        {
            // Returns every channel whose IsSynchronized flag is false.
            return CurrentSession.CreateCriteria(typeof(Channel))
            .Add(Restrictions.Eq("IsSynchronized", false))
            .List<Channel>();
        }

        public Channel GetByGuid(string guid)
        {
            return CurrentSession.CreateCriteria(typeof(Channel))
                            .Add(Restrictions.Eq("Guid", guid))
                            .SetMaxResults(1).UniqueResult<Channel>();
        }
    } // end of calss
} // end of namespace
