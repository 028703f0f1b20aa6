/*
 * Reads the MS_UserProfile block first and the four-byte user number after it, even though the
 * number is declared first.
 */
using System;
using System.Collections;

public class LMSC_USER_PROFILE_RES : HS_PK_HEADER {
    public int nUserNo = 0;

    public MS_UserProfile user_profile = new MS_UserProfile();

    public LMSC_USER_PROFILE_RES() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = user_profile.ReadContents(buff, index);
        nUserNo = BitConverter.ToInt32(buff, index);            index += 4;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
