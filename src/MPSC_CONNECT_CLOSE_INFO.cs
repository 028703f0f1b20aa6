/*
 * Receive-only notice holding a single signed seat byte. A raw 0xFF, for example, becomes -1.
 */
using System.Collections;

public class MPSC_CONNECT_CLOSE_INFO : HS_PK_HEADER
{
    public sbyte cSeat;

    public MPSC_CONNECT_CLOSE_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += sizeof(sbyte);
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
