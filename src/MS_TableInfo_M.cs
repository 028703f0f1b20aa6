/// <summary>
/// Reads two bytes, the seat count followed by the wait count, and returns index + 2.
/// </summary>
public class MS_TableInfo_M
{
    public byte bSeatCount;
    public byte bWaitCount;

    public MS_TableInfo_M()
    {

    }

    public int ReadContents(byte[] buff, int index)
    {
        bSeatCount = buff[index];
        index++;
        bWaitCount = buff[index];
        index++;

        return index;
    }
}
