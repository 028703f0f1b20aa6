/// <summary>
/// CrashReport error code of the MAIN_LOBBY group; each group numbers its codes in its own
/// decade (512: 111), so the eleventh bit's first code is 121. SYSTEM_HACKING is the account
/// money the client shows not matching the server's.
/// </summary>
public enum ERROR_TYPE
{
	SYSTEM_HACKING = 121,
}
