// Stand-in for the itch.io version endpoint (wharf "latest"), served on this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ItchStandIn
{
    /// <summary>
    /// Answers GET /api/1/x/wharf/latest?target=...&amp;channel_name=CH with {"latest":"VERSION"},
    /// and 404 for an unknown channel or path.
    /// </summary>
    public class VersionServer
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly IDictionary<string, string> m_LatestByChannel;

        public VersionServer(int port, IDictionary<string, string> latestByChannel)
        {
            // Plain HTTP on the loopback address only, unlike the itch.io service, which is
            // reached over HTTPS.
            m_Listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            m_LatestByChannel = latestByChannel;
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    // Stop closed the listener.
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var channel = request.QueryString["channel_name"];
            string body;
            if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/api/1/x/wharf/latest"
                && channel != null && m_LatestByChannel.TryGetValue(channel, out var version))
            {
                body = JsonConvert.SerializeObject(new { latest = version });
            }
            else
            {
                response.StatusCode = 404;
                body = JsonConvert.SerializeObject(new { errors = new[] { "not found" } });
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
