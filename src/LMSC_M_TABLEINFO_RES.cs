/*
 * Parses an 8-byte body: four raw address bytes copied as they arrive into dwServerip, then a
 * 16-bit port and a 16-bit table number.
 */
using UnityEngine;
using System.Collections;

public class LMSC_M_TABLEINFO_RES : HS_PK_HEADER
{
    /// <summary>
    /// Allocated once with four bytes; each read overwrites the same array.
    /// </summary>
    public byte[] dwServerip = new byte[4];
    public ushort wPort;
    public ushort wTableNo;
   
    public LMSC_M_TABLEINFO_RES()
	{

	}
	public override int ReadContent(byte[] buff, int index)
	{
        System.Buffer.BlockCopy(buff, index, dwServerip, 0, (4));  index += 4;
        Debug.Log("Robin Classic Slot Go Room In Test : " + dwServerip);
        this.wPort = System.BitConverter.ToUInt16(buff, index); index += 2;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;

        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
