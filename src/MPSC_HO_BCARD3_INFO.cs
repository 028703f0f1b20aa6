/*
 * Parses three card bytes, one per card, into bCard; the array is allocated once per object and
 * overwritten on each read.
 */
using System.Collections;

public class MPSC_HO_BCARD3_INFO : HS_PK_HEADER
{
	public byte[] bCard = new byte[3];   // 3*1byte           
	
	public MPSC_HO_BCARD3_INFO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		for (int i=0; i<3; i++)
		{
			bCard[i]    = buff[index];
			index++;
		}    
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
