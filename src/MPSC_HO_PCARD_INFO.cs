/*
 * Parses a seat byte and one HGS_HO_PCARD record; the record's ReadContents decides how many bytes
 * follow the seat, and the returned index reflects that.
 */
using System.Collections;

public class MPSC_HO_PCARD_INFO : HS_PK_HEADER
{
	public sbyte cSeat;     // 1byte                              
	public HGS_HO_PCARD rPCard  = new HGS_HO_PCARD();  // 타입별 가변크기. see ho_def.h
	
	public MPSC_HO_PCARD_INFO()
	{}
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat   = (sbyte)buff[index];
		index++;
		index   = rPCard.ReadContents( buff, index);
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
