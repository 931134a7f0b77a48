// The HTTP listener the server stand-ins share: 127.0.0.1 on a free port, one answer a request.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Servers
{
    public abstract class LoopbackServer : IDisposable
    {
        private HttpListener listener = new HttpListener();

        public string Address { get; private set; }

        protected LoopbackServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://" + Address + "/");
            listener.Start();
            Task.Run(Serve);
        }

        // The body for a request's decoded query, or null for "not found".
        protected abstract string Answer(string query);

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string reply = Answer(WebUtility.UrlDecode(context.Request.Url.Query));
                if (reply == null)
                    context.Response.StatusCode = 404;
                byte[] body = Encoding.UTF8.GetBytes(reply ?? "");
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
