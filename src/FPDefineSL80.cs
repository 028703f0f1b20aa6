/*
 * Compile-time constants for the SL80 game; MS_SL80_MS_PAYTALBE sizes its pay table from the
 * wheel-mark and wheel counts, 13 rows by 5 columns.
 */
using UnityEngine;

public class FPDefineSL80
{
	public const int	SL80_MAX_SEAT				= 12;
	public const int	SL80_TOTAL_BET_PER			= 100;

	public const int	SL80_MARK_IN_NORMAL			= 10;
	public const int	SL80_MARK_IN_WHEEL			= 13;
	public const int	SL80_NUM_OF_WHEEL			= 5;

	public const int	SL80_VIEW_LINE				= 4;
	public const int	SL80_FREESPIN_COUNT			= 10;

	public const int	MD_RSL_HI_VERSION			= 1;
	public const int	MD_RSL_LO_VERSION			= 210;
}
