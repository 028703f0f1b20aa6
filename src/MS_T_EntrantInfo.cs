/*
 * Decodes one tournament entrant: 18 fixed bytes ending in a nickname size, followed by a nickname
 * of exactly that many bytes, so the entry's total length varies with the name.
 */
using UnityEngine;

public class MS_T_EntrantInfo
{
	public ushort				wRank;
	public int					nUserNo;
	public byte					bTicketType;
	public long					n64Chips;
	public ushort				wTableNo;
	public byte					bNickSize;
	public string				szNickName					= string.Empty;

    public virtual int ReadContents(byte[] buff, int index)
    {
        wRank = System.BitConverter.ToUInt16(buff, index); index += 2;
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        bTicketType = buff[index]; index++;
        n64Chips = System.BitConverter.ToInt64(buff, index); index += 8;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        // The size byte is read here, and the index moves past it.
        bNickSize = buff[index]; index++;
        // A size of 0 skips the read and leaves szNickName at its empty default on a new object. A
        // size of 7 makes the entry 25 bytes.
        if (bNickSize > 0)
        {
            szNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, bNickSize); index += bNickSize;
        }

        return index;
    }
}
