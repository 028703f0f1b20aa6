/*
 * Decodes a fixed 52-byte block of blind settings from a received packet: one 64-bit amount, a
 * game type byte, a two-byte option number, a step byte, then five 64-bit amounts. ReadContents
 * reads from the offset the caller passes and returns the offset just past the block, so it can be
 * chained with other readers on the same buffer. Every decoded field is also written to the Unity
 * log.
 */
using UnityEngine;
using System.Collections;

public class MS_BlindInfo 
{
    public long					n64BigwinMoney;
    public byte                 bGameType;
    public ushort               wBlindOptionNo;
    public byte					bBlindStep;
    public long                 n64SmallBlind;
    public long                 n64BigBlind;
    public long                 n64JackpotMoney;
    public long                 n64SuitedBuyIn;
    public long                 n64BuyInLimitMin;

    // packet READ
    public virtual int ReadContents(byte[] buff, int index)
    {
        // Integers go through BitConverter, so they are read in the machine's byte order. A buffer
        // shorter than index + 52 makes the first out-of-range read throw.
        n64BigwinMoney = System.BitConverter.ToInt64(buff, index); index += 8;
        bGameType = buff[index]; index++;
        wBlindOptionNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bBlindStep = buff[index]; index++;
        n64SmallBlind = System.BitConverter.ToInt64(buff, index); index += 8;
        n64BigBlind = System.BitConverter.ToInt64(buff, index); index += 8;
        n64JackpotMoney = System.BitConverter.ToInt64(buff, index); index += 8;
        n64SuitedBuyIn = System.BitConverter.ToInt64(buff, index); index += 8;
        n64BuyInLimitMin = System.BitConverter.ToInt64(buff, index); index += 8;

        Debug.Log(
            "BigwinMoney : " + n64BigwinMoney + 
            " bGameType : " + bGameType + 
            " wBlindOptionNo : " + wBlindOptionNo + 
            " bBlindStep : " + bBlindStep + 
            " SmallBlind : " + n64SmallBlind + 
            " BigBlind : " + n64BigBlind + 
            " JackpotMoney : " + n64JackpotMoney + 
            " SuitedBuyIn : " + n64SuitedBuyIn + 
            " BuyInLimitMin : " + n64BuyInLimitMin);

        // Example: called with index 10, the block covers bytes 10 to 61, and 62 is returned.
        return index;
    }

    // packet WRITE
    public virtual void WriteContents(System.Collections.ArrayList buffer)
    {
    }
}
