using System;
using System.Collections.Generic;
using Spring.Context.Support;
using Xunit;
using ZalviRa.Dashboard.Utility;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Service;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class FacadeTests
    {
        public FacadeTests()
        {
            if (TxProcessor.ApplicationContext == null)
            {
                TxProcessor.ApplicationContext = new XmlApplicationContext("objects.xml");
            }
        }

        [Fact]
        public void AccountCreatedThroughTheFacadeIsFetchedBackByEmail()
        {
            string email = Guid.NewGuid() + "@example.com";
            int id = IntermediateServices.AccountService.Create(new Accounts { Email = email, Name = "facade" });

            Assert.NotEqual(0, id);
            Assert.Equal(id, IntermediateServices.AccountService.GetAccountByEmail(email).Id);
        }

        [Fact]
        public void ContentSavedThroughTheFacadeIsFoundByGuidAndItsChannelsTopTag()
        {
            var channel = new Channel { Title = "trees" };
            TxProcessor.Add("ChannelService", (service, args) => ((IChannelService)service).Create(channel));
            var tag = new ContentTag { Value = "oak" };
            IntermediateServices.ContentService.Create(tag);
            var content = new Contents { Guid = Guid.NewGuid().ToString(), Title = "Oak" };
            content.Channels.Add(channel);
            content.Tags.Add(new ContentToTag { Content = content, ContentTag = tag });

            IntermediateServices.ContentService.Create(content);

            Assert.Equal("Oak", IntermediateServices.ContentService.GetContentByGuid(content.Guid).Title);
            Assert.Equal(new[] { "oak" }, IntermediateServices.ContentService.GetTopTagsPerChannel(channel, 5));
        }

        [Fact]
        public void FailingCallRollsBackAndReachesTheCaller()
        {
            string email = Guid.NewGuid() + "@example.com";

            Assert.Throws<InvalidOperationException>(() => TxProcessor.Add("AccountService", (service, args) =>
            {
                ((IAccountService)service).Create(new Accounts { Email = email });
                throw new InvalidOperationException("after the insert");
            }));

            Assert.Null(IntermediateServices.AccountService.GetAccountByEmail(email));
            Assert.Null(IntermediateServices.ContentService.GetOrLoad(int.MaxValue));

            var content = new Contents { Guid = Guid.NewGuid().ToString(), Title = "Oak" };
            content.Channels.Add(new Channel { Title = "never stored" });
            Assert.ThrowsAny<Exception>(() => IntermediateServices.ContentService.Merge(content));
        }
    }
}
