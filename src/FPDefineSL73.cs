/*
 * Constants for one game: action, mark-flag and symmetry enums, table sizes, free spin counts, two
 * special symbol indexes and the version, plus static predicates that test a mark byte against
 * nested upper bounds.
 */
using UnityEngine;
using System;

public class FPDefineSL73
{
	public enum ME_SL73_ACTION_TYPE { NORMAL = 0, FREE_SPIN, RE_SPIN, BONUS, END }
	/// <summary>
	/// Each value is a single bit, so several categories fit in one mask.
	/// </summary>
	public enum ME_SL73_MARK		{ NORMAL = 0x01, WILD = 0x02, SYMMETRY = 0x04, JEWELRY = 0x08, JACKPOT = 0x10 }
	/// <summary>
	/// These values run 0, 1, 2 in sequence and are not bit flags.
	/// </summary>
	public enum ME_SL73_SYMMETRY	{ NONE = 0x00, IN_SIDE, OUT_SIDE }

	// General Game Infomation
	public const int 		SL73_MAX_SEAT				= 12;
	public const int 		SL73_MAX_PAYLINE			= 20;
	// Specical Game Infomation
	public const int		SL73_MARK_IN_WHEEL			= 12;
	public const int		SL73_NUM_OF_WHEEL			= 5;
	// Specical Game Infomation
	public const int		SL73_VIEW_LINE				= 3;
	public const int		SL73_MIDDLE_LINE			= 2;
	public const int		SL73_PRESENT_PACK			= 3;
	public const int		SL73_JEWELRY_OF_FREEZY		= 7;
	// FreeSpin Count
	public const int		SL73_FREESPIN_COUNT			= 5;
	public const int		SL73_FREESPIN_GAUGE			= 5;
	public const int		SL73_SYMBOL_SNOW_CRISTAL	= 11;
	public const int		SL73_SYMBOL_FREEZY			= 12;
		
	// Specical Game Version
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;	
	//=====================================================================================================
	// Common Function


	// Normal!
	public static bool SL73_IS_NORMAL_MARK(byte x)					{ return (x < 10) ? true : false;								}
	/// <summary>
	/// Accepts 0–10, so snow crystal 11 and freezy 12 are excluded.
	/// </summary>
	public static bool SL73_IS_N_WILD_MARK(byte x)					{ return x < SL73_SYMBOL_SNOW_CRISTAL ? true : false;			}
	/// <summary>
	/// Accepts 0–11, which adds snow crystal 11; freezy 12 and anything higher fail.
	/// </summary>
	public static bool SL73_IS_F_WILD_MARK(byte x)					{ return (x < SL73_MARK_IN_WHEEL) ? true : false;				}
	/// <summary>
	/// Compares marks modulo 12, so freezy 12 matches mark 0.
	/// </summary>
	public static bool SL73_IS_CONTINUOUS_MARK(byte x, byte y)		{ return (x % SL73_MARK_IN_WHEEL == y % SL73_MARK_IN_WHEEL) ? true : false; }
}
