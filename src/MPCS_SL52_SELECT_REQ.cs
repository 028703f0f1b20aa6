/*
 * Builds an outgoing slot spin request of ten bytes: one action type byte, four bytes of bet
 * money, one pay line byte and four bytes of table action id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
//request
public class MPCS_SL52_SELECT_REQ : HS_PK_HEADER {
    //---------------------------------------------------------------------------------------
    //MPCS_SL52_SELECT_REQ
    //bet.돈:DWORD(1/5/10/20)
    //active line 수:BYTE=10(별로 유효한 값은 아님)
    //---------------------------------------------------------------------------------------

    public byte bActionType;
    public uint dwBetMoney;
    public byte bPayLine;
    public uint dwTableActionID;

    public MPCS_SL52_SELECT_REQ() { }

    /// <summary>
    /// Nothing is parsed for this message. The index comes back unchanged, so no bytes are
    /// consumed.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bActionType);
        buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
        buffer.Add(bPayLine);
        buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
    }
};
