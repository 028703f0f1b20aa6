/*
 * Decodes bGSNo and a two-byte wTableNo, then a count byte, then that many MS_Chips_UserInfo
 * records. Each record is read starting at the index the previous one returned.
 */
using System;
using System.Collections;

public class LMSC_CHIPCHANGE_INFO : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public byte bChangedCnt = 0;
    public MS_Chips_UserInfo[] userInfo;

    public LMSC_CHIPCHANGE_INFO() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        bGSNo = buff[index];           index++;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;
        
        bChangedCnt = buff[index];  index++;
        // With a count of 0 no array is created, so userInfo keeps its previous value, which is
        // null on a new instance.
        if (bChangedCnt > 0) {
            userInfo = new MS_Chips_UserInfo[bChangedCnt];
            for (int a = 0; a < bChangedCnt; ++a) {
                userInfo[a] = new MS_Chips_UserInfo();
                index = userInfo[a].ReadContents(buff, index);
            }
        }

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
