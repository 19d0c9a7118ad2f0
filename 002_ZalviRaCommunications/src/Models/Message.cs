using Newtonsoft.Json;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZalviRa.Communications.Models
{
    /// <summary>
    /// Class for reconstructing a message object with a specific payload.
    /// This also serializes the messages back to a json string for 
    /// transport. 
    /// </summary>
    public abstract class IPayload<T> : IPayload
        where T : class
    {
        public abstract bool Equals(T obj);

        /// <summary>
        /// Constructs the current object by returning a serialized version
        /// of the object.
        /// 
        /// Uses newtonsoft library. 
        /// </summary>
        /// <returns>Serialized json object </returns>
        public string Construct()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Converts from a string to a plugin payload object.
        /// 
        /// Uses newtonsoft library. 
        /// </summary>
        /// <param name="json">json string to deconstruct</param>
        /// <returns>IPayload object</returns>
        public IPayload Deconstruct(string json)
        {
            return JsonConvert.DeserializeObject(json, GetType()) as IPayload; ;
        }

        public bool Equals(IPayload obj)
        {
            if (obj == null)
                return false;

            T temp = obj as T;

            if (temp == null)
                return false;
            else
                return Equals(temp);
        }

        /// <summary>
        /// Gets the assembly string of the current object, the name of the assembly
        /// that declares its type. 
        /// </summary>
        /// <returns></returns>
        public string AssemblyString()
        {
            return GetType().Assembly.GetName().Name;
        }

        /// <summary>
        /// Gets the type string from the object
        /// </summary>
        /// <returns></returns>
        public string TypeString()
        {
            return GetType().ToString();
        }
    }

    /// <summary>
    /// Class to hold the acknowledgement of a message sent. 
    /// Extends the IPayload object to be translated correctly.
    /// 
    /// Acknowledments are sent with the exact same message ID.
    /// </summary>
    public class AcknowledgementPayload : IPayload<AcknowledgementPayload>
    {
        // message, optional, containing any details to pass along with the ack.
        private string m_message;

        /// <summary>
        /// Message to pass along.  This is so extra details can be sent through
        /// an acknowledgement.
        /// Could contain the file guid etc...
        /// </summary>
        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }

        /// <summary>
        /// Constructor.  Will set its message as empty.
        /// </summary>
        public AcknowledgementPayload()
        {
            m_message = String.Empty;
        }

        /// <summary>
        /// Contains a message.  Possible error that occured
        /// or success... 
        /// </summary>
        /// <param name="message">Message acknowledgement contains</param>
        public AcknowledgementPayload(string message)
        {
            m_message = message;
        }

        public override bool Equals(AcknowledgementPayload payload)
        {
            if (payload == null)
            {
                return false;
            }

            return Message == payload.Message;
        }
    }

    public class HandshakePayload : IPayload<HandshakePayload>
    {
        //Constructors

        public HandshakePayload()
        {

        }
        public HandshakePayload(string applicationName)
        {
            m_applicationName = applicationName;
        }

        //Fields
        private string m_applicationName;
        private string m_details;

        //Properties

        public string ApplicationName
        {
            get { return m_applicationName; }
            set { m_applicationName = value; }
        }

        public string Details
        {
            get { return m_details; }
            set { m_details = value; }
        }

        public override bool Equals(HandshakePayload p)
        {
            if (p == null)
            {
                return false;
            }

            return ApplicationName == p.ApplicationName && Details == p.Details;
        }

    }

    /// <summary>
    /// This payload is used to convey the PluginActions (the actions taken by plugins to interact
    /// with eachother.
    /// </summary>
    public class PluginActionsPayload : IPayload<PluginActionsPayload>
    {
        /// <summary>
        /// The actions that a client plugin can take in the world of interacting with other plugins.
        /// </summary>
        public enum Action
        {
            UpdateSelectionTable,
            GetSelectionTable,
            SetSelectionTable,
        }

        //Fields
        private string m_details;

        //Properties
        public string Details
        {
            get { return m_details; }
            set { m_details = value; }
        }

        public PluginActionsPayload.Action CurrentAction { get; set; }

        public override bool Equals(PluginActionsPayload p)
        {
            if (p == null)
            {
                return false;
            }

            return CurrentAction == p.CurrentAction;
        }
    }

    public class ContentPayload : IPayload<ContentPayload>
    {
        public ContentPayload()
        {

        }
        public ContentPayload(Constants.operations operation, string name, string guid)
        {
            m_operation = operation;
            m_name = name;
            m_guid = guid;
        }

        // name to pass
        private string m_name;

        // the guid to pass
        private string m_guid;

        // The operation the payload is passing
        private Constants.operations m_operation;

        #region Properites
        /// <summary>
        /// Name to pass.  If its a operation type REQUESTGUID
        /// this payload would contain the entire file path.
        /// 
        /// This name could also be something else for another 
        /// operation type.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Guid to pass along.  Not used to create a content
        /// but used in anyother instance.
        /// </summary>
        public string Guid
        {
            get { return m_guid; }
            set { m_guid = value; }
        }

        /// <summary>
        /// Operation the client is performing.
        /// </summary>
        public Constants.operations Operation
        {
            get { return m_operation; }
            set { m_operation = value; }
        }

        public override bool Equals(ContentPayload p)
        {
            if (p == null)
            {
                return false;
            }

            return Operation == p.Operation && Name == p.Name && Guid == p.Guid;
        }
        #endregion
    }

    /// <summary>
    /// Converter class for those who need it.
    /// </summary>
    public class PayloadConverter : Newtonsoft.Json.JsonConverter
    {
        // Payload full name
        private static readonly string IPAYLOAD_FULLNAME = typeof(IPayload).FullName;
        private static readonly string CONTENTPAYLOAD_FULLNAME = typeof(ContentPayload).FullName;
        private static readonly string ACKNOWLEDGEMENTPAYLOAD_FULLNAME = typeof(AcknowledgementPayload).FullName;
        private static readonly string HANDSHAKEPAYLOAD_FULLNAME = typeof(HandshakePayload).FullName;
        /// <summary>
        /// Checks if it can convert
        /// </summary>
        /// <param name="objectType">Type to check</param>
        /// <returns>Returns if conversion can be used</returns>
        public override bool CanConvert(Type objectType)
        {
            if (objectType.FullName == IPAYLOAD_FULLNAME)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the JSON in the object.
        /// </summary>
        /// <param name="reader">JSON reader to read</param>
        /// <param name="objectType">Type to check for</param>
        /// <param name="existingValue">Value of existing object</param>
        /// <param name="serializer">Serializer object</param>
        /// <returns></returns>
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            try
            {
                return serializer.Deserialize(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Writes the serialization data from the serializer object.
        /// </summary>
        /// <param name="writer">Json writer</param>
        /// <param name="value">End value</param>
        /// <param name="serializer">Serializer in use</param>
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }

    /// <summary>
    /// Class to converse creation events to and from the plugin.
    /// </summary>
    public class CreationPayload : ContentPayload
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CreationPayload() { }

        /// <summary>
        /// Constructor that defaults the operation to create.
        /// </summary>
        /// <param name="imageHash"></param>
        /// <param name="fileSha"></param>
        /// <param name="height"></param>
        /// <param name="title"></param>
        public CreationPayload(string fileName, string imageHash, string fileSha, int height = 0, string title = "")
        {
            Operation = Constants.operations.CREATE;
            Guid = "";
            m_fileSha = fileSha;
            m_imageHash = imageHash;
            Name = fileName;
            m_height = height;
            m_title = title; 
        }

        //image hash passed through plugin
        private string m_imageHash;

        /// <summary>
        /// Image hash of the image
        /// </summary>
        public string ImageHash
        {
            get
            {
                return m_imageHash;
            }
            set
            {
                m_imageHash = value;
            }
        }


        //fileHash of the image
        private string m_fileSha;

        /// <summary>
        /// File hash of the image
        /// </summary>
        public string FileSHA
        {
            get
            {
                return m_fileSha;
            }
            set
            {
                m_fileSha = value;
            }
        }

        //path to display the image
        private string m_globalUri;

        /// <summary>
        /// Path to display the image
        /// </summary>
        public string GlobalURI
        {
            get
            {
                return m_globalUri;
            }
            set
            {
                m_globalUri = value;
            }
        }

        private string m_title;

        /// <summary>
        /// Title of the image
        /// </summary>
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value;
            }
        }

        private int m_height;

        /// <summary>
        /// Height of the image
        /// </summary>
        public int Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }

        /// <summary>
        /// Equals method
        /// </summary>
        /// <param name="p">Payload to comepare to</param>
        /// <returns>Returns if its equal</returns>
        public bool Equals(CreationPayload p)
        {
            if (p == null)
            {
                return false;
            }

            return base.Equals(p) && (p.FileSHA == FileSHA && p.ImageHash == ImageHash);
        }
    }

    public class EntourageWorkshopReportPayload : IPayload<EntourageWorkshopReportPayload>
    {
        public EntourageWorkshopReportPayload() { }

        public enum EntorageWorkshopAction
        {
            kCreateStyle, kApplyStyle, kStyleCount
        }

        public EntourageWorkshopReportPayload.EntorageWorkshopAction Action { get; set; }

        public int Count { get; set; }

        public override bool Equals(EntourageWorkshopReportPayload obj)
        {
            if (obj == null)
            {
                return false;
            }

            return Action == obj.Action && Count == obj.Count;
        }
    }

    public class Message
    {
        #region Constructors
        public Message()
        {
            Id = Guid.NewGuid();
        }
        #endregion

        /// <summary>
        /// Equals override. 
        /// </summary>
        /// <param name="obj">Message to compare to</param>
        /// <returns>returns if its equal</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Message m = obj as Message;

            if (m == null)
            {
                return false;
            }
            return Id == m.Id && Payload.Equals(m.Payload);
        }

        #region Encoding and Deconstructing
        /// <summary>
        /// Constructs the message by serializing it using json through
        /// the newtonsoft library
        /// </summary>
        /// <returns>Returns a serialized json message</returns>
        public string Construct()
        {
            Source = Assembly.GetExecutingAssembly().FullName;
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Converts from a string to a plugin message object.
        /// </summary>
        /// <param name="jsonObject">String to convert into message</param>
        /// <returns>Message object made from json string</returns>
        public static Message Deconstruct(string jsonObject)
        {
            Regex RegexId = new Regex("\"Id\"\\s*:\\s*\"(.*?)\"");
            Regex RegexSource = new Regex("\"Source\"\\s*:\\s*\"(.*?)\"");
            Regex RegexDestination = new Regex("\"Destination\"\\s*:\\s*\"(.*?)\"");
            Regex RegexAssemblyString = new Regex("\"PayloadTypeAssemblyString\"\\s*:\\s*\"(.*?)\"");
            Regex RegexTypeString = new Regex("\"PayloadTypeString\"\\s*:\\s*\"(.*?)\"");
            Regex RegexPayload = new Regex("\"Payload\"\\s*:\\s*{(.*)}\\s*}");

            Message newMessage = new Message();

            //Checking for errors
            try
            {
                string test = RegexId.Match(jsonObject).Groups[1].ToString();

                newMessage.Id = new Guid(RegexId.Match(jsonObject).Groups[1].ToString());
                newMessage.Source = RegexSource.Match(jsonObject).Groups[1].ToString();
                newMessage.Destination = RegexDestination.Match(jsonObject).Groups[1].ToString();
                newMessage.PayloadTypeAssemblyString = RegexAssemblyString.Match(jsonObject).Groups[1].ToString();
                newMessage.PayloadTypeString = RegexTypeString.Match(jsonObject).Groups[1].ToString();
                string IPayloadString = "{" + RegexPayload.Match(jsonObject).Groups[1].ToString() + "}";

                Type payloadType = Assembly.Load(newMessage.PayloadTypeAssemblyString)
                            .GetType(newMessage.PayloadTypeString, true);

                IPayload p = null;
                if (typeof(IPayload).IsAssignableFrom(payloadType)
                    && !payloadType.IsAbstract
                    && !payloadType.ContainsGenericParameters)
                {
                    p = Activator.CreateInstance(payloadType) as IPayload;
                }

                if (p != null)
                {
                    newMessage.Payload = p.Deconstruct(IPayloadString);
                }

                return newMessage;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return null;
            }
        }
        #endregion

        #region Creation Methods
        private void SetAssemblyAndType()
        {
            if (m_payload != null)
            {
                PayloadTypeAssemblyString = Payload.AssemblyString();
                PayloadTypeString = Payload.TypeString();
            }
        }

        public static Message CreateAcknowlegement(Guid id, string details = "")
        {
            Message ack = new Message();

            AcknowledgementPayload acknowledgementPayload = new AcknowledgementPayload(details);

            ack.Id = id;
            ack.Payload = acknowledgementPayload;

            return ack;
        }

        public static Message CreateHandshake(string applicationName)
        {
            Message handshake = new Message();
            handshake.Id = Guid.Empty;

            HandshakePayload tempPayload = new HandshakePayload(applicationName);

            handshake.Payload = tempPayload;

            return handshake;
        }

        public static Message CreateContentMessage(ContentPayload contentPayload)
        {
            Message contentMessage = new Message();
            contentMessage.Payload = contentPayload;

            return contentMessage;
        }

        public static Message CreatePluginActionMessage(PluginActionsPayload payload)
        {
            Message pluginActionMessage = new Message();
            pluginActionMessage.Payload = payload;

            return pluginActionMessage;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Id of the message
        /// </summary>
        [JsonProperty("Id")]
        public virtual Guid Id { get; set; }

        [JsonProperty("Source")]
        public virtual string Source { get; set; }

        /// <summary>
        /// Destination of a given message
        /// </summary>
        [JsonProperty("Destination")]
        public virtual string Destination { get; set; }

        /// <summary>
        /// Assembly string for the payload
        /// </summary>
        [JsonProperty("PayloadTypeAssemblyString")]
        public virtual string PayloadTypeAssemblyString { get; set; }

        /// <summary>
        /// Type String of the payload
        /// </summary>
        [JsonProperty("PayloadTypeString")]
        public virtual string PayloadTypeString { get; set; }

        /// <summary>
        /// Payload being sent with the object. Has a 
        /// converter called the PayloadConverter.
        /// </summary>
        [JsonProperty("Payload"), JsonConverter(typeof(PayloadConverter))]
        public virtual IPayload Payload
        {
            get
            {
                return m_payload;
            }
            set
            {
                this.m_payload = value;
                SetAssemblyAndType();
            }
        }

        // Payload being held
        private IPayload m_payload;
        #endregion
    }
}
