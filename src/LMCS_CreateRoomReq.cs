/*
 * Writes a room-creation request: the MS_CreateRoom block, then the auto-sitdown type byte and the
 * seat byte. ReadContent consumes nothing.
 */
using System;
using System.Collections;

public class LMCS_CreateRoomReq : HS_PK_HEADER {
    public MS_CreateRoom create_room = new MS_CreateRoom();
    public byte bAutoSitdownType = 0;
    public SByte cSeat = 0;

    public LMCS_CreateRoomReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        create_room.WriteContents(buffer);
        buffer.Add(bAutoSitdownType);
        // The unchecked cast keeps the bit pattern, so a seat of -1 is sent as 255.
        buffer.Add(unchecked((byte)cSeat));
    }

}
