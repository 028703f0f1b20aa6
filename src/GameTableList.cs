using System.Collections.Generic;

/// <summary>
/// The lobby's hold'em tables by table number.
/// </summary>
public class GameTableList
{
	private Dictionary<ushort, GameTable> _tables = new Dictionary<ushort, GameTable>();

	public GameTable Find(int tableNo)
	{
		GameTable table;
		if (_tables.TryGetValue((ushort)tableNo, out table))
		{
			return table;
		}
		return null;
	}

	/// <summary>
	/// Every table, sorted by cmp.
	/// </summary>
	public List<GameTable> GetTableList(IComparer<GameTable> cmp)
	{
		List<GameTable> list = new List<GameTable>(_tables.Values);
		list.Sort(cmp);
		return list;
	}

	/// <summary>
	/// Filter bits as SetListView makes them: 1 leaves out full tables, 2 empty ones; 4 and 8 keep
	/// nine- and six-seat tables (both or neither: any); 16, 32, 64 keep the option use type 1, 2, 3
	/// (beginner, regular, VIP).
	/// </summary>
	public List<GameTable> FilteredList(int filter, IComparer<GameTable> cmp)
	{
		List<GameTable> list = new List<GameTable>();
		foreach (GameTable table in _tables.Values)
		{
			if ((filter & 1) != 0 && table.bSeatCount == table.bMaxSeat) continue;
			if ((filter & 2) != 0 && table.bSeatCount == 0) continue;

			bool seat9 = (filter & 4) != 0;
			bool seat6 = (filter & 8) != 0;
			if (seat9 != seat6)
			{
				if (seat9 && table.bMaxSeat != 9) continue;
				if (seat6 && table.bMaxSeat != 6) continue;
			}

			int useType = 0;
			if ((filter & 16) != 0) useType = 1;
			else if ((filter & 32) != 0) useType = 2;
			else if ((filter & 64) != 0) useType = 3;
			if (useType != 0 && table.option.bUseType != useType) continue;

			list.Add(table);
		}
		list.Sort(cmp);
		return list;
	}
}
