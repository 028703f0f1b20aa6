/*
 * Reads the SL88 pay table, the blazing table, the fever value and the blazing rake, in that
 * order, from a byte buffer.
 */
using UnityEngine;

public class MS_SL88_PAYTABLE
{
    public uint dwFeverBlazing;
    public uint[,] dwPayTable = new uint[FPDefineSL88.SL88_MARK_IN_NORMAL,
                                        FPDefineSL88.SL88_NUM_OF_WHEEL];

    public uint[] dwBlazingTable = new uint[FPDefineSL88.SL88_MAX_BLAZING_HIT_CNT];
    public uint[] dwBlazingRake = new uint[FPDefineSL88.SL88_MAX_BLAZING_HIT_CNT];

	public MS_SL88_PAYTABLE()
	{
		
	}
	
	/// <summary>
	/// The read consumes 8 × 5 pay uints (160 bytes), then 9 blazing uints (36 bytes), one fever
	/// uint (4 bytes) and 9 rake uints (36 bytes), for 236 bytes in total.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL88.SL88_MARK_IN_NORMAL; i++)
		{
            for (j = 0; j < FPDefineSL88.SL88_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

        for (i = 0; i < FPDefineSL88.SL88_MAX_BLAZING_HIT_CNT; i++)
        {
            dwBlazingTable[i] = System.BitConverter.ToUInt32(buff, index);
            index += 4;
        }

        // The fever value sits between the two blazing arrays on the wire, even though it is
        // declared first.
        dwFeverBlazing = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        for (i = 0; i < FPDefineSL88.SL88_MAX_BLAZING_HIT_CNT; i++)
        {
            dwBlazingRake[i] = System.BitConverter.ToUInt32(buff, index);
            index += 4;
        }

		return index;
	}
}
