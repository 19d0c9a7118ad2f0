using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Context;
using Spring.Context.Support;
using Xunit;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class HydrogenDaoTests
    {
        // The program's own object definitions: the DAOs over dashboard.sq3 in the working folder.
        private static readonly XmlApplicationContext Objects = new XmlApplicationContext("objects.xml");

        // Runs work in a committed session bound to this thread, as the current-session context expects.
        private static void InSession(Action work)
        {
            var factory = (ISessionFactory)Objects.GetObject("SessionFactory");
            using (ISession session = factory.OpenSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                CurrentSessionContext.Bind(session);
                try { work(); transaction.Commit(); }
                finally { CurrentSessionContext.Unbind(factory); }
            }
        }

        [Fact]
        public void AccountDaoFindsASavedAccountByEmail()
        {
            var dao = (IAccountDao)Objects.GetObject("AccountDao");
            string email = Guid.NewGuid() + "@example.com";
            int id = 0;
            InSession(() => id = dao.Save(new Accounts { Email = email, Name = "local" }));
            Accounts found = null;
            InSession(() => found = dao.GetByEmail(email));
            Assert.Equal(id, found.Id);
        }

        [Fact]
        public void TopTagsOfAChannelComeFromSQLiteMostUsedFirst()
        {
            var contentDao = (IContentDao)Objects.GetObject("ContentDao");
            var channel = new Channel { Title = "furniture" };
            InSession(() =>
            {
                ((IChannelDao)Objects.GetObject("ChannelDao")).Save(channel);
                var chair = new ContentTag { Value = "chair" };
                var table = new ContentTag { Value = "table" };
                foreach (var tags in new[] { new[] { table, chair }, new[] { chair } })
                {
                    var content = new Contents { Guid = Guid.NewGuid().ToString() };
                    content.Channels.Add(channel);
                    foreach (var tag in tags)
                    {
                        ((IContentTagDao)Objects.GetObject("ContentTagDao")).Save(tag);
                        content.Tags.Add(new ContentToTag { Content = content, ContentTag = tag });
                    }
                    contentDao.Save(content);
                }
            });
            IList<string> top = null;
            InSession(() => top = contentDao.GetTopTags(channel, 1, true));
            Assert.Equal(new[] { "chair" }, top);
        }
    }
}
