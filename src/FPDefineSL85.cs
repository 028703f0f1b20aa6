/*
 * Constants for SL85. MS_SL85_MS_PAYTALBE reads an 11 by 5 pay table and a ticket table whose two
 * sides are both SL85_HORSE_KIND, so 3 by 3.
 */
using UnityEngine;

public class FPDefineSL85
{
	public const int	SL85_MAX_SEAT				= 12;
	public const int	SL85_MAX_PAYLINE			= 30;

	public const int	SL85_MARK_IN_NORMAL			= 11;
	public const int	SL85_MARK_IN_WHEEL			= 13;
	public const int	SL85_NUM_OF_WHEEL			= 5;

	public const int	SL85_VIEW_LINE				= 3;
	public const int	SL85_MAX_GAUGE				= 30;
	public const int	SL85_HORSE_KIND				= 3;
	public const int	SL85_REWARD_KIND			= 3;
    public const int    SL85_SOCIAL_LIMIT_TIME      = 600;

	public const ushort	MD_RSL_HI_VERSION			= 1;
	public const ushort	MD_RSL_LO_VERSION			= 210;
}
