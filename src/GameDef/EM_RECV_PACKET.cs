namespace GameDef
{
	/// <summary>
	/// The connection a system error came in on, as NetworkManager.ChangeNetworkState takes it:
	/// the lobby's is 0 (LoginScene marks the same disconnect on connection 0).
	/// </summary>
	public enum EM_RECV_PACKET
	{
		RECV_DISCONNECT = 0,
	}
}
