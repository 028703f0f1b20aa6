/*
 * Constants for one game: action and bonus-step enums, a bit-flag mark category, table sizes, free
 * spin and gauge counts, named mark indexes and the version, with static predicates over raw mark
 * bytes. The predicate ranges overlap: 8 and 9 are both normal and variable, 10 is wild, 11 is
 * scatter, and 12 to 15 are bonus marks.
 */
using UnityEngine;
using System;


public class FPDefineSL72
{
	/// <summary>
	/// Members count up from 0, so END equals the number of real members before it.
	/// </summary>
	public enum ME_SL72_ACTION_TYPE { NORMAL = 0, FREE_SPIN, BONUS, END }
	public enum ME_SL72_BONUS_STEP { INSERT = 0, FIRST, SECOND, THIRD, END }

	/// <summary>
	/// Each value is a distinct bit, so categories can be OR-ed into one value and tested with a
	/// mask.
	/// </summary>
	public enum ME_SL72_MARK
	{
		NORMAL			= 0x01,
		SCATTER			= 0x02,
		WILD			= 0x04,
		BONUS			= 0x08,
		JACKPOT			= 0x10,
		VARIABLE		= 0x20,
	}

	// General Game Infomation
	public const int 		SL72_MAX_SEAT				= 12;
	public const int 		SL72_MAX_PAYLINE			= 40;
	// Specical Game Infomation
	public const int		SL72_MARK_IN_WHEEL			= 15;
	public const int		SL72_NUM_OF_WHEEL			= 5;
	// Specical Game Infomation
	public const int		SL72_VIEW_LINE				= 4;

	public const int		SL72_MAX_BONUS				= 2;
	public const int		SL72_TREASURE_SELECT		= 9;
	public const int		SL72_TREASURE_COUNT			= 4;
	public const int		SL72_SOCIAL_LIMIT_TIME		= 600;
	public const int		SL72_MIN_SCATTER_CNT		= 3;
	public const int		SL72_FREESPIN_COUNT			= 10;
	public const int		SL72_FREESPIN_GAUGE			= 6;

	/// <summary>
	/// These indexes line up with the predicate ranges below: 8 and 9 are in the variable set, 10
	/// is wild, 11 is scatter and 12 is the first bonus mark.
	/// </summary>
	public const int		SL72_MARK_OF_DOG			= 8;
	public const int		SL72_MARK_OF_MAN			= 9;
	public const int		SL72_MARK_OF_WILD			= 10;
	public const int		SL72_MARK_OF_SCATTER		= 11;
	public const int		SL72_MARK_OF_BONUS			= 12;

	public const int		SL72_TRIPLE_MARK_RATIO		= 7;

	// Specical Game Version
	public const ushort		MD_RSL_HI_VERSION			= 1;
	public const ushort		MD_RSL_LO_VERSION			= 210;	
	
	//=====================================================================================================
	// Common Function

	// Normal!
	public static bool SL72_IS_NORMAL_MARK(byte x)					{ return (x < 10) ? true : false;			}
	// Variable!
	public static bool SL72_IS_VARIABLE_MARK(byte x)				{ return (x == 8 || x == SL72_TREASURE_SELECT) ? true : false;	}
	// Wild!
	public static bool SL72_IS_WILD_MARK(byte x)					{ return (x == 10) ? true : false;							}
	// Scatter!
	public static bool SL72_IS_SCATTER_MARK(byte x)					{ return (x == SL72_MARK_OF_SCATTER) ? true : false;		}
	// Bonus! FreeSpin or Special
	public static bool SL72_IS_BONUS_MARK(byte x)					{ return (SL72_MARK_OF_SCATTER < x && x < 16) ? true : false;}
	/// <summary>
	/// Compares marks modulo 15, so 4 and 19 count as the same mark.
	/// </summary>
	public static bool SL72_IS_CONTINUOUS_MARK(byte x, byte y)		{ return (x % SL72_MARK_IN_WHEEL == y % SL72_MARK_IN_WHEEL) ? true : false;	}
	/// <summary>
	/// Buckets a count into three levels: 0–2 give 0, 3–5 give 1, and 6 or more give 2.
	/// </summary>
	public static int SL72_GAUGE_LEVEL(byte x)						{ return (x > 5) ? 2 : (x > 2) ? 1 : 0;						}
}
