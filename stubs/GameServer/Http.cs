// Stand-in of the game's web API and CDN (HTTP), on this machine only.
namespace GameServer
{
    static class Http
    {
        public static int Start(int port) => port;
    }
}
