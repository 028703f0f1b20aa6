/*
 * Parses a buddy list: one count byte, then that many buddy records. Each record is parsed by its
 * own ReadContents, which returns the index where the next record starts.
 */
using UnityEngine;
using System.Collections;

public class LMSC_BUDDYLIST_RES : HS_PK_HEADER
{
    public byte bBuddyCnt; //region 버디 길이
	public MS_BuddyInfo[]  rBuddyInfos;
      
    public LMSC_BUDDYLIST_RES()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		this.bBuddyCnt = buff[index]; index+=1;  //region 버디 길이

		// With a count of zero the array is not allocated, and the index stops one byte past the
		// start.
		if (0 < this.bBuddyCnt)
		{
			this.rBuddyInfos = new MS_BuddyInfo[this.bBuddyCnt];
			for (int i = 0; i < bBuddyCnt; i++)
			{
				this.rBuddyInfos[i] = new MS_BuddyInfo ();
				index = this.rBuddyInfos[i].ReadContents (buff, index);
			}
		}
        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
