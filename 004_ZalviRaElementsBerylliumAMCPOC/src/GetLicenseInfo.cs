/*
 * Queries a license server over TCP. The constructor connects, and getLicenses sends one request
 * and reads a single reply of up to 8192 bytes. It then unpacks the nested ParamArray reply into
 * lists of licenses in use, users and registered licenses, and returns the number of registered
 * licenses. sendMsg frames outgoing messages with a 4-byte length and a 4-byte NET_MSG marker, and
 * MessageHandler checks the marker and strips those 8 bytes from the reply. License and
 * LicenseUser each decode one reply element by position.
 */
using ZalviRa.Elements.Mercury.Core;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    internal class GetLicenseInfo
    {
        private TcpClient client;
        private NetworkStream stream;

        private List<License> licenseList;
        private List<License> licensesInUseList;
        private List<LicenseUser> usersList;
        private string hostName;
        private int port;

        public GetLicenseInfo(string host, int p)
        {
            this.hostName = host;
            this.port = p;
            // Connecting happens here, so construction throws SocketException if the host cannot
            // be reached.
            this.client = new TcpClient(this.hostName, this.port);
            this.licensesInUseList = new List<License>();
            this.usersList = new List<LicenseUser>();
            this.licenseList = new List<License>();
        }

        /// <summary>
        /// Points the object at a new server; the three lists are kept, so later getLicenses calls
        /// append to them.
        /// </summary>
        public void SetClient(string host, int p)
        {
            this.hostName = host;
            this.port = p;
            this.client = new TcpClient(this.hostName, this.port);
        }

        public int getLicenses()
        {
            ParamArray sendList = new ParamArray();
            ParamArray argList = new ParamArray();

            // The request payload holds an int argument and a nested ParamArray of flags, each
            // stored as a 4-byte BitConverter value in machine byte order.
            argList.add(6, BitConverter.GetBytes(0));

            ParamArray flags = new ParamArray();
            flags.add(7, BitConverter.GetBytes(2));
            argList.add(20, flags);

            NetworkMessage request = new NetworkMessage();
            request.protocol = 54000;
            request.message = 60006;
            // Whole seconds since the Unix epoch, with the fraction cut off by the cast.
            request.timestamp = (int)unixTime();
            request.payload = argList;

            this.stream = this.client.GetStream();
            sendMsg(this.stream, request);

            byte[] buffer = new byte[8192];

            // Only one Read is made, and the byte count it returns is not used, so MessageHandler
            // gets the full 8192-byte buffer with zeros after whatever arrived.
            this.stream.Read(buffer, 0, 8192);
            sendList = MessageHandler(buffer);


            if (sendList != null)
            {
                // Reply element 1 holds a ParamArray whose element 0 is the users and element 1
                // the licenses in use; both lists are filled only when both are present.
                var data = sendList.elements[1].value as ParamArray;
                var users = data.elements[0].value as ParamArray;
                var licensesInUse = data.elements[1].value as ParamArray;

                if (licensesInUse != null && users != null)
                {
                    foreach (var lic in licensesInUse.elements)
                    {
                        licensesInUseList.Add(new License(lic.value as ParamArray));
                    }

                    foreach (var user in users.elements)
                    {
                        usersList.Add(new LicenseUser(user.value as ParamArray));
                    }
                }

                // Walks to the registered-license array by position: elements 2, 9, 1, 1. If any
                // level is missing or not a ParamArray, the as-cast yields null and the next step
                // throws NullReferenceException.
                var register = sendList.elements[2];
                register = (register.value as ParamArray).elements[9];
                register = (register.value as ParamArray).elements[1];
                register = (register.value as ParamArray).elements[1];

                var licenses = register.value as ParamArray;

                if (licenses != null)
                    foreach (var lic in licenses.elements)
                    {
                        this.licenseList.Add(new License(lic.value as ParamArray));
                    }
            }

            // The count adds up across calls, because licenseList is never cleared.
            return this.licenseList.Count;
        }

        /// <summary>
        /// Reads the int at offset 4 as the NET_MSG marker and skips the length field at offset 0.
        /// On a match it parses everything from offset 8 onward, which is 8184 bytes for the
        /// 8192-byte buffer. Otherwise it returns an empty ParamArray.
        /// </summary>
        private ParamArray MessageHandler(byte[] message)
        {
            ParamArray resp = new ParamArray();
            NetworkMessage networkRequest = new NetworkMessage();
            int protocol = BitConverter.ToInt32(message, 4);

            // We only want to process network messages.
            if (8 < message.Length && NetworkMessage.NET_MSG == protocol)
            {
                // create new buffer of payload data
                byte[] payload = new byte[message.Length - 8];

                // copy payload data to new buffer
                Buffer.BlockCopy(message, 8, payload, 0, payload.Length);

                // parse request and fill into networkRequest
                networkRequest.fromStream(payload);

                // handle payload
                resp = networkRequest.payload;
            }

            return resp;
        }

        internal static double unixTime()
        {
            // The epoch DateTime has Unspecified kind, but subtraction ignores kind, so this gives
            // seconds since 1970 UTC, fraction included.
            TimeSpan rtn = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
            return rtn.TotalSeconds;
        }

        internal static void sendMsg(NetworkStream clientStream, NetworkMessage response)
        {
            // The frame is a length field, the NET_MSG marker, then the body. For a 20-byte body
            // the buffer is 28 bytes, and the first field holds 24, which counts the marker and
            // body but not itself.
            byte[] message = new byte[response.length() + 8];

            // this entire packet length, not including the packet length field
            Buffer.BlockCopy(BitConverter.GetBytes(response.length() + 4), 0, message, 0, 4);

            // write the NET_MSG flag
            Buffer.BlockCopy(BitConverter.GetBytes(NetworkMessage.NET_MSG), 0, message, 4, 4);

            // write the message payload
            Buffer.BlockCopy(response.toStream(), 0, message, 8, response.length());

            // Write response to socket and flush out.
            clientStream.Write(message, 0, message.Length);
            clientStream.Flush();
        }
        
    }

    /// <summary>
    /// Decodes one license from a 9-element ParamArray by position; element 0 is not read.
    /// </summary>
    class License
    {

        private const byte VOID_ORDER_FLAG = 1;
        private const byte ATOMIC_FLAG = 2;
        private const byte VALUES_SORTED_FLAG = 4;

        bool voidOrder
        {
            get;
            set;
        }
        string name
        {
            get;
            set;
        }
        IdString guid
        {
            get;
            set;
        }
        IdString pguid
        {
            get;
            set;
        }
        int seats
        {
            get;
            set;
        }
        int startTime
        {
            get;
            set;
        }
        int stopTime
        {
            get;
            set;
        }
        bool isAtomic
        {
            get;
            set;
        }
        PermissionGroup permissions
        {
            get;
            set;
        }

        public License()
        {
            this.guid = new IdString();
            this.pguid = new IdString();
            this.permissions = new PermissionGroup();
        }

        public License(ParamArray licenseArray)
        {
            // With any other element count every property keeps its default, leaving guid, pguid
            // and permissions null, unlike the parameterless constructor.
            if (licenseArray.elements.Count != 9)
            {
                return;
            }

            ParamElement element = licenseArray.elements[1];

            // Flags come from the first byte; for example, a byte of 3 sets both voidOrder and
            // isAtomic.
            this.voidOrder = ((((element.value as byte[])[0]) & VOID_ORDER_FLAG) == 0) ? false : true;
            this.isAtomic = ((((element.value as byte[])[0]) & ATOMIC_FLAG) == 0) ? false : true;

            element = licenseArray.elements[2];
            this.guid = new IdString();
            // Prepends the 4-byte length so the raw ID bytes take a length-prefixed layout before
            // IdString.FromStream parses them; 16 ID bytes become a 20-byte buffer.
            byte[] bytes = new byte[(element.value as byte[]).Length + 4];
            Buffer.BlockCopy(BitConverter.GetBytes((element.value as byte[]).Length), 0, bytes, 0, 4);
            Buffer.BlockCopy((element.value as byte[]), 0, bytes, 4, (element.value as byte[]).Length);
            this.guid.FromStream(bytes);

            element = licenseArray.elements[3];
            this.pguid = new IdString();
            bytes = new byte[(element.value as byte[]).Length + 4];
            Buffer.BlockCopy(BitConverter.GetBytes((element.value as byte[]).Length), 0, bytes, 0, 4);
            Buffer.BlockCopy((element.value as byte[]), 0, bytes, 4, (element.value as byte[]).Length);
            this.pguid.FromStream(bytes);

            element = licenseArray.elements[4];
            this.name = Encoding.ASCII.GetString(element.value as byte[]);

            element = licenseArray.elements[5];
            // Seats, start time and stop time each read the first 4 bytes of their element as an
            // int in machine byte order.
            this.seats = BitConverter.ToInt32(element.value as byte[], 0);

            element = licenseArray.elements[6];
            this.startTime = BitConverter.ToInt32(element.value as byte[], 0);

            element = licenseArray.elements[7];
            this.stopTime = BitConverter.ToInt32(element.value as byte[], 0);

            element = licenseArray.elements[8];
            // The PermissionGroup is built with a reference to this license.
            this.permissions = new PermissionGroup(element.value as ParamArray, this);
        }

    }

    /// <summary>
    /// Decodes one user by position: element 0 is the machine ID, and the optional element 1 holds
    /// address strings and element 2 holds int indices. A missing element leaves its list null.
    /// </summary>
    class LicenseUser
    {
        string machineId
        {
            get;
            set;
        }
        List<string> machineAddrs
        {
            get;
            set;
        }
        List<int> licenseIndices
        {
            get;
            set;
        }

        public LicenseUser(ParamArray usersArray)
        {
            this.machineId = Encoding.ASCII.GetString(usersArray.elements[0].value as byte[]);

            if (usersArray.elements.Count > 1)
            {
                this.machineAddrs = new List<string>();

                ParamArray tmpIp = usersArray.elements[1].value as ParamArray;

                foreach (ParamElement elem in tmpIp.elements)
                {
                    this.machineAddrs.Add(Encoding.ASCII.GetString(elem.value as byte[]));
                }
            }
            if (usersArray.elements.Count > 2)
            {
                this.licenseIndices = new List<int>();

                ParamArray iArray = usersArray.elements[2].value as ParamArray;

                foreach (ParamElement elem in iArray.elements)
                {
                    // Each index is read from the first 4 bytes of its element in machine byte
                    // order.
                    this.licenseIndices.Add(BitConverter.ToInt32(elem.value as byte[], 0));
                }
            }

        }
    }

}
