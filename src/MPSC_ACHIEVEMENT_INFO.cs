/*
 * Parses an incoming achievement notice: share-type and seat bytes, a 4-byte extra value, two
 * 8-byte rewards, then a 33-byte ASCII share key. That totals 55 bytes. WriteContent sends
 * nothing.
 */
using System;
using System.Collections;


// 쪽지 창에서 네이티브 공유 정보를 가져옴.
public class MPSC_ACHIEVEMENT_INFO : HS_PK_HEADER
{	
	public byte bShareType;
	public sbyte cSeatIdx;
	public int nExtraData;
	public long n64AchievementReward1;
	public long n64AchievementReward2;
	
	public string szShareKey;
	
	public MPSC_ACHIEVEMENT_INFO()
	{
		
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		bShareType = buff[index]; index += 1;
		cSeatIdx = (sbyte)buff[index]; index += 1;
		nExtraData = BitConverter.ToInt32(buff, index);				index += 4;
		
		n64AchievementReward1 = BitConverter.ToInt64(buff, index); index += 8;	// WIN or LEVEL UP
		n64AchievementReward2 = BitConverter.ToInt64(buff, index); index += 8; // LEVEL UP Friend
		
		// The key field always takes 33 bytes on the wire, whatever the string's length, so the
		// index moves by exactly 33.
		szShareKey = ReadASCIIArray(buff, index, 33);
		index += 33;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		
	}
}
