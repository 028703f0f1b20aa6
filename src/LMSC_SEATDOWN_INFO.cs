/*
 * Reads the MS_Seat_UserInfo block first, then a server byte and a two-byte table number placed
 * after it, and returns the index past those three bytes.
 */
using System;
using System.Collections;

public class LMSC_SEATDOWN_INFO : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public MS_Seat_UserInfo seat_user_info = new MS_Seat_UserInfo();

    public LMSC_SEATDOWN_INFO() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = seat_user_info.ReadContents(buff, index);
        bGSNo = buff[index];           index++;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
