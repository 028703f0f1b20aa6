/*
 * Reads a list of 14 two-byte popup order values, 28 bytes in all, into wPopupOrder and returns
 * the offset after them.
 */
using UnityEngine;
using System;

public class MS_MC_FHC_POPUP_ORDER
{
    public enum POPUP_TYPE
    {
        NONE,
        DailyBonus,
        UsnEvent,
        SosialShare,
        Payment,
        Launching,
        EQSlot,
        LuckyChip,
        GameAD,
        FirstOffer,
        LoginBox,
        PayBox,
        Ranking,
        EventNotice,
        DailyPaymentBonus,

        END,
    }
	public ushort[] wPopupOrder = new ushort[14];

    // packet READ
    public int ReadContents(byte[] buff, int index)
    {
		// The loop bound is the array length, so resizing wPopupOrder changes how many bytes are
		// consumed.
		for(int i = 0; i < wPopupOrder.Length; ++i)
		{
			wPopupOrder[i] = System.BitConverter.ToUInt16(buff, index); index += 2;
		}

        return index;
    }
}
