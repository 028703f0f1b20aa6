/*
 * Parses nine 4-byte unsigned values into dwSpeedBtn, 36 bytes in all, reusing the array allocated
 * with the object.
 */
using System;
using System.Collections;

public class MPSC_HO_SPEEDBTN_INFO : HS_PK_HEADER
{
	public uint[] dwSpeedBtn = new uint[9];     //9*4=  36byte                   
	
	public MPSC_HO_SPEEDBTN_INFO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		for (int i=0; i<9; i++)
		{
			dwSpeedBtn[i] = BitConverter.ToUInt32(buff, index);     index += 4;
		}
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
