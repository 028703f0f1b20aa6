/*
 * Reads the SL84 pay table. There is one row per normal mark (7), and the columns are VIEW_LINE −
 * MIDDLE_LINE = 3, so 21 uints or 84 bytes are consumed.
 */
using UnityEngine;

public class MS_SL84_PAYTABLE
{
    public uint[,] dwPayTable = new uint[FPDefineSL84.SL84_MARK_IN_NORMAL,
                                        FPDefineSL84.SL84_VIEW_LINE - FPDefineSL84.SL84_MIDDLE_LINE];

	public MS_SL84_PAYTABLE()
	{
		
	}

	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL84.SL84_MARK_IN_NORMAL; i++)
		{
			for(j = 0; j < FPDefineSL84.SL84_VIEW_LINE - FPDefineSL84.SL84_MIDDLE_LINE; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

		return index;
	}
}
