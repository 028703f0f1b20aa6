/// <summary>
/// The table the next game-server connect asks for: table number, auto sit-down type and how it
/// is joined (a room, or a tournament by its number).
/// </summary>
public class TargetGameTable
{
	public enum eJoinType
	{
		ROOM_CONNECT_JOIN,
		ROOM_CONNECT_TOURNAMENT,
	}

	public ushort tableNo;
	private byte _seatType;
	private eJoinType _joinType;
	private int _tournamentNo;

	public TargetGameTable(ushort tableNo, byte seatType, eJoinType joinType, int tournamentNo = 0)
	{
		this.tableNo = tableNo;
		_seatType = seatType;
		_joinType = joinType;
		_tournamentNo = tournamentNo;
	}

	public byte SeatType
	{
		get { return _seatType; }
	}

	public eJoinType GetJoinType
	{
		get { return _joinType; }
	}
}
