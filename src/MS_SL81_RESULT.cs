/*
 * Decodes one SL81 spin result from a byte buffer. The wire order differs from the field order:
 * symbols first, then paylines, the gain, and the bonus flag.
 */
using UnityEngine;

public class MS_SL81_RESULT
{
	public long n64GainMoney;
	public byte bIsBonus;
	public byte[, ] bMarkedSymbols = new byte[FPDefineSL81.SL81_NUM_OF_WHEEL, FPDefineSL81.SL81_VIEW_LINE];
	public byte[] bPayLine_Result = new byte[FPDefineSL81.SL81_MAX_PAYLINE];

	public MS_SL81_RESULT()
	{
		
	}

	/// <summary>
	/// The symbols are read wheel by wheel, 3 bytes per wheel, giving 15 bytes. Then come 30
	/// payline bytes, an 8-byte gain and one bonus byte, for 54 bytes in all.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;

		for(i = 0; i < bMarkedSymbols.GetLength(0); i++)
		{
			for(j = 0; j < bMarkedSymbols.GetLength(1); j++)
			{
				bMarkedSymbols[i, j] = buff[index];
				index++;
			}
		}

		for(i = 0; i < bPayLine_Result.Length; i++)
		{
			bPayLine_Result[i] = buff[index];
			index++;
		}

		n64GainMoney = System.BitConverter.ToInt64(buff, index);
		index += 8;

		bIsBonus = buff[index];
		index++;

		return index;
	}
}
