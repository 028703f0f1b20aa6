/*
 * Constants for SL84. MS_SL84_PAYTABLE uses 7 rows and VIEW_LINE − MIDDLE_LINE = 3 columns, and
 * SL84_STAR_SIGN reads 8 gauge bytes.
 */
using UnityEngine;

public class FPDefineSL84
{
	public const int	SL84_MAX_SEAT				= 6;

	public const int	SL84_MARK_IN_NORMAL			= 7;
	public const int	SL84_MARK_IN_WHEEL			= 8;
	public const int	SL84_NUM_OF_WHEEL			= 3;

	public const int	SL84_VIEW_LINE				= 5;
	public const int	SL84_MIDDLE_LINE			= 2;
	public const int	SL84_WILD_KIND				= 3;
	public const int	SL84_MAX_STAR_GAUGE			= 8;

    public const int    SL84_SOCIAL_LIMIT_TIME      = 600;

	public const int	MD_RSL_HI_VERSION			= 1;
	public const int	MD_RSL_LO_VERSION			= 210;


	
}
