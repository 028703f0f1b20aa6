/// <summary>
/// One hold'em table of the lobby list: the server's table record with the option it was made
/// with. The small blind is the option's seed money, the big blind twice that, and the entry fee
/// the option's table money.
/// </summary>
public class GameTable
{
	public MS_TableInfo info;
	public MS_TableOption option;

	public GameTable(MS_TableInfo info, MS_TableOption option)
	{
		this.info = info;
		this.option = option;
	}

	public ushort wTableNo
	{
		get { return info.info_h.wTableNo; }
	}

	public byte bGSNo
	{
		get { return info.bGSNo; }
	}

	public byte bMaxSeat
	{
		get { return info.info_h.bMaxSeat; }
	}

	public byte bSeatCount
	{
		get { return info.info_m.bSeatCount; }
	}

	public long SBlindMoney
	{
		get { return option.n64SeedMoney; }
	}

	public long BBlindMoney
	{
		get { return option.n64SeedMoney * 2; }
	}

	public long EnterFee
	{
		get { return option.n64TableMoney; }
	}
}
