using System;
using System.Xml;

namespace ZalviRa.Elements.Hydrogen.Service.Web
{
    /// <summary>
    /// The server's reply: the envelope /zalvira/response holds status, message and data.
    /// Status 1 means success.
    /// </summary>
    public class Response
    {
        public int Status { get; set; }
        public string Message { get; set; }
        public string RawData { get; set; }
        public object Data { get; set; }

        /// <summary>
        /// Reads status and message from the envelope; ResponseParser fills RawData and Data.
        /// </summary>
        public static Response fromResponseXml(XmlDocument doc)
        {
            Response response = new Response();
            XmlNode responseNode = doc.SelectSingleNode("/zalvira/response");
            response.Status = Convert.ToInt32(responseNode.SelectSingleNode("status").InnerText);
            XmlNode messageNode = responseNode.SelectSingleNode("message");
            if (messageNode != null)
                response.Message = messageNode.InnerText;
            return response;
        }
    }
}
