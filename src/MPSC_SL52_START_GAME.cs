/*
 * Decodes the spin payment reply as 19 bytes: seat, remaining money, an unsigned four-byte bet,
 * pay line, free spin count and the table action id.
 */
using UnityEngine;
using System.Collections;
using System;
//결제 응답
public class MPSC_SL52_START_GAME : HS_PK_HEADER {	
	public sbyte	cSeat; //내자리
	public long		n64RemainMoney; //remain_money / n64RemainMoney(소숫점 버림)를 하면 바로 계산됨
	public uint     dwBetMoney; //배팅한 돈
	public byte		bPayLine; //활성화된 pay line
	public byte		bFreeSpinCnt; //free spin count
	public uint     dwTableActionID;
	public MPSC_SL52_START_GAME() {}

    public override int ReadContent(byte[] buff, int index)
    {
        // The signed cast turns 0xFF into -1.
        cSeat = (sbyte)buff[index]; index += 1;
        n64RemainMoney = BitConverter.ToInt64(buff, index); index += 8;
        // Read as unsigned here, whereas MPSC_SL_START_GAME reads its four-byte bet as a signed
        // int.
        dwBetMoney = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        bPayLine = buff[index]; index += 1;
        bFreeSpinCnt = buff[index]; index += 1;
        dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        return index;
    }
	
	public override void WriteContent(ArrayList buffer)
    {
    }
};
