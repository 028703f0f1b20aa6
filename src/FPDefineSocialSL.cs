/*
 * Shared constants and enums for the social slot games: table sizes, bonus mark counts, bet and
 * action types, and flag values. The seat buttons, social features and states are each encoded as
 * single bits, so several can be combined in one integer and tested with a mask.
 */
using UnityEngine;

public class FPDefineSocialSL
{
    public const int SL_MAX_SEAT = 6;
    public const int SL_MAX_PAYLINE = 25;
    public const int SL_VIEW_LINE = 3;

    public const int SL_MARK_IN_WHEEL = 13;
    public const int SL_NUM_OF_WHEEL = 5;
    public const int SL_NUM_OF_BONUS_WHEEL = 4;

    public const int SL_MAX_RATIO = 10;
    public const int SL_MAX_WHEEL_ASSIGN = 72;

    public const int SL_BONUS_2MARK = 2;
    public const int SL_BONUS_3MARK = 3;
    public const int SL_BONUS_4MARK = 4;
    public const int SL_BONUS_5MARK = 5;
    public const int SL_FREESPIN_COUNT = 10;
    public const int SL_BTN_FREESPIN = 255;

    public const int MD_RSL_HI_VERSION = 1;
    public const int MD_RSL_LO_VERSION = 210;


	public enum ME_SL_RESPIN_TYPE : int
	{
		RESPINE_NONE	= 0,
		RESPINE_GROUP	= 1,
		RESPINE_CENTER,
	}

	public enum ME_SL_BETTYPE : int
	{
		eBetType_General	= 0,
		eBetType_Bonus, 
		eBetType_ReSpin,
		eBetType_FreeSpin,
	}

    public enum ME_SOCIALSL_ACTION_TYPE : int
    {
        NORMAL = 0,
        BONUS_INFO,
        BONUS_RESULT,
        RE_SPIN,
        FREE_SPIN,
    }

	/// <summary>
	/// Each feature is a separate bit from 0x01 to 0x10. SOCIAL_ALL equals 0x1F, which is 1 + 2 + 4
	/// + 8 + 16 = 31: all five bits OR'd together.
	/// </summary>
	public enum ME_SL_SOCIAL : int
	{
		SOCIAL_NONE			= 0x00,
		SOCIAL_JACKPOT		= 0x01,
		SOCIAL_2X			= 0x02,
		SOCIAL_FREESPIN		= 0x04,
		SOCIAL_RESPIN		= 0x08,
		SOCIAL_BONUS		= 0x10,
		SOCIAL_ALL			= 0x1F,
	}

    /// <summary>
    /// The values run consecutively from 1 to 13, so there are 13 members, the same as
    /// SL_MARK_IN_WHEEL.
    /// </summary>
    public enum eUnitNum : int
    {
        UNIT_CLOVER     = 1,
        UNIT_HEART      = 2,
        UNIT_DIA        = 3,
        UNIT_SPADE      = 4,
        UNIT_Q          = 5,
        UNIT_K          = 6,
        UNIT_JEWEL      = 7,
        UNIT_DICE       = 8,
        UNIT_ROULETTE   = 9,
        UNIT_JACKPOT    = 10,
        UNIT_BONUS      = 11,
        UNIT_WILD       = 12,
        UNIT_SCATTER    = 13,
    }

    /// <summary>
    /// The eight bet-button flags are single bits from 0x0001 to 0x0080, so all of them fit
    /// together in one byte.
    /// </summary>
    public const int SL_BTN_BET1						= 0x0001;
	public const int SL_BTN_BET2						= 0x0002;
	public const int SL_BTN_BET3						= 0x0004;
	public const int SL_BTN_BET4						= 0x0008;
	public const int SL_BTN_BET5						= 0x0010;
	public const int SL_BTN_BET6						= 0x0020;
	public const int SL_BTN_BET7						= 0x0040;
	public const int SL_BTN_BET8						= 0x0080;

	/// <summary>
	/// Each non-zero state is a distinct bit, with TRANSFER at 0x0800. SL_STATE_NONE (0) never
	/// passes a mask test.
	/// </summary>
	public const int SL_STATE_NONE						= 0x0000;
	public const int SL_STATE_START_TIME				= 0x0001;		// Text (Game 준비중입니다.)
	public const int SL_STATE_BET_TIME					= 0x0002;		// <! 베팅 가능
	public const int SL_STATE_SEND_TIME					= 0x0004;		// Text (마감하였습니다.)
	public const int SL_STATE_END						= 0x0008;		// Text (결과확인중)
	public const int SL_STATE_TRANSFER					= 0x0800;
    public const int SL_ANI_TIME                        = 14;
    public const int SL_RESULT_TIME                     = 8;
    public const int SL_BET_TIME                        = 5;
}
