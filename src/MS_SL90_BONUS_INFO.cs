/*
 * Decodes SL90 bonus information. The wire order is the apply count, 12 present-type bytes, a
 * 2-byte reward, a reward-type byte, and an 8-byte bet.
 */
using UnityEngine;

public class MS_SL90_BONUS_INFO
{
	public byte bApplyCnt;
	public ushort wReward;
	public byte bRewardType;
	public long n64BetMoney;
	public byte[] bPresentType = new byte[FPDefineSL90.SL90_PRESENT_PACK];

	public MS_SL90_BONUS_INFO()
	{

	}

	/// <summary>
	/// The read follows wire order rather than field order and consumes 1 + 12 + 2 + 1 + 8 = 24
	/// bytes.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;

		bApplyCnt = buff[index];
		index++;

		for(i = 0; i < FPDefineSL90.SL90_PRESENT_PACK; i++)
		{
			bPresentType[i] = buff[index];
			index++;
		}

		wReward = System.BitConverter.ToUInt16(buff, index);
		index += 2;

		bRewardType = buff[index];
		index++;

		n64BetMoney = System.BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}
}
