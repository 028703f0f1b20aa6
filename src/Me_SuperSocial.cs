/// <summary>
/// How a Vegas request travels: over the game connection.
/// </summary>
public class Me_SuperSocial
{
    public enum SC_PACKET_TYPE
    {
        SC_TCP = 0,
    }
}
