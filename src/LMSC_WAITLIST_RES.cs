/*
 * Decodes three header bytes, bAdd, bResCount and bErrorCode, then bResCount MS_WaitInfo records
 * read back to back. WriteContent writes nothing.
 */
using System.Collections;

public class LMSC_WAITLIST_RES : HS_PK_HEADER {
    /// <summary>
    /// Names the values 0 through 10, each assigned explicitly.
    /// </summary>
    public enum Code {
        ER_NO				= 0,
        ER_SYNC				= 1,
        ER_MAX_REQ			= 2,
        ER_ALREADY_SYNC		= 3,
        ER_NO_TABLE			= 4,
        ER_NO_GS			= 5,
        ER_ALREADY_ADD		= 6,
        ER_ALREADY_DEL		= 7,
        ER_MAX_TABLECOUNT	= 8,
        ER_CRITICAL			= 9,
        ER_PARTICIPATED_SEAT = 10
    };

    public byte bAdd = 0;
    public byte bResCount = 0;
    public byte bErrorCode = 0;

    public MS_WaitInfo[] waitInfo;

    public LMSC_WAITLIST_RES() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        bAdd = buff[index];                 index++;
        bResCount = buff[index];            index++;
        bErrorCode = buff[index];           index++;

        // A zero count leaves waitInfo unallocated, null on a new instance, and the returned index
        // is just past the three header bytes.
        if (bResCount > 0)
        {
            waitInfo = new MS_WaitInfo[bResCount];
            for(int a=0; a<bResCount; ++a)
            {
                waitInfo[a] = new MS_WaitInfo();
                index = waitInfo[a].ReadContents(buff, index);
            }
        }
        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
