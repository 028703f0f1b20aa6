/*
 * Decodes six bytes: a four-byte tournament number, the registration-type byte and the error byte.
 * Nothing is written.
 */
using System;
using System.Collections;

public class LMSC_TLRegistrationRes : HS_PK_HEADER {
    /// <summary>
    /// Values are numbered implicitly from 0, so ER_NO is 0, ER_NO_TMS is 1, and so on up to
    /// ER_NO_TICKET at 10.
    /// </summary>
    public enum Code {
        ER_NO = 0, 
        ER_NO_TMS, 
        ER_NO_TOURNAMENT,
        ER_TIMEOVER, 
        ER_MAX_REGISTRATION, 
        ER_ALREADY_REGISTRATION,
        ER_NO_MONEY, 
        ER_DB_ERROR,
        ER_NO_GAMESERVER,
		ER_PASSushort_NOMATCH,
		ER_NO_TICKET
    }

    public int nTournamentNo = 0;
    public byte bRegistrationType = 0;
    public byte bErrorCode = 0;

    public LMSC_TLRegistrationRes() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);  index += 4;
        bRegistrationType = buff[index];    index++;
        bErrorCode = buff[index];           index++;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
