/// <summary>
/// The Kitties machine's protocol ids (FPPacketSL87): the game's high word and its requests.
/// </summary>
public class ProtocolGame
{
    public enum SL87_PROTOCOL
    {
        SL87_PRO = FPPacketSL87.HPD_SL87,
    }

    public enum SL87_PRO
    {
        SELECT_REQ = FPPacketSL87.MPCS_SL87_SELECT_REQ_TAG,
    }
}
