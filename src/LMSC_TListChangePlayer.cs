/*
 * Carries a tournament number and an entrant count. ReadContent fills neither field, and
 * WriteContent writes nothing.
 */
using System.Collections;

public class LMSC_TListChangePlayer : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public ushort wTotalEntrantCnt = 0;

    public LMSC_TListChangePlayer() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return 0;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
