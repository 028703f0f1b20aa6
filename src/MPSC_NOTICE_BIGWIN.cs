/*
 * Decodes a big-win notice from a byte buffer, reading user number, fixed-width nickname, money
 * amount, share type and accumulation time in that order from the given index, and returns where
 * the next field would begin.
 */
using System;
using System.Collections;

public class MPSC_NOTICE_BIGWIN : HS_PK_HEADER
{
	const int MAX_BigWin_Nick_LENGTH		= 32; 
	public int nUserNo ;
	public string osNickName;
	public Int64 n64Money ;
	public ushort wShareType ;
	public byte bAccumulationTime ;
	

	public MPSC_NOTICE_BIGWIN() { }

    public override int ReadContent(byte[] buff, int index)
    {
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(int);
        // The nickname field is a fixed 33 bytes, as in the jackpot notice.
        osNickName = ReadASCIIArray(buff, index, MAX_BigWin_Nick_LENGTH + 1);
        index += MAX_BigWin_Nick_LENGTH + 1;
        n64Money = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        wShareType = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);
        bAccumulationTime = buff[index];
        index += sizeof(byte);

        // The content takes 4 + 33 + 8 + 2 + 1 = 48 bytes, so a start index of 10 returns 58.
        return index;
    }

    public override void WriteContent(ArrayList buffer) { }
}
