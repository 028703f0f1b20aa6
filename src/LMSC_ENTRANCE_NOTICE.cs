/*
 * Decodes nine bytes: a raw four-byte server address, then a two-byte port and a two-byte table
 * number, then bSINo.
 */
using System;
using System.Collections;

public class LMSC_ENTRANCE_NOTICE : HS_PK_HEADER {
    public UInt16 wPort = 0;
    public UInt16 wTableNo = 0;
    public byte bSINo = 0;
    /// <summary>
    /// Holds the four address bytes exactly as received, because BlockCopy does no byte-order
    /// conversion.
    /// </summary>
    public byte[] dwServerip = new byte[4];//unsigned int

    public LMSC_ENTRANCE_NOTICE() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        Buffer.BlockCopy(buff, index, dwServerip, 0, 4);    index += 4;
        wPort = BitConverter.ToUInt16(buff, index);         index += 2;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;
        bSINo = buff[index];             index++;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
