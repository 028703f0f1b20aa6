/*
 * Decodes the full table snapshot in one pass. The fields are the table and social ids, stage and
 * blind step, the caller's seat, account, points and timers, then the play state, dice, per-seat
 * data, bet grid, relay counts, hot player and dice history. The fixed part before the dice is 38
 * bytes. The seat and history entries are read by their own types, so every field after the first
 * seat record sits at an offset that depends on what those records consume. Reordering any read
 * shifts all later fields.
 */
using UnityEngine;
using System.Collections;
using System;
//테이블 정보
public class MPSC_SB_TABLE_INFO : HS_PK_HEADER {
	public uint dwTableNo;
    public int nSocialIndex;//소셜 번호
	public uint dwStageNo;//블라인드 레벨 계산
    public byte bBlindStep;  //블라인드 단계...최대 단계는 200
    public sbyte cSeat;
    public long n64DBAccount;//로그인 한 DB상의 계정
    public long n64TablePoint;//테이블 소셜 포인트
    public ushort wTimeForSocial;//다시 교체하기 타임
    public byte bTime;//남은 시간

    //테이블 Play관련
    public uint dwTableState;//테이블 상태 정보( BIT FLAG 조합 )
    public sbyte cSeatIdxForDice;
    public byte[] bDice = new byte[(int)SB_RULE.DICE_COUNT];//선택된 주사위
    public byte bForceForDice;

    public MS_SeatData[] rSeatData = new MS_SeatData[(int)SB_RULE.SEAT_MAX];//플레이어 수만큼
    //핫 플레이어 정보
    public sbyte cHotPlayerSeatIdx;
    public long[,] rPlayerBet = new long[(int)SB_RULE.SEAT_MAX, (int)SB_RULE.BET_MAX];
    public byte[] bWinRelayCnt = new byte[(int)SB_RULE.SEAT_MAX];

    public HGS_SB_DiceHistory[] rHistroy = new HGS_SB_DiceHistory[(int)SB_RULE.GAME_HISTORY_MAX];

    public MPSC_SB_TABLE_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        nSocialIndex = BitConverter.ToInt32(buff, index); index += sizeof(int);//소셜 번호
        dwStageNo = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        bBlindStep = buff[index]; index += sizeof(byte);
        cSeat = (sbyte)buff[index]; index += sizeof(byte);
        n64DBAccount = BitConverter.ToInt64(buff, index); index += sizeof(long);
        n64TablePoint = BitConverter.ToInt64(buff, index); index += sizeof(long);
        wTimeForSocial = BitConverter.ToUInt16(buff, index); index += sizeof(ushort);
        bTime = buff[index]; index += sizeof(byte);//남은 시간

        dwTableState = BitConverter.ToUInt32(buff, index); index += sizeof(uint);//테이블 상태 정보( BIT FLAG 조합 )
        // Sign-extending cast, so the byte 0xFF is stored as -1.
        cSeatIdxForDice = (sbyte)buff[index]; index += sizeof(byte);
        for (int d = 0; d < (int)SB_RULE.DICE_COUNT; d++)
        {
            bDice[d] = buff[index]; index += sizeof(byte);//주사위 
        }
        bForceForDice = buff[index]; index += sizeof(byte);

        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            // Each seat record is allocated anew and returns the index just past its own bytes.
            rSeatData[i] = new MS_SeatData();
            index = rSeatData[i].ReadContents(buff, index);
        }

        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            for (int j = 0; j < (int)SB_RULE.BET_MAX; j++)
            {
                // The block is seat-major: the amount for seat i and bet j is the (i × BET_MAX +
                // j)-th eight-byte value.
                rPlayerBet[i, j] = BitConverter.ToInt64(buff, index); index += sizeof(long);
            }
        }
        for (int d = 0; d < (int)SB_RULE.SEAT_MAX; d++)
        {
            bWinRelayCnt[d] = buff[index]; index += sizeof(byte);
        }
        cHotPlayerSeatIdx = (sbyte)buff[index]; index += 1;

        // GAME_HISTORY_MAX history entries close the message.
        for (int d = 0; d < (int)SB_RULE.GAME_HISTORY_MAX; d++)
        {
            rHistroy[d] = new HGS_SB_DiceHistory();
            index = rHistroy[d].ReadContents(buff, index);
        }

        return index;
    }
	
	public override void WriteContent(ArrayList buffer)
    {
    }
};
