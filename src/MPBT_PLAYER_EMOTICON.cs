/*
 * Carries an emoticon message for a user: a 4-byte user number, a 2-byte character count that
 * includes a trailing null, then the UTF-16 text.
 */
using System;
using System.Collections;
using System.Text;


public class MPBT_PLAYER_EMOTICON : HS_PK_HEADER
{
	public int			nUserNo;
	public ushort		wAddedNullLength;
	public string		pMsg = string.Empty;
	
	public MPBT_PLAYER_EMOTICON()
	{
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		nUserNo      = BitConverter.ToInt32(buff, index);	index += 4;
		wAddedNullLength      = BitConverter.ToUInt16(buff, index);	index += 2;
		
		// The count is in characters, null included, so the text spans twice that many bytes; for
		// example, a count of 3 covers 6 bytes.
		pMsg = ReadUTF16Array(buff, index, wAddedNullLength * 2);
		index += wAddedNullLength * 2;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.AddRange(BitConverter.GetBytes (nUserNo));
		
		// Recomputed from pMsg on every write, overwriting any value set earlier; a 2-character
		// message sends 3, and the default empty pMsg sends 1.
		wAddedNullLength = (ushort)(pMsg.Length + 1);	//null character length = 1
		buffer.AddRange(BitConverter.GetBytes(wAddedNullLength));
		WriteUTF16Array(buffer, pMsg, wAddedNullLength * 2 - 1);
	}
}
