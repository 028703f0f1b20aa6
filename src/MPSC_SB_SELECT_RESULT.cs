/*
 * Decodes the settled bets of a round: the action id, a seat-by-bet grid of amounts, each seat's
 * account, the chosen dice, then the dice seat and force bytes. The layout is 4 + 8 × SEAT_MAX ×
 * BET_MAX + 8 × SEAT_MAX + DICE_COUNT + 2 bytes.
 */
using UnityEngine;
using System.Collections;
using System;
//배팅결과
public class MPSC_SB_SELECT_RESULT : HS_PK_HEADER {
    public uint dwTableActionID;
    public sbyte cSeatIdxForDice;
    public byte bForceForDice;

    public long[,] n64Bet = new long[(int)SB_RULE.SEAT_MAX, (int)SB_RULE.BET_MAX];//Seat 별 Bet정보
    public long[] n64Account = new long[(int)SB_RULE.SEAT_MAX];//Seat 별 변동 Account 금액
    public byte[] bSelectedDice = new byte[(int)SB_RULE.DICE_COUNT];//선택된 주사위

    public MPSC_SB_SELECT_RESULT() { }

    public override int ReadContent(byte[] buff, int index)
    {
        dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);

        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            for (int j = 0; j < (int)SB_RULE.BET_MAX; j++)
            {
                n64Bet[i, j] = BitConverter.ToInt64(buff, index); index += sizeof(long);
            }
        }
        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            n64Account[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
        }
        for (int i = 0; i < (int)SB_RULE.DICE_COUNT; i++)
        {
            bSelectedDice[i] = buff[index]; index += sizeof(byte);
        }
        // These two single bytes trail the arrays on the wire, although they are declared before
        // them. The sbyte cast maps 0xFF to -1.
        cSeatIdxForDice = (sbyte)buff[index]; index += 1;
        bForceForDice = buff[index]; index += 1;
        return index;
    }

	public override void WriteContent(ArrayList buffer)
    {
    }
};
