/// <summary>
/// Error codes of the OPERATION group. Each group numbers its codes in its own decade (group 4:
/// 41-43, group 8: 51-53, ...), so group 16 (the fifth bit) takes the 60s: the Initialize API served
/// by the first or the second server, and the hand-over from the first server to the beta one or to
/// the looked-up servers.
/// </summary>
public enum LOG_ID
{
	LOG_OPERATION_S_1 = 61,
	LOG_OPERATION_S_2 = 62,
	LOG_CONNCETION_S_A_2_B = 63,
	LOG_CONNCETION_S_A_2_S_S = 64,
}
