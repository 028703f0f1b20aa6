/*
 * Decodes the reply to a tournament view change, carrying the tournament number, the view byte and
 * an error byte.
 */
using System;
using System.Collections;

public class LMSC_TLViewChangeRes : HS_PK_HEADER {
    public enum Code {
        /// <summary>
        /// ER_NO is 0, and the later members count up implicitly to 3.
        /// </summary>
        ER_NO = 0, 
        ER_NO_TOURNAMENT,
        ER_ALREADY_OPENED,
        ER_MAX_OPEN
    }

    public int nTournamentNo = 0;
    public byte bView = 0;
    public byte bErrorCode = 0;

    public LMSC_TLViewChangeRes() : base() { }

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);      index += 4;
        bView = buff[index];            index += 1;
        bErrorCode = buff[index];       index += 4;

        return 0;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}
