/*
 * Parses a tournament list for one ticket: ticket number (4 bytes), tournament count (2 bytes), a
 * send-all flag byte, then that many tournament records chained through their own ReadContents. A
 * fixed-width tournament name field comes last.
 */
using UnityEngine;
using System.Collections;

public class LMSC_EnabelRegTourRes2 : HS_PK_HEADER
{ 
    public int nTicketNo; //티켓번호       
    public ushort wTournamentCnt;
    public byte bSendAll;
    public MS_T_TourInfo2[] infos;
    public string wszTournamentName = string.Empty;

    public LMSC_EnabelRegTourRes2()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        this.nTicketNo = System.BitConverter.ToInt32(buff, index); index += 4; //티켓번호     
        this.wTournamentCnt = System.BitConverter.ToUInt16(buff, index); index += 2;
        this.bSendAll = buff[index]; index++;

        if (0 < this.wTournamentCnt)
        {
            this.infos = new MS_T_TourInfo2[this.wTournamentCnt];
            for (int i = 0; i < this.wTournamentCnt; i++)
            {
                this.infos[i] = new MS_T_TourInfo2();
                index = this.infos[i].ReadContents(buff, index);
            }
        }

        // The name field is 101 UTF-16 units, 202 bytes, and the index advances by the full 202
        // regardless of the text length.
        this.wszTournamentName = ReadUTF16Array(buff, index, 101); index += 202;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
