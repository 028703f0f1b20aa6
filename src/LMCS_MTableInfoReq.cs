/*
 * Builds a mobile-group request with a four-byte body: a service number, a table option number and
 * a bot-player flag byte. ReadContent reads nothing.
 */
using UnityEngine;
using System.Collections;

public class LMCS_MTableInfoReq : HS_PK_HEADER
{
    public byte bSINo;  //서비스 내부번호
    public ushort  wTalbeOptionNo;  //선택한테이블정보  
    public byte  isBotPlayer;        

    public LMCS_MTableInfoReq()
	{
        HWord = FPPacket_LSMC.HPD_MOBILE;
        LWord = FPPacket_LSMC.LMCS_M_TABLEINFO_REQ_TAG;
	}
	public override int ReadContent(byte[] buff, int index)
	{		
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
        // 1 + 2 + 1 bytes, written in this order.
        buffer.Add(bSINo);
        // BitConverter follows the machine's byte order, so on a little-endian machine 300 goes
        // out as 0x2C then 0x01.
        buffer.AddRange(System.BitConverter.GetBytes(wTalbeOptionNo));
        buffer.Add(isBotPlayer);
    }
}
