// Stand-in for the Beacon update web service (not here): on 127.0.0.1 it answers update queries
// from the releases it is given and serves their installers, in the exchange ZalviRa.Beacon.Service
// uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace UpdateService
{
    public class UpdateServer : LocalServer.LocalServer
    {
        private class Release
        {
            public int Id;
            public string Guid;
            public string Architecture;
            public Version Version;
            public string Name;
            public string Filename;
            public byte[] Installer;
        }

        private readonly List<Release> m_releases = new List<Release>();

        /// <summary>
        /// Url is the root address, for the URL_Beacon setting.
        /// </summary>
        public UpdateServer(int port)
            : base(port)
        {
        }

        public void AddRelease(string guid, string architecture, string version, string name, string filename, byte[] installer)
        {
            lock (m_releases)
            {
                m_releases.Add(new Release { Id = m_releases.Count + 1, Guid = guid, Architecture = architecture,
                    Version = new Version(version), Name = name, Filename = filename, Installer = installer });
            }
        }

        /// <summary>
        /// POST /query answers the posted queries; GET /installations/{id}/download sends that
        /// installer. A query line that is not guid,version,architecture gets 400.
        /// </summary>
        protected override void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            byte[] body;
            if (context.Request.HttpMethod == "POST" && path == "/query")
            {
                try
                {
                    body = Encoding.UTF8.GetBytes(Query(new StreamReader(context.Request.InputStream).ReadToEnd()));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                }
                catch (FormatException e)
                {
                    context.Response.StatusCode = 400;
                    body = Encoding.UTF8.GetBytes(e.Message);
                }
            }
            else
            {
                Release release;
                lock (m_releases)
                {
                    release = m_releases.Find(r => path == "/installations/" + r.Id + "/download");
                }
                body = release == null ? new byte[0] : release.Installer;
                context.Response.StatusCode = release == null ? 404 : 200;
            }
            Send(context, body);
        }

        private string Query(string text)
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("updates");
                string[] lines = text.Length == 0 ? new string[0] : text.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] parts = lines[i].Split(',');
                    Version version;
                    if (parts.Length != 3 || !Version.TryParse(parts[1], out version))
                    {
                        throw new FormatException("query " + i + " is not guid,version,architecture: " + lines[i]);
                    }
                    Release newest = null;
                    lock (m_releases)
                    {
                        foreach (Release release in m_releases)
                        {
                            if (release.Guid == parts[0] && release.Architecture == parts[2] && release.Version > version
                                && (newest == null || release.Version > newest.Version))
                            {
                                newest = release;
                            }
                        }
                    }
                    if (newest != null)
                    {
                        WriteUpdate(writer, i, newest);
                    }
                }
                writer.WriteEndElement();
            }
            return xml.ToString();
        }

        private static void WriteUpdate(XmlWriter writer, int queryId, Release release)
        {
            writer.WriteStartElement("update");
            writer.WriteElementString("id", release.Id.ToString());
            writer.WriteElementString("query-id", queryId.ToString());
            writer.WriteStartElement("project");
            writer.WriteElementString("code", release.Guid);
            writer.WriteElementString("name", release.Name);
            writer.WriteEndElement();
            writer.WriteStartElement("version");
            writer.WriteElementString("name", release.Version.ToString());
            writer.WriteElementString("major", release.Version.Major.ToString());
            writer.WriteElementString("minor", release.Version.Minor.ToString());
            writer.WriteElementString("build", Math.Max(release.Version.Build, 0).ToString());
            writer.WriteElementString("revision", Math.Max(release.Version.Revision, 0).ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("installation");
            writer.WriteElementString("id", release.Id.ToString());
            writer.WriteElementString("filename", release.Filename);
            writer.WriteElementString("size", release.Installer.Length.ToString());
            writer.WriteStartElement("architecture");
            writer.WriteElementString("name", release.Architecture);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
