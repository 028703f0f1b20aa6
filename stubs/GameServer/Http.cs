// Stand-in of the game's web API and CDN (HTTP), on this machine only: routes each request to the CDN's files or the API's endpoints and logs one line for it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    static class Http
    {
        // This stand-in's own address, which Initialize hands out as the CDN's.
        public static string Base { get; private set; }

        public static int Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Base = "http://127.0.0.1:" + port;
            Cdn.Build();
            var listener = new HttpListener();
            listener.Prefixes.Add(Base + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext c = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(c));
                }
            }) { IsBackground = true }.Start();
            return port;
        }

        // An answer: its status, body and the short word the log line gives for it.
        public class Answer
        {
            public int Status = 200;
            public byte[] Body;
            public string Word;

            public Answer(string text, string word) { Body = Encoding.UTF8.GetBytes(text); Word = word; }
            public Answer(byte[] body, string word) { Body = body; Word = word; }
            public static Answer NotFound() => new Answer("", "not found") { Status = 404 };
        }

        static void Serve(HttpListenerContext c)
        {
            string method = c.Request.HttpMethod, path = c.Request.Url.AbsolutePath;
            Answer a;
            try
            {
                string body;
                using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                if (path == "/nd.txt") a = new Answer("{\"p\":\"" + Base + "\",\"s\":\"" + Base + "\"}", "api addresses");
                else if (path.StartsWith(Cdn.Root, StringComparison.Ordinal)) a = Cdn.Get(path.Substring(Cdn.Root.Length));
                else if (path.StartsWith(Api.Root, StringComparison.Ordinal)) a = Api.Call(path.Substring(Api.Root.Length), body);
                else a = Answer.NotFound();
            }
            catch (Exception e)
            {
                a = new Answer(e.Message, "error " + e.GetType().Name) { Status = 500 };
            }
            c.Response.StatusCode = a.Status;
            c.Response.ContentLength64 = a.Body.Length;
            c.Response.OutputStream.Write(a.Body, 0, a.Body.Length);
            c.Response.Close();
            Server.Log(method + " " + path + " -> " + a.Status + " " + a.Word);
        }
    }
}
