/*
 * Parses two bytes, a card index and then a card byte; nothing is written.
 */
using System.Collections;

public class MPSC_HO_BCCARD1_INFO : HS_PK_HEADER
{   
	public byte bCardIndex;        // 1byte 
	public byte bCard;        
	
	public MPSC_HO_BCCARD1_INFO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		bCardIndex    = buff[index];
		index++;
		bCard         = buff[index];
		index++;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
