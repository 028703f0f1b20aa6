/*
 * Reads a bet prompt as a four-byte table action id followed by BET_MAX eight-byte values into
 * n64ReBet, 4 + 8 × BET_MAX bytes in all. Nothing is written back.
 */
using UnityEngine;
using System.Collections;
using System;
//플레이어의 배팅요청
public class MPSC_SB_SELECT_REQ : HS_PK_HEADER {
    public uint dwTableActionID;  //테이블 액션 ID ...추후 검증에 쓰임
    public long[] n64ReBet = new long[(int)SB_RULE.BET_MAX];

    public MPSC_SB_SELECT_REQ() {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        for (int j = 0; j < (int)SB_RULE.BET_MAX; j++)
        {
            n64ReBet[j] = BitConverter.ToInt64(buff, index); index += sizeof(long);
        }
        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
        // No Use Server
    }

}
