using System;
using System.Linq;
using System.Text;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    class NetworkMessage
    {
        public enum PROTOCOL_TYPES
        {
            PROTOCOL_BASE_V0 = 50000,         /* BASE Protocol */
            PROTOCOL_CLS_V0 = 51000,         /* CLS Protocol */
            PROTOCOL_LTS_V0 = 52000,         /* LTS-LTC Protocol */
            PROTOCOL_DP_V0 = 53000,         /* DP Protocol */
            PROTOCOL_BASE = 50001,
            PROTOCOL_CLS = 51001,
            PROTOCOL_LTS_V1 = 52001,
            PROTOCOL_DP = 53001,
            PROTOCOL_LTS = 52002,
            PROTOCOL_CGR = 54000,         /* Central Gateway Host Protocol */
            PROTOCOL_CLS_CB = 55000,         /* CLS Call-Back Protocol */
            PROTOCOL_CDB = 56000          /* Cluster Database Protocol */
        };

        public enum MESSAGE_TYPES
        {
            /* 
                   ***************
                   ** BASE MESSAGES
                   ***************
                   */
            NULL_MSG = 0,
            QUIT = 1,             /* Any: ignored; closes connection. */
            PING = 2,             /* Any: data ignored; Expect to get PONG back. */
            PONG = 3,             /* Any: reply for PING */

            INTERNAL_ = 4,             /* reserved for internal use */
            ADD_CLIENT = 4,             /* reserved for internal use */
            INTERNAL_REMOVE_CLIENT = 5,    /* reserved for internal use */

            NACK = 6,             /* Any: Negative Ack, unexpected parameter error*/
            NACK_UNKNOWN_PROTOCOL = 7,             /* Any: requests unknown protocol*/
            NACK_PROTOCOL_ERROR = 8,  /* Any: closes current protocol requests*/

            CONNECTION_INIT = 9,  /* reserved for prototype tcp/ip layer. */


            /*
             ***********************
             * CLS PROTOCOL MESSAGES
             ***********************
             *
             * Note:  For commands accessed by the LIS or LTS, the pathID is used primarily for
             * generating the content list.  This pathID should be those specified by the LTS.
             *
             * For most other commands the pathID is ignored.
             */
            CLS_CONTENT_REQUEST = 10002,    /* LIS/ACM/LTC: get the content header for a pathID (paramID).
                                    * args: [uint32 pathID (paramID, ignored unless passed in the range CLS_PATH_IDS_BEGIN - CLS_PATH_IDS_END]
                                    *  returns:  selectionLIC(complex)[contentHLIC(complex)...] */

            CLS_COMMIT_PROJECTS = 10003,    /* LIS: used for any changes to the commital state of local projects(paramID).
                                    * Causes CLS to check for local CGRchanges and send to the CGR if needed.
                                    * args:  queryBit (bool) */

            CLS_CLIENT_DEATH = 10004,    /* CAD/RPC/DPL: Used to inform CLS that a client has died in an
                                    * unexpected manner.
                                    * args: clientID (int32)*/

            CLS_ACK = 10005,     /* CLS/Internal: Positive Ack*/

            CLS_NACK = 10006,    /* CLS/Internal/HLC: Negative Ack*/

            CLS_PLUGIN_REQUEST = 10007,    /* LIS: Request DLL version(s) & details for a particular client(s).
                                    *  args: pathID (uint32) [,pathID (uint32)...]
                                    *  returns: client version & license info */

            CLS_INVALID_TIME = 10008,    /* Causes HLQ on the LTS's return to go invalid */

            CLS_SCAN_QUERY = 10009,    /* Gets information about the CLS scan state
                                    * args (LIS->CLS):  NULL
                                    * reply (LIS<-CLS): ( [uint64 filesScanned] | [NULL] ) !isScanning  */

            CLS_SCAN_RESPONSE = 10010,    /* CLS reponse to CLS_SCAN_QUERY
                                    *  args: bool isScanning (sent CLS->LIS) */

            CLS_CLIENT_REQUEST = 10011,      /* CAD: Request client version or configuration info from CLS
                                     * args: none
                                     * returns: clientInfo map: [[key][value], [key][value], ...] */

            CLS_GET_ACM_INFO = 10012,       /* LIS: Get the list:ACMs:name of the main ACM host, as entered by the user.
                                     * returns: string */

            CLS_NETWORK_IMPORT = 10013,     /* LIC: Import a LIS network filter into the LIS project user portfolio
                                     * args: string buffer -- contents of an AVNET file */

            CLS_NETWORK_GUI = 10014,

            CLS_PATHS_ADD = 10017,
            CLS_PATHS_REM = 10018,         /* (LLC) deprecated! source path must be local on CLS server!*/
            /* use CGR_PATHS_REMOVE instead */
            CLS_ERR_MUST_BE_LOCAL = 10019,     /* CLS/LIS: ERROR: CLS_PATHS_REM requires local path */

            CLS_PLUGIN_INTERACTION = 10020,  /* CLS/LIS: internal plugin interaction as received from plugin via RPC  */

            CLS_USER_ID_REQUEST = 10021,      /* request for user main user id */

            CLS_SESSION_ID_REQUEST = 10022,        /* request for session ID */
            CLS_RPC_INTERACTION = 10023,            /* RPC to Elements Clients - Notifications, Tool, UILess... */

            /* Subset of status messages supplied by the CLS to the LIS during a sync operation. */
            CLS_SYNC_BEGIN = 30000,
            CLS_SYNC_RESCAN_PATHS = 30001,
            CLS_SYNC_IMPORT = 30002,
            CLS_SYNC_SCAN_FILES = 30003,
            CLS_SYNC_SCAN_FILES2 = 30004,
            CLS_SYNC_SCAN_PROGRESS = 30005,
            CLS_SYNC_SCAN_RESPONSE = 30006,
            CLS_SYNC_END = 30999,

            /*
             ***********************
             * CGR PROTOCOL MESSAGES
             ***********************
             *
             */
            CGR_BAD_MSG = 60001,  /* CGR: Malformed message */
            CGR_RESPONSE = 60002,  /* CGR: Response after updating */
            CGR_DATA_RQ = 60003,  /* LIS: Request data from CGR */
            CGR_DATA = 60004,  /* CGR: Data sent from CGR to LIS */
            CGR_GLOBAL_WARNING_CLEAR = 60005,  /* LIS: Cancel the last broadcast warning */
            CGR_LICENSE_USE = 60006,  /* LIC: CLS: Get license use */
            CGR_PATHS_ADD = 60007,  /* CLA: LIS/LSV/ACM->CLS: Add list of source paths */
            CGR_PATHS_REMOVE = 60008,  /* CLA: LIS/LSV/ACM->CLS: Remove list of paths */
            CGR_PATHS_RESET = 60009,  /* LIS/LSV/ACM->CLS: Remove all*, add new list of paths */
            CGR_ACM_NAME_SET = 60010,  /* ACM: Set the name of the LTS-master */
            CGR_ACM_PORT_SET = 60011,  /* ACM: Set the port of the LTS-master */
            CGR_ACM_LTS_ADDR_SET = 60012,  /* ACM: Set the port and address (TBD) to send changes to */
            CGR_DP_SCHEDULE_SET = 60013,  /* LIS: set the schedule for data protection */
            CGR_AUTO_UPDATE_PROMPT = 60014,  /* LIS: Set the user-prompt level for updating */
            CGR_AUTO_UPDATE_FLAGS = 60015,  /* LIS: Set the flags for automatic updating */
            CGR_DEATH = 60016,  /* LIS: Notify CLS of LIS death to decrement refcount */
            CGR_PATHS_MOD = 60017,  /* LIS/LSV/ACM: Modify path permissions */
            CGR_REPORTS_ENABLE = 60018,  /* LIS: Set the reporting functionality on the server to do/not-do reporting
                                         * args:  bool on/off
                                         * */

        }


        public static int NET_MSG = 10046;

        public int protocol { get; set; }//int32
        public int message { get; set; } //int32
        public int timestamp { get; set; } //int32
        public ParamArray payload { get; set; }

        public int length()
        {
            if (payload == null)
            {
                return (16 + 4 + 4 + 4 + 4 + 4 + 4 + 4);
            }
            else
            {
                return 16 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + payload.length();
            }
        }

        public byte[] toStream()
        {
            byte[] null_tuple = new byte[1] { 0 };

            if (protocol == -1 || message == -1) return null;
            ParamArray returnValue = new ParamArray();

            returnValue.add(6, BitConverter.GetBytes(protocol));
            returnValue.add(6, BitConverter.GetBytes(message));
            returnValue.add(6, BitConverter.GetBytes(timestamp));

            if (payload == null) returnValue.add(0, null_tuple);
            else returnValue.add(20, payload);

            return returnValue.toStream();
        }

        public int fromStream(byte[] buffer)
        {
            ParamArray msgarray = new ParamArray(buffer);
            ParamElement element;

            if (msgarray.elements.Count > 0)
            {
                element = msgarray.elements[0];
                protocol = BitConverter.ToInt32(element.value as byte[], 0);
            }
            else return 0;
            if (msgarray.elements.Count > 1)
            {
                element = msgarray.elements[1];
                message = BitConverter.ToInt32(element.value as byte[], 0);
            }
            else return 0;
            if (msgarray.elements.Count > 2)
            {
                element = msgarray.elements[2];
                timestamp = BitConverter.ToInt32(element.value as byte[], 0);
            }
            else return 0;
            if (msgarray.elements.Count > 3)
            {
                element = msgarray.elements[3];
                payload = element.value as ParamArray;
            }
            else return 0;
            return 1;
        }
    }
}
