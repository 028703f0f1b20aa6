/*
 * Parses a two-byte body holding a port number as an unsigned 16-bit value in host byte order.
 */
using UnityEngine;
using System.Collections;

public class LMSC_M_INITIALIZE_INFO : HS_PK_HEADER
{
    public ushort wNewPort;
   
    public LMSC_M_INITIALIZE_INFO()
	{

	}
	public override int ReadContent(byte[] buff, int index)
	{
       
        this.wNewPort = System.BitConverter.ToUInt16(buff, index); index += 2;
      
        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
