/*
 * Parses a seat byte followed by a card-hand record whose length HGS_HO_CARDHAND.ReadContents
 * decides; the returned index lands after that record.
 */
using System.Collections;

public class MPSC_HO_CARDHAND_INFO : HS_PK_HEADER
{
	public sbyte cSeat;     // 1byte                              
	public HGS_HO_CARDHAND rCardHand  = new HGS_HO_CARDHAND();  // 타입별 가변크기. see ho_def.h
	
	public MPSC_HO_CARDHAND_INFO()
	{}
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat = (sbyte)buff[index];
		index++;
		index   = rCardHand.ReadContents( buff, index );
				
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
