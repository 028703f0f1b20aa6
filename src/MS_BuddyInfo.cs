/*
 * Decodes one buddy entry of 59 bytes from a packet buffer, starting at the given offset and
 * returning the offset after it. Only the fields from bIndex to bPosition come from the packet.
 * sAvatarURL and the fields declared after bPosition are not touched by ReadContents and keep
 * whatever value they already hold.
 */
using UnityEngine;
using System.Collections;

public class MS_BuddyInfo 
{
	public byte					bIndex;
	public ushort				wTableNo;
	public string				osNickName					= string.Empty;
	public int					nUserNo;
	public string				sAvatarURL					= string.Empty;
	public byte					bUserLevel;
	public long					u64FacebookNo;
	public byte					bWinningRateHoldem          = 0;
	public long					n64FP;
	public byte					bPosition;
    public int                  iReceivingPushAllowed = 1;
    public int                  iRank = 0;
    public string               sGiftSendTime;
    public int                  nLastAccesTime = 0;
    public int                  iFavoriteGame = 0;
    public string               buddyfbid;
    public long                 lAccount = 0;
    public bool                 bAppUser = false;
    public string               invite_stats;

    public virtual int ReadContents(byte[] buff, int index)
    {
        bIndex = buff[index]; index++;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        // The nickname has a fixed 33-byte slot, so the offset moves by 33 however short the name
        // is.
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        bUserLevel = buff[index]; index++;
        u64FacebookNo = System.BitConverter.ToInt64(buff, index); index += 8;
        bWinningRateHoldem = buff[index]; index++;
        n64FP = System.BitConverter.ToInt64(buff, index); index += 8;
        bPosition = buff[index]; index++;

        return index;
    }

    public virtual void WriteContents(System.Collections.ArrayList buffer)
    {
    }
}
