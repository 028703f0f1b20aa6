using System.Collections.Generic;

/// <summary>
/// The table options the lobby offers for new rooms, by option number.
/// </summary>
public class TableOptions
{
	public Dictionary<uint, MS_TableOption> table = new Dictionary<uint, MS_TableOption>();
}
