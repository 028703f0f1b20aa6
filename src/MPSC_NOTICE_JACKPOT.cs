/*
 * Receive-only jackpot notice. Its 52-byte body packs a 5-byte sequence, user number, 33-byte
 * nickname, 8-byte amount, game type and blind step.
 */
using System;
using System.Collections;

public class MPSC_NOTICE_JACKPOT : HS_PK_HEADER
{
	const int MAX_BigWin_Nick_LENGTH		= 32; 
	
	//! 잭팟 정보 전체 전송

	public Int64 n64Seq;
	public int nUserNo;
	public string osNickName;
	public Int64 n64JackpotMoney;
	public byte bGameType;
	public byte bBlindStep;

	public MPSC_NOTICE_JACKPOT() { }

    public override int ReadContent(byte[] buff, int index)
    {
        // The sequence is 5 bytes: a 4-byte int shifted left 8 bits plus the following byte. For
        // example, int 1 and byte 2 give 256 + 2 = 258. A negative int keeps its sign.
        n64Seq = (Int64)BitConverter.ToInt32(buff, index) << 8;
        index += sizeof(int);
        n64Seq += (Int64)buff[index];
        index += sizeof(byte);
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(int);
        // The nickname field is always 33 bytes (32 + 1) whatever the text length. ReadASCIIArray
        // actually decodes UTF-8 and trims trailing nulls and spaces.
        osNickName = ReadASCIIArray(buff, index, MAX_BigWin_Nick_LENGTH + 1);
        index += MAX_BigWin_Nick_LENGTH + 1;
        n64JackpotMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        bGameType = buff[index];
        index += sizeof(byte);
        bBlindStep = buff[index];
        index += sizeof(byte);
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) { }
}
