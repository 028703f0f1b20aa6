/*
 * Reads a six-byte message: a four-byte social index, then a two-byte unsigned count stored in
 * dwTime.
 */
using UnityEngine;
using System.Collections;
using System;

public class MPSC_SB_POINT_TIME : HS_PK_HEADER
{
    public int nSocialIndex;
    public ushort dwTime;

    public MPSC_SB_POINT_TIME() { }

    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex = BitConverter.ToInt32(buff, index);
        index += sizeof(int);
        dwTime = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);

        return index;
    }
    public override void WriteContent(ArrayList buffer) //저장시킬 버퍼
    {
    }
}
