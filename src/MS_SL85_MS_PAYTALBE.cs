/*
 * Reads the SL85 pay table and then the ticket table from a byte buffer. The pay table is 11 × 5
 * uints, or 220 bytes.
 */
using UnityEngine;

public class MS_SL85_MS_PAYTALBE
{
    public uint[,] dwPayTable = new uint[FPDefineSL85.SL85_MARK_IN_NORMAL,
                                        FPDefineSL85.SL85_NUM_OF_WHEEL];
    public uint[,] dwTicketTalbe = new uint[FPDefineSL85.SL85_HORSE_KIND,
                                            FPDefineSL85.SL85_HORSE_KIND];

    public MS_SL85_MS_PAYTALBE()
	{
		
	}
	
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
        int j = 0;
		
		for(i = 0; i < FPDefineSL85.SL85_MARK_IN_NORMAL; i++)
		{
			for(j = 0; j < FPDefineSL85.SL85_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

        // The ticket table is square, with SL85_HORSE_KIND on both sides. It adds 3 × 3 × 4 = 36
        // bytes, so the record totals 256 bytes.
        for (i = 0; i < FPDefineSL85.SL85_HORSE_KIND; i++)
        {
            for (j = 0; j < FPDefineSL85.SL85_HORSE_KIND; j++)
            {
                dwTicketTalbe[i, j] = System.BitConverter.ToUInt32(buff, index);
                index += 4;
            }
        }

		return index;
	}
}
