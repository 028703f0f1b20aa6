/*
 * Constants for one game's seats, paylines, wheels, present packs and special mark indexes;
 * MARK_IN_NORMAL sets the number of paytable rows.
 */
using UnityEngine;
using System;

public class FPDefineSL74
{
	// General Game Infomation
	public const int 		SL74_MAX_SEAT				= 12;
	public const int 		SL74_MAX_PAYLINE			= 50;

	// Specical Game Infomation
	public const int		SL74_MARK_IN_WHEEL			= 19;
	public const int		SL74_MARK_IN_NORMAL			= 11;
	public const int		SL74_NUM_OF_WHEEL			= 5;

	// Specical Game Infomation
	public const int		SL74_VIEW_LINE				= 4;
	public const int		SL74_PRESENT_PACK			= 8;

	/// <summary>
	/// Derived as 11 − 8 = 3, and it follows any change to MARK_IN_NORMAL.
	/// </summary>
	public const int		SL74_DEFAULT_PRESENT_CNT	= SL74_MARK_IN_NORMAL - 8;
	public const int		SL74_SOCIAL_LIMIT_TIME		= 600;

	public const int		SL74_MARK_OF_JACKPOT		= 11;
	public const int		SL74_MARK_OF_ORB_MARK		= 12;
	/// <summary>
	/// Has the same value 12 as ORB_MARK, so either name matches the same mark.
	/// </summary>
	public const int		SL74_MARK_OF_DRAGON_MARK	= 12;

	// Specical Game Version
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;	
}
