/*
 * Test helpers: LocalServer picks a free loopback port, starts an HttpListener on it and answers
 * requests on a background loop with whatever Status and Body hold at that moment, recording each
 * request under a lock. Dispose closes the listener, which ends the loop. Calls collects the
 * arguments of each handler call and lets an async test await a given number of calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace CalraZo.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that answers every request with Status and Body, and records
    /// each request as "METHOD content-type body".
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public int Status = 200;
        public string Body = "";
        public readonly List<string> Requests = new List<string>();

        public LocalServer()
        {
            // Binding to port 0 lets the OS choose a free port; the probe is stopped straight
            // after so the HttpListener below can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // Serve runs unawaited on the thread pool, so the constructor returns while requests
            // are handled in the background.
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, the pending wait throws and the loop returns
                // here.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    // Requests is filled on the server thread while tests read it, hence the lock;
                    // a null content type concatenates as empty, so a bodyless GET with no content
                    // type would be recorded as "GET" followed by two spaces.
                    lock (Requests)
                        Requests.Add(context.Request.HttpMethod + " " + context.Request.ContentType + " " + reader.ReadToEnd());
                }
                // Status and Body are read per request, so a test may change them between calls.
                byte[] bytes = Encoding.UTF8.GetBytes(Body);
                context.Response.StatusCode = Status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>Records what a NetOperCompletedEventHandler is handed.</summary>
    sealed class Calls
    {
        public readonly List<(object Sender, object E, string S)> List = new List<(object, object, string)>();
        private readonly SemaphoreSlim signal = new SemaphoreSlim(0);

        public void Handler(object sender, object e, string s)
        {
            lock (List)
                List.Add((sender, e, s));
            signal.Release();
        }

        /// <summary>
        /// Each handler call releases the semaphore once, so this waits for count further calls,
        /// each within ten seconds; calls already consumed by an earlier WaitFor are not counted
        /// again.
        /// </summary>
        public async Task WaitFor(int count)
        {
            for (int i = 0; i < count; i++)
                Assert.True(await signal.WaitAsync(10000), "the handler was not called in time");
        }
    }
}
