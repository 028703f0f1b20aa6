/*
 * Parses a 4-byte player count followed by that many MS_SOCIAL_RESULTBOARD records; each record's
 * ReadContents returns the index where the next one begins.
 */
using System.Collections;
using System;

public class MPSC_SOCIAL_PAYMENT : HS_PK_HEADER
{
	public int nPlayerCnt;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard;
	
	public MPSC_SOCIAL_PAYMENT()
	{
		
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		nPlayerCnt       = BitConverter.ToInt32(buff, index);   index += 4;
		
		// Replaced on every read; with a count of 0 the array is empty and only the 4 count bytes
		// are consumed.
		rSResultBoard = new MS_SOCIAL_RESULTBOARD[nPlayerCnt];
		
		for(int i = 0; i < nPlayerCnt; ++i)
		{
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
