using System.Collections;

/// <summary>
/// Keep-alive packet with no body. Its HWord 0xFF00 is not in the FPPacket table.
/// </summary>
public class HSD_AlivePing : HS_PK_HEADER
{
    public HSD_AlivePing()
    {
        HWord = 0xFF00;
        LWord = 0x0000;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {}       

}
