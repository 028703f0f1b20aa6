/*
 * Constants for SL87. MS_SL87_MS_PAYTALBE reads a 10 by 5 pay table from them, 50 uints or 200
 * bytes.
 */
using UnityEngine;

public class FPDefineSL87
{
	public const int	SL87_MAX_SEAT				= 6;
	public const int	SL87_MAX_PAYLINE			= 50;

	public const int	SL87_MARK_IN_NORMAL			= 10;
	public const int	SL87_MARK_IN_WHEEL			= 13;
	public const int	SL87_NUM_OF_WHEEL			= 5;

	public const int	SL87_VIEW_LINE				= 4;
	public const int	SL87_MIDDLE_LINE			= 2;

    public const int    SL87_SOCIAL_LIMIT_TIME      = 600;
    public const int    SL87_MIN_SCATTER_CNT        = 7;
    public const int    SL87_FREESPIN_KIND          = 14;

	public const ushort	MD_RSL_HI_VERSION			= 1;
	public const ushort	MD_RSL_LO_VERSION			= 210;
}
