/*
 * Decodes a spin result with five reels and twenty pay lines fixed in the code. The fields are the
 * reel-major marks, one result byte per pay line, a free spin count, an eight-byte gain and the
 * action id, 5 × MAX_HEIGHT + 33 bytes in all.
 */
using UnityEngine;
using System.Collections;
using System;
//결과물
public class MPSC_SL62_RESULT_INFO : HS_PK_HEADER
{
    public byte[,] bSelectedMarks = new byte[5, 3];
    public byte[] bPayLine_Result = new byte[20];
    public byte bFreeSpin_Count;
    public long n64GainMoney;
    public uint dwTableActionID;

    public MPSC_SL62_RESULT_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        for (int L = 0; L < 5; L++)
        {
            for (int h = 0; h < (int)SL62_RULE.MAX_HEIGHT; h++)
            {
                bSelectedMarks[L, h] = buff[index]; index += 1;
            }
        }

        // Reads twenty bytes, one per pay line, matching the bPayLine_Result length.
        for (int i = 0; i < 20; i++)
        {
            bPayLine_Result[i] = buff[index]; index += sizeof(byte);
        }

        bFreeSpin_Count = buff[index]; index += 1;
        n64GainMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);

        dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
};
