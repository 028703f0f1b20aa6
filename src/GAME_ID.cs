/// <summary>
/// CrashReport code group of the lobby's money check. The groups are bits of the log-level
/// mask (1 to 512 taken by sign-in, bundles, sockets, login, API, connection, game server,
/// payment, guest transfer and app crash); the lobby takes the next, 1024.
/// </summary>
public enum GAME_ID
{
	MAIN_LOBBY = 0x400,
}
