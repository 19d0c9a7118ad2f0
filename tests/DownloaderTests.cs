using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WinUtil.Net;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class DownloaderTests
    {
        internal static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        [Fact]
        public void DownloaderFetchesAFileFromTheLocalListener()
        {
            var prefix = "http://127.0.0.1:" + FreePort() + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            var body = Encoding.ASCII.GetBytes("installer bytes");
            ThreadPool.QueueUserWorkItem(_ =>
            {
                var context = listener.GetContext();
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var destination = folder + "\\setup.bin";
            string completedFile = null;
            var done = new ManualResetEvent(false);
            DownloadFileCompletedEventHandler handler = (sender, file, guid) => { completedFile = file; done.Set(); };
            Downloader.DownloadDataCompleted += handler;
            try
            {
                Assert.True(Downloader.Download(prefix + "setup.bin", destination, "extra"));
                Assert.True(done.WaitOne(20000));
                Assert.Equal(destination, completedFile);
                Assert.Equal("installer bytes", File.ReadAllText(destination));
            }
            finally
            {
                Downloader.DownloadDataCompleted -= handler;
                listener.Stop();
            }
        }

        [Fact]
        public void AFailedDownloadCanBeRequestedAgain()
        {
            var destination = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "\\setup.bin";
            var failed = new AutoResetEvent(false);
            DownloadFileCompletedEventHandler handler = (sender, file, guid) => { if (sender == null) failed.Set(); };
            Downloader.DownloadDataCompleted += handler;
            try
            {
                Assert.True(Downloader.Download("no address", destination));
                Assert.True(failed.WaitOne(20000));
                Assert.True(Downloader.Download("no address", destination));
                Assert.True(failed.WaitOne(20000));
                // A transfer that fails (nothing listens there) completes as a failure too.
                Assert.True(Downloader.Download("http://127.0.0.1:" + FreePort() + "/setup.bin", destination));
                Assert.True(failed.WaitOne(20000));
            }
            finally
            {
                Downloader.DownloadDataCompleted -= handler;
            }
        }
    }
}
