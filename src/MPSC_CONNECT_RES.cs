/*
 * Receive-only connect reply: user number (4 bytes), level (1), level points (8), guild level (1)
 * and guild level points (8). The fields are packed without alignment, so the body is 22 bytes,
 * and each offset depends on the sizes of all earlier fields.
 */
using System;
using System.Collections;

public class MPSC_CONNECT_RES : HS_PK_HEADER
{
    public int nUserNo;
    public byte bLevel;		// 레벨
    public Int64 n64LevelPoint;         //해당레벨의 포인트
    public byte bGLevel;             // 길드레벨
    public Int64 n64GLevelPoint;        //  해당 길드 레벨의 포인트
    
    public MPSC_CONNECT_RES() { }

    /// <summary>
    /// 읽어들인다.
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    public override int ReadContent(byte[] buff, int index)
    {
        // The two single-byte levels put the 8-byte point values at odd offsets. The reads rely on
        // unaligned packing, not on struct layout.
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(int);

        bLevel = buff[index];
        index += sizeof(byte);

        n64LevelPoint = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        bGLevel = buff[index];
        index += sizeof(byte);

        n64GLevelPoint = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
       
        return index;
    }
    
    public override void WriteContent(ArrayList buffer){}
}
