/// <summary>
/// Reads info_h, info_m and info_t in that order, each starting from the offset the previous one
/// returned. It then reads one trailing byte into bGSNo and returns the offset after it.
/// </summary>
public class MS_TableInfo
{
    public byte							bGSNo;
    public MS_TableInfo_H				info_h = new MS_TableInfo_H();
    public MS_TableInfo_M				info_m = new MS_TableInfo_M();
    public MS_TableInfo_T				info_t = new MS_TableInfo_T();		// tournament info

    public MS_TableInfo()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        index = info_h.ReadContents(buff, index);
        index = info_m.ReadContents(buff, index);
        index = info_t.ReadContents(buff, index);
        bGSNo = buff[index];
        index++;
        return index;
    }
}
