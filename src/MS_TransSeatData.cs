/*
 * Reads a 34-byte seat snapshot: two 32-bit numbers, play money, seat state, buy-in chips, and six
 * single-byte flags and counters, in that fixed order.
 */
using System;

public class MS_TransSeatData
{
    public int nUserNo;
    public int nAccountSeqNo;
    public long n64PlayMoney;
    public uint dwSeatState;
    public long n64BuyInChips;
    public byte bCheckedBlind;
    public byte bSBlindMissCount;
    public byte bBBlindMissCount;
    public byte isJoinPrevHand;
    public byte bUseAutoRebuy;
    public byte bRebuyPercent;

    public MS_TransSeatData()
    {

    }

    /// <summary>
    /// Returns index + 34 (4+4+8+4+8 plus six single bytes) so the caller can read the next seat; a
    /// short buffer throws with earlier fields already assigned.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        nAccountSeqNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        n64PlayMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        dwSeatState = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        n64BuyInChips = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        // The six trailing bytes are taken raw, with no range check on the miss counts or the
        // percent value.
        bCheckedBlind = buff[index];
        index++;
        bSBlindMissCount = buff[index];
        index++;
        bBBlindMissCount = buff[index];
        index++;
        isJoinPrevHand = buff[index];
        index++;
        bUseAutoRebuy = buff[index];
        index++;
        bRebuyPercent = buff[index];
        index++;

        return index;
    }
}
