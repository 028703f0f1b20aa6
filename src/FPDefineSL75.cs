/*
 * Constants for a three-wheel game: action, mark-flag and wheel-step enums, table sizes, special
 * mark indexes and the version, with static predicates over raw mark bytes. Every jackpot mark
 * also passes the normal test.
 */
using UnityEngine;
using System;


public class FPDefineSL75
{
	public enum ME_SL75_ACTION_TYPE { NORMAL = 0, FREE_SPIN, BONUS, DOUBLE_UP_BONUS, END }
	/// <summary>
	/// Each value is a single bit, so the values can be combined into one mask.
	/// </summary>
	public enum ME_SL75_MARK	{ NORMAL = 0x01, BONUS = 0x02, MINI_JACKPOT = 0x04, NORMAL_JACKPOT = 0x08, MEGA_JACKPOT = 0x10, MONSTER_JACKPOT = 0x20 }
	public enum ME_SL75_WHELL_STEP { TYPE = 0, VALUE, MULTIPLE, END }

	// General Game Infomation
	public const int 		SL75_MAX_SEAT				= 20;
	public const int 		SL75_MAX_PAYLINE			= 5;
	
	// Specical Game Infomation
	public const int		SL75_MARK_IN_WHEEL			= 11;
	public const int		SL75_NUM_OF_WHEEL			= 3;

	// Specical Game Infomation
	public const int		SL75_VIEW_LINE				= 3;
	public const int		SL75_PRESENT_PACK			= 8;
	/// <summary>
	/// FPDefineSL76 declares a constant with this same name and value, so callers must qualify it
	/// by class.
	/// </summary>
	public const int		SL_DEFAULT_REEL_NUM			= 2;

	public const int		SL75_MARK_OF_BONUS			= 11;
	public const int		SL75_MARK_OF_GOLDEN7		= 10;
	public const int		SL75_MARK_OF_SILVER7		= 9;
	public const int		SL75_MARK_OF_LUCKY7			= 8;
	

	// Specical Game Version
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;	
	//=====================================================================================================
	// Common Function

	
    public static bool SL75_IS_NORMAL_MARK(byte x)					{ return (x < 11) ? true : false;						}
    /// <summary>
    /// True for 8, 9 and 10, which are the LUCKY7, SILVER7 and GOLDEN7 indexes.
    /// </summary>
    public static bool SL75_IS_JACKPOT_MARK(byte x)					{ return (7 < x && x < 11) ? true : false;				}	// GoldSeven, SilverSeven, LuckySeven
    public static bool SL75_IS_BONUS_MARK(byte x)					{ return (x == 11) ? true : false;						}
    /// <summary>
    /// Compares marks modulo 11, so bonus mark 11 matches mark 0.
    /// </summary>
    public static bool SL75_IS_CONTINUOUS_MARK(byte x, byte y)		{ return (x % SL75_MARK_IN_WHEEL == y % SL75_MARK_IN_WHEEL) ? true : false;	}
}
