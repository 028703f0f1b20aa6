/*
 * Prize packet built for tag 117. It reads the ticket name as UTF-16 from a 202-byte field and
 * adds a trailing signed top-rank seat byte, 231 bytes in all.
 */
using System;
using System.Collections;

public class MPSC_PrizeInfo2 : HS_PK_HEADER
{
	public ushort wRank = 0;

	public byte bTicketType = 0;

	public long n64Prize = 0L;

	public long n64TournamentBonusFP = 0L;

	public byte bUserLevel = 0;

	public long n64LevelUpBonusMoney = 0L;

	public sbyte cTopRankSeatIdx = 0;

	public string wssTicketName = string.Empty;

	public MPSC_PrizeInfo2()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.wRank = BitConverter.ToUInt16(buff, index);
		index += 2;
		this.bTicketType = buff[index];
		index++;
		this.n64Prize = BitConverter.ToInt64(buff, index);
		index += 8;
		// index moves past the full 202 bytes wherever the text itself ends, so the later fields
		// stay at fixed offsets.
		this.wssTicketName = HS_PK_HEADER.ReadUTF16Array(buff, index, 202);
		index += 202;
		this.n64TournamentBonusFP = BitConverter.ToInt64(buff, index);
		index += 8;
		this.bUserLevel = buff[index];
		index++;
		this.n64LevelUpBonusMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		// The value is cast to sbyte, so 0xFF becomes -1.
		this.cTopRankSeatIdx = (sbyte)buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
