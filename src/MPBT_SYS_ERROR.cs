/*
 * System error packet. Its body is a fixed 9 bytes: a 1-byte type, a 4-byte code, then the HWord
 * and LWord of a related packet, all in machine byte order. ReadContent and WriteContent handle
 * the fields in the same order, so a write followed by a read returns every value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using syviTia;

public class MPBT_SYS_ERROR : HS_PK_HEADER
{
    /// <summary>
    /// Values expected in bType. Nothing in this class enforces them, and any byte is stored as
    /// received.
    /// </summary>
    public enum Type
    {
        eSE_DISCONNECT = 0,
        eSE_DISPLAY	= 1,	
    }

    // dwCode values; the same numbers as the lobby's GameDef.EM_SYS_ERROR, for the same messages.
    public enum SepcificCode
    {
        /// <summary>
        /// These values run without gaps from 1 to 28 and then jump to 34. Codes 1 to 28 and 34
        /// have the same numbers as the IDS_ constants in FPDefineString.
        /// </summary>
        WB_ERROR_MAX_USER = 1,
        WB_ERROR_FIX_SEAT = 2,
        WB_ERROR_TABLE_ENTER = 3,
        WB_ERROR_TABLE_ENTER_PW = 4,
        WB_ERROR_TABLE_LEVEL = 5,
        WB_ERROR_FULL_ACCEPT = 6,
        WB_ERROR_VERSION = 7,
        WB_ERROR_ENOUGHOFMONEY = 8,
        WB_ERROR_MULTI_LOGIN = 9,
        WB_ERROR_USER_CLOSE_WB = 10,
        WB_ERROR_SERVER_REV_DESTROY = 11,
        WB_ERROR_TABLE_REV_DESTROY = 12,
        WB_ERROR_MONEY_FOR_HAND = 13,
        WB_ERROR_DEALER_CONNECT = 14,
        WB_ERROR_RESERVEED_SEAT = 15,
        WB_ERROR_AUTOREBUY_OPTION = 16,
        WB_ERROR_SITDOWN_MONEY = 17,
        WB_ERROR_HEADUP_SITOUT = 18,
        WB_ERROR_DB_SET_ACCOUNT = 19,
        WB_ERROR_NOT_EMPTY_SEAT = 20,
        WB_ERROR_FULL_SEATED = 21,
        WB_ERROR_SAME_IP_EXISTENCE = 22,
        WB_ERROR_DB_ERROR = 23,
        WB_ERROR_BE_SENT_OFF = 24,
        WB_ERROR_CANT_JOIN_BY_BE_SENT_OFF = 25,
        WB_ERROR_DB_TABLE_CLOSE = 26,
        WB_ERROR_STAND_UP = 27,
        WB_ERROR_DB_HAND_WRITE = 28,
        WB_ERROR_BLOCKED_USER = 34,
    }

    public byte bType;       
    public uint dwCode;
    public ushort wHWord;
    public ushort wLWord;

    public MPBT_SYS_ERROR() { }

    /// <summary>
    /// 읽어들인다.
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    public override int ReadContent(byte[] buff, int index)
    {
        // The read order must match the sender exactly. A size change in any field shifts every
        // later offset.
        bType = buff[index];
        index += sizeof(byte);

        // dwCode is stored as a raw uint, so a number with no SepcificCode member is still kept as
        // it arrived.
        dwCode = BitConverter.ToUInt32(buff, index);
        index += sizeof(uint);

        // wHWord and wLWord are body fields naming another packet's codes. They are separate from
        // the header's own HWord and LWord.
        wHWord = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);

        wLWord = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        // Write in the same order ReadContent reads: 1 + 4 + 2 + 2 bytes.
        buffer.Add(bType);

        buffer.AddRange(BitConverter.GetBytes(dwCode));

        buffer.AddRange(BitConverter.GetBytes(wHWord));
        buffer.AddRange(BitConverter.GetBytes(wLWord));
    }
}
