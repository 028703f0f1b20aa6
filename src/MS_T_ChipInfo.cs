/*
 * Reads four consecutive two-byte counts, for buy-in, double buy-in, rebuy and add-on, 8 bytes in
 * all in that fixed order, and returns the next offset.
 */
using UnityEngine;

public class MS_T_ChipInfo
{
	public ushort				wBuyinCnt;
	public ushort				wDoubleBuyinCnt;
	public ushort				wRebuyCnt;
	public ushort				wAddonCnt;

    public int ReadContents(byte[] buff, int index)
    {
        wBuyinCnt = System.BitConverter.ToUInt16(buff, index); index += 2;
        wDoubleBuyinCnt = System.BitConverter.ToUInt16(buff, index); index += 2;
        wRebuyCnt = System.BitConverter.ToUInt16(buff, index); index += 2;
        wAddonCnt = System.BitConverter.ToUInt16(buff, index); index += 2;

        return index;
    }
}
