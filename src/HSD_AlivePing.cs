/*
 * Keep-alive packet whose constructor stamps the system and alive-ping codes from FPPacket_LSMC,
 * so only the header goes on the wire.
 */
using System.Collections;

public class HSD_AlivePing : HS_PK_HEADER
{
    public HSD_AlivePing()
    {
        HWord = FPPacket_LSMC.HSD_PK_SYSTEM;
        LWord = FPPacket_LSMC.HSD_PK_ALIVE_PING;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {}       

}
