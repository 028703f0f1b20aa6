/*
 * Decodes the table's fixed options as a 69-byte message: three option bytes, the minimum and
 * maximum bet, five chip values, the social limit time, the share reward and four timing bytes.
 */
using UnityEngine;
using System.Collections;
using System;
//테이블 옵션
public class MPSC_SB_TABLE_OPTION : HS_PK_HEADER {
    public byte bMaxPlayer;
    public byte bGameType;      //타이쿤 52 매치면 슬롯 64
    public byte bOptionType;    //일반 PLAY 또는 테스트
    public long n64MinBet;
    public long n64MaxBet;
    public ushort wSocialLimitTime;//소설창이 자동으로 넘어가는 시간
    public uint dwShareReward;//소설창을 공유했을 때 보상
    public byte bSelectTime;//턴 시간
    public byte bLockTime;//주사위 굴리는 연출 시간
    public byte bSelectTimeForDice;//조작시 제한시간
    public byte bExtraTimeForDice;//조작시 상태
    public long[] n64BetChip = new long[5];//칩 교환 정보
	public MPSC_SB_TABLE_OPTION() {}

    public override int ReadContent(byte[] buff, int index)
    {
        bMaxPlayer = buff[index];
        index += 1;
        bGameType = buff[index];
        index += 1;
        bOptionType = buff[index];
        index += 1;
        n64MinBet = BitConverter.ToInt64(buff, index); index += sizeof(long);
        n64MaxBet = BitConverter.ToInt64(buff, index); index += sizeof(long);
        // On the wire, the chip values sit between the bet limits and wSocialLimitTime, not where
        // the field is declared. The loop count follows the array length of five, so resizing the
        // array changes how many eight-byte values are read.
        for (int i = 0; i < n64BetChip.Length; i++)
        {
            n64BetChip[i] = BitConverter.ToInt64(buff, index);
            index += sizeof(long);
        }
        wSocialLimitTime = BitConverter.ToUInt16(buff, index); index += 2;
        dwShareReward = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        bSelectTime = buff[index];
        index += 1;
        bLockTime = buff[index];
        index += 1;
        bSelectTimeForDice = buff[index];
        index += 1;
        bExtraTimeForDice = buff[index];
        index += 1;
        return index;
    }

	public override void WriteContent(ArrayList buffer)
    {
    }
};
