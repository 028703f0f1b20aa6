/// <summary>
/// Packet factory keyed by a two-part id: the high word picks a group and the low word picks a
/// packet within that group. CreateHeader returns a new, unfilled instance for a pair it knows and
/// null for any other, so callers must check for null before reading a body into the result.
/// </summary>
internal class FPPacket_T
{
	/// <summary>
	/// HPD_ constants are high-word group values and _TAG constants are low-word values within a
	/// group, paired the way CreateHeader pairs them.
	/// </summary>
	public const int HPD_CONNECT_T = 33;

	public const int MPCS_T_CONNECT_REQ_TAG = 1;

	public const int HPD_SYS_T = 34;

	public const int HPD_PLAY_T = 35;

	public const int MPSC_T_STATUS_INFO_TAG = 81;

	public const int MPSC_TOURNAMENT_START_TAG = 113;

	public const int MPSC_BREAKTIME_INFO_TAG = 114;

	public const int MPSC_PRIZE_INFO_TAG = 115;

	public const int MPSC_LEVEL_INFO_TAG = 116;

	public const int MPSC_PRIZE_INFO2_TAG = 117;

	public const int MPSC_MORECHIPS_BTN_TAG = 129;

	public const int MPCS_MORECHIPS_INFO_REQ_TAG = 130;

	public const int MPSC_MORECHIPS_INFO_TAG = 131;

	public const int MPCS_MORECHIPS_REQ_TAG = 132;

	public const int MPSC_MORECHIPS_RESULT_TAG = 133;

	public const int MPCS_STAGE_END_LOG_TAG = 145;

	public const int HPD_MOBILE_T = 36;

	public const int MPSC_SEMI_INFO_TAG = 161;

	public FPPacket_T()
	{
	}

	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		// HWord is tested first: 33 matches only tag 1, 36 matches only tag 161, and 34 matches
		// nothing, so (34, 81) returns null.
		if (HWord != 33)
		{
			if (HWord != 34)
			{
				if (HWord != 35)
				{
					if (HWord == 36)
					{
						if (LWord == 161)
						{
							return new MPSC_SemiInfo();
						}
					}
				}
				else
				{
					// Group 35 maps each tag listed here to its class, and any other tag falls
					// through to the null return.
					switch (LWord)
					{
					case 81:
						return new MPSC_T_StatusInfo();
					case 113:
						return new MPSC_TournamentStart();
					case 114:
						return new MPSC_BreakTimeInfo();
					case 115:
						return new MPSC_PrizeInfo();
					case 116:
						return new MPSC_LevelInfo();
					case 117:
						return new MPSC_PrizeInfo2();
					case 129:
						return new MPSC_MoreChipsButton();
					case 131:
						return new MPSC_MoreChipsInfo();
					case 132:
						return new MPCS_MoreChipsReq();
					case 133:
						return new MPSC_MoreChipsResult();
					}
				}
			}
		}
		else if (LWord == 1)
		{
			return new MPCS_T_ConnectReq();
		}
		return null;
	}
}
