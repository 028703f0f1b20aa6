/*
 * Decodes a room-creation reply: the MS_CreateRoom block, then six bytes. These are the server
 * number, a two-byte table number, the sitdown type, a signed seat and the error byte.
 */
using System;
using System.Collections;

public class LMSC_CreateRoomRes : HS_PK_HEADER {
    public enum Code {
        ER_NO = 0,
        ER_ALREADY_REQ = 1,
        ER_NOMORE_TABLE = 2,
        ER_CRITICAL = 3,
        ER_NO_DC = 4,
    }

    public MS_CreateRoom create_room = new MS_CreateRoom();
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public byte bAutoSitdownType = 0;
    public SByte cSeat = 0;
    public byte bErrorCode = 0;

    public LMSC_CreateRoomRes() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = create_room.ReadContents(buff, index);
        bGSNo = buff[index];                index++;
        wTableNo = BitConverter.ToUInt16(buff, index);              index += 2;
        bAutoSitdownType = buff[index];     index++;
        // The unchecked cast reinterprets the raw byte, so 255 becomes a seat of -1 and 0 to 127
        // keep their values.
        cSeat = unchecked((SByte)buff[index]);      
            index++;
        bErrorCode = buff[index];           index++;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}
