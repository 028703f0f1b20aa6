/*
 * Decodes a ticket entry: 13 fixed bytes ending in a name length, then the name as UTF-16.
 */
using UnityEngine;

public class MS_TicketInfo 
{
   public int				nTicketNo;
   public uint				tRemainTime;
   public int 				nTicketCnt;
   public byte				bTicketNameLength;
   public string			wszTicketName;

    public int ReadContents(byte[] buff, int index)
    {
        nTicketNo = System.BitConverter.ToInt32(buff, index); index += 4;
        tRemainTime = System.BitConverter.ToUInt32(buff, index); index += 4;
        nTicketCnt = System.BitConverter.ToInt32(buff, index); index += 4;
        bTicketNameLength = buff[index]; index++;
        // The length counts two-byte units, so 6 advances 12 bytes. A length of 0 skips the read
        // and leaves wszTicketName null on a new object.
        if (bTicketNameLength > 0)
        {
            wszTicketName = HS_PK_HEADER.ReadUTF16Array(buff, index, bTicketNameLength); index += (bTicketNameLength * 2);
        }

        return index;
    }
}
