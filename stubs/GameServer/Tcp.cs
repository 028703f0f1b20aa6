// Stand-in of the game's game server (TCP: the lobby link and the game link), on this machine only.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    static class Tcp
    {
        // Listens on 127.0.0.1 (0 = a free port) and returns the bound port; each connection is a
        // Link on its own thread: the lobby link, or a game link once it asks for a game.
        public static int Start(int port)
        {
            Console.SetOut(new Quiet(Console.Out));
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Socket s = listener.AcceptSocket();
                    s.NoDelay = true;
                    new Thread(new Link(s).Run) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }
}
