using System.Collections;
using System;

public class MPSC_SOCIAL_CHANGE : HS_PK_HEADER
{
	public int nUserNo;
	public long n64SocialPoint;
	public long n64TablePoint;
	public long n64EXValue;
	
	public MPSC_SOCIAL_CHANGE()
	{
		
	}
	
	/// <summary>
	/// Fixed 28-byte payload: a 4-byte user number, then three 8-byte values.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		nUserNo      = BitConverter.ToInt32(buff, index);     index += 4;
		
		// 사용자가 그룹을 구성하는 전체 유저에 대한 기여도
		// 유저가 진 경우, 기여도가 음수일 수 있다.
		n64SocialPoint      = BitConverter.ToInt64(buff, index);     index += 8;
		
		// 개인 기여도(그래프)
		n64TablePoint      = BitConverter.ToInt64(buff, index);     index += 8;
		
		// 추가 그래프, 서버 레벨 사용, 클라는 일단 무시
		n64EXValue      = BitConverter.ToInt64(buff, index);     index += 8;
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
