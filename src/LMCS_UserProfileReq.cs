/*
 * Writes the user number as the body's only field: four bytes from BitConverter.GetBytes, in the
 * host's byte order.
 */
using System;
using System.Collections; 
using System.Collections.Generic;

public class LMCS_UserProfileReq : HS_PK_HEADER {
    public int nUserNo = 0;

    public LMCS_UserProfileReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        buffer.AddRange(BitConverter.GetBytes(nUserNo));
    }

}
