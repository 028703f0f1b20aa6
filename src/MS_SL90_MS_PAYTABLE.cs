/*
 * Reads the SL90 pay table, then the bonus-pack values, then the bonus-reward values from a byte
 * buffer, returning the index past the last value.
 */
using UnityEngine;

public class MS_SL90_MS_PAYTABLE
{
    public uint[,] dwPayTable = new uint[FPDefineSL90.SL90_MARK_IN_NORMAL + 1,
                                        FPDefineSL90.SL90_NUM_OF_WHEEL];

	public uint[] dwBonusPack = new uint[FPDefineSL90.SL90_PRESENT_PACK];
	public uint[] dwBonusReward = new uint[FPDefineSL90.SL90_REWARD_KIND];

	public MS_SL90_MS_PAYTABLE()
	{
		
	}
	
	/// <summary>
	/// The pay table has one row more than SL90_MARK_IN_NORMAL: 11 × 5 uints, or 220 bytes. It is
	/// followed by 12 pack uints (48 bytes) and 4 reward uints (16 bytes), for 284 bytes in total.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL90.SL90_MARK_IN_NORMAL + 1; i++)
		{
            for (j = 0; j < FPDefineSL90.SL90_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

		for(i = 0; i < FPDefineSL90.SL90_PRESENT_PACK; i++)
		{
			dwBonusPack[i] = System.BitConverter.ToUInt32(buff, index);
			index += 4;
		}

		for(i = 0; i < FPDefineSL90.SL90_REWARD_KIND; i++)
		{
			dwBonusReward[i] = System.BitConverter.ToUInt32(buff, index);
			index += 4;
		}

		return index;
	}
}
