/*
 * Runs a small HTTP server on the loopback interface for tests. The constructor picks a free port,
 * starts an HttpListener on it and starts a background loop. The loop handles one request at a
 * time: it records the method, path with query, content type and body. It then answers with the
 * status and body stored under "VERB path?query" in Answers, or with 404 and "not found" when no
 * key matches. Disposing closes the listener, which ends the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace BrameLor.Tests.Toolkit
{
    /// <summary>
    /// An HttpListener on a free 127.0.0.1 port: records each request and answers from a table of
    /// "VERB path?query" → (status, body).
    /// </summary>
    sealed class LoopbackServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public Dictionary<string, (int status, string body)> Answers { get; } = new Dictionary<string, (int, string)>();
        public List<(string method, string url, string contentType, string body)> Requests { get; } = new List<(string, string, string, string)>();
        public string BaseAddress { get; }

        public LoopbackServer()
        {
            // Binding to port 0 lets the system choose an unused port. The port is read back and
            // released before HttpListener claims it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseAddress = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(BaseAddress);
            _listener.Start();
            Task.Run(Loop);
        }

        async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // After the listener is closed, GetContextAsync throws, and the loop returns
                // instead of faulting.
                try { context = await _listener.GetContextAsync(); }
                catch { return; }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var url = context.Request.Url.PathAndQuery;
                // The request is added to the list while holding a lock on the list itself.
                lock (Requests)
                    Requests.Add((context.Request.HttpMethod, url, context.Request.ContentType, body));

                // A key looks like "GET /api/seltefen/12/produkte/de.test". Method and path with
                // query must match character for character, including the order of query
                // parameters.
                var (status, answer) = Answers.TryGetValue(context.Request.HttpMethod + " " + url, out var a) ? a : (404, "not found");
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
