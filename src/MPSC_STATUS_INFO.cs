/*
 * Receive-only status notice: a 1-byte type selecting the meaning, followed by an 8-byte signed
 * data value. ePAYMENT_END is the only named type.
 */
using System;
using System.Collections;

public class MPSC_STATUS_INFO : HS_PK_HEADER
{
    public enum PAY_MENT_STATUS
    {
        ePAYMENT_END = 0x00,   // 유료 결제가 끝
    }

    public byte bType;       
    public Int64 n64Data;     

    public MPSC_STATUS_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        bType = buff[index];
        index += sizeof(byte);
        n64Data = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }


    public override void WriteContent(ArrayList buffer) { }
}
