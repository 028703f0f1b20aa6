/*
 * Prize packet read from a fixed 129-byte body: rank, ticket type, prize, a 101-byte ASCII ticket
 * name, tournament bonus, user level and level-up bonus.
 */
using System;
using System.Collections;

public class MPSC_PrizeInfo : HS_PK_HEADER
{
	public ushort wRank = 0;

	public byte bTicketType = 0;

	public long n64Prize = 0L;

	public long n64TournamentBonusFP = 0L;

	public byte bUserLevel = 0;

	public long n64LevelUpBonusMoney = 0L;

	public string wssTicketName = string.Empty;

	public MPSC_PrizeInfo()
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
		// The wire order differs from the order the fields are declared in: the ticket name comes
		// between n64Prize and n64TournamentBonusFP.
		this.wssTicketName = HS_PK_HEADER.ReadASCIIArray(buff, index, 101);
		index += 101;
		this.n64TournamentBonusFP = BitConverter.ToInt64(buff, index);
		index += 8;
		this.bUserLevel = buff[index];
		index++;
		this.n64LevelUpBonusMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
