/*
 * Constants for SL86. MS_SL86_MS_PAYTALBE reads (10 + 1) rows by 5 wheels from these values.
 */
using UnityEngine;

public class FPDefineSL86
{
	public const int	SL86_MAX_SEAT				= 6;
	public const int	SL86_MAX_PAYLINE			= 25;

	public const int	SL86_MARK_IN_NORMAL			= 10;
	public const int	SL86_MARK_IN_WHEEL			= 16;
	public const int	SL86_NUM_OF_WHEEL			= 5;

	public const int	SL86_VIEW_LINE				= 3;
	public const int	SL86_MIDDLE_LINE			= 2;

    public const int    SL86_SOCIAL_LIMIT_TIME      = 600;

    public const int    SL86_MIN_SCATTER_CNT        = 3;
    /// <summary>
    /// MS_SL86_BONUS_INFO reads one free-spin count byte per kind, so changing this value changes
    /// its length (currently 5 bytes after the type byte).
    /// </summary>
    public const int    SL86_FREESPIN_KIND          = 5;
    public const int    SL86_MIN_THUNDER_CNT        = 3;
    public const int    SL86_MAX_THUNDER_KIND       = 3;

    public const int    MD_RSL_HI_VERSION           = 1;
    public const int    MD_RSL_LO_VERSION           = 210;
}
