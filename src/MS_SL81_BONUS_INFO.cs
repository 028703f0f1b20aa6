/*
 * Decodes SL81 bonus information from a byte buffer: a 4-byte bet, a present count byte, and then
 * two fixed 10-byte arrays.
 */
using UnityEngine;

public class MS_SL81_BONUS_INFO
{
	/// <summary>
	/// NONE takes its value from ME_SL81_BONUS_TABLE.TYPE (0), so MONEY is 1 and MULTIPLE is 2.
	/// </summary>
	public enum BONUS_TYPE : int
	{
		NONE = (int)FPDefineSL81.ME_SL81_BONUS_TABLE.TYPE,
		MONEY,
		MULTIPLE
	}

	public uint dwBetMoney;
	public byte bPresentCnt;
	public byte[] bPresentPack = new byte[FPDefineSL81.SL81_CHOOSE_BASKETS];
	public byte[] bPresentType = new byte[FPDefineSL81.SL81_CHOOSE_BASKETS];

	public MS_SL81_BONUS_INFO()
	{

	}

	/// <summary>
	/// Both arrays are always read to their full length, whatever bPresentCnt holds. The total is 4
	/// + 1 + 10 + 10 = 25 bytes.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;

		dwBetMoney = System.BitConverter.ToUInt32(buff, index);
		index += 4;

		bPresentCnt = buff[index];
		index++;

		for(i = 0; i < bPresentPack.Length; i++)
		{
			bPresentPack[i] = buff[index];
			index++;
		}

		for(i = 0; i < bPresentType.Length; i++)
		{
			bPresentType[i] = buff[index];
			index++;
		}

		return index;
	}
}
