/*
 * Decodes a 15-byte bust-out record: a 32-bit user number, a two-byte rank, a one-byte ticket type
 * and an unsigned 64-bit prize, and returns the offset after the prize.
 */
using UnityEngine;

public class MS_T_BustOut
{
   public int      	nUserNo;
   public ushort   	wRank;
   public byte     	bTicketType;
   public ulong    	n64Prize;

        public int ReadContents(byte[] buff, int index)
        {
            nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
            wRank = System.BitConverter.ToUInt16(buff, index); index += 2;
            bTicketType = buff[index]; index++;
            n64Prize = System.BitConverter.ToUInt64(buff, index); index += 8;

            return index;
        }
}
