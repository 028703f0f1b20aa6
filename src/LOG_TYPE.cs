/// <summary>
/// CrashReport's code groups are bits of its log-level mask: 1 Facebook sign-in, 2 asset bundles,
/// 4 game sockets, 8 lobby login, then 32, 64, 128, 256, 512 for the rest. The API operation log
/// takes 16, the bit no other report uses.
/// </summary>
public enum LOG_TYPE
{
	OPERATION = 0x10,
}
