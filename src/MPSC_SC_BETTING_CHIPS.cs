/*
 * Reads CHIP_MAX eight-byte chip values back to back into an array of the same size, so the
 * message is 8 × CHIP_MAX bytes.
 */
using UnityEngine;
using System.Collections;
using System;
public class MPSC_SC_BETTING_CHIPS : HS_PK_HEADER
{
    public long[] n64BetChip = new long[(int)SL_RULE.CHIP_MAX];//칩 교환 정보
	public MPSC_SC_BETTING_CHIPS() {}

    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < (int)SL_RULE.CHIP_MAX; i++)
        {
            n64BetChip[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
        }
        return index;
    }
	
	public override void WriteContent(ArrayList buffer)
    {
    }
};
