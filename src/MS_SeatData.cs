/*
 * Decodes a 122-byte seat record: seat state, user number, in-play and income amounts, profile
 * bytes, fixed-width nickname, country and user ID, and a rank. It matches MS_SEAT_INFO except
 * that it has no nFPUserNo, so the two readers cannot be used on the same bytes.
 */
using System;

public class MS_SeatData
{
    public uint dwSeatState;
    public int nUserNo;
    public long n64InplayMoney;
    public byte bMale;
    public byte bUserLevel;
    public long n64IncomeAccount;
    public string osNickName = string.Empty;
    public byte bUserType;
    public byte bSiteKey;
    public string szCountry = string.Empty;
    public byte bRingWinningRate;
    public int nWinTournament;
    public string szUserID = string.Empty;
    public ushort wUserRank;

    public MS_SeatData()
    {

    }

    /// <summary>
    /// Virtual so a derived record can extend the layout. The sizes sum to
    /// 4+4+8+1+1+8+33+1+1+3+1+4+51+2 = 122, so the method returns index + 122.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        dwSeatState = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        n64InplayMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        bMale = buff[index];
        index++;
        bUserLevel = buff[index];
        index++;
        n64IncomeAccount = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); //MD_MAX_NICKNAME
        index += 33;
        bUserType = buff[index];
        index++;
        bSiteKey = buff[index];
        index++;
        // Country is a fixed 3-byte field, and the index always moves by the full 3 bytes.
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3);
        index += 3;
        bRingWinningRate = buff[index];
        index++;
        nWinTournament = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        szUserID = HS_PK_HEADER.ReadASCIIArray(buff, index, 51); //MD_MAX_USER_ID
        index += 51;
        wUserRank = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);

        return index;
    }
}
