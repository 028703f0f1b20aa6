/*
 * Decodes the table entry message as 17 + 8 × CHIP_MAX bytes: seat, table number, account, the
 * chip values and the share reward.
 */
using UnityEngine;
using System.Collections;
using System;
//테이블 정보
public class MPSC_SL52_TABLE_INFO : HS_PK_HEADER {
    public uint dwTableNo;
    public long n64DBAccount;
    public uint dwShareReward;//소셜창에서 보상
    public long[] n64BetChip = new long[(int)SL52_RULE.CHIP_MAX];//칩 교환 정보

    public sbyte cSeat;

    public MPSC_SL52_TABLE_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        // The seat comes first on the wire, although it is declared last. MPSC_SL_TABLE_INFO reads
        // its seat last instead.
        cSeat = (sbyte)buff[index]; index += 1;//내자리

        dwTableNo = BitConverter.ToUInt32(buff, index); index += 4;
        n64DBAccount = BitConverter.ToInt64(buff, index); index += 8;
        //칩 교환 정보
        for (int i = 0; i < (int)SL52_RULE.CHIP_MAX; i++)
        {
            n64BetChip[i] = BitConverter.ToInt64(buff, index);
            index += sizeof(long);
        }

        dwShareReward = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
};
