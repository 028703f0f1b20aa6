/*
 * A 16-byte select response: button flags (4 bytes), the bet amount (8 bytes) and the table action
 * ID (4 bytes), read and written in the same order.
 */
using System.Collections;
using System;
using System.Text;




public class MPCS_HO_SELECT_RES : HS_PK_HEADER
{
	public uint dwBtnFlags;     // 4byte                              
	public long n64Bet;        // 8byte                              
	
	///<summary>
	///MPSC_HO_SELECT_REQ 패킷의 TableActionID값을 복사하여 셋팅한다.
	///</summary>
	public uint dwTableActionID;
	
	public MPCS_HO_SELECT_RES()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		dwBtnFlags    = BitConverter.ToUInt32(buff, index);     index += 4;
		// The bet occupies body offsets 4 to 11, so the action ID starts at offset 12; changing
		// any field size shifts it on both sides.
		n64Bet        = BitConverter.ToInt64(buff, index);      index += 8;
		dwTableActionID     = BitConverter.ToUInt32(buff, index);     index += 4;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.AddRange(BitConverter.GetBytes (dwBtnFlags));
		buffer.AddRange(BitConverter.GetBytes (n64Bet));
		buffer.AddRange(BitConverter.GetBytes (dwTableActionID));
	}
}
