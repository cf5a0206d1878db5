using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// Config, Updater and EventData's settings are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IdolMonitor.Tests
{
    /// <summary>
    /// Serves fixed pages by path on 127.0.0.1, in place of the feeds and the update server. A path
    /// that is missing or holds null gives 404.
    /// </summary>
    public sealed class FeedServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public FeedServer(Dictionary<string, string> pages)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(() => Serve(pages));
        }

        private void Serve(Dictionary<string, string> pages)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string page;
                context.Response.StatusCode = (pages.TryGetValue(context.Request.Url.AbsolutePath, out page) && page != null) ? 200 : 404;
                byte[] body = Encoding.UTF8.GetBytes(page ?? "");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
