/// <summary>
/// Reads a 2-byte record, an index byte and then a use byte; the nested enum gives names to the use
/// values 0 and 1.
/// </summary>
public class MS_EXTRA_ITEM
{
    public enum ExTRA_ITEM_USE
    {
        None = 0,
        Use = 1,
    }

    public byte bItemIdx;
    public byte bUse;

    public MS_EXTRA_ITEM()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        bItemIdx = buff[index];
        index++;
        bUse = buff[index];
        index++;

        return index;
    }
}
