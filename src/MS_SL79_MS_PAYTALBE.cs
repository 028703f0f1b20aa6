/*
 * Reads a 13 by 5 table of unsigned 32-bit pay values from a byte buffer, row by row, in host byte
 * order. That is 65 entries or 260 bytes, and it returns the index past them.
 */
using UnityEngine;

public class MS_SL79_MS_PAYTALBE
{
    public uint[,] dwPayTable = new uint[13, 5];
    
    public MS_SL79_MS_PAYTALBE()
    {
        
    }
    
    public int ReadContents(byte[] buff, int index)
    {
        int i = 0;
        int j = 0;
        
        for(i = 0; i < 13; i++)
        {
            for(j = 0; j < 5; j++)
            {
                dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
                index += 4;
            }
        }
        return index;
    }
}
