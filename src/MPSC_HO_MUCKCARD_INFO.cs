/*
 * Parses nine consecutive HGS_HO_PCARD records into rPCardInfo, passing the index through each
 * record's ReadContents; WriteContent sends nothing.
 */
using System.Collections;

public class MPSC_HO_MUCKCARD_INFO : HS_PK_HEADER
{
	public HGS_HO_PCARD[] rPCardInfo = new HGS_HO_PCARD[9];
	
	public MPSC_HO_MUCKCARD_INFO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		for (int i=0; i<9; i++)
		{
			rPCardInfo[i] = new HGS_HO_PCARD();
			index = rPCardInfo[i].ReadContents( buff, index );
		}
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
