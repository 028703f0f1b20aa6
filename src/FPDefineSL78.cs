/*
 * Constants for one game: seats, paylines, mark and wheel counts, view and end lines, present
 * pack, rake, scatter and free spin counts, a gauge maximum and the version.
 */
using UnityEngine;
using System;

public class FPDefineSL78
{
	// General Game Infomation
	public const int 		SL78_MAX_SEAT				= 20;
	public const int 		SL78_MAX_PAYLINE			= 50;
	// Specical Game Infomation
	public const int		SL78_MARK_IN_NORMAL			= 11;
	public const int		SL78_MARK_IN_WHEEL			= 19;
	public const int		SL78_NUM_OF_WHEEL			= 5;
	// Specical Game Infomation
	public const int		SL78_VIEW_LINE				= 3;
	/// <summary>
	/// One more than VIEW_LINE.
	/// </summary>
	public const int		SL78_END_LINE				= 4;
	public const int		SL78_PRESENT_PACK			= 4;

	public const int		SL78_RESERVE_RAKE			= 50;
	public const int		SL78_SOCIAL_LIMIT_TIME		= 600;
	public const int		SL78_MIN_SCATTER_CNT		= 3;
	public const int		SL78_FREESPIN_COUNT			= 5;
	public const int		SL78_MAX_GAUGE				= 50;

	// Specical Game Version
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;	
}
