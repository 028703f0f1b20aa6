/*
 * Reads a four-byte social index followed by one result board per seat. Each board parses itself
 * and returns the index where the next one starts.
 */
using UnityEngine;
using System.Collections;
using System;

public class MPSC_SB_POINT_PAYMENT : HS_PK_HEADER
{
    public int nSocialIndex;//소셜 번호

    public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[(int)SB_RULE.SEAT_MAX];
    public MPSC_SB_POINT_PAYMENT() { }

    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex = BitConverter.ToInt32(buff, index);
        index += sizeof(int);

        for (int d = 0; d < (int)SB_RULE.SEAT_MAX; d++)
        {
            // A new board is created on every read, replacing whatever the array held before.
            rSResultBoard[d] = new MS_SOCIAL_RESULTBOARD();
            index = rSResultBoard[d].ReadContents(buff, index);
        }
        return index;
    }
    public override void WriteContent(ArrayList buffer) //저장시킬 버퍼
    {

    }
}
