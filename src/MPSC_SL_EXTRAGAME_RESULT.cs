/*
 * Reads the same nine-byte layout as the SL52 extra-game result: a type byte, then an eight-byte
 * total. WriteContent appends nothing.
 */
using UnityEngine;
using System.Collections;
using System;
//추가게임결과
public class MPSC_SL_EXTRAGAME_RESULT : HS_PK_HEADER
{
	//bType	0xFF이면 제거----------------------------------- 
    //n64TotalEarnMoney(최대치)
    public byte bType;
    public long n64TotalEarnMoney;

    public MPSC_SL_EXTRAGAME_RESULT() { }

    public override int ReadContent(byte[] buff, int index)
    {
        bType = buff[index]; index += 1;
        n64TotalEarnMoney = BitConverter.ToInt64(buff, index); index += 8;
        return index;
    }
	
	public override void WriteContent(ArrayList buffer)
    {
    }
};
