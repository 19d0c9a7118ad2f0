// Stand-in for the content server the Dashboard synchronises with (not here; its client is
// ZalviRa.Dashboard.Client.Crawler.ArgonWebClient): on 127.0.0.1 it keeps the content records
// posted to contents/bulkcreate and contents/validate and the files posted to file, in the JSON
// and multipart forms that client sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ContentServer
{
    public class SyncServer : LocalServer.LocalServer
    {
        private static readonly JsonSerializerSettings m_jsonSettings = new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects };

        /// <summary>
        /// Url is the root address, for the URL_Argon setting.
        /// </summary>
        public SyncServer(int port)
            : base(port)
        {
            Contents = new Dictionary<string, Contents>();
            Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The server's records by guid; each got the server's id when first sent.
        /// </summary>
        public Dictionary<string, Contents> Contents { get; private set; }

        /// <summary>
        /// The files uploaded, by the MD5 (hex) of their bytes.
        /// </summary>
        public Dictionary<string, byte[]> Files { get; private set; }

        /// <summary>
        /// POST /contents/bulkcreate answers a JSON list of contents with the server's records;
        /// POST /contents/validate answers a content's record as JSON; POST /file answers "success"
        /// or "checksum mismatch" as a JSON string. Other paths get 404.
        /// </summary>
        protected override void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            object reply = null;
            if (context.Request.HttpMethod == "POST" && path == "/contents/bulkcreate")
                reply = BulkCreate(JsonConvert.DeserializeObject<List<Contents>>(new StreamReader(context.Request.InputStream).ReadToEnd(), m_jsonSettings));
            else if (context.Request.HttpMethod == "POST" && path == "/contents/validate")
                reply = Validate(JsonConvert.DeserializeObject<Contents>(new StreamReader(context.Request.InputStream).ReadToEnd(), m_jsonSettings), context.Response);
            else if (context.Request.HttpMethod == "POST" && path == "/file")
                reply = Upload(context.Request);
            else
                context.Response.StatusCode = 404;
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply, m_jsonSettings));
            context.Response.ContentType = "application/json; charset=utf-8";
            Send(context, bytes);
        }

        /// <summary>
        /// Keeps each record not known yet under a new server id, and answers with the server's
        /// records, synchronized when the server holds a file whose MD5 is one of the record's
        /// identities (otherwise the client is to upload it).
        /// </summary>
        private List<Contents> BulkCreate(List<Contents> sent)
        {
            var reply = new List<Contents>();
            lock (Contents)
            {
                foreach (Contents content in sent)
                {
                    Contents record;
                    if (!Contents.TryGetValue(content.Guid, out record))
                    {
                        record = content;
                        record.Id = Contents.Count + 1;
                        Contents.Add(record.Guid, record);
                    }
                    record.IsSynchronized = record.ContentIdentities.Any(x => x.Value != null && Files.ContainsKey(x.Value));
                    reply.Add(record);
                }
            }
            return reply;
        }

        /// <summary>
        /// Answers with the record that has one of the sent identities (the file is known: 200 OK);
        /// otherwise keeps the sent record under a new server id (and a new guid when it has none)
        /// and answers with it as 201 Created.
        /// </summary>
        private Contents Validate(Contents sent, HttpListenerResponse response)
        {
            lock (Contents)
            {
                Contents record = Contents.Values.FirstOrDefault(x => x.ContentIdentities.Any(i => sent.ContentIdentities.Any(s => s.Value == i.Value)));
                if (record != null)
                    return record;
                record = sent;
                record.Guid = record.Guid ?? Guid.NewGuid().ToString();
                record.Id = Contents.Count + 1;
                Contents.Add(record.Guid, record);
                response.StatusCode = 201;
                return record;
            }
        }

        /// <summary>
        /// Keeps the form's "file" when its bytes have the MD5 sent as "md5Hash".
        /// </summary>
        private string Upload(HttpListenerRequest request)
        {
            var body = new StreamContent(request.InputStream);
            body.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
            var fields = new Dictionary<string, byte[]>();
            foreach (HttpContent part in body.ReadAsMultipartAsync().Result.Contents)
                fields[part.Headers.ContentDisposition.Name.Trim('"')] = part.ReadAsByteArrayAsync().Result;

            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(fields["file"])).Replace("-", "");
            if (!md5.Equals(Encoding.UTF8.GetString(fields["md5Hash"]), StringComparison.OrdinalIgnoreCase))
                return "checksum mismatch";
            lock (Contents)
            {
                Files[md5] = fields["file"];
            }
            return "success";
        }
    }
}
