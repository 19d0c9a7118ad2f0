using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalviRa.Communications.Models;
using System.IO.Pipes;
using log4net.Layout;
using log4net;
using log4net.Core;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using System.Threading;
using System.Timers;

namespace ZalviRa.Communications.Tools
{
    public class Client
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Client));

        #region Fields
        private string m_server; // server to connect to
        private string m_pipe; // name of the pipe
        private string m_clientName; // app name
        private NamedPipeClientStream m_clientStream; // the client stream
        private object m_lock; // lock statement
        private bool m_quit; // set by Quit, no reconnecting after it
        private Decoder m_decoder; // keeps a character split between two reads
        #endregion

        #region Properties
        /// <summary>
        /// Stream encoding for sending and recieving
        /// </summary>
        private Encoding StreamEncoding { get; set; }
        /// <summary>
        /// Message being read in
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Server to connect to
        /// </summary>
        public string Server { get => m_server; }
        /// <summary>
        /// Pipe name
        /// </summary>
        public string Pipe { get => m_pipe; }
        /// <summary>
        /// Is the client connected
        /// </summary>
        public bool IsConnected
        {
            get => m_clientStream.IsConnected;
        }
        #endregion

        #region Methods

        // Message handler delegate
        public delegate void MessageHandler(Message message);
        MessageHandler m_messageHandler;

        private List<Guid> m_unAckedMessages = new List<Guid>();
        private List<Message> m_Acks = new List<Message>();

        private ManualResetEvent manualEvent = new ManualResetEvent(false);

        public Client(string server, string pipe, string clientName)
        {
            m_server = server;
            m_pipe = pipe;
            m_clientName = clientName;
            m_clientStream = new NamedPipeClientStream(server, pipe,
                PipeDirection.InOut, PipeOptions.Asynchronous);

            StreamEncoding = System.Text.Encoding.UTF8;
            m_decoder = StreamEncoding.GetDecoder();
            Message = String.Empty;
        }

        /// <summary>
        /// Starts asyc client requires a message handler.
        /// This is current set up to create a thread due to the 
        /// connection blocking the whole program. 
        /// </summary>
        /// <param name="messageHandler"></param>
        public void Start(MessageHandler messageHandler)
        {
            // Create a thread that will start the client asnyc
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartClientCallback), messageHandler);
        }

        /// <summary>
        /// The callback of the thread that starts the client.
        /// connects to the stream then begins a reader. 
        /// Since this happens within a thread it should not 
        /// cost much if anything to the overall
        /// performance of the program embedding this 
        /// plug-in communication client. 
        /// </summary>
        /// <param name="state">state object that is passed in from the thread (this method is inside)</param>
        private void StartClientCallback(object state)
        {
            // Get the message handler
            MessageHandler messageHandler = state as MessageHandler;

            // Connect (wait til connection), then read the server's messages one at a time
            m_clientStream.Connect(-1);
            try { m_clientStream.ReadMode = PipeTransmissionMode.Message; }
            catch (PlatformNotSupportedException) { } // Mono's pipes carry bytes only

            //Send Handshake
            OnConnectEvent += Handshake;

            // Set the lock
            m_lock = new object();
            // connected.
            if (OnConnectEvent != null)
            {
                OnConnectEvent();
            }
            // Set the message handler
            m_messageHandler = messageHandler;
            // begin async readings
            ReadStreamAsyncImpl();
        }

        /// <summary>
        /// On stream connect event
        /// </summary>
        public event Connected OnConnectEvent;
        /// <summary>
        /// On connect delegate
        /// </summary>
        public delegate void Connected();

        /// <summary>
        /// Begins the async reading pattern in a pipeline fashion.
        /// Utilizies the readcallback for further asynchronous reads.
        /// </summary>
        private void ReadStreamAsyncImpl()
        {
            PipeState pipeState = new PipeState(this);

            try
            {
                m_clientStream.BeginRead(pipeState.Buffer, 0,
                    pipeState.Buffer.Length, new AsyncCallback(ReadCallback), pipeState);
            }
            catch(Exception e)
            {
                Reinstantiate();
            }
        }

        /// <summary>
        /// Callback method that begins to add onto the message.
        /// Reads to the end of the message.
        /// </summary>
        /// <param name="result">Result containing the pipestate</param>
        private void ReadCallback(IAsyncResult result)
        {
            PipeState pipeState = result.AsyncState as PipeState;

            if (pipeState != null)
            {
                int count = 0;
                try
                {
                    count = m_clientStream.EndRead(result);
                }
                catch (Exception e)
                {
                    Reinstantiate();
                    return;
                }

                // Retrieve the client, append the string to the string builder
                char[] chars = new char[m_decoder.GetCharCount(pipeState.Buffer, 0, count)];
                m_decoder.GetChars(pipeState.Buffer, 0, count, chars, 0);
                Message += new string(chars);

                if (count != 0)
                {
                    // a message pipe tells where a message ends; on a byte pipe a short read ends it
                    if (m_clientStream.ReadMode == PipeTransmissionMode.Message ? m_clientStream.IsMessageComplete : count < PipeState.DEFAULT_BUFFER_SIZE)
                    {
                        // Complete the message
                        HandleMessage(Message);
                    }
                    else
                    {
                        // Re read
                        ReadStreamAsyncImpl();
                    }
                }
                else
                {
                    Reinstantiate();
                }
            }
        }

        /// <summary>
        /// Handles the message by taking it, doing stuff, then sending it upwards to the 
        /// message handler. 
        /// </summary>
        /// <param name="messageString">The raw message string that has been read from the stream</param>
        private void HandleMessage(string messageString)
        {
            Message message = Models.Message.Deconstruct(messageString);
            Message = String.Empty;

            if (message != null)
            {

                lock (m_lock)
                {
                    // if its an ack 
                    if (message.PayloadTypeString == typeof(AcknowledgementPayload).ToString())
                    {
                        RecievedAck(message);
                        ReadStreamAsyncImpl();
                        return;
                    }
                    // if its a handshake
                    else if (message.PayloadTypeString == typeof(HandshakePayload).ToString())
                    {
                        log.Debug("Received handshake from: " + (message.Payload as HandshakePayload).ApplicationName);
                        ReadStreamAsyncImpl();
                        return;
                    }

                    // Begin to listen for more messages
                    if (m_messageHandler != null)
                    {
                        m_messageHandler(message);
                    }
                }

                // send acknowledgement 
                SendAcknowledgement(message);
            }
            // if reading message failed, restart message handler
            ReadStreamAsyncImpl();
        }

        /// <summary>
        /// Sending an acknowledgement to a message.
        /// </summary>
        /// <param name="message">Message to acknowledge</param>
        private void SendAcknowledgement(Message message)
        {
            try
            {
                log.Debug("Sending acknowledgement");
                Message ack = Models.Message.CreateAcknowlegement(message.Id, "");
                // encode the string
                ASCIIEncoding encoding = new ASCIIEncoding();
                byte[] bytes = encoding.GetBytes(ack.Construct());
                // call async write
                m_clientStream.BeginWrite(bytes, 0, bytes.Length, new AsyncCallback(AsyncCallback_WriteCompleted), m_clientStream);
            }
            catch (System.IO.IOException e) { log.Error("Error sending the acknowlegdment - " + e.ToString()); }
        }

        public int Quit()
        {
            int r = 0;
            try
            {
                m_quit = true;
                m_clientStream.Close();
            }
            catch (Exception e)
            {
                log.Error("Unexpected error quitting server - " + e.Message);
                r = -1;
            }
            return r;
        }

        /// <summary>
        /// Sends a message to a server.
        /// </summary>
        /// <param name="message">message being sent</param>
        /// <returns></returns>
        public Message Send(Message message)
        {
            if (SendMessage(message) < 1)
                return null;
            manualEvent.WaitOne(10000);
            return GetAck(message.Id);
        }

        private int SendMessage(Message message)
        {
            string messageString = message.Construct();
            // check if stream is connected
            if (m_clientStream == null || !IsConnected)
                return -1;

            try
            {
                log.Debug("Writing to stream: " + messageString);
                // encode the string
                byte[] bytes = StreamEncoding.GetBytes(messageString);
                // call async write
                m_clientStream.BeginWrite(bytes, 0, bytes.Length, new AsyncCallback(AsyncCallback_WriteCompleted), m_clientStream);

                if (message.PayloadTypeString != typeof(HandshakePayload).ToString())
                {
                    lock (m_lock)
                        m_unAckedMessages.Add(message.Id);
                    manualEvent.Reset();
                    log.Debug("Waiting for reply");
                }
                return 1;
            }
            catch (System.IO.IOException ioe) { log.Error("Failed to write to pipe - " + ioe.Message); }
            catch (Exception e) { log.Error(e.ToString()); }

            return 0;
        }

        /// <summary>
        /// Callback for completed writes. 
        /// </summary>
        /// <param name="ar">Iasync result for writing</param>
        private void AsyncCallback_WriteCompleted(IAsyncResult ar)
        {
            log.Info("Wrote to pipe - " + ar.IsCompleted.ToString());
            try
            {
                (ar.AsyncState as NamedPipeClientStream).EndWrite(ar);
            }
            catch (Exception e) { log.Error("Error completing write to pipe - " + e.Message); }
        }

        /// <summary>
        /// An acknowledgement has been received to a message.
        /// This means... 
        ///     1. Either the thread for the message now has time to finish then unlock
        ///     2. or the thread has already finished and is just waiting for its ack
        ///     3. or the message has already finished and timed out.
        ///     
        /// 
        /// To take care of these cases, all acks should be held for the message, then
        /// the thread should check to see if the ack is present. 
        /// </summary>
        /// <param name="message">ack being received</param>
        private void RecievedAck(Message message)
        {
            log.Debug("ACK recieved.  Message ID = " + message.Id);

            // remove from unhandled list
            m_unAckedMessages.Remove(message.Id);
            // hold ack for cooresponding message
            m_Acks.Add(message);
            // unlocks the current thread
            manualEvent.Set();
        }

        /// <summary>
        /// Gets the first ack with a matching ID.
        /// </summary>
        /// <param name="id">ID to look for</param>
        /// <returns></returns>
        private Message GetAck(Guid id)
        {
            lock (m_lock)
            {
                var message = m_Acks.FirstOrDefault(x => x.Id.Equals(id));
                return message;
            }
        }

        /// <summary>
        /// A lost connection occured. The NamedPipe Client Stream must reconnect.
        /// This is done by instantiating a new stream and seeing how that works.
        /// It will also reinstantiate a new reader. 
        /// After Quit it does nothing.
        /// </summary>
        private void Reinstantiate()
        {
            if (m_quit)
                return;

            log.Warn("Connection lost... begin to re-establish");
            log.Debug("Instantiating new client stream");

            // new pipe stream
            m_clientStream = new NamedPipeClientStream(m_server, m_pipe,
                PipeDirection.InOut, PipeOptions.Asynchronous);

            log.Debug("Waiting for connections");

            // wait for connection
            m_clientStream.Connect(-1);
            try { m_clientStream.ReadMode = PipeTransmissionMode.Message; }
            catch (PlatformNotSupportedException) { } // Mono's pipes carry bytes only
            if (OnConnectEvent != null)
            {
                OnConnectEvent();
            }
            // reset lock
            m_lock = new object();

            // reset async callback
            ReadStreamAsyncImpl();
        }

        /// <summary>
        /// Sends a handshake to the currect connected client using the client name.
        /// </summary>
        private void Handshake()
        {
            Message service_handshake = Models.Message.CreateHandshake(m_clientName);
            int code = SendMessage(service_handshake);

        }
        private void Handshake(object sender, ElapsedEventArgs e)
        {
            Message service_handshake = Models.Message.CreateHandshake(m_clientName);
            int code = SendMessage(service_handshake);

        }

        /// <summary>
        /// Setups the loging profile using the log4net ILog library.  
        /// This will create a file stream at the location 
        /// specified, from the root directory.  Right now this file 
        /// is being appended to for now
        /// </summary>
        private void SetupLogging()
        {
            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%d [%thread] %-5level %logger - %message%newline";
            patternLayout.ActivateOptions();

            log4net.LogManager.GetRepository().Threshold = Level.Debug;
            Hierarchy hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
            FileAppender fileAppedner = new FileAppender()
            {
                Name = "Logger",
                File = @"C:\temp\Log_Communications.txt",
                AppendToFile = true,
            };
            fileAppedner.Layout = patternLayout;
            fileAppedner.ActivateOptions();

            hierarchy.Root.AddAppender(fileAppedner);
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
        }

        #endregion
    }

    /// <summary>
    /// A class that holds state for the pipe stream
    /// </summary>
    internal class PipeState
    {
        /// <summary>
        /// Default buffer size
        /// </summary>
        public const int DEFAULT_BUFFER_SIZE = 1024;

        /// <summary>
        /// Client the pipe belongs to
        /// </summary>
        public Client Client { get; set; }

        /// <summary>
        /// Buffer recieved
        /// </summary>
        public byte[] Buffer = new byte[DEFAULT_BUFFER_SIZE];

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="client">Client state the pipe belongs to</param>
        public PipeState(Client client)
        {
            Client = client;
        }
    }
}
