/*
 * Decodes the end-of-round result for every seat as consecutive per-field blocks rather than
 * per-seat records. The order is all accounts, all gains, the seat-by-bet win grid, the relay
 * counts and finally the hot player seat, 17 × SEAT_MAX + SEAT_MAX × BET_MAX + 1 bytes in total.
 */
using UnityEngine;
using System.Collections;
using System;
//게임 결과
public class MPSC_SB_RESULT_INFO : HS_PK_HEADER {
    public sbyte cHotPlayerSeatIdx;
    public long[] n64Account = new long[(int)SB_RULE.SEAT_MAX];  
    public long[] n64GainMoney = new long[(int)SB_RULE.SEAT_MAX];//실제 딴 돈
    public byte[,] bBetPotWin = new byte[(int)SB_RULE.SEAT_MAX, (int)SB_RULE.BET_MAX];
    public byte[] bWinRelayCnt = new byte[(int)SB_RULE.SEAT_MAX];

	public MPSC_SB_RESULT_INFO() {}

    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            n64Account[i] = BitConverter.ToInt64(buff, index);
            index += sizeof(long);
        }
        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            n64GainMoney[i] = BitConverter.ToInt64(buff, index);
            index += sizeof(long);
        }
        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            for (int j = 0; j < (int)SB_RULE.BET_MAX; j++)
            {
                // The grid is row-major: the byte for seat i and bet j sits at i × BET_MAX + j
                // within this block.
                bBetPotWin[i, j] = buff[index];
                index += sizeof(byte);
            }
        }
        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            bWinRelayCnt[i] = buff[index];
            index += sizeof(byte);
        }
        // Read last, although declared first. The sbyte cast turns 0x80–0xFF into negative values,
        // so 0xFF becomes -1.
        cHotPlayerSeatIdx = (sbyte)buff[index];
        index += 1;
        return index;
    }

	public override void WriteContent(ArrayList buffer)
    {
    }
};
