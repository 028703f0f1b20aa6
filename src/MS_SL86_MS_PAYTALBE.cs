/*
 * Reads the SL86 pay table, which has one row more than SL86_MARK_IN_NORMAL. That gives 11 × 5
 * uints, 220 bytes, and the method returns the index past them.
 */
using UnityEngine;

public class MS_SL86_MS_PAYTALBE
{
    public uint[,] dwPayTable = new uint[FPDefineSL86.SL86_MARK_IN_NORMAL + 1,
                                        FPDefineSL86.SL86_NUM_OF_WHEEL];

	public MS_SL86_MS_PAYTALBE()
	{
		
	}
	
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL86.SL86_MARK_IN_NORMAL + 1; i++)
		{
            for (j = 0; j < FPDefineSL86.SL86_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}
		
		return index;
	}
}
