/*
 * Turns a raw server XML reply into a Response. The trimmed text is loaded with external
 * resolution disabled, and the status comes from Response.fromResponseXml. For a non-zero status,
 * the data node's inner XML is kept raw and is also converted, by the caller's DataParser when one
 * is given.
 */
using System;
using System.Xml;

namespace ZalviRa.Elements.Hydrogen.Service.Web
{
    /// <summary>
    /// Parses the server's XML envelope; the payload sits at /zalvira/response/data.
    /// </summary>
    public class ResponseParser
    {
        public static Response parse(String response, DataParser dataParser)
        {
            response = response.Trim();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(response);
            Response retResponse = Response.fromResponseXml(doc);
            if (retResponse.Status != 0)
            {
                retResponse.RawData = doc.SelectSingleNode("/zalvira/response/data").InnerXml;
                if (dataParser != null)
                {
                    retResponse.Data = dataParser(doc.SelectSingleNode("/zalvira/response/data"));
                }
                else
                {
                    // Without a parser, Data receives the element's Value, which System.Xml
                    // returns as null for element nodes.
                    retResponse.Data = doc.SelectSingleNode("/zalvira/response/data").Value;
                }
            }
            return retResponse;
        }

        public delegate Object DataParser(XmlNode dataNode);
    }
}
