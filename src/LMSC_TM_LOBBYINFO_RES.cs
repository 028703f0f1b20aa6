/*
 * Builds a tournament lobby view from several parts. It reads three sub-structures, fixed-width
 * counters and limits, then three variable-length UTF-16 strings whose lengths come from fields
 * read earlier. Finally it computes a start time from the local clock.
 */
using System;
using System.Collections;
using UnityEngine;

public class LMSC_TM_LOBBYINFO_RES : HS_PK_HEADER {
    public byte bPrizeSet = 0;
    public UInt32 dwRemainOrPassedTime = 0;
    public ushort wRemainPlayer = 0;
    public ushort wMaxRegistration = 0;
    public ushort wMinRegistration = 0;
    public Int64 n64PrizePerTicket = 0;
    public byte bTicketNameLength = 0;
    public byte bPopupFoirMobile = 0;
    public int nPrevTournamentNo = 0;
    public int nNextTournamentNo = 0;
    public DateTime realloacalStartTime;
    public string wszTournamentName = string.Empty;
    public string wszDescription = string.Empty;
    public string wszTicketName = string.Empty;

    public MS_T_TourInfo2 t_tour_info = new MS_T_TourInfo2();
    public MS_T_SemiInfo t_semi_info = new MS_T_SemiInfo();
    public MS_T_ChipInfo t_chip_info = new MS_T_ChipInfo();
    
    

    public LMSC_TM_LOBBYINFO_RES() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        Debug.Log("Robin Tournament Packet Test ");
        // These three blocks must be read first, because bTourNameLength and wTourDesLength, which
        // size the strings below, come from them.
        index = t_tour_info.ReadContents(buff, index);
        index = t_semi_info.ReadContent(buff, index);
        index = t_chip_info.ReadContents(buff, index);

        bPrizeSet = buff[index];            index++;

        dwRemainOrPassedTime = BitConverter.ToUInt32(buff, index);      index += 4;
        
        wRemainPlayer = BitConverter.ToUInt16(buff, index);     index += 2;
        wMaxRegistration = BitConverter.ToUInt16(buff, index);      index += 2;
        wMinRegistration = BitConverter.ToUInt16(buff, index);      index += 2;
        
        n64PrizePerTicket = BitConverter.ToInt64(buff, index);      index += 8;
        
        // This is the ticket name's length in characters; each character takes two bytes when read
        // at the end.
        bTicketNameLength = buff[index];            index++;
        bPopupFoirMobile = buff[index];            index++;

        nPrevTournamentNo = BitConverter.ToInt32(buff, index);      index += 4;
        nNextTournamentNo = BitConverter.ToInt32(buff, index);      index += 4;

        // Lengths are in UTF-16 units, so a name length of 10 reads and skips 20 bytes.
        wszTournamentName = ReadUTF16Array(buff, index, t_tour_info.bTourNameLength * 2);
                index += t_tour_info.bTourNameLength * 2;

        wszDescription = ReadUTF16Array(buff, index, t_semi_info.wTourDesLength * 2);
        index += t_semi_info.wTourDesLength * 2;

        wszTicketName = ReadUTF16Array(buff, index, bTicketNameLength * 2);
        index += bTicketNameLength * 2;

        // The start time is anchored to the local clock at the moment the packet is parsed.
        realloacalStartTime = DateTime.Now;
        // States below 8 treat the seconds as time remaining, so 90 gives now plus 90 s. From
        // state 8 up they are time passed, giving now minus 90 s.
        if(t_tour_info.bCurrentState < 8)
        {
            realloacalStartTime = realloacalStartTime.AddSeconds(dwRemainOrPassedTime);
        }
        else
        {
            realloacalStartTime = realloacalStartTime.AddSeconds(-(Int64)dwRemainOrPassedTime);
        }

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
