/*
 * Constants for one game: seats, paylines, wheel and mark counts, view and middle lines, present
 * pack sizes, a gauge maximum and the version.
 */
using UnityEngine;
using System;

public class FPDefineSL77
{
	// General Game Infomation
	public const int 		SL77_MAX_SEAT				= 12;
	public const int 		SL77_MAX_PAYLINE			= 25;
	// Specical Game Infomation
	public const int		SL77_MARK_IN_WHEEL			= 10;
	/// <summary>
	/// This is larger than MARK_IN_WHEEL, and MS_SL77_MS_PAYTALBE uses it for its row count.
	/// </summary>
	public const int		SL77_MARK_IN_NORMAL			= 16;
	public const int		SL77_NUM_OF_WHEEL			= 5;

	// Specical Game Infomation
	public const int		SL77_VIEW_LINE				= 3;
	public const int		SL77_MIDDLE_LINE			= 2;
	public const int		SL77_PRESENT_PACK			= 6;

	public const int		SL77_PRESENT_CNT			= 3;
	public const int		SL77_SOCIAL_LIMIT_TIME		= 600;
	/// <summary>
	/// 255 is the largest value a byte can hold.
	/// </summary>
	public const int		SL77_MAX_GAUGE				= 255;

	// Specical Game Version
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;	
}
