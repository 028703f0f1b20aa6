/*
 * Builds an outgoing slot spin request of nine bytes: a four-byte signed bet amount, a pay line
 * byte and a four-byte table action id. Unlike the SL52 request, there is no action type byte in
 * front.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
//request
public class MPCS_SL_SELECT_REQ : HS_PK_HEADER
{
    //---------------------------------------------------------------------------------------
    //MPCS_SL_SELECT_REQ
    //bet.돈:DWORD(1/5/10/20)
    //active line 수:BYTE=10(별로 유효한 값은 아님)
    //---------------------------------------------------------------------------------------

    public int nBetMoney;
    public byte bPayLine;
    public uint dwTableActionID;

    public MPCS_SL_SELECT_REQ() { }

    /// <summary>
    /// Reads nothing and returns the index exactly as given.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nBetMoney));
        buffer.Add(bPayLine);
        buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
    }
};
