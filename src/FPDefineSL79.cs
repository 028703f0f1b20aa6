/*
 * Constants for one game: seats, paylines, mark and wheel counts, view, stack and end lines,
 * jackpot and scatter minimums, the free spin count and the version.
 */
using UnityEngine;
using System;

public class FPDefineSL79
{
	// General Game Infomation
	public const int 		SL79_MAX_SEAT			= 12;
	public const int 		SL79_MAX_PAYLINE		= 50;
	// Specical Game Infomation
	public const int		SL79_MARK_IN_NORMAL		= 10;
	public const int		SL79_MARK_IN_WHEEL		= 13;
	public const int		SL79_NUM_OF_WHEEL		= 5;
	// Specical Game Infomation
	public const int		SL79_VIEW_LINE			= 3;
	/// <summary>
	/// This is the only constant here with the SL97 prefix, so a search for SL79_ will not find it.
	/// </summary>
	public const int		SL97_NUM_OF_STACK_WHEEL	= 3;
	public const int		SL79_END_LINE			= 4;
			
	public const int		SL79_SOCIAL_LIMIT_TIME	= 600;
	public const int		SL79_MIN_JACKPOT_CNT	= 8;
	public const int		SL79_MIN_SCATTER_CNT	= 3;
	// FreeSpin Count
	public const int		SL79_FREESPIN_COUNT		= 10;
		
	// Specical Game Version
	public const int 		MD_RSL_HI_VERSION		= 1;
	/// <summary>
	/// Both version values are int here, while the other definition classes use ushort.
	/// </summary>
	public const int 		MD_RSL_LO_VERSION		= 210;	
}
