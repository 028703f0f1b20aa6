/*
 * Parses three 8-byte point values and a 4-byte player count, then that many MS_SOCIALBOARD2
 * records, each starting at the previous record's end index.
 */
using System.Collections;
using System;

public class MPSC_SOCIAL_INFO : HS_PK_HEADER
{
	public long n64TablePoint;
	public long n64SocialCurent;
	
	public long n64SocialEnd;
	public int nPlayerCnt;
	public MS_SOCIALBOARD2[] rSocialBoard;
	
	public MPSC_SOCIAL_INFO()
	{
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		n64TablePoint      = BitConverter.ToInt64(buff, index);     index += 8;
		n64SocialCurent      = BitConverter.ToInt64(buff, index);     index += 8;
		n64SocialEnd      = BitConverter.ToInt64(buff, index);     index += 8;
		
		nPlayerCnt       = BitConverter.ToInt32(buff, index);   index += 4;
		
		// Logs the count on every read, before any record is parsed.
		Debug.Log(" MPSC_BG_SOCIAL_INFO nPlayerCnt " + nPlayerCnt);
		
		// A new array sized by the count is built on each read; a count of 0 gives an empty array,
		// and the method then returns just past the count.
		rSocialBoard = new MS_SOCIALBOARD2[nPlayerCnt];
		
		for(int i = 0; i < nPlayerCnt; ++i)
		{
			rSocialBoard[i] = new MS_SOCIALBOARD2();
			index = rSocialBoard[i].ReadContents(buff, index);
		}
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
