using System;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using ZalviRa.Communications.Models;
using ZalviRa.Communications.Tools;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class CommunicationsTests
    {
        public class NotePayload : IPayload<NotePayload>
        {
            public string Text { get; set; }

            public override bool Equals(NotePayload obj)
            {
                return obj != null && obj.Text == Text;
            }
        }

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
        public void PayloadsOfAnotherAssemblyAndTextsWithBracesComeBackWhole()
        {
            var note = new Message { Payload = new NotePayload { Text = "oak {pine}" } };
            var ack = Message.CreateAcknowlegement(Guid.NewGuid(), "not found: }");

            var noteBack = Message.Deconstruct(note.Construct());
            var ackBack = Message.Deconstruct(ack.Construct());

            Assert.Equal("oak {pine}", Assert.IsType<NotePayload>(noteBack.Payload).Text);
            Assert.Equal("not found: }", Assert.IsType<AcknowledgementPayload>(ackBack.Payload).Message);
        }

        [Fact]
        public void ClientReadsACharacterSplitBetweenTwoReadsWhole()
        {
            string pipe = "ZalviRaTest" + Guid.NewGuid().ToString("N");
            using (var server = new NamedPipeServerStream(pipe, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                Message received = null;
                var done = new ManualResetEvent(false);
                var client = new ZalviRa.Communications.Tools.Client(Constants.serverName, pipe, Constants.clientName);
                client.Start(message => { received = message; done.Set(); });
                Assert.True(server.WaitForConnectionAsync().Wait(10000));

                // the name's "é" takes bytes 1023 and 1024 of the message, across the client's 1024-byte reads
                var message = Message.CreateContentMessage(new ContentPayload(Constants.operations.DragDrop, "é", "guid"));
                string json = message.Construct();
                string name = new string('a', 1023 - Encoding.UTF8.GetByteCount(json.Substring(0, json.IndexOf('é')))) + "é";
                ((ContentPayload)message.Payload).Name = name;
                byte[] bytes = Encoding.UTF8.GetBytes(message.Construct());
                server.Write(bytes, 0, bytes.Length);

                Assert.True(done.WaitOne(10000));
                Assert.Equal(name, ((ContentPayload)received.Payload).Name);
                client.Quit();
            }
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
