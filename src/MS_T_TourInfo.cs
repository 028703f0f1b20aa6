/*
 * Decodes a 27-byte tournament listing entry. ReadContents is virtual so MS_T_TourInfo2 can read
 * these same fields first and then its own.
 */
using UnityEngine;

public class MS_T_TourInfo
{
	public int				nTournamentNo;
	public uint				tStartTime;
	public byte				bBuyinType;
	public uint				dwBuyin;
	public uint				dwFee;
	public long				lGuarantee;
	public byte				bOptionType;
	public byte				bTourNameLength;
	public ushort			wTotalEntrantCnt;
	public byte				bCurrentState;
	public byte				bParticipated;

    public virtual int ReadContents(byte[] buff, int index)
    {
        nTournamentNo = System.BitConverter.ToInt32(buff, index); index += 4;
        tStartTime = System.BitConverter.ToUInt32(buff, index); index += 4;
        bBuyinType = buff[index]; index++;
        dwBuyin = System.BitConverter.ToUInt32(buff, index); index += 4;
        dwFee = System.BitConverter.ToUInt32(buff, index); index += 4;
        // The wire value is widened to long before multiplying, so large values cannot overflow 32
        // bits: 50 becomes 50000, and the largest uint becomes about 4.29 trillion.
        lGuarantee = ((long)System.BitConverter.ToUInt32(buff, index)) * 1000; index += 4;
        bOptionType = buff[index]; index++;
        // Only the name length is stored; no name bytes are consumed here.
        bTourNameLength = buff[index]; index++;
        wTotalEntrantCnt = System.BitConverter.ToUInt16(buff, index); index += 2;
        bCurrentState = buff[index]; index++;
        bParticipated = buff[index]; index++;

        return index;
    }
}
