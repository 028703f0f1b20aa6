/*
 * Decodes a tournament summary of 141 bytes: a one-byte state read through MS_TOUR_STATE, then
 * numbers, three five-entry arrays, a 64-byte UTF-8 title and two 32-bit times. getBlindLvLimit
 * maps the decoded bBlindStep to a value from a small fixed table, so its result reflects the
 * packet only after ReadContents has run.
 */
using UnityEngine;
using System;

public class MS_TOUR_INFO
{
    public MS_TOUR_STATE    tour_state;
    public int              nTournamentNo;
    public long             n64PrizePool;
    public byte             bBlindStep;
    public string           szTitle;
    public int              tStartTime;
    public int              tLimitTime;
	
	private static int[] lvLimits = new int[]{0, 5, 8, 10};
	/// <summary>
	/// Step 0 returns 0. Steps 1 to 4 return 0, 5, 8 and 10 in turn, because the table is indexed
	/// by step minus one.
	/// </summary>
	public int getBlindLvLimit() {
		if (bBlindStep > 0) {
		return lvLimits[bBlindStep - 1];
		}
		else {
		return 0;
		}
	}

    public byte[]           bGSNo           = new byte[5];
    public ushort[]         wBlindOption    = new ushort[5];
    public long[]           n64SmallMoney   = new long[5];
    // packet READ
    public int ReadContents(byte[] buff, int index)
    {
        // A new state object is created on every read, so any reference to the previous one keeps
        // the old state.
        tour_state = new MS_TOUR_STATE();
        index = tour_state.ReadContents(buff, index);

        nTournamentNo = System.BitConverter.ToInt32(buff, index); index += 4;
        n64PrizePool = System.BitConverter.ToInt64(buff, index); index += 8;
        
        Debug.Log("MS_TOUR_INFO n64PrizePool " + n64PrizePool);

        bBlindStep = buff[index]; index++;

        // Each array holds five entries, so the three loops consume 5, 10 and 40 bytes.
        for (int i = 0; i < bGSNo.Length; ++i)
        {
            bGSNo[i] = buff[index]; index++;
        }

        for (int i = 0; i < wBlindOption.Length; ++i)
        {
            wBlindOption[i] = System.BitConverter.ToUInt16(buff, index); index += 2;
        }

        for (int i = 0; i < n64SmallMoney.Length; ++i)
        {
            n64SmallMoney[i] = System.BitConverter.ToInt64(buff, index); index += 8;
        }

        szTitle = HS_PK_HEADER.ReadUTF8Array(buff, index, 64); index += 64;
        tStartTime = System.BitConverter.ToInt32(buff, index); index += 4;
        tLimitTime = System.BitConverter.ToInt32(buff, index); index += 4;

        return index;
    }
}
