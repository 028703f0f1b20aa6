/*
 * Constants that size one game's seats, paylines, wheels, view lines and present packs, plus
 * static predicates that classify a raw mark byte by its range.
 */
using UnityEngine;
using System;

public class FPDefineSL70
{
	// General Game Infomation
	public const int 		SL70_MAX_SEAT				= 12;
	public const int 		SL70_MAX_PAYLINE			= 20;
	// Specical Game Infomation
	public const int		SL70_MARK_IN_WHEEL			= 11;
	public const int		SL70_NUM_OF_WHEEL			= 5;
	// Specical Game Infomation
	public const int		SL70_VIEW_LINE				= 3;
	public const int		SL70_MAX_WHEEL_ASSIGN		= 132;
	public const int		SL70_PRESENT_PACK			= 3;
	public const int		SL70_MAX_PRESENT_PACK		= 5;
	public const int		SL70_SOCIAL_LIMIT_TIME		= 600;
	public const int		SL70_MIN_SCATTER_CNT		= 3;
	public const int		SL70_FREESPIN_COUNT			= 5;
	
	public const byte		SL70_TRICK_OR_TREAT			= 0x0F;

	// Specical Game Version
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;
	//=====================================================================================================
	// Common Function

	public static bool SL70_IS_NORMAL_MARK(byte x, byte y)			{ return ((0 < y) ? (x < 7) : (x < 10)) ? true : false;		}
	public static bool SL70_IS_WILD_MARK(byte x)					{ return (x == 10) ? true : false;							}
	/// <summary>
	/// True for 7, 8 and 9, the marks that count as normal only when y is 0.
	/// </summary>
	public static bool SL70_IS_WILD_MARK_EX(byte x)					{ return (6 < x && x < 10) ? true : false;					}
	public static bool SL70_IS_SCATTER_MARK(byte x)					{ return (x == SL70_MARK_IN_WHEEL) ? true : false;			}
	/// <summary>
	/// Compares marks modulo 11, so 3 and 14 match, and scatter 11 matches 0.
	/// </summary>
	public static bool SL70_IS_CONTINUOUS_MARK(byte x, byte y)		{ return (x % SL70_MARK_IN_WHEEL == y % SL70_MARK_IN_WHEEL) ? true : false;	}
}
