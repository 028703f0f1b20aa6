/// <summary>
/// The game server last connected to: dotted IPv4 address and port.
/// </summary>
public class GSInfo
{
	public string ip;
	public ushort wPort;

	public GSInfo(string ip, ushort wPort)
	{
		this.ip = ip;
		this.wPort = wPort;
	}
}
