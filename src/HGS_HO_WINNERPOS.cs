/// <summary>
/// Reads a 6-byte record, a win byte then five card-position bytes, and returns index + 6; the
/// class has no WriteContents.
/// </summary>
public class HGS_HO_WINNERPOS
{
    public byte bWin;
    public byte[] bCardPos = new byte[FPDefineHO.HO_RESULT_CARD];

    public HGS_HO_WINNERPOS()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        bWin = buff[index];
        index++;
        for (int i = 0; i < FPDefineHO.HO_RESULT_CARD; i++)
        {
            bCardPos[i] = buff[index];
            index++;
        }

        return index;
    }
}
