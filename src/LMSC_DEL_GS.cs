/*
 * Decodes one byte, the game-server number, and returns the index just past it.
 */
using System.Collections;

public class LMSC_DEL_GS : HS_PK_HEADER {
    public byte bGSNo = 0;

    public LMSC_DEL_GS() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        bGSNo = buff[index];   index++;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
