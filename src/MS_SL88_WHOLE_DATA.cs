/*
 * Reads the previous action type, an 8-byte previous gain, and two free-spin bytes into private
 * fields. That is 1 + 8 + 1 + 1 = 11 bytes, and the method returns the index past them.
 */
using UnityEngine;

public class MS_SL88_WHOLE_DATA
{
    private byte bPrevActionType;
    private long n64PrevGainMoney;
    private byte bGainFreeSpin;
    private byte bPrevFreeSpin;

    public MS_SL88_WHOLE_DATA()
    {

    }

    public int ReadContents(byte[] buff, int index)
    {
        bPrevActionType = buff[index];
        index++;

        n64PrevGainMoney = System.BitConverter.ToInt64(buff, index);
        index += 8;

        bGainFreeSpin = buff[index];
        index++;

        bPrevFreeSpin = buff[index];
        index++;

        return index;
    }
}
