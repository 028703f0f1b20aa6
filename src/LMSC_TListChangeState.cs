/*
 * Fills the tournament number from four bytes and the current state from the following byte.
 * Nothing is written.
 */
using System;
using System.Collections;

public class LMSC_TListChangeState : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bCurrentState = 0;

    public LMSC_TListChangeState() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);      index += 4;
        bCurrentState = buff[index];     index++;

        return 0; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
