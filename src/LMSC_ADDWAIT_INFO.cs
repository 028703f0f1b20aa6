/*
 * Reads the MS_Wait_UserInfo block first, then bGSNo and a two-byte wTableNo that follow it.
 */
using System;
using System.Collections;

public class LMSC_ADDWAIT_INFO : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public MS_Wait_UserInfo wait_user_info = new MS_Wait_UserInfo();

    public LMSC_ADDWAIT_INFO() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        // The index this call returns is where the trailing three bytes start.
        index = wait_user_info.ReadContents(buff, index);
        bGSNo = buff[index];           index++;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
