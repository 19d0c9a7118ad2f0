using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Dashboard.Models
{
    /// <summary>
    /// Base for configuration items stored as XML. Subclasses supply both the string form and the
    /// XmlReader/XmlWriter form.
    /// </summary>
    public abstract class ASerializable 
    {
        /// <summary>
        /// Serializes a object using the serialization properties within the class
        /// </summary>
        /// <typeparam name="T">The class the object is</typeparam>
        /// <param name="objToSerialize">The object being serialized</param>
        /// <returns>The serialized object</returns>
        protected string Serialize<T>(T objToSerialize)
        {
            // The serializer is built for T, the compile-time type, not the runtime type of
            // objToSerialize.
            var xmlSerializer = new XmlSerializer(typeof(T));

            string returnValue = "";
            using (var sw = new StringWriter())
            {
                xmlSerializer.Serialize(sw, objToSerialize);
                returnValue = sw.ToString();
            }
            return returnValue;

        }

        /// <summary>
        /// Deserializes a object using the serialization properties within the class
        /// </summary>
        /// <typeparam name="T">The type of class the object is</typeparam>
        /// <param name="xmlToDeserialize">The serialized class</param>
        /// <returns>The deserialized object</returns>
        protected T Deserialize<T>(string xmlToDeserialize) where T : class 
        {
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            T returnValue;
            using (StringReader reader = new StringReader(xmlToDeserialize))
            {
                // The "as" cast returns null, rather than throwing, when the result is not a T.
                returnValue = xmlSerializer.Deserialize(reader) as T;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the a xml of the serialized object 
        /// </summary>
        /// <returns></returns>
        public abstract string ToXML();

        /// <summary>
        /// Builds the object from a serialized xml
        /// </summary>
        /// <param name="xml">The serialized object</param>
        public abstract void FromXML(string xml);
        public abstract void FromXML(XmlReader reader);

        public abstract void ToXML(XmlWriter writer);
    }
}
