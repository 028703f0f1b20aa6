using UnityEngine;
using System;

/// <summary>
/// Constants for game 71: twelve seats, forty paylines, five reels showing four rows.
/// </summary>
public class FPDefineSL71
{
	// General Game Infomation
	public const int 		SL71_MAX_SEAT				= 12;
	public const int 		SL71_MAX_PAYLINE			= 40;
	// Specical Game Infomation
	public const int		SL71_MARK_IN_WHEEL			= 21;
	public const int		SL71_NUM_OF_WHEEL			= 5;
	// Specical Game Infomation
	public const int		SL71_VIEW_LINE				= 4;
	/// <summary>
	/// These sizes fix the bonus record arrays and therefore its wire length.
	/// </summary>
	public const int		SL71_CHOOSE_CHARACTERS		= 4;
	public const int		SL71_CHOOSE_ROSES			= 10;
	public const int		SL71_SOCIAL_LIMIT_TIME		= 600;
	
	// Specical Game Version
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;	
}
