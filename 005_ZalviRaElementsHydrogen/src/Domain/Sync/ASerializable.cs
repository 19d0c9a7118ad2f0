/*
 * Base for objects that travel as XML. Subclasses implement ToXML and FromXML on top of the two
 * XmlSerializer helpers here.
 */
using System.IO;
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public abstract class ASerializable
    {
        public abstract string ToXML();
        public abstract void FromXML(string xml);

        protected string Serialize<T>(T objToSerialize)
        {
            XmlSerializer xmlizer = new XmlSerializer(typeof(T));
            // A StringWriter reports UTF-16, so the XML declaration produced here names utf-16.
            StringWriter strwriter = new StringWriter();
            xmlizer.Serialize(strwriter, objToSerialize);
            return strwriter.ToString();
        }

        protected T Deserialize<T>(string xmlToDeserialize) where T : class
        {
            XmlSerializer xmlizer = new XmlSerializer(typeof(T));
            StringReader strReader = new StringReader(xmlToDeserialize);
            // The as cast gives null rather than throwing when the result is not a T; malformed
            // XML still makes Deserialize throw.
            T result = xmlizer.Deserialize(strReader) as T;
            return result;
        }
    }

}
