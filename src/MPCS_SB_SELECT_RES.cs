/*
 * Carries one bet choice as an eight-byte message. ReadContent and WriteContent walk the same
 * field order, so the two stay symmetric.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
//플레이어의 배팅결과
public class MPCS_SB_SELECT_RES : HS_PK_HEADER {
    public uint dwTableActionID;
    public byte bMoneyType;
    public byte bBetTarget;
    public ushort wBetAmount;
    public MPCS_SB_SELECT_RES() { }

    public override int ReadContent(byte[] buff, int index)
    {
        dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        bMoneyType = buff[index]; index += 1;
        bBetTarget = buff[index]; index += 1;
        // wBetAmount takes two bytes, so it caps at 65535. A read that starts at index 0 returns
        // 8.
        wBetAmount = BitConverter.ToUInt16(buff, index); index += 2;
        return index;
    }
	public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
        buffer.Add(bMoneyType);
        buffer.Add(bBetTarget);
        buffer.AddRange(BitConverter.GetBytes(wBetAmount));
    }
};
