/*
 * Decodes one spin result. The fields are the mode and pay line bytes, the reel-by-row symbol
 * grid, one result byte per pay line, a second reel-by-row grid of marks, a two-byte value per pay
 * line, two count bytes, the gain and the action id. With R reels, H rows and P pay lines, the
 * message is 16 + 2RH + 3P bytes.
 */
using UnityEngine;
using System.Collections;
using System;
//결과물
public class MPSC_SL52_RESULT_INFO : HS_PK_HEADER {
    public byte bSpinMode;
    public byte bPayLine;
    public byte[,] bSymbols = new byte[(int)SL52_RULE.MAX_REEL, (int)SL52_RULE.MAX_HEIGHT];
    public byte[] bPayLine_Result = new byte[(int)SL52_RULE.MAX_PAY_LINE];
    public byte[,] bMarkedSymbols = new byte[(int)SL52_RULE.MAX_REEL, (int)SL52_RULE.MAX_HEIGHT];
    public ushort[] wPowPerLine = new ushort[(int)SL52_RULE.MAX_PAY_LINE];
    public byte bFreeSpin_Count;
    public byte bFriendsCnt;
    public long n64GainMoney;
    public uint dwTableActionID;

    public MPSC_SL52_RESULT_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        bSpinMode = buff[index]; index += 1;
        bPayLine = buff[index]; index += 1;
        for (int L = 0; L < (int)SL52_RULE.MAX_REEL; L++)
        {
            for (int h = 0; h < (int)SL52_RULE.MAX_HEIGHT; h++)
            {
                // The grid is reel-major: the symbol at reel L, row h is byte L × MAX_HEIGHT + h
                // of this block.
                bSymbols[L, h] = buff[index]; index += 1;
            }
        }

        for (int i = 0; i < (int)SL52_RULE.MAX_PAY_LINE; i++)
        {
            bPayLine_Result[i] = buff[index]; index += sizeof(byte);
        }
        // The outer loop has no braces, but its body is the inner loop, so the marks are read in
        // the same reel-major order as the symbol grid.
        for (int L = 0; L < (int)SL52_RULE.MAX_REEL; L++)
            for (int h = 0; h < (int)SL52_RULE.MAX_HEIGHT; h++)
        {
            bMarkedSymbols[L, h] = buff[index]; index += sizeof(byte);
        }
        for (int i = 0; i < (int)SL52_RULE.MAX_PAY_LINE; i++)
        {
            wPowPerLine[i] = BitConverter.ToUInt16(buff, index); index += sizeof(ushort);
        }

        bFreeSpin_Count = buff[index]; index += 1;
        bFriendsCnt = buff[index]; index += 1;
        n64GainMoney = BitConverter.ToInt64(buff, index); 
        index += sizeof(long);

        dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
};
