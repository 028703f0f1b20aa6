/*
 * Decodes SL83 bonus information as four single bytes in declaration order, 4 bytes in all.
 */
using UnityEngine;

public class MS_SL83_BONUS_INFO
{
	public byte bSelectType;
    public byte bFreeSpinCount;
    public byte bFreeSpinType;
    public byte IsRetry;

    public MS_SL83_BONUS_INFO()
	{

    }

	public int ReadContents(byte[] buff, int index)
	{
        bSelectType = buff[index];
		index++;

        bFreeSpinCount = buff[index];
		index++;

        bFreeSpinType = buff[index];
		index++;

		IsRetry = buff[index];
		index++;

		return index;
	}
}
