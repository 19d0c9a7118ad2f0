namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    public partial class ParamElement
    {
        /// <summary>
        /// The type codes a ParamElement accepts; an element of any other code is dropped by
        /// ParamArray.add. The values are those of the top-level TYPE_CODES. Codes up to 19 and
        /// TYPE_SCAN_REQUEST hold a byte array, the others a ParamArray. TYPE_STRING and TYPE_PATH
        /// carry their own length on the wire as well.
        /// </summary>
        public enum TYPE_CODES
        {
            TYPE_NULL = 0,
            TYPE_UCHAR = 3,
            TYPE_SHORT = 4,
            TYPE_INT = 6,
            TYPE_UINT = 7,
            TYPE_STRING = 11,
            /// <summary>
            /// ID_STRING: an id sent with its length, as IdString.FromStream reads it.
            /// </summary>
            TYPE_PATH = 18,
            TYPE_PARAM_ARRAY = 20,
            /// <summary>
            /// TIME: the one code above 19 that holds a byte array (8 bytes).
            /// </summary>
            TYPE_SCAN_REQUEST = 75,
            TYPE_NET_ADDR_IP = 10045,
            TYPE_SELECTION_PAIR = 10049,
            TYPE_SELECTION_TUPLE = 10050,
            TYPE_SELECTION_TABLE_CLS_CATEGORY = 10051,
            TYPE_PROJECT = 10054,
            TYPE_USER = 10055,
            TYPE_PROJECT_TABLE = 10059,
            TYPE_USER_TABLE = 10060,
            TYPE_TRANSLATION_FILE_TABLE = 10070,
            TYPE_CONTENT_PATH = 10079,
            /// <summary>
            /// PLUGIN_INTERACTION: received as a label and the element it names; ParamArray.fromStream
            /// keeps only the named element.
            /// </summary>
            TYPE_NET_INTERACTION_MSG = 10089
        }
    }
}
