/*
 * Holds one bonus round's state decoded from a received byte buffer. ReadContents fills every
 * field from a start offset and returns the offset just past them, so a caller can chain further
 * reads.
 */
using UnityEngine;

public class MS_SL85_BONUS_INFO
{
	public byte bSelectType;
	public long n64BetMoney;
	public byte bReward;
    public int[] nRatio = new int[FPDefineSL85.SL85_HORSE_KIND];
    public byte[] bRanking = new byte[FPDefineSL85.SL85_HORSE_KIND];

	public MS_SL85_BONUS_INFO()
	{

	}

	/// <summary>
	/// The wire order differs from the declaration order: select, 3 ratios, 3 ranks, bet, then
	/// reward, 1 + 12 + 3 + 8 + 1 = 25 bytes.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;

        bSelectType = buff[index];
		index++;

        for (i = 0; i < nRatio.Length; i++)
        {
            // BitConverter reads in the platform's byte order, so the sender must use the same
            // order for these values.
            nRatio[i] = System.BitConverter.ToInt32(buff, index);
            index += 4;
        }

        for (i = 0; i < bRanking.Length; i++)
        {
            bRanking[i] = buff[index];
            index++;
        }

		n64BetMoney = System.BitConverter.ToInt64(buff, index);
		index += 8;

		bReward = buff[index];
		index++;

		return index;
	}
}
