using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using syviTia;

/// <summary>
/// Outgoing writes use the same 9-byte order that reads use: type(1), code(4), HWord(2), LWord(2).
/// </summary>
public class MPBT_SYS_ERROR : HS_PK_HEADER
{
    public enum Type
    {
        eSE_DISCONNECT = 0,
        eSE_DISPLAY	= 1,	
    }

    public byte bType;       
    public uint dwCode;
    public ushort wHWord;
    public ushort wLWord;

    public MPBT_SYS_ERROR() { }

    /// <summary>
    /// 읽어들인다.
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    public override int ReadContent(byte[] buff, int index)
    {
        bType = buff[index];
        index += sizeof(byte);

        dwCode = BitConverter.ToUInt32(buff, index);
        index += sizeof(uint);

        // wHWord and wLWord identify the packet the error refers to. They are separate from this
        // packet's own header words.
        wHWord = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);

        wLWord = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bType);

        buffer.AddRange(BitConverter.GetBytes(dwCode));

        buffer.AddRange(BitConverter.GetBytes(wHWord));
        buffer.AddRange(BitConverter.GetBytes(wLWord));
    }
}
