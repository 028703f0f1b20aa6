/*
 * Decodes one result-board entry from a byte buffer. It reads a rank byte, a 4-byte user number, a
 * 33-byte nickname field through HS_PK_HEADER.ReadASCIIArray, and then two 8-byte values.
 */
using UnityEngine;

public class MS_SL63_SOCIAL_RESULTBOARD
{
	public byte bRank;
	public int nUserNo;
	public string osNickName = string.Empty;
	public long n64SocialPoint;
	public long n64Reward;

	public MS_SL63_SOCIAL_RESULTBOARD()
	{
	}

	/// <summary>
	/// This method is virtual, so a subclass can extend the read. It consumes 1 + 4 + 33 + 8 + 8 =
	/// 54 bytes and returns the index just past them.
	/// </summary>
	public virtual int ReadContents(byte[] buff, int index)
	{
		bRank = buff[index];
		index++;

		nUserNo = System.BitConverter.ToInt32(buff, index);
		index += 4;

		osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
		index += 33;

		n64SocialPoint = System.BitConverter.ToInt64(buff, index);
		index += 8;

		n64Reward = System.BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}
}
