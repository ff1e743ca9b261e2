using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Jaltelio.Common.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that answers every request with the status and body a test gives
    /// and records what it received. The next LateNext requests are answered a second late, each on
    /// its own thread, so a caller's timeout or retry can be seen.
    /// </summary>
    internal sealed class LocalServer : IDisposable
    {
        public const string Url = "http://127.0.0.1:5081/";

        public class Received
        {
            public string Method;
            public string Url;
            public NameValueCollection Headers;
            public byte[] Body;

            public string Text => Encoding.UTF8.GetString(Body);
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Received> requests = new List<Received>();

        public int Status;
        public string Body;
        public int LateNext;

        static LocalServer()
        {
            // Mono keeps a connection slot taken after a request times out, and two slots are the
            // default for a host.
            ServicePointManager.DefaultConnectionLimit = 50;
        }

        public LocalServer(int status = 200, string body = "")
        {
            Status = status;
            Body = body;
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public Received Last
        {
            get { lock (requests) return requests[requests.Count - 1]; }
        }

        private void Serve()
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
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                lock (requests)
                {
                    requests.Add(new Received
                    {
                        Method = context.Request.HttpMethod,
                        Url = context.Request.RawUrl,
                        Headers = context.Request.Headers,
                        Body = body.ToArray()
                    });
                }
                var late = LateNext > 0;
                if (late)
                    LateNext--;
                ThreadPool.QueueUserWorkItem(_ => Answer(context, late));
            }
        }

        private void Answer(HttpListenerContext context, bool late)
        {
            if (late)
                Thread.Sleep(1000);
            try
            {
                var answer = Encoding.UTF8.GetBytes(Body);
                context.Response.StatusCode = Status;
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The caller stopped waiting.
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
