/// <summary>
/// The Blazing machine's protocol ids (FPPacketSL88): its high word and its spin request.
/// </summary>
public class PACKETID
{
    public enum HW
    {
        CASINO = FPPacketSL88.HPD_SL88,
    }

    public enum LW
    {
        SELECT = FPPacketSL88.MPCS_SL88_SELECT_REQ_TAG,
    }
}
