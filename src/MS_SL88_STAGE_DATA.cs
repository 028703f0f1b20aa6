/*
 * Decodes one stage's result from a byte buffer. ReadContents fills the fields in declaration
 * order and returns the offset after them, so reads can be chained.
 */
using UnityEngine;

public class MS_SL88_STAGE_DATA
{
	public long n64TotalReward;
	public byte bJackpotType;
    public byte[] bWinSymbols = new byte[FPDefineSL88.SL88_MARK_IN_NORMAL];

	public MS_SL88_STAGE_DATA()
	{

	}

    /// <summary>
    /// Reads 8 + 1 + 8 = 17 bytes; the symbol count equals MARK_IN_NORMAL.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        n64TotalReward = System.BitConverter.ToInt64(buff, index);
        index += 8;

        bJackpotType = buff[index];
        index++;

        // The loop bound follows the array length, so changing MARK_IN_NORMAL also changes the
        // record size.
        for (int i = 0; i < bWinSymbols.Length; i++)
        {
            bWinSymbols[i] = buff[index];
            index++;
        }

        return index;
    }
}
