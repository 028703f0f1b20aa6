/*
 * Reads three blocks of CHIP_MAX four-byte unsigned values, 12 × CHIP_MAX bytes in all: every bet
 * limit first, then every spin limit, then every spin count.
 */
using UnityEngine;
using System.Collections;
using System;
//머신 옵션 정보
public class MPSC_SL_OPTION_INFO : HS_PK_HEADER
{
	public uint[] dwBetLimit = new uint[(int)SL_RULE.CHIP_MAX];
	public uint[] dwSpinLimit = new uint[(int)SL_RULE.CHIP_MAX];
    public uint[] dwSpinCount = new uint[(int)SL_RULE.CHIP_MAX];

    public MPSC_SL_OPTION_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        int i = 0;
        for (; i < (int)SL_RULE.CHIP_MAX; i++)
        {
            dwBetLimit[i] = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        }
        // The blocks are not interleaved per chip, so the spin limit of chip k starts 4 ×
        // (CHIP_MAX + k) bytes from the beginning. i is reset before each loop.
        i = 0;
        for (; i < (int)SL_RULE.CHIP_MAX; i++)
        {
            dwSpinLimit[i] = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        }
        i = 0;
        for (; i < (int)SL_RULE.CHIP_MAX; i++)
        {
            dwSpinCount[i] = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
};
