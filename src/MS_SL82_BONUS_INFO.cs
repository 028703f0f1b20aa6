/*
 * Decodes SL82 bonus information: an 8-byte bet, one win-result byte per bonus round (3), and a
 * step byte.
 */
using UnityEngine;

public class MS_SL82_BONUS_INFO
{
	public enum BONUS_TYPE : int
	{
		LOSE	= 0,
		WIN		,
	}

	/// <summary>
	/// The steps are not consecutive: 0, 1, 11, 21 and 31.
	/// </summary>
	public enum BONUS_STEP : int
	{
		BONUS_OFF   = 0,
		BONUS_READY = 1,
		BONUS_1St   = 11,
		BONUS_2St   = 21,
		BONUS_3St   = 31,
	}

	public long n64BetMoney;
	public byte bBonusStep;
	public byte[] bWinResult = new byte[FPDefineSL82.SL82_BONUS_MAX_COUNT];

	public MS_SL82_BONUS_INFO()
	{

	}

	/// <summary>
	/// The step byte is read last, after the win results, even though it is declared before them.
	/// The total is 8 + 3 + 1 = 12 bytes.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;

		n64BetMoney = System.BitConverter.ToInt64(buff, index);
		index += 8;

		for(i = 0; i < bWinResult.Length; i++)
		{
			bWinResult[i] = buff[index];
			index++;
		}

		bBonusStep = buff[index];
		index++;

		return index;
	}
}
