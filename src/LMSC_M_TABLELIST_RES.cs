/*
 * Parses a channel list: a one-byte number, a one-byte channel count, then that many channel
 * records. Each record is read by its own ReadContents, which returns where the next begins. A
 * zero count leaves bChnnelInfo unassigned and ends two bytes past the start.
 */
using UnityEngine;
using System.Collections;

public class LMSC_M_TABLELIST_RES : HS_PK_HEADER
{
    public byte                     bSINo; 
    public byte                     bChannelCnt;
    public MS_MChannelInfo[]       bChnnelInfo;

    public LMSC_M_TABLELIST_RES()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        this.bSINo = buff[index]; index += sizeof(byte); 
        this.bChannelCnt = buff[index]; index += sizeof(byte); 
        MonoBehaviour.print("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~Robin Table List Test : " + bChannelCnt);

        if (this.bChannelCnt > 0)
        {
            this.bChnnelInfo = new MS_MChannelInfo[this.bChannelCnt];
            for (int i = 0; i < bChannelCnt; i++)
            {
                this.bChnnelInfo[i] = new MS_MChannelInfo();
                index = this.bChnnelInfo[i].ReadContents(buff, index);
            }
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
