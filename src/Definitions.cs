/// <summary>
/// Declares the program's shared enumerations: game and client ids, blackjack, sic bo, roulette,
/// bingo and video-poker states, download status, quest ids and share flags. The file holds only
/// named integer constants, with no logic or shared state.
/// </summary>
public enum ME_BJResult : int
{
	NONE,
	PUSH,
	WIN,
	BUST,	
	LOSE,
	BLACKJACK_PUSH,
	BLACKJACK_WIN,
	NEED_CHECK
}

public enum ME_BJDealMode : int
{
	DEAL = 0,
	HIT,
	DOUBLE,
	SPLIT
}

/// <summary>
/// Values are explicit and not contiguous (13 jumps to 34, 43, 56 and 93), so they cannot be walked
/// as a range.
/// </summary>
public enum ME_QuestType
{
	COM_TIME_BONUS_1 = 1,
	COM_TIME_BONUS_2 = 2,
	COM_TIME_BONUS_3 = 3,
	
	COM_SEND_GIFT_1 = 4,
	COM_SEND_GIFT_3 = 5,
	COM_SEND_GIFT_5 = 6,
	
	COM_PAYMENT_FIRST = 7,
	COM_PAYMENT_IN_SHOP = 8,
	COM_PAYMENT_IN_SPECIAL_OFFER = 9,
	
	COM_PAYMENT_LIMITED_OFFER = 10,
	
	COM_INVITE_FRIEND_1 = 11,
	COM_INVITE_FRIEND_3 = 12,
	COM_INVITE_FRIEND_5 = 13,

	HOL_INVITE_FRIEND = 34,
	
	BAC_INVITE_FRIEND = 43,
	
	SIC_INVITE_FRIEND = 56,
	
	VIP2_Get = 93,
	VIP3_Get = 94,
	
}

public enum ME_AccountAni
{
	NONE = 0,
	ReBuy,
	Bankrupt
}

/// <summary>
/// eGamePaused = 10 leaves 8 and 9 unnamed, so in a numeric comparison it sorts after every other
/// phase.
/// </summary>
public enum ME_BG_TIME
{
	eNone 			= 0,
	eNormal 		= 1,
	eBonusBall 		= 2,
	eExtra			= 3,
	eGameEnd		= 4,
	eGameFinished	= 5,
	eGoldenBall		= 6,
	eSecExtra		= 7,
	
	eGamePaused		= 10,
};

/// <summary>
/// Each GAMETYPE other than LOBBY has a client id with the same number (BLACKJACK and
/// MD_CLIENTTYPE_BJ are both 12, VideoPoker and MD_CLIENTTYPE_VP both 15), so a cast through int
/// maps one to the other; MD_CLIENTTYPE_SL = 60 has no GAMETYPE match.
/// </summary>
public enum MD_CLIENTTYPE_ID :int 
{
	MD_CLIENTTYPE_HO = 1,
	MD_CLIENTTYPE_QHO = 2,
	MD_CLIENTTYPE_SICBO = 11,
	MD_CLIENTTYPE_BJ = 12,
	MD_CLIENTTYPE_BG = 13,
	MD_CLIENTTYPE_BC = 51,
	MD_CLIENTTYPE_ROULETTE = 14,
	MD_CLIENTTYPE_HERO_SLOT = 52,
	MD_CLIENTTYPE_SL = 60,
	MD_CLIENTTYPE_CLASSIC_SLOT = 62,
	MD_CLIENTTYPE_SOCIAL_SLOT = 63,
	MD_CLIENTTYPE_ZOOPANG_SLOT = 64,
	MD_CLIENTTYPE_SL65 = 65,
	MD_CLIENTTYPE_SL66 = 66,
	MD_CLIENTTYPE_SL67 = 67,
	MD_CLIENTTYPE_SL68 = 68,
	MD_CLIENTTYPE_SL69 = 69,
	MD_CLIENTTYPE_SL70 = 70,
	MD_CLIENTTYPE_SL71 = 71,
	MD_CLIENTTYPE_SL72 = 72,
	MD_CLIENTTYPE_SL73 = 73,
	MD_CLIENTTYPE_SL74 = 74,
	MD_CLIENTTYPE_SL75 = 75,
	MD_CLIENTTYPE_SL76 = 76,
	MD_CLIENTTYPE_SL77 = 77,
	MD_CLIENTTYPE_SL78 = 78,
	MD_CLIENTTYPE_SL79 = 79,
	MD_CLIENTTYPE_SL80 = 80,
	MD_CLIENTTYPE_SL81 = 81,
	MD_CLIENTTYPE_SL82 = 82,
	MD_CLIENTTYPE_SL83 = 83,
	MD_CLIENTTYPE_SL84 = 84,
	MD_CLIENTTYPE_SL85 = 85,
	MD_CLIENTTYPE_SL86 = 86,
	MD_CLIENTTYPE_SL87 = 87,
	MD_CLIENTTYPE_SL88 = 88,
	MD_CLIENTTYPE_VP = 15,
	MD_CLIENTTYPE_SL89 = 89,
	MD_CLIENTTYPE_SL90 = 90,
};

public enum  GAMETYPE {
	LOBBY = 0,
	HOLDEM = 1,	
	QHOLDEM = 2,	
	SICBO = 11,
	BACCARAT = 51,
	HEROSLOT = 52,
	CLASSICSLOT = 62,
	SOCIALSLOT = 63,
	PANGSLOT = 64,
	EQSLOT = 65,
	PIRATESLOT = 66,
	BLACKJACK = 12,
	WWSLOT = 67,
	GALAXYSLOT = 68,
	CANDYBREAKSLOT = 69,
	TRICKORTREATSLOT = 70,
	BEAUTYANDBEASTSLOT = 71,
	TREASUREOFMAYASLOT = 72,
	DREAMINGFREEZYSLOT = 73,
	GOLDENDRAGONSLOT = 74,
	WHEELOFJACKPOTSLOT = 75,
	JOURNEYTOTHEWESTSLOT = 76,
	SLUGGERSLOT = 77,
	JACKANDBEANSTALKSLOT = 78,
	SEASTORYSLOT = 79,
	BINGO = 13,
	ROULETTE = 14,
	WILDAFRICASLOT = 80,
	PandaSlot = 81,
	AliceSlot = 82,
	FengShenBangSlot = 83,
	CosmicSlot = 84,
	DerbySlot = 85,
	ZeusSlot = 86,
	KittiesSlot = 87,
	BlazingSlot = 88,
	VideoPoker = 15,
	MadnessOfSollevia = 89,
	GodOfFortune = 90
};

public enum  MESSAGE_BOX_TYPE
{
	MB_OK,
	MB_CANCEL,
}

/// <summary>
/// Start and SMALL share 0, giving SMALL 0, BIG 1, DOUBLE_1..6 = 2..7, TRIPLE_1..6 = 8..13,
/// ANY_TRIPLE 14, SUM_4..17 = 15..28, SINGLE_DICE_1..6 = 29..34, and MAX = 35, the number of
/// places; ToString on 0 may return either shared name.
/// </summary>
public enum ME_BetPlace
{
	Start = 0,
	SMALL = 0,
	BIG,
	DOUBLE_1,
	DOUBLE_2,
	DOUBLE_3,
	DOUBLE_4,
	DOUBLE_5,
	DOUBLE_6,
	TRIPLE_1,
	TRIPLE_2,
	TRIPLE_3,
	TRIPLE_4,
	TRIPLE_5,
	TRIPLE_6,
	ANY_TRIPLE,
	SUM_4,
	SUM_5,
	SUM_6,
	SUM_7,
	SUM_8,
	SUM_9,
	SUM_10,
	SUM_11,
	SUM_12,
	SUM_13,
	SUM_14,
	SUM_15,
	SUM_16,
	SUM_17,	
	SINGLE_DICE_1,
	SINGLE_DICE_2,
	SINGLE_DICE_3,
	SINGLE_DICE_4,
	SINGLE_DICE_5,
	SINGLE_DICE_6,
	MAX
}

public enum DiceResultType
{
	Triple,
	Small,
	Big
}

public enum E_TABLE_STATE
{
	NONE = 0,
	STANDBY,
	HOLD,
	DOUBLE_UP_STANDBY,
	DOUBLE_UP_SELECT,
	END
}

public enum E_HAND_TYPE 
{
	INVALID_HAND = 0,
	JACKS_OR_BETTER = 1,
	TWO_PAIRS,
	THREE_OF_A_KIND,
	STRAIGHT,
	BACK_STRAIGHT,
	MOUNTAIN,
	FLUSH,
	FULL_HOUSE,
	FOUR_OF_A_KIND,
	STRAIGHT_FLUSH,
	BACK_STRAIGHT_FLUSH,
	ROYAL_FLUSH		
};

/// <summary>
/// Each value equals the hand count in its name, so casting TEN_HAND to int gives 10.
/// </summary>
public enum E_PLAY_MODE_HAND
{
	INVALID = 0,
	ONE_HAND = 1,
	THREE_HAND = 3,
	FIVE_HAND = 5,
	TEN_HAND = 10
};

public enum EDownManagerStatus
{
	NONE = 0,
	DOWNLOADING,
	WAITING_RETRY,
	SUCCESS,
	FAIL,
	UNLOADED,
};

public enum EDownManagerType
{
	NONE = 0,
	ASSETBUNDLE,
	TEXTURE2D,
	TEXTURE2D_FORCEDOWN,
	STRING,
	API,
};

public enum EDownManagerPHPResult
{
	NONE = 0,
	SUCCESS,
	NODATA,
	ERROR_QUERYFAILED,
	ERROR_CRITICAL,
	ERROR_HASH,
	ERROR_UNKNOWN,
	ERROR_SERVERTIME,
	ERROR_DUPLOGIN,
};

public enum ConnectType
{
	NORMAL = 1,
	INVITE = 2,
	LOCK = 3,
	BOT = 4
};


public enum ME_EVENT_TYPE : int
{
	NONE = 0,
	DOWNLOAD
};


/// <summary>
/// Each member is one bit, so members combine with | and test with &amp;; without [Flags], ToString
/// on a combination prints a number.
/// </summary>
public enum ME_SHARET : int
{
	None = 0,
	LEVEL_UP		= 1,
	JACKPOT		 	= 2,
	BIGWIN		 	= 4,
	GLEVEL_UP		= 8,
	VIP_UP		 	= 16,
	BIGWIN_1		= 4096,
	BIGWIN_2		= 8192,
	BIGWIN_3		= 16384,
	BIGWIN_4		= 32768,
	JACKPOT_1		= 256,
	JACKPOT_2		= 512,
	JACKPOT_3		= 1024,
	JACKPOT_4		= 2048,
};

public enum ME_SL52_ACTION_TYPE
{
	NORMAL = 0,
	FREE_SPIN
};

/// <summary>
/// The composites are sums of distinct bits and so equal their OR: BIG_WHEEL_SPIN = 32 + 16 = 48,
/// NOMAL_GAME = 4 + 8 = 12, PLAYING = 4 + 48 = 52; NONE is 1, so default(ME_RL_STATE) is unnamed.
/// </summary>
public enum ME_RL_STATE
{
	NONE		= 0x1,
	START_TIME 	= 0x2,
	BET_TIME	= 0x4,
	SPIN_TIME	= 0x8,
	END			= 0x10,
	
	BIG_WHEEL_BONUS = 32, //0x20,
	BIG_WHEEL_SPIN = BIG_WHEEL_BONUS+END, //0x30,
	BIG_WHEEL_END = 64, //0x40
	NOMAL_GAME = BET_TIME + SPIN_TIME, //0xC
	BONUS_GAME = BIG_WHEEL_SPIN, //0x30
	PLAYING = BET_TIME + BONUS_GAME //0x34
};

public enum DEVICE_LANGUAGE
{
	ENGLISH = 1,
	CHINA	= 2,
	THAI	= 3,
	HK		= 4,	
	CHINA_SC	= 6,
	JAPAN	= 7
}

public enum BuildPlatform
{
	WebPlayer = 0,
	Standalones,
	IOS,
	Android,
	WP8,
	WebGL
}

/// <summary>
/// HOG_STATE_SELECT = 0x3C covers the four bet rounds, and HOG_STATE_PLAYING = 0x27E adds blind,
/// show and ante, so (state &amp; mask) != 0 tests membership.
/// </summary>
public enum FPDefineTableState
{
	HO_STATE_NONE = 0x00,
	HO_STATE_START_TIME = 0x01,
	HO_STATE_BLIND = 0x02,
	HO_STATE_BET_FIRST = 0x04,
	HO_STATE_BET_SECOND = 0x08,
	HO_STATE_BET_THIRD = 0x10,
	HO_STATE_BET_LAST = 0x20,
	HO_STATE_SHOW = 0x40,
	HO_STATE_END = 0x80,
	HO_STATE_END_DELAY = 0x0100,
	HO_STATE_ANTE = 0x0200,
	HO_STATE_TRANSFER = 0x0400,

	HOG_STATE_SELECT = HO_STATE_BET_FIRST | HO_STATE_BET_SECOND | HO_STATE_BET_THIRD | HO_STATE_BET_LAST,
	HOG_STATE_PLAYING = HO_STATE_BLIND | HO_STATE_BET_FIRST | HO_STATE_BET_SECOND | HO_STATE_BET_THIRD |
		HO_STATE_BET_LAST | HO_STATE_SHOW | HO_STATE_ANTE
};

/// <summary>
/// These bits differ from ME_SHARET (GLEVEL_UP is 4 here and 8 there), so values cannot be cast
/// between the two.
/// </summary>
public enum ME_CASINOSHARE : int
{
	LEVEL_UP	 = 1,
	JACPOT		 = 2,
	GLEVEL_UP	 = 4,
	VIP_UP		 = 8,
	BIGWIN_1	 = 16,
	BIGWIN_2	 = 32,
	BIGWIN_3	 = 64,
	BIGWIN_4	 = 128
};
