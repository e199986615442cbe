// Stand-in for the game's data-storage server and for Photon's server, which can't be had here:
// one HTTP server on one port. POST api/<name> answers the data-storage calls of DataStorgeAPI.cs
// in plain text; POST photon/<op> is the relay that the Photon stand-in (stubs/Photon) talks to.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace StandIn
{
    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        public readonly DataStorage Storage;
        public readonly Relay Relay = new Relay();
        public string Url { get; private set; }

        /// <summary>Users are kept in usersFile; the keys are the ones Config.cs sends by default.</summary>
        public Server(string usersFile, string appKey = "YOUR_AUTHENTICATION_KEY", string gameKey = "YOUR_GAME_KEY")
        {
            Storage = new DataStorage(usersFile, appKey, gameKey);
        }

        public void Start(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            string body, answer, path = context.Request.Url.AbsolutePath.Trim('/');
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            try
            {
                lock (gate)
                {
                    if (path.StartsWith("api/"))
                        answer = Storage.Handle(path.Substring(4), HttpUtility.ParseQueryString(body));
                    else if (path.StartsWith("photon/"))
                        answer = Relay.Handle(path.Substring(7), JsonNode.Parse(body).AsObject()).ToJsonString();
                    else
                        answer = null;
                }
                context.Response.StatusCode = answer == null ? 404 : 200;
            }
            catch (Exception e)
            {
                answer = e.Message;
                context.Response.StatusCode = 500;
            }
            var bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
