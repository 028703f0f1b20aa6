/*
 * Notification packet with a five-byte body: a one-byte notice code, then a four-byte user number
 * in host byte order. WriteContent emits the fields in the same order ReadContent consumes them.
 */
using System;
using UnityEngine;
using System.Collections;

public class LMBT_NOTICE_NEWTHING : HS_PK_HEADER
{
    public enum Code
    {
        EN_GIFT = 0,
        EN_QUEST,
    }

    public byte bNoticeCode;    // 알림 코드
    public int nUserNo;         // 쪽지를 보낸 사람 번호
   
    public LMBT_NOTICE_NEWTHING()
	{

	}
	public override int ReadContent(byte[] buff, int index)
	{
		this.bNoticeCode = buff[index]; index++; 
		this.nUserNo = System.BitConverter.ToInt32(buff, index); index += sizeof(Int32); 

        // The returned index is 5 past the start, where whatever follows this body begins.
        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
        buffer.Add(this.bNoticeCode);
        buffer.AddRange(System.BitConverter.GetBytes(this.nUserNo));
	}
}
