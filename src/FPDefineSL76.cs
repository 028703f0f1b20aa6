/*
 * Constants for one game: action, mark-flag and board-tile enums, the version, table sizes, board
 * and dice counts and two mark indexes, plus mark predicates. Unlike the other definition classes,
 * these predicates are instance methods that take int rather than byte, so a caller needs an
 * FPDefineSL76 object to use them.
 */
using UnityEngine;


public class FPDefineSL76
{
	public enum ME_SL76_ACTION_TYPE { NORMAL = 0, FREE_SPIN, RE_SPIN, BOARD, BONUS, END }

	/// <summary>
	/// Each value is a single bit, so the values can be combined into one mask.
	/// </summary>
	public enum ME_SL76_MARK
	{
		NORMAL			= 0x01,
		WILD			= 0x02,
		BONUS			= 0x04,
		JACKPOT			= 0x08,
	}

	/// <summary>
	/// These values run 0, 1, 2 in sequence and are not bit flags.
	/// </summary>
	public enum ME_SL76_BOARD_TILE { TYPE = 0, COUNT, CHANCE }

	// General Game Infomation
	public const  ushort	MD_RSL_HI_VERSION			= 1;
	public const  ushort	MD_RSL_LO_VERSION			= 210;

	public const int 		SL76_MAX_SEAT				= 12;
	public const int 		SL76_MAX_PAYLINE			= 30;
	// Specical Game Infomation
	public const int		SL76_MARK_IN_NORMAL			= 11;
	public const int		SL76_MARK_IN_WHEEL			= 14;
	public const int		SL76_NUM_OF_WHEEL			= 5;
	// Specical Game Infomation
	public const int		SL76_VIEW_LINE				= 3;

	public const int		SL76_MAX_WILD				= 2;
	public const int		SL76_TRIPLE_MARK_RATIO		= 5;

	public const int		SL76_NUM_OF_BOARD_TILE		= 16;
	public const int		SL76_NUM_OF_BIG_CHANCE		= 8;
	public const int		SL76_NUM_OF_DICE			= 6;
	public const int		SL76_BIG_CHANCE_CNT			= 3;
	public const int		SL76_SOCIAL_LIMIT_TIME		= 600;
	public const int		SL_DEFAULT_REEL_NUM			= 2;

	/// <summary>
	/// The predicates overlap: normal accepts 0–11, so jackpot 11 is also normal; wild accepts 12,
	/// 13 and 14; and continuous works modulo 14, so 14 matches 0.
	/// </summary>
	public const int		SL76_MARK_OF_JACKPOT		= 11;
	public const int		SL76_MARK_OF_WILD			= 12;
	

	//=====================================================================================================
	// Common Function

	// Normal!
	public bool SL76_IS_NORMAL_MARK(int x)					{ return (x < 12) ? true : false;							}
	// Jackpot!
	public bool SL76_IS_JACKPOT_MARK(int x)					{ return (x == SL76_MARK_OF_JACKPOT) ? true : false;		}
	// Wild!
	public bool SL76_IS_WILD_MARK(int x)					{ return (x == SL76_MARK_OF_WILD || x == 13 || x == SL76_MARK_IN_WHEEL) ? true : false;	}
	// Continuous Mark
	public bool SL76_IS_CONTINUOUS_MARK(int x, int y)		{ return (x % SL76_MARK_IN_WHEEL == y % SL76_MARK_IN_WHEEL) ? true : false;	}
}
