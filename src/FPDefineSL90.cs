/*
 * Constants for SL90. MS_SL90_MS_PAYTABLE reads (10 + 1) by 5 pay entries, 12 bonus-pack values
 * and 4 reward values, and MS_SL90_BONUS_INFO reads 12 present-type bytes.
 */
using UnityEngine;

public class FPDefineSL90
{
	public const int	SL90_MAX_SEAT				= 6;
	public const int	SL90_MAX_PAYLINE			= 40;

	public const int	SL90_MARK_IN_NORMAL			= 10;
	public const int	SL90_MARK_IN_WHEEL			= 12;
	public const int	SL90_NUM_OF_WHEEL			= 5;

	public const int	SL90_VIEW_LINE				= 4;

    public const int    SL90_SOCIAL_LIMIT_TIME      = 600;
    public const int    SL90_LIMIT_SAME_PACK        = 3;
    public const int    SL90_MAX_REWARD             = 9;

	public const int	SL90_REWARD_KIND			= 4;
	public const int	SL90_PRESENT_PACK			= 12;
	public const int	SL90_RESPIN_COUNT			= 2;

	public const ushort	MD_RSL_HI_VERSION			= 1;
	public const ushort	MD_RSL_LO_VERSION			= 210;
}
