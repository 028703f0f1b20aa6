/*
 * Reads and writes a 3-byte record: a count byte followed by two card bytes.
 */
using System.Collections;

public class HGS_HO_PCARD
{
    public byte bCount;
    public byte[] bCard = new byte[FPDefineHO.HO_MAX_PCARD];

    public HGS_HO_PCARD()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index];
        index++;
        // Both card bytes are read regardless of bCount, which keeps the length fixed at 1 +
        // HO_MAX_PCARD.
        for (int i = 0; i < FPDefineHO.HO_MAX_PCARD; i++)
        {
            bCard[i] = buff[index];
            index++;
        }

        return index;
    }

    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bCount);
        buffer.AddRange(bCard);
    }
}
