/*
 * Decodes one seat's 126-byte record: state, user numbers, money, profile bytes, fixed-width
 * nickname, country and user-ID text, and a rank. Fields are read strictly in wire order. This
 * layout differs from MS_SeatData only by the extra 4-byte nFPUserNo that comes before the user
 * ID.
 */
using System;

public class MS_SEAT_INFO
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
    public int nFPUserNo;
    public string szUserID = string.Empty; //MD_MAX_USER_ID
    public ushort wUserRank;

    public MS_SEAT_INFO()
    {

    }

    /// <summary>
    /// Virtual so a derived record can read these fields and then continue from the returned index.
    /// Text fields take fixed widths of 33, 3 and 51 bytes, and the index always skips the full
    /// width.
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
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3);
        index += 3;
        bRingWinningRate = buff[index];
        index++;
        nWinTournament = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        // These are the four bytes that MS_SeatData lacks; removing this read would shift every
        // later field by 4.
        nFPUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        szUserID = HS_PK_HEADER.ReadASCIIArray(buff, index, 51); //MD_MAX_USER_ID
        index += 51;
        wUserRank = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);

        return index;
    }
}
