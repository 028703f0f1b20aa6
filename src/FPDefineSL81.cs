/*
 * Constants and enums for the SL81 game. The SL81 pay-table, result and bonus-info readers size
 * their arrays from these values, for example 10 marks by 5 wheels, 30 paylines and 10 baskets.
 * Changing a value changes how many bytes those readers consume.
 */
using UnityEngine;

public class FPDefineSL81
{
	public const int	SL81_MAX_SEAT				= 12;
	public const int	SL81_MAX_PAYLINE			= 30;

	public const int	SL81_MARK_IN_NORMAL			= 10;
	public const int	SL81_MARK_IN_WHEEL			= 12;
	public const int	SL81_NUM_OF_WHEEL			= 5;

	public const int	SL81_VIEW_LINE				= 3;
	public const int	SL81_MAX_COMBO_COUNT		= 7;
	public const int	SL81_FREESPIN_COMBO_COUNT	= 5;
	public const int	SL81_ALLOW_RETRY_COMBO		= 4;
	public const int	SL81_RETRY_PER_CNT			= 4;
	public const int	SL81_LIMIT_RETRY_CNT		= 3;
	public const int	SL81_CHOOSE_BASKETS			= 10;
	public const int	SL81_MAX_LIFE				= 3;
	public const int	SL81_SOCIAL_LIMIT_TIME		= 600;
	public const int	SL81_FREESPIN_COUNT			= 10;

	public const int	MD_RSL_HI_VERSION			= 1;
	public const int	MD_RSL_LO_VERSION			= 210;

	public enum ME_SL81_ACTION_TYPE : int
	{
		NORMAL	= 0,
		RETRY	,
		FREE_SPIN,
		BONUS,
		END
	}

	/// <summary>
	/// The values 1, 2, 4 and 8 are distinct single bits, so they can be OR'd together and tested
	/// with a mask.
	/// </summary>
	public enum ME_SL81_MARK : int
	{
		NORMAL = 1,
		WILD = 2,
		BONUS = 4,
		JACKPOT = 8,
	}

	/// <summary>
	/// JACKPOT is 10, which equals SL81_MARK_IN_NORMAL, and WILD and BONUS follow implicitly as 11
	/// and 12.
	/// </summary>
	public enum ME_SL81_SPECIAL_SYMBOL : int
	{
		JACKPOT = 10,
		WILD,
		BONUS,
	}

	/// <summary>
	/// TYPE is 0, and MS_SL81_BONUS_INFO.BONUS_TYPE starts its numbering from it.
	/// </summary>
	public enum ME_SL81_BONUS_TABLE : int
	{
		TYPE = 0,
		COUNT,
		CHANCE
	}
}
