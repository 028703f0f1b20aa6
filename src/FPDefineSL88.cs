/*
 * Constants for SL88. MS_SL88_PAYTABLE reads an 8 by 5 pay table from these values.
 */
using UnityEngine;

public class FPDefineSL88
{
	public const int	SL88_MAX_SEAT			    = 12;
	public const int	SL88_MAX_PAYLINE		    = 25;

	public const int	SL88_MARK_IN_NORMAL		    = 8;
	public const int	SL88_MARK_IN_WHEEL		    = 12;
	public const int	SL88_NUM_OF_WHEEL		    = 5;

	public const int	SL88_VIEW_LINE			    = 3;
    public const int    SL88_MIDDLE_LINE            = 2;
	public const int	SL88_TRIPLE_MARK_KIND	    = 7;
	public const int	SL88_FREESPIN_COUNT		    = 10;

    public const int    SL88_MIN_FEVER_CNT          = 3;
    public const int    SL88_MIN_BLAZING_HIT_CNT    = 3;
    /// <summary>
    /// This value sizes both the blazing table and the blazing rake array in MS_SL88_PAYTABLE, 9
    /// uints each.
    /// </summary>
    public const int    SL88_MAX_BLAZING_HIT_CNT    = 9;
    public const int    SL88_BLAZING_HIT_KIND       = 5;

    public const int    MD_RSL_HI_VERSION           = 1;
    public const int    MD_RSL_LO_VERSION           = 210;
}
