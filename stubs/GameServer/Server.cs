// Stand-in for the game's server: a plain HTTP server on 127.0.0.1 that reads each request (Request.cs), finds the
// reply that answers it (Dispatcher.cs, Replies/) and sends that reply, built from the player's world (World.cs).
// Requests are answered one at a time, in the order they arrive.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dispatcher dispatcher = new Dispatcher();
        readonly Task loop;

        public World World { get; }
        public Keys Keys { get; } = new Keys();
        /// <summary>The address to give the client (GAME_SERVER), ending in '/'.</summary>
        public string Address { get; }
        /// <summary>Where each request and its answer are logged (one line each).</summary>
        public TextWriter Log { get; set; } = Console.Out;

        Server(int port, World world)
        {
            World = world;
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            loop = Task.Run(Serve);
        }

        /// <summary>Starts the stand-in on the port (0: a free one) with the world read from the file (null: the
        /// shipped world.json).</summary>
        public static Server Start(int port, string worldPath = null)
        {
            return new Server(port == 0 ? FreePort() : port, World.Load(worldPath ?? World.DefaultPath));
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) when (!listener.IsListening) { return; }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try { Answer(context); }
                catch (Exception e) { Write("error: " + e.Message); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            int status = 200;
            byte[] body;
            string contentType = "text/xml; charset=utf-8", what;
            Request request = null;
            try
            {
                request = Request.Read(this, context.Request);
                Reply reply = dispatcher.Find(request);
                object answer = reply == null ? null : reply.Answer(request, World);
                what = reply == null ? "no reply" : reply.Name;
                if (answer == null)
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("no reply");
                    contentType = "text/plain; charset=utf-8";
                }
                else if (answer is byte[] bytes)
                {
                    body = bytes;
                    contentType = "application/octet-stream";
                }
                else
                {
                    body = Encoding.UTF8.GetBytes(answer is XElement xml ? xml.ToString(SaveOptions.DisableFormatting) : answer.ToString());
                    if (!(answer is XElement)) contentType = "text/plain; charset=utf-8";
                }
            }
            catch (Exception e)
            {
                status = 500;
                what = "error: " + e.Message;
                body = Encoding.UTF8.GetBytes(e.Message);
                contentType = "text/plain; charset=utf-8";
            }
            Write(context.Request.HttpMethod + " /" + (request == null ? context.Request.Url.AbsolutePath.TrimStart('/') : request.Path) +
                  (request == null || request.Fields.Count == 0 ? "" : " [" + string.Join(", ", request.Fields.Keys) + "]") +
                  (request == null || request.Files.Count == 0 ? "" : " files [" + string.Join(", ", request.Files.Select(f => f.Key + " " + f.Value.Length + " bytes")) + "]") +
                  " -> " + status + " " + what);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        void Write(string line)
        {
            TextWriter log = Log;
            if (log == null) return;
            lock (log) log.WriteLine(line);
        }

        public void Dispose()
        {
            if (!listener.IsListening) return;
            listener.Stop();
            listener.Close();
            try { loop.Wait(TimeSpan.FromSeconds(5)); } catch (AggregateException) { }
        }
    }
}
