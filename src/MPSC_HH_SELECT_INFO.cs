/*
 * Parses a 30-byte notice of a seat's action: action type and seat bytes, then the 8-byte account,
 * 4-byte button flags, 8-byte bet and 8-byte top stakes.
 */
using System.Collections;
using System;

public class MPSC_HH_SELECT_INFO : HS_PK_HEADER
{
	/// <summary>
	/// Members take implicit values 0 through 4 in declaration order, as the trailing comments
	/// list; inserting a member shifts every value after it.
	/// </summary>
	public enum Type
	{
		eSELECT_BY_USER,			// 0:  사용자 액션.
		eSELECT_BY_CLOSE_REQUEST,	// 1:  플레이 종료 버튼 사용.
		eSELECT_BY_KICKOUT,   	 	// 2:  강제 종료.
		eSELECT_BY_TIMEOUT,   	 	// 3:  타임 아웃.
		eSELECT_BY_SITOUT,  		// 4:  잠시 쉬기 버튼.
	};
	
	
	public Byte bActionType;
	public sbyte cSeat;
	public long n64Account;
	public uint dwBtnFlags;
	public long n64Bet;
	public long n64TopStakes;

	
	public MPSC_HH_SELECT_INFO()
	{}
	
	public override int ReadContent( byte[] buff, int index )
	{
		bActionType      = buff[index];     index += 1;
		cSeat            = (sbyte)buff[index];     index += 1;
		n64Account       = BitConverter.ToInt64(buff, index);     index += 8;
		dwBtnFlags       = BitConverter.ToUInt32(buff, index);     index += 4;
		n64Bet           = BitConverter.ToInt64(buff, index);     index += 8;
		n64TopStakes     = BitConverter.ToInt64(buff, index);     index += 8;
		
		return index;
	}
	
	/// <summary>
	/// Sends nothing; this packet is only parsed.
	/// </summary>
	public override void WriteContent( ArrayList buffer )
	{
	}
	
}
