/// <summary>
/// NetworkManager's connection ids: the game server's is 1 (isGameNetConnected reads networker 1).
/// </summary>
public class PACKET_TYPE
{
    public const int GAME = 1;
}
