/*
 * Builds an outgoing tournament registration request: the constructor stamps the header words that
 * identify the packet, and WriteContent appends the body bytes, while reading gives nothing back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class LMCS_TLRegistrationReq : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bRegistrationType = 0;
	public string szBuyinPassword = string.Empty;
    public LMCS_TLRegistrationReq() : base() {
        HWord = FPPacket_LSMC.HPD_LM_T_DATA;
        LWord = FPPacket_LSMC.LMCS_TL_REGISTRATION_REQ_TAG;
    }

    public override int ReadContent(byte[] buff, int index) {
        return 0;
    }

    /// <summary>
    /// Body: tournament number (4), registration type (1), then an 8-byte password field; 13 bytes.
    /// </summary>
    public override void WriteContent(ArrayList buffer) {
        // BitConverter emits the int in the host's byte order, which is usually little-endian.
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
        buffer.Add(bRegistrationType);
		WriteASCIIArray(buffer, szBuyinPassword, 8);
	}

}
