// Stand-in of the game's game server (TCP: the lobby link and the game link), on this machine only.
namespace GameServer
{
    static class Tcp
    {
        public static int Start(int port) => port;
    }
}
