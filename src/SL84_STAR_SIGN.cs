/*
 * Decodes an SL84 star sign: a type byte, a maximum gauge byte, and one assignment byte per star
 * gauge slot.
 */
using UnityEngine;
using System.Collections;


public class SL84_STAR_SIGN
{
    public byte bSignType;
    public byte bMaxSignGauge;
    public byte[] bAssign = new byte[FPDefineSL84.SL84_MAX_STAR_GAUGE];

    public SL84_STAR_SIGN()
    {

    }

    /// <summary>
    /// The read consumes 1 + 1 + 8 = 10 bytes and returns the index past them.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bSignType = buff[index];
        index++;

        bMaxSignGauge = buff[index];
        index++;

        for (int i = 0; i < bAssign.Length; i++)
        {
            bAssign[i] = buff[index];
            index++;
        }

        return index;
    }

    public void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}
