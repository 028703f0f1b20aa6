/*
 * Decodes another player's bet, the table's per-target bet totals and that player's account, in a
 * fixed layout of 5 + 8 × BET_MAX + 8 bytes.
 */
using UnityEngine;
using System.Collections;
using System;
//다른 플레이어의 배팅 정보
public class MPSC_SB_OTHERSELECT_INFO : HS_PK_HEADER {
    public sbyte cSeatIdx;
    public byte bMoneyType;
    public byte bBetTarget;
    public ushort wBetAmount;
    public long n64Account;

    //전체 Bet 정보
    public long[] n64BetTotal = new long[(int)SB_RULE.BET_MAX];

	public MPSC_SB_OTHERSELECT_INFO() {}

    public override int ReadContent(byte[] buff, int index)
    {
        cSeatIdx = (sbyte)buff[index]; index += 1;
        bMoneyType = buff[index]; index += 1;
        bBetTarget = buff[index]; index += 1;
        wBetAmount = BitConverter.ToUInt16(buff, index); index += 2;
        for (int i = 0; i < (int)SB_RULE.BET_MAX; i++)
        {
            n64BetTotal[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
        }
        // The account comes after the totals on the wire, although it is declared before them.
        // Swapping these reads would misplace both values.
        n64Account = BitConverter.ToInt64(buff, index); index += sizeof(long);
        return index;
    }

	public override void WriteContent(ArrayList buffer)
    {
    }
};
