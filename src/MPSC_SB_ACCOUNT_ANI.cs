/*
 * Reads one flag byte per seat, SEAT_MAX bytes in all, into an array allocated once with the
 * object. WriteContent appends nothing.
 */
using UnityEngine;
using System.Collections;
//돈 올라가는 표시
public class MPSC_SB_ACCOUNT_ANI : HS_PK_HEADER {
    public byte[] bAccountChanged = new byte[(int)SB_RULE.SEAT_MAX];  //어카운트가 변한 자리애 대한 플래그

	public MPSC_SB_ACCOUNT_ANI() {}

    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < (int)SB_RULE.SEAT_MAX; i++)
        {
            bAccountChanged[i] = buff[index];
            index += 1;
        }
        return index;
    }
	
	public override void WriteContent(ArrayList buffer)
    {
    }
};
