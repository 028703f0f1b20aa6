/*
 * Reads the SL87 pay table row by row. It is 10 × 5 uints, or 200 bytes, and the method returns
 * the index past them.
 */
using UnityEngine;

public class MS_SL87_MS_PAYTALBE
{
    public uint[,] dwPayTable = new uint[FPDefineSL87.SL87_MARK_IN_NORMAL,
                                        FPDefineSL87.SL87_NUM_OF_WHEEL];

	public MS_SL87_MS_PAYTALBE()
	{
		
	}
	
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
        int j = 0;
		
		for(i = 0; i < FPDefineSL87.SL87_MARK_IN_NORMAL; i++)
		{
            for (j = 0; j < FPDefineSL87.SL87_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

		return index;
	}
}
