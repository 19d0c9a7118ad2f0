using ZalviRa.Communications.Models;
using Common.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace ZalviRa.Communications.Tools
{
    /// <summary>
    /// Server class for send/recieve with named pipes
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Default buffer size for named pipes
        /// </summary>
        private const int SERVER_IN_BUFFER_SIZE = 4096;

        /// <summary>
        /// Default buffer size for named pipes
        /// </summary>
        private const int SERVER_OUT_BUFFER_SIZE = 4096;

        /// <summary>
        /// Public class that holds information about the PipeState
        /// </summary>
        public class PipeState
        {

            /// <summary>
            /// Default buffer size for named pipes
            /// </summary>
            public const int DEFAULT_BUFFER_SIZE = 4096;

            /// <summary>
            /// Server class associated with the pipe
            /// </summary>
            public Server Server { get; set; }

            public int Instance { get; set; }

            public string Message { get; set; }
            public MessageHandler MessageHandler { get; set; }

            public ManualResetEvent ManualResetEvent { get; set; }

            /// <summary>
            /// Id for the acknowledgement
            /// </summary>
            public Guid AckId { get; set; }

            /// <summary>
            /// Byte buffer 
            /// </summary>
            public byte[] Buffer = new byte[DEFAULT_BUFFER_SIZE];

            /// <summary>
            /// Keeps a character split between two reads
            /// </summary>
            public Decoder Decoder { get; set; }

            /// <summary>
            /// assigned pipestream
            /// </summary>
            public PipeStream PipeStream { get; set; }

            /// <summary>
            /// The application's name
            /// </summary>
            public string ApplicationName { get; set; }

            /// <summary>
            /// Constructor taking in a serer
            /// </summary>
            /// <param name="server"></param>
            public PipeState(Server server)
            {
                this.Server = server;
                this.Decoder = server.StreamEncoding.GetDecoder();
            }
        }

        public event Connected OnConnectEvent;
        public delegate void Connected();
        public delegate void MessageHandler(Message message);
        
        private event StartListening StartListeningEvent;
        public delegate void StartListening(PipeState state);

        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Server));

        /// <summary>
        /// Server initiation and termination flag
        /// </summary>
        private bool m_running;

        /// <summary>
        /// Selected encoding for the named pipes
        /// </summary>
        private Encoding StreamEncoding { get; set; }

        /// <summary>
        /// Gets the name of the pipes used in this server
        /// </summary>
        public string Pipe { get { return m_pipename; } }

        /// <summary>
        /// The name of the current pipe
        /// </summary>
        private readonly string m_pipename;

        /// <summary>
        /// Total number of instances running for a pipe
        /// </summary>
        private readonly int m_instances;

        /// <summary>
        /// Sets the security on the pipes
        /// </summary>
        private readonly PipeSecurity m_pSecurity;

        /// <summary>
        /// Determines if the named pipe server is ready to send/recieve messages.
        /// </summary>
        private bool m_isReady;

        public bool IsReady { get { return m_isReady; } }

        /// <summary>
        /// List of messages without received reply
        /// </summary>
        private List<Guid> m_unAckedMessages = new List<Guid>();

        private List<Message> m_Acks = new List<Message>();

        private Dictionary<Guid, ManualResetEvent> m_guidToManualResetEvents = new Dictionary<Guid, ManualResetEvent>();

        private List<PipeState> m_pipes = new List<PipeState>();

        /// <summary>
        /// Pipe instances waiting for a client to connect
        /// </summary>
        private List<NamedPipeServerStream> m_waiting = new List<NamedPipeServerStream>();

        private ManualResetEvent m_manualEvent = new ManualResetEvent(false);

        /// <summary>
        /// Delegate for handling messages
        /// </summary>
        private MessageHandler m_callback;

        private object m_lock;

        /// <summary>
        /// Counter for messages awaiting replies
        /// </summary>
        private long m_counterAwaitingReplys;

        /// <summary>
        /// Constructs a named pipe server 
        /// </summary>
        /// <param name="pipename">pipename to connect to</param>
        /// <param name="instances">number of copies/instances to run</param>
        /// <param name="callback">Callback function to handle received messages</param>
        public Server(string pipename, int instances, MessageHandler callback)
        {
            this.StreamEncoding = Encoding.UTF8;
            log.Debug(string.Format("Server instantiated, pipename: {0}, instances: {1}", pipename, instances));
            this.m_running = true;
            this.m_pipename = pipename;
            this.m_instances = instances;
            this.m_callback = callback;
            this.m_lock = new object();

            // Create a security object that grants no access.
            this.m_pSecurity = new PipeSecurity();

            // Allow the current user full control and authenticated users to read and write to the pipe.
            this.m_pSecurity.AddAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.FullControl, AccessControlType.Allow));
            this.m_pSecurity.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));

            //Add listening the event
            this.StartListeningEvent += Listen;

            // Run Instances of the server to support more than 1
            for (var i = 0; i < instances; i++)
            {
                CreateInstances();
            }
            this.StreamEncoding = Encoding.UTF8;
        }

        

        /// <summary>
        /// Creates the instance of a pipe
        /// </summary>
        private void CreateInstances()
        {
            log.Debug("Instantiating pipe");
            var server = new NamedPipeServerStream(
                this.m_pipename,
                PipeDirection.InOut,
                NamedPipeServerStream.MaxAllowedServerInstances,
                PipeTransmissionMode.Message,
                PipeOptions.WriteThrough | PipeOptions.Asynchronous,
                Server.SERVER_IN_BUFFER_SIZE,
                Server.SERVER_OUT_BUFFER_SIZE,
                this.m_pSecurity);

            lock (this.m_pipes)
            {
                if (!this.m_running)
                {
                    server.Close();
                    return;
                }
                this.m_waiting.Add(server);
                server.BeginWaitForConnection(OnClientConnected, server);
            }
        }

        /// <summary>
        /// Function called after a client connects
        /// </summary>
        /// <param name="result"></param>
        private void OnClientConnected(IAsyncResult result)
        {
            log.Debug("Client has connected");
            var server = (NamedPipeServerStream)result.AsyncState;
            // get the current client and stop listening fo more clients
            try
            {
                server.EndWaitForConnection(result);
            }
            catch (Exception ex)
            {
                log.Debug("Pipe instance stopped waiting - " + ex.Message);
                lock (this.m_pipes)
                {
                    this.m_waiting.Remove(server);
                }
                server.Close();
                return;
            }

            // handle any current data
            bool newState = false;
            PipeState state = null;
            lock (this.m_pipes)
            {
                this.m_waiting.Remove(server);
                newState = this.m_running;
                if (newState)
                {
                    state = new PipeState(this);
                    state.PipeStream = server;
                    state.MessageHandler = this.m_callback;
                    this.m_pipes.Add(state);
                    if(StartListeningEvent != null) StartListeningEvent(state);
                }
            }

            // if were running (not quit) add another pipe instance and listen for more data
            if (newState)
            {
                CreateInstances();
                this.m_isReady = true;
                if (OnConnectEvent != null) OnConnectEvent();
            }
            else
            {
                server.Close();
            }
        }

        /// <summary>
        /// API to send a message and wait for a response
        /// </summary>
        /// <param name="message">Message to send</param>
        /// <returns>True if the message is successfully sent and received</returns>
        public bool Send (Message message)
        {
            if (SendMessage(message) < 1)
            {
                return false;
            }


            return this.m_manualEvent.WaitOne(10000); // wait for 10 seconds
        }

        /// <summary>
        /// Sends a message over this pipe 
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private int SendMessage(Message message)
        {
            this.m_manualEvent.Reset();
            
            m_counterAwaitingReplys = m_pipes.Count;
            this.m_unAckedMessages.Clear();
            this.m_guidToManualResetEvents.Clear();
            if (!this.m_isReady || this.m_pipes == null || this.m_pipes.Count == 0)
            {
                log.Warn(string.Format("SendMessage failed m_isReady={0}", this.m_isReady));
                return -1;
            }

            // send the message with a unique id
            var sentMessages = 0;
            for (var i = 0; i < this.m_pipes.Count; i++)
            {
                try
                {
                    message.Id = Guid.NewGuid();
                    var msg = message.Construct();
                    
                    log.Debug(String.Format("Attempt {0} of {1}", i + 1, this.m_pipes.Count));
                    this.m_unAckedMessages.Add(message.Id);
                    log.Debug("Writing to stream: " + msg);
                    var msgBuffer = StreamEncoding.GetBytes(msg);
                    this.m_pipes[i].PipeStream.BeginWrite(msgBuffer, 0, msgBuffer.Length, AsyncCallback_WriteCompleted, this.m_pipes[i].PipeStream);
                    log.Debug("Waiting for reply");
                    sentMessages++;

                }
                catch (Exception ex)
                {
                    log.Error("Failed to write to pipe - " + ex.Message);

                    // attempt to close the pipe
                    try
                    {
                        this.m_pipes[i].PipeStream.Close();
                    }catch(Exception exi) {
                        log.Error("Error closing broken pipe - " + exi.Message);
                    }

                    // remove it from the list and in 
                    this.m_unAckedMessages.Remove(message.Id);
                    this.m_pipes.RemoveAt(i);
                    Interlocked.Decrement(ref m_counterAwaitingReplys);

                    // decrement here to continue to seek until we have exhausted checking all the instances
                    i--;
                }
            }
            if (sentMessages <= 0) log.Debug("Exiting without successful write/read");
            return sentMessages;
        }

        /// <summary>
        /// Occurs when a write between the two is completed
        /// </summary>
        /// <param name="ar">Async result from which the server is taken from</param>
        private void AsyncCallback_WriteCompleted(IAsyncResult ar)
        {
            log.Info("Wrote to pipe - " + ar.IsCompleted);
            try
            {
                (ar.AsyncState as NamedPipeServerStream).EndWrite(ar);
            }
            catch (Exception ex)
            {
                log.Error("Error completing write to pipe - " + ex.Message);
            }
            return;
        }

        /// <summary>
        /// Outside method to stop the server
        /// </summary>
        public int Quit()
        {
            log.Debug("Server Quit called");
            int returnVal = 0;
            lock (this.m_pipes)
            {
                this.m_running = false;
                foreach (var waiting in this.m_waiting)
                {
                    try
                    {
                        waiting.Close();
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error closing waiting pipe - " + ex.Message);
                    }
                }
                this.m_waiting.Clear();
            }
            try
            {
                for (var i = 0; i < this.m_pipes.Count; i--, i++)
                {
                    try
                    {
                        log.Debug(string.Format("Closing pipe {0} of {1}", i + 1, m_pipes.Count));
                        this.m_pipes[i].PipeStream.Close();
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error closing broken pipe - " + ex.Message);
                    }
                    this.m_pipes.RemoveAt(i);
                }
            }
            catch (Exception ex)
            {
                log.Error("Unexpected error quitting server - " + ex.Message);
                returnVal = -1;
            }
            m_isReady = false;
            return returnVal;
        }

        /// <summary>
        /// Asyncrounsly trigger reading the streams in the pipe
        /// </summary>
        /// <param name="state">State of the current Pipe being watched</param>
        public void Listen(PipeState state)
        {
            try
            {
                state.PipeStream.BeginRead(state.Buffer, 0, PipeState.DEFAULT_BUFFER_SIZE, ReadCallback, state);
            }
            catch (ObjectDisposedException ex)
            {
                lock (this.m_pipes)
                {
                    this.m_pipes.Remove(state);
                }
                log.Error("Pipe closed or disposed without warning! - " + ex.Message);
            }
        }

        /// <summary>
        /// Called when data is received/read through the pipe
        /// </summary>
        /// <param name="result">Async result that is containing information about the pipe state</param>
        private void ReadCallback(IAsyncResult result)
        {
            PipeState state = result.AsyncState as PipeState;
            if (state != null)
            {
                // EndRead completes the asyncronous read operation and returns the number of bytes
                // read. 
                //
                // The read data is appended to PipeState.Message. While the pipe says the message is
                // not complete, reading goes on; once it is complete, the message gets handled.
                // If 0 bytes were read, the connection has been closed.
                var bytesRead = 0;
                try { 
                bytesRead = state.PipeStream.EndRead(result);
                } catch (Exception)
                {
                }
                char[] chars = new char[state.Decoder.GetCharCount(state.Buffer, 0, bytesRead)];
                state.Decoder.GetChars(state.Buffer, 0, bytesRead, chars, 0);
                state.Message += new string(chars);

                if (bytesRead != 0)
                {
                    if (state.PipeStream.IsMessageComplete)
                    {
                        this.HandleMessage(state);
                    }
                    else
                    {
                        this.Listen(state);
                    }
                }
                else
                {
                    // The connection was closed: notify the handler, drop the pipe and
                    // close it; a waiting instance was already created on connect.
                    Message dcMessage = Message.CreateHandshake(state.ApplicationName + "_closed");
                    if (state.MessageHandler != null) state.MessageHandler(dcMessage);
                    m_pipes.Remove(state);
                    state.PipeStream.Close();
                }
            }
            
        }

        /// <summary>
        /// Processes and handles the data received from a pipe
        /// </summary>
        /// <param name="state"></param>
        private void HandleMessage(PipeState state)
        {
            Message message = null;
            try
            {
                log.Debug("Message received - " + state.Message);
                message = Message.Deconstruct(state.Message);

                lock (this.m_lock)
                {
                    if (message.PayloadTypeString == typeof(AcknowledgementPayload).ToString())
                    {
                        // handle an acknowledgement message
                        this.RecievedAck(message);
                        state.Message = string.Empty;
                        this.Listen(state);
                        return;
                    }
                    if (message.PayloadTypeString == typeof(HandshakePayload).ToString())
                    {
                        // handle an handshake message
                        log.Debug("Received handshake from: " + (message.Payload as HandshakePayload).ApplicationName);
                        state.ApplicationName = (message.Payload as HandshakePayload).ApplicationName;
                        if (state.MessageHandler != null) state.MessageHandler(message);

                        state.Message = string.Empty;
                        this.Listen(state);
                        return;
                    }
                    if (state.MessageHandler != null) state.MessageHandler(message);
                }
            }catch(Exception ex)
            {
                log.Error("The received message was not of an IMessage format - " + ex.ToString());
            }
            this.SendAcknowledgement(state, message);
            // init for the next message

            state.Message = string.Empty;
            this.Listen(state);
        }

        /// <summary>
        /// Sends an acknowledgement to the pipes after a message is recieved
        /// </summary>
        /// <param name="state">State of the pipe that needs to send an acknowledgement</param>
        /// <param name="message">The message to send back for an acknowledgement</param>
        private void SendAcknowledgement(PipeState state, Message message)
        {
            try {
                log.Debug("Sending acknowledgement");
                Message ackMessage = Message.CreateAcknowlegement(message.Id, "");
                string msg = ackMessage.Construct();
                
                var msgBuffer = new ASCIIEncoding().GetBytes(msg);
                state.PipeStream.BeginWrite(msgBuffer, 0, msgBuffer.Length, AsyncCallback_WriteCompleted, state.PipeStream);
            } catch (Exception ex)
            {
                log.Error("Error sending the acknowlegdment - " + ex.ToString());
            }
        }

        /// <summary>
        /// To be called after an acknowledgement has been received
        /// </summary>
        /// <param name="message">
        /// The message that should contain the acknowledgement information
        /// </param>
        private void RecievedAck(Message message)
        {
            log.Debug("ACK recieved.  Message ID = " + message.Id);
            if (this.m_unAckedMessages.Remove(message.Id))
            {
                log.Debug("Message ID removed" + message.Id);
                Interlocked.Decrement(ref this.m_counterAwaitingReplys);
                log.Debug("Manual Event Decrement");
                if (Interlocked.Read(ref this.m_counterAwaitingReplys) == 0)
                {
                    log.Debug("Manual Event set");
                    this.m_manualEvent.Set();
                }
            }
            this.m_Acks.Add(message);
        }

        /// <summary>
        /// Gets an acknowlegement by id
        /// </summary>
        /// <param name="id">The id of the acknowledgement</param>
        /// <returns>The acknowledgement</returns>
        private Message GetAck(Guid id)
        {
            var msg = this.m_Acks.FirstOrDefault(x => x.Id.Equals(id));
            if (msg != null)
            {
                this.m_Acks.Remove(msg);
            }
            return msg;
        }
    }
}
