using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Logging;
using ZalviRa.Elements.Hydrogen.Domain;

[assembly: InternalsVisibleTo("ZalviRa.Dashboard.Tests")]

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    /// <summary>
    /// The TCP server the CAD host plug-ins talk to on 127.0.0.1. A frame is the packet length
    /// (not counting its own 4 bytes), NetworkMessage.NET_MSG, then a NetworkMessage. A content
    /// request carries the plug-in's PluginInfo and is answered with the selection table of the
    /// content last set; plug-in and RPC interactions are unpacked and logged.
    /// </summary>
    public class NetworkListener
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(NetworkListener));

        /// <summary>
        /// Whether a licence covers content below RPC version 8 (see OldSerializers.IsLicensed).
        /// </summary>
        public enum Licensed
        {
            NotLicensed = 0,
            Licensed = 1
        }

        private readonly int m_port;
        private TcpListener m_listener;
        private ContentRetriever m_retriever = new ContentRetriever();

        /// <summary>
        /// Nothing sets these: each item carries the licence flag OldSerializers.IsLicensed gives
        /// for the asking plug-in, and no licence covers older content.
        /// </summary>
        private readonly OldSerializers.LicenseMethods m_licenseMethod = OldSerializers.LicenseMethods.ContentSpecific;
        private readonly Licensed m_licensed = Licensed.NotLicensed;

        /// <param name="port">The port on 127.0.0.1 the plug-ins connect to.</param>
        public NetworkListener(int port)
        {
            m_port = port;
        }

        /// <summary>
        /// Starts accepting plug-ins; each connection is served on its own thread.
        /// </summary>
        public void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, m_port);
            m_listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Stops accepting plug-ins.
        /// </summary>
        public void Stop()
        {
            m_listener.Stop();
        }

        /// <summary>
        /// Sets the content the selection table is built from; content ContentVerifier rejects
        /// is removed from the retriever's list.
        /// </summary>
        /// <param name="retriever">The retriever holding the content list.</param>
        public void setContent(ContentRetriever retriever)
        {
            lock (ContentRetriever.LOCKER)
            {
                IList<Contents> contents = retriever.contentsList;
                new ContentVerifier().VerifyContent(ref contents);
                m_retriever = retriever;
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    Thread thread = new Thread(() => Serve(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception fault)
            {
                log.Debug("Listener stopped: " + fault.Message);
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte[] length;
                    while ((length = read(stream, 4)) != null)
                    {
                        byte[] frame = read(stream, BitConverter.ToInt32(length, 0));
                        if (frame == null)
                        {
                            break;
                        }
                        NetworkMessage request = new NetworkMessage();
                        if (frame.Length < 4 || BitConverter.ToInt32(frame, 0) != NetworkMessage.NET_MSG || request.fromStream(frame.Skip(4).ToArray()) == 0)
                        {
                            log.Error("Ignoring a frame that holds no network message.");
                            continue;
                        }
                        NetworkMessage response = Handle(request);
                        if (response != null)
                        {
                            GetLicenseInfo.sendMsg(stream, response);
                        }
                    }
                }
                catch (Exception fault)
                {
                    log.Error("Plug-in connection failed.", fault);
                }
            }
        }

        private NetworkMessage Handle(NetworkMessage request)
        {
            switch (request.message)
            {
                case (int)NetworkMessage.MESSAGE_TYPES.CLS_CONTENT_REQUEST:
                    return SelectionTable(request);
                case (int)NetworkMessage.MESSAGE_TYPES.CLS_PLUGIN_INTERACTION:
                    Unpack(new PluginInteraction(), request.payload);
                    return null;
                case (int)NetworkMessage.MESSAGE_TYPES.CLS_RPC_INTERACTION:
                    Unpack(new RPCInteraction(), request.payload);
                    return null;
                default:
                    log.Debug("Ignoring message " + request.message);
                    return null;
            }
        }

        /// <summary>
        /// Answers a content request with the selection table, or with CLS_NACK when the
        /// request holds no PluginInfo or the table cannot be built.
        /// </summary>
        private NetworkMessage SelectionTable(NetworkMessage request)
        {
            NetworkMessage response = new NetworkMessage();
            response.protocol = request.protocol;
            response.message = request.message;
            response.timestamp = (int)GetLicenseInfo.unixTime();
            try
            {
                PluginInfo plugin = new PluginInfo();
                if (plugin.ArrayUnpack(request.payload) == 1)
                {
                    lock (ContentRetriever.LOCKER)
                    {
                        response.payload = OldSerializers.createContentsSelectionTable(m_retriever.contentsList, m_retriever.guidToPath,
                            new Dictionary<int, string>(), m_retriever.guidToId, m_licenseMethod, plugin.Id.ToHumanReadableString(), m_licensed);
                    }
                    return response;
                }
            }
            catch (Exception fault)
            {
                log.Error("Failed to build the selection table.", fault);
            }
            response.message = (int)NetworkMessage.MESSAGE_TYPES.CLS_NACK;
            return response;
        }

        private static void Unpack(PluginInteraction interaction, ParamArray fields)
        {
            if (fields != null && interaction.ArrayUnpack(fields) == 1)
            {
                interaction.logData();
            }
        }

        /// <summary>
        /// Reads count bytes; null when the plug-in closed the connection first.
        /// </summary>
        private static byte[] read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int position = 0;
            while (position < count)
            {
                int read = stream.Read(buffer, position, count - position);
                if (read == 0)
                {
                    return null;
                }
                position += read;
            }
            return buffer;
        }
    }
}
