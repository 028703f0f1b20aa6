/*
 * Fixed sizes for five wheels of 15 marks with 3 visible rows, seat and payline limits, and a
 * version pair.
 */
using System;

public class FPDefineSL52
{
    public const int SL52_MAX_SEAT = 20;
    public const int SL52_MAX_PAYLINE = 20;
    public const int SL52_MARK_IN_WHEEL = 15;
    public const int SL52_NUM_OF_WHEEL = 5;
    public const int SL52_VIEW_LINE = 3;
    public const UInt16 MD_RSL_HI_VERSION = 2;
    public const UInt16 MD_RSL_LO_VERSION = 210;
}
