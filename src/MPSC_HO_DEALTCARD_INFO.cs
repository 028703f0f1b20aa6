/*
 * Parses nine HGS_HO_PCARD records back to back, each starting where the previous ended; every
 * read replaces all nine slots with new records.
 */
using System.Collections;

public class MPSC_HO_DEALTCARD_INFO : HS_PK_HEADER
{
	public HGS_HO_PCARD[] rPCard = new HGS_HO_PCARD[9];
	
	public MPSC_HO_DEALTCARD_INFO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		for (int i=0; i<9; i++)
		{
			rPCard[i] = new HGS_HO_PCARD();
			index = rPCard[i].ReadContents( buff, index );
		}
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
