/*
 * Decodes a table's player list: a 5-byte header with the table location and two counts, then the
 * seated entries, then the waiting entries. Each entry is parsed by its own class, and the offset
 * is chained from one entry to the next.
 */
using UnityEngine;

public class MS_UserList 
{
	public byte					bGSNo;
	public ushort				wTableNo;
	public byte					bSeatCount;
	public byte					bWaitCount;
	public MS_Seat_UserInfo[]	seatUserInfo;
	public MS_Wait_UserInfo[]	waitUserInfo;

    public int ReadContents(byte[] buff, int index)
    {
        bGSNo = buff[index]; index++;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bSeatCount = buff[index]; index++;
        bWaitCount = buff[index]; index++;

        // Both counts come before either list. With 2 seated and 1 waiting, the total is 5 + 2×50
        // + 40 = 145 bytes. A zero count leaves its array null on a new object.
        if (bSeatCount > 0)
        {
            seatUserInfo = new MS_Seat_UserInfo[bSeatCount];
            for (int i = 0; i < bSeatCount; ++i)
            {
                seatUserInfo[i] = new MS_Seat_UserInfo();
                index = seatUserInfo[i].ReadContents(buff, index);
            }
        }

        if (bWaitCount > 0)
        {
            waitUserInfo = new MS_Wait_UserInfo[bWaitCount];
            for (int i = 0; i < bWaitCount; ++i)
            {
                waitUserInfo[i] = new MS_Wait_UserInfo();
                index = waitUserInfo[i].ReadContents(buff, index);
            }
        }
        
        return index;
    }
}
