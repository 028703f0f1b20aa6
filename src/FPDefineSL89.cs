/*
 * Constants for SL89. MS_SL89_MS_PAYTALBE reads a 9 by 5 pay table and a bonus wheel of 3 × (3 −
 * 1) × 14 entries, and SL89_BONUS_INFO keeps one slot per clock kind.
 */
using UnityEngine;

public class FPDefineSL89
{
    public const int SL89_MAX_SEAT = 6;
    public const int SL89_MAX_PAYLINE = 25;

    public const int SL89_MARK_IN_NORMAL = 9;
    public const int SL89_MARK_IN_WHEEL = 11;
    public const int SL89_NUM_OF_WHEEL = 5;

    public const int SL89_VIEW_LINE = 3;

    public const int SL89_SOCIAL_LIMIT_TIME = 600;

    public const int SL89_CLOCK_KIND = 3;
    public const int SL89_PRESENT_PACK = 3;
    public const int SL89_REWARD_KIND = 14;

    public const ushort MD_RSL_HI_VERSION = 1;
    public const ushort MD_RSL_LO_VERSION = 210;
}
