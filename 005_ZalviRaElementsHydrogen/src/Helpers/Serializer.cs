/*
 * Converts objects to and from XML text with XmlSerializer, using UTF-8 byte arrays in between.
 * SerializeObject strips the leading declaration; DeserializeObject parses whatever string it is
 * given.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Helpers
{
    public class Serializer
    {
        public static string UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            String constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        public static Byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }

        /// <summary>
        /// A malformed or mismatched document makes Deserialize throw, and this method does not
        /// catch it.
        /// </summary>
        public static Object DeserializeObject(string pXmlizedString, Type t)
        {
            XmlSerializer xs = new XmlSerializer(t);
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            return xs.Deserialize(memoryStream);
        }

        public static string SerializeObject(Object pObject, Type t)
        {
            try
            {
                String XmlizedString = null;
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(t);
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xs.Serialize(xmlTextWriter, pObject);
                // The base stream is the same MemoryStream, and ToArray returns all of its bytes
                // whatever the current position.
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
                // Removes a fixed 39 characters. With a UTF-8 writer the output starts with a
                // byte-order mark, decoded as one character, followed by the 38-character
                // declaration for version 1.0 and encoding utf-8.
                int firstLinebreakPos = 39;
                XmlizedString = XmlizedString.Remove(0, firstLinebreakPos);
                return XmlizedString;
            }
            catch (Exception e)
            {
                // Failures print to the console and return null, so callers must handle a null
                // string.
                Console.WriteLine(e);
                return null;
            }
        }
    }

}
