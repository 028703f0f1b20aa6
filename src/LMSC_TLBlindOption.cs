/*
 * Reads the MS_T_BlindInfo block first and the four-byte tournament number after it. The returned
 * index is just past that number.
 */
using System;
using System.Collections;

public class LMSC_TLBlindOption : HS_PK_HEADER {
	public int nTournamentNo = 0;
	public MS_T_BlindInfo t_blind_info = new MS_T_BlindInfo();

	public LMSC_TLBlindOption() : base() { }
	
	public override int ReadContent(byte[] buff, int index) {
		index = t_blind_info.ReadContents(buff, index);
		nTournamentNo = BitConverter.ToInt32(buff, index);			index += 4;
		return index;
	}

	public override void WriteContent(ArrayList buffer) {
	}
}
