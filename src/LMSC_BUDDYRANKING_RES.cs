/*
 * Parses one page of a buddy ranking: a page number byte, a count byte, then that many buddy
 * records read back to back. The returned index is just past the last record, or 2 bytes on when
 * the count is zero.
 */
using UnityEngine;
using System.Collections;

public class LMSC_BUDDYRANKING_RES : HS_PK_HEADER
{
    public byte bPageNo; //페이지번호
    public byte bBuddyCnt; //region 버디 길이
    public MS_BuddyInfo[] rBuddyInfos;

    public LMSC_BUDDYRANKING_RES()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        this.bPageNo = buff[index]; index += 1;
        this.bBuddyCnt = buff[index]; index += 1;  //region 버디 길이

        // With a zero count rBuddyInfos is not assigned by this read.
        if (0 < this.bBuddyCnt)
        {
            this.rBuddyInfos = new MS_BuddyInfo[this.bBuddyCnt];
            for (int i = 0; i < bBuddyCnt; i++)
            {
                this.rBuddyInfos[i] = new MS_BuddyInfo();
                index = this.rBuddyInfos[i].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
