/*
 * Carries a table action id and a dice force byte as a five-byte message: four bytes for the id in
 * BitConverter's host byte order, then one byte.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
//주사위 조작권한
public class MPBT_SB_DICE_POWER : HS_PK_HEADER {
    public uint dwTableActionID;  //테이블 액션 ID ...추후 검증에 쓰임
	public byte	bForceForDice;
	
	public MPBT_SB_DICE_POWER() {}

    public override int ReadContent(byte[] buff, int index)
    {
        dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        bForceForDice = buff[index]; index += 1;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
        buffer.Add(bForceForDice);
    }
}
