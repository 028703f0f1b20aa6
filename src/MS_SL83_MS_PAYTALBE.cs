/*
 * Reads the SL83 pay table and then the free-spin set table from a byte buffer, advancing the
 * index past each value. The pay table has one row more than SL83_MARK_IN_NORMAL, giving 12 × 5
 * uints or 240 bytes.
 */
using UnityEngine;

public class MS_SL83_MS_PAYTALBE
{
    public uint[,] dwPayTable = new uint[FPDefineSL83.SL83_MARK_IN_NORMAL + 1,
                                        FPDefineSL83.SL83_NUM_OF_WHEEL];

    public ushort[,] wFreeSpinSetTable = new ushort[FPDefineSL83.SL83_FREESPIN_SET_KIND,
                                                    FPDefineSL83.SL83_FREESPIN_SET_COUNT];

	public MS_SL83_MS_PAYTALBE()
	{
		
	}
	
	public int ReadContents(byte[] buff, int index)
	{
        int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL83.SL83_MARK_IN_NORMAL + 1; i++)
		{
			for(j = 0; j < FPDefineSL83.SL83_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

        // This table holds 2-byte values, so the index steps by 2. It adds 6 × 3 × 2 = 36 bytes,
        // for 276 bytes in total.
        for (i = 0; i < FPDefineSL83.SL83_FREESPIN_SET_KIND; i++)
        {
            for (j = 0; j < FPDefineSL83.SL83_FREESPIN_SET_COUNT; j++)
            {
                wFreeSpinSetTable[i, j] = System.BitConverter.ToUInt16(buff, index);
                index += 2;
            }
        }
		
		return index;
	}
}
