// Stand-in of the game's servers, which can't be had here: its web API and CDN (HTTP) and its game server (TCP: the lobby link and the game link), on this machine only.
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
    public static class Server
    {
        public static int HttpPort { get; private set; }
        public static int TcpPort { get; private set; }

        // Starts both sides on 127.0.0.1 (a port of 0 takes a free one) and returns at once.
        public static void Start(int httpPort, int tcpPort)
        {
            TcpPort = Tcp.Start(tcpPort);
            HttpPort = Http.Start(httpPort);
        }

        // One line per request answered.
        public static void Log(string line)
        {
            lock (typeof(Server)) Console.WriteLine("[server] " + line);
        }
    }

    static class Program
    {
        // dotnet run --project stubs/GameServer -- [http-port] [tcp-port]
        static void Main(string[] args)
        {
            Server.Start(args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8080,
                         args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 9000);
            Server.Log("web API and CDN on http://127.0.0.1:" + Server.HttpPort + ", game server on 127.0.0.1:" + Server.TcpPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
