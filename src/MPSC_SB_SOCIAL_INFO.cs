/*
 * Reads a four-byte social index, an eight-byte table point and then SEAT_MAX social boards. Each
 * board is newly created and advances the index by however many bytes it consumes.
 */
using UnityEngine;
using System.Collections;
using System;

public class MPSC_SB_SOCIAL_INFO : HS_PK_HEADER
{
    public int nSocialIndex;
    public long n64TablePoint;

    public MS_SOCIALBOARD[] rSocialBoard = new MS_SOCIALBOARD[(int)SB_RULE.SEAT_MAX];

    public MPSC_SB_SOCIAL_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex = BitConverter.ToInt32(buff, index);
        index += sizeof(int);
        n64TablePoint = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        for (int d = 0; d < (int)SB_RULE.SEAT_MAX; d++)
        {
            rSocialBoard[d] = new MS_SOCIALBOARD();
            // The assignment matters: without it, the next board would reread the same bytes.
            index = rSocialBoard[d].ReadContents(buff, index);
        }
        return index;
    }
    public override void WriteContent(ArrayList buffer) //저장시킬 버퍼
    {
    }
}
