/*
 * Decodes a ticket entry like MS_TicketInfo, with one extra byte before the name length: 14 fixed
 * bytes, then a UTF-16 name of the stated length.
 */
using UnityEngine;

public class MS_TicketInfo2
{
   public int				nTicketNo;
   public uint				tRemainTime;
   public int 				nTicketCnt;
   public byte				bEnableChanging;
   public byte				bTicketNameLength;
   public string			wszTicketName						= string.Empty;

    public int ReadContents(byte[] buff, int index)
    {
        nTicketNo           = System.BitConverter.ToInt32(buff, index); index += 4;
        tRemainTime         = System.BitConverter.ToUInt32(buff, index); index += 4;
        nTicketCnt          = System.BitConverter.ToInt32(buff, index); index += 4;
        bEnableChanging     = buff[index]; index++;
        bTicketNameLength   = buff[index]; index++;

        // Each name unit is two bytes, so a length of 10 adds 20 bytes. A length of 0 leaves
        // wszTicketName as the empty string it starts with.
        if (bTicketNameLength > 0)
        {
            wszTicketName = HS_PK_HEADER.ReadUTF16Array(buff, index, bTicketNameLength); index += (bTicketNameLength * 2);
        }

        return index;
    }
}
