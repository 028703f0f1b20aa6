/*
 * Reads three fixed 33-byte ASCII nicknames, then three 8-byte money values, 123 bytes in all.
 */
using System;
using System.Collections;

public class MPSC_BIGGEST_MVP : HS_PK_HEADER
{
	public string[] szNickName = new string[3];

	public long[] l64Money = new long[3];

	public MPSC_BIGGEST_MVP()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 3; i++)
		{
			this.szNickName[i] = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
			index += 33;
		}
		// The amounts come as a separate run after all the names, not interleaved with them.
		for (int j = 0; j < 3; j++)
		{
			this.l64Money[j] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
