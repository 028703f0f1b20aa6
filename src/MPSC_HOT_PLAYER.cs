/*
 * Reads three fixed 33-byte ASCII nicknames followed by three 4-byte winning counts, 111 bytes in
 * all.
 */
using System;
using System.Collections;

public class MPSC_HOT_PLAYER : HS_PK_HEADER
{
	public string[] szNickName = new string[3];

	public int[] nWinningCount = new int[3];

	public MPSC_HOT_PLAYER()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 3; i++)
		{
			this.szNickName[i] = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
			index += 33;
		}
		// The counts come after all the names rather than alternating with them.
		for (int j = 0; j < 3; j++)
		{
			this.nWinningCount[j] = BitConverter.ToInt32(buff, index);
			index += 4;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
