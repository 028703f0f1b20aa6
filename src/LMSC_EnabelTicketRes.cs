/*
 * Parses a fixed 9-byte body: tournament number (4), fee-included flag (1), ticket count (4).
 * Integers are read in host byte order, and the returned index is 9 past the start.
 */
using UnityEngine;
using System.Collections;

public class LMSC_EnabelTicketRes : HS_PK_HEADER
{
    public int nTournamentNo; // 토너번호
    public byte bIncludeFeeYN;    // 참가비 포함 여부
    public int nTicketCnt;   // 보유하고 있는 관련 티켓 수	

    public LMSC_EnabelTicketRes()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        this.nTournamentNo = System.BitConverter.ToInt32(buff, index); index += 4;
        this.bIncludeFeeYN = buff[index]; index += 1;
        this.nTicketCnt = System.BitConverter.ToInt32(buff, index); index += 4;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
