using System;
using System.Threading;
using ZalviRa.Communications.Models;
using ZalviRa.Communications.Tools;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class CommunicationsTests
    {
        [Fact]
        public void ContentMessageSurvivesConstructAndDeconstruct()
        {
            var payload = new ContentPayload(Constants.operations.DragDrop, "Oak tree", Guid.NewGuid().ToString());
            var message = Message.CreateContentMessage(payload);

            var back = Message.Deconstruct(message.Construct());

            Assert.NotNull(back);
            Assert.Equal(message.Id, back.Id);
            var received = Assert.IsType<ContentPayload>(back.Payload);
            Assert.Equal(payload.Guid, received.Guid);
            Assert.Equal("Oak tree", received.Name);
            Assert.Equal(Constants.operations.DragDrop, received.Operation);
        }
    }
}
