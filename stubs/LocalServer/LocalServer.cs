// The shared plumbing of the stand-in servers under stubs/: an HttpListener on 127.0.0.1 at the
// given port (below the given path, so that servers can share a port), listening on a background thread until stopped, that hands each request to the
// server's Answer.
using System;
using System.Net;
using System.Threading;

namespace LocalServer
{
    public abstract class LocalServer
    {
        private readonly HttpListener m_listener = new HttpListener();

        protected LocalServer(int port, string path = "")
        {
            Url = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(Url + path);
        }

        /// <summary>
        /// The address the program is pointed at: the root address, unless the server names its
        /// endpoint.
        /// </summary>
        public string Url { get; protected set; }

        public void Start()
        {
            m_listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                Answer(context);
            }
        }

        protected abstract void Answer(HttpListenerContext context);

        /// <summary>
        /// Sends the body with its length set (a client waits for the reply's end otherwise) and
        /// closes the reply.
        /// </summary>
        protected static void Send(HttpListenerContext context, byte[] body)
        {
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
