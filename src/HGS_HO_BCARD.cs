/*
 * Reads and writes the HO_BCARD record, which is a count byte followed by five card bytes, six
 * bytes in all.
 */
using System.Collections;

public class HGS_HO_BCARD
{
    public byte bCount;
    public byte[] bCard = new byte[FPDefineHO.HO_MAX_BCARD];

    public HGS_HO_BCARD()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index];
        index++;
        // All five slots are read whatever bCount holds, so the record length stays fixed.
        for (int i = 0; i < FPDefineHO.HO_MAX_BCARD; i++)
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
