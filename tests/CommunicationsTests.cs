using System;
using System.IO.Pipes;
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

        [Fact]
        public void CreationMessageKeepsItsFields()
        {
            var payload = new CreationPayload("oak.png", "image-hash", "file-sha", 30, "Oak");

            var back = Message.Deconstruct(Message.CreateContentMessage(payload).Construct());

            var received = Assert.IsType<CreationPayload>(back.Payload);
            Assert.Equal("image-hash", received.ImageHash);
            Assert.Equal("file-sha", received.FileSHA);
            Assert.Equal(30, received.Height);
            Assert.Equal("Oak", received.Title);
        }

        [Fact]
        public void ClientStaysClosedAfterQuit()
        {
            string pipe = "ZalviRaTest" + Guid.NewGuid().ToString("N");
            using (var first = new NamedPipeServerStream(pipe, PipeDirection.InOut, 2, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            using (var second = new NamedPipeServerStream(pipe, PipeDirection.InOut, 2, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                var client = new ZalviRa.Communications.Tools.Client(Constants.serverName, pipe, Constants.clientName);
                client.Start(message => { });
                Assert.True(first.WaitForConnectionAsync().Wait(10000));
                var reconnected = second.WaitForConnectionAsync();

                Assert.Equal(0, client.Quit());

                Assert.False(reconnected.Wait(3000));
            }
        }
    }
}
