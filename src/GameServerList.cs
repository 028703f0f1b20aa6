using System.Collections.Generic;

/// <summary>
/// The game servers the lobby announced, by server number; kept current by the add and delete
/// packets.
/// </summary>
public class GameServerList
{
	private Dictionary<byte, MS_GSInfo> _servers = new Dictionary<byte, MS_GSInfo>();

	public GameServerList(MS_GSInfo[] list)
	{
		if (list == null) return;
		foreach (MS_GSInfo gs in list)
		{
			Add(gs);
		}
	}

	public void Add(MS_GSInfo gs)
	{
		_servers[gs.bGSNo] = gs;
	}

	public void Remove(byte bGSNo)
	{
		_servers.Remove(bGSNo);
	}

	public MS_GSInfo Find(byte bGSNo)
	{
		MS_GSInfo gs;
		if (_servers.TryGetValue(bGSNo, out gs))
		{
			return gs;
		}
		return null;
	}
}
