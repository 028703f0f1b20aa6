/*
 * Serializes a 10-byte record: an enable byte, five card bytes, then a 4-byte uint, read and
 * written in that order.
 */
using System;
using System.Collections;

public class HGS_HO_CARDHAND
{
    public byte bEnableHi;
    public uint dwPKHandHi;
    public byte[] bCardHi = new byte[FPDefineHO.HO_RESULT_CARD];

    public HGS_HO_CARDHAND()
    {
    }

    /// <summary>
    /// The five cards come before dwPKHandHi on the wire even though the field is declared first;
    /// the returned index is index + 10.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bEnableHi = buff[index];
        index++;
        for (int i = 0; i < FPDefineHO.HO_RESULT_CARD; i++)
        {
            bCardHi[i] = buff[index];
            index++;
        }
        dwPKHandHi = BitConverter.ToUInt32(buff, index);
        index += 4;

        return index;
    }

    /// <summary>
    /// Follows ReadContents' order, so any change to one method must be made in the other as well.
    /// </summary>
    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bEnableHi);
        buffer.AddRange(bCardHi);
        buffer.AddRange(BitConverter.GetBytes(dwPKHandHi));
    }
}
