/*
 * Holds a tournament number and a change count. ReadContent fills neither field, and nothing is
 * written.
 */
using System.Collections;

public class LMSC_TLChangeTableNo : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public ushort wChangeCnt = 0;

    public LMSC_TLChangeTableNo() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return 0;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
