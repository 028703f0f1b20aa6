namespace GameDef
{
	/// <summary>
	/// The kind of a lobby system error (LMSC_SYS_ERROR.bType). ERROR_RETURN drops the connection
	/// and sends the user back to login; LoginScene tests the same case as bType 0.
	/// </summary>
	public enum EM_TYPE_ERROR
	{
		ERROR_RETURN = 0,
	}
}
