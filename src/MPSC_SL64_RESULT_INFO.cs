/*
 * Incoming spin result of variable length. A 23-byte fixed part comes first: index, result count,
 * four gauge bytes, free-spin count, account, changed flag and action ID. The count byte then
 * sizes both the result records and the mark grid that follow.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL64_RESULT_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	
	public byte bResultCnt;
	public byte[] bFreeSpin_Gauge = new byte[4];
	public byte bFreeSpin_Count;
	
	public long n64Account;
	public byte bAccountChanged;
	
	public uint  dwTableActionID;
	
	public MS_SL64_RESULT[] sl64ResultData;
	public byte[,] bSelectedMarks;
	
	public MPSC_SL64_RESULT_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
        
        bResultCnt = buff[index++];
        for (int i = 0; i < 4; i++)
        {
		    bFreeSpin_Gauge[i] = buff[index++];
        }
		bFreeSpin_Count = buff[index++];
        
		n64Account = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		bAccountChanged = buff[index++];
		
		dwTableActionID = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		sl64ResultData = new MS_SL64_RESULT[bResultCnt];
		for (int i = 0; i < sl64ResultData.Length; i++)
		{
			sl64ResultData[i] = new MS_SL64_RESULT();
			// Each record's ReadContent returns the offset where the next record, or the mark
			// grid, starts.
			index = sl64ResultData[i].ReadContent(buff, index);
		}
		
		// Marks are 5 rows of 3 per result, read row by row. With a count of 2 that is a 5×6 grid
		// of 30 bytes; with a count of 0 both arrays are empty and nothing more is read.
		bSelectedMarks = new byte[5, 3 * bResultCnt];
		for (int rel = 0; rel < 5; rel++)
		{
			for (int i = 0; i < 3 * bResultCnt; i++)
			{
				bSelectedMarks[rel, i] = buff[index];
				index++;
			}
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
