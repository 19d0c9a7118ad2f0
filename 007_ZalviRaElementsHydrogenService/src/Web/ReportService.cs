/*
 * Sends usage reports to the web service as an encrypted call, and turns report XML from a
 * response back into a Report object, with ServiceBase doing the HTTP post.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Helpers;
using System;
using System.Collections;


namespace ZalviRa.Elements.Hydrogen.Service.Web
{
    public class ReportService : ServiceBase
    {
        public Response SendReports(int userId, string report_xmlObject)
        {
            Hashtable htResponse = new Hashtable();
            htResponse["action"] = "report";
            htResponse["enc"] = true;

            htResponse["user_id"] = userId;
            // ToFileTime gives 100-nanosecond intervals since 1601 UTC, sent as the request's
            // timestamp.
            htResponse["system_time"] = DateTime.UtcNow.ToFileTime();

            // Only the report payload is encrypted, with the shared SecurityHelper key; the other
            // fields are sent in plain.
            htResponse["data"] = SecurityHelper.Encrypt(report_xmlObject, SecurityHelper.KEY);

            var ret = makePost(htResponse, "Service/Call", null);

            return ret;

        }

        public static object fromResponseXml(System.Xml.XmlNode dataNode)
        {
            var node = dataNode.SelectSingleNode("Report");

            Report reportObj = new Report();

            // Deserializes the whole inner XML of dataNode as a Report.
            reportObj = (Report)Serializer.DeserializeObject(dataNode.InnerXml, typeof(Report));

            return reportObj;
        }
    }
}
