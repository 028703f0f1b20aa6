/*
 * Constants for SL82. MS_SL82_MS_PAYTALBE reads (10 + 1) by 6 pay entries from these, and
 * MS_SL82_BONUS_INFO sizes its win results from SL82_BONUS_MAX_COUNT.
 */
using UnityEngine;

public class FPDefineSL82
{
	public const int	SL82_MAX_SEAT				= 12;
	public const int	SL82_MAX_PAYLINE			= 50;

	public const int	SL82_MARK_IN_NORMAL			= 10;
	public const int	SL82_MARK_IN_WHEEL			= 18;
	public const int	SL82_NUM_OF_WHEEL			= 6;

	public const int	SL82_VIEW_LINE				= 4;
	public const int	SL82_FREESPIN_COUNT			= 10;
	public const int	SL82_BONUS_MAX_COUNT		= 3;
	public const int	SL82_BONUS_WIN_PER_POW		= 2;

	public const ushort	MD_RSL_HI_VERSION			= 1;
	public const ushort	MD_RSL_LO_VERSION			= 210;
}
