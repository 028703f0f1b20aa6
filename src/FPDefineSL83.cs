/*
 * Constants for SL83. MS_SL83_MS_PAYTALBE reads a (11 + 1) by 5 pay table from them, followed by a
 * free-spin set table.
 */
using UnityEngine;

public class FPDefineSL83
{
    public const int SL83_MAX_SEAT = 6;
    public const int SL83_TOTAL_BET_PER = 30;
    public const int SL83_RETRY_BET_PER = 150;

    public const int SL83_MARK_IN_NORMAL = 11;
    public const int SL83_MARK_IN_WHEEL = 21;
    public const int SL83_NUM_OF_WHEEL = 5;

    public const int SL83_VIEW_LINE = 3;
    public const int SL83_SOCIAL_LIMIT_TIME = 600;
    public const int SL83_FREESPIN_COUNT = 10;
    /// <summary>
    /// Together these two values size the free-spin set table: 6 × 3 = 18 ushort entries, or 36
    /// bytes on the wire.
    /// </summary>
    public const int SL83_FREESPIN_SET_KIND = 6;
    public const int SL83_FREESPIN_SET_COUNT = 3;
    public const int SL83_WILD_KIND = 9;

    public const int MD_RSL_HI_VERSION = 1;
    public const int MD_RSL_LO_VERSION = 210;
}
