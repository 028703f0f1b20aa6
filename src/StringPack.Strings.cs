/*
 * Declares StringPack's message strings as public static fields, so any code can read one by name
 * without creating an instance. Every scalar field starts as string.Empty. Every array field
 * starts at a fixed length with all of its slots null, so no field holds text until some other
 * code assigns it. None of the fields is const or readonly, so an assignment replaces the value
 * for every reader at once and can happen at any point while the program runs. Readers that run
 * before the fields are filled must cope with empty scalars and null array slots.
 */
using UnityEngine;

public partial class StringPack
{
	/// <summary>
	/// Static field initializers like this one run once, before StringPack's static fields are
	/// first used. Until it is assigned, every scalar below reads as "" with Length 0.
	/// string.IsNullOrEmpty returns true both for an unset scalar and for one that was assigned
	/// empty text.
	/// </summary>
	public static string STRING_SPECIAL_DAY_CHIP_BOX_PAYMENT_SUCCESSFUL = string.Empty;
	/// <summary>
	/// Fields that share a prefix, like the DEVICE_ID_MIGRATION ones here and below, are still
	/// separate storage. Assigning one leaves every neighbour unchanged, and nothing in these
	/// declarations ties them into a set.
	/// </summary>
	public static string STRING_DEVICE_ID_MIGRATION_NEED_PERMISSION = string.Empty;
	public static string STRING_GUEST_ACCOUNT_CREATE_LIMIT = string.Empty;
	public static string STRING_DEVICE_ID_MIGRATION_AGREEMENT = string.Empty;
	public static string STRING_DEVICE_ID_MIGRATION_WARNING_1 = string.Empty;
	public static string STRING_DEVICE_ID_MIGRATION_WARNING_2 = string.Empty;
	public static string STRING_DEVICE_ID_MIGRATION_NOTICE = string.Empty;
	public static string STRING_INVALID_FACEBOOK_TOKEN = string.Empty;
	/// <summary>
	/// These five fields share the FACEBOOK_ERROR ending but hold independent values. Which text a
	/// caller gets depends only on which field it reads, since no member here chooses among them.
	/// </summary>
	public static string STRING_CUSTOMER_FACEBOOK_ERROR = string.Empty;
	public static string STRING_FACEBOOK_ERROR = string.Empty;
	public static string STRING_AUTHORITY_FACEBOOK_ERROR = string.Empty;
	public static string STRING_OVERLAPPING_FACEBOOK_ERROR = string.Empty;
	public static string STRING_INFO_FACEBOOK_ERROR = string.Empty;
	public static string STRING_CANDYBREAKSLOT_FREESPIN_SIMPLE_GUIDE = string.Empty;
	public static string STRING_POT = string.Empty;
	public static string STRING_RANKING_BLOCKED = string.Empty;
	public static string STRING_LOGIN_SCENE_CLAUSE = string.Empty;

	/// <summary>
	/// The numbers 21, 22, 23, 24 and 41 appear only in the field names, and nothing here turns a
	/// number into a field. Any mapping from a numeric value to one of these texts must be written
	/// by the caller, and a value with no matching field has no text here.
	/// </summary>
	public static string STRING_LINK_REWARD_SUCCESS = string.Empty;
	public static string STRING_LINK_REWARD_ERROR_21 = string.Empty;
	public static string STRING_LINK_REWARD_ERROR_22 = string.Empty;
	public static string STRING_LINK_REWARD_ERROR_23 = string.Empty;
	public static string STRING_LINK_REWARD_ERROR_24 = string.Empty;
	public static string STRING_LINK_REWARD_ERROR_41 = string.Empty;

	/// <summary>
	/// The three numbered guide fields are scalars, not an array, so they cannot be looped over by
	/// index. Code that shows them in sequence has to name GUIDE1, GUIDE2 and GUIDE3 one by one.
	/// </summary>
	public static string STRING_DEVICE_SWITCHING_GUIDE1 = string.Empty;
	public static string STRING_DEVICE_SWITCHING_GUIDE2 = string.Empty;
	public static string STRING_DEVICE_SWITCHING_GUIDE3 = string.Empty;
	public static string STRING_DEVICE_SWITCHING_WRONG_INPUT = string.Empty;
    public static string STRING_DEVICE_SWITCHING_COUNT_OVER = string.Empty;
    public static string STRING_DEVICE_SWITCHING_INVALID_VALUE = string.Empty;
    public static string STRING_DEVICE_SWITCHING_TRY_AGAIN = string.Empty;

    public static string STRING_REMOVE_GAME_ASK = string.Empty;

	/// <summary>
	/// STRING_CHIPS and STRING_CHIP further down are two distinct fields. Setting one leaves the
	/// other at its own value, so code must read the same field that was filled; reading
	/// STRING_CHIP when only STRING_CHIPS was set gives "".
	/// </summary>
	public static string STRING_CHIPS = string.Empty;

	public static string STRING_LUCKY_CHIP_BOX_REPURCHASE_NOTICE = string.Empty;
	public static string STRING_LUCKY_CHIP_BOX_REPURCHASE_NOTICE_LIMIT_10M = string.Empty;
	public static string STRING_LUCKY_CHIP_BOX_PURCHASE_LIMIT = string.Empty;
	public static string STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL = string.Empty;

	public static string STRING_BEGINNER_ATTENDANCE_TOMORROW = string.Empty;

	/// <summary>
	/// As with the link-reward fields, the numbers 21 to 24 are part of the names only.
	/// STRING_GIFT_TOTAL_LIMIT_OVER, declared after them, stands outside that numbering.
	/// </summary>
	public static string STRING_GIFT_FAIL21 = string.Empty;
	public static string STRING_GIFT_FAIL22 = string.Empty;
	public static string STRING_GIFT_FAIL23 = string.Empty;
	public static string STRING_GIFT_FAIL24 = string.Empty;
	public static string STRING_GIFT_TOTAL_LIMIT_OVER = string.Empty;

	/// <summary>
	/// These are numbered 1 to 4 by name, with no entry for 0 and no array behind them. An
	/// index-based lookup over these coupon fields would need its own mapping.
	/// </summary>
	public static string STRING_COUPON_FAIL1 = string.Empty;
	public static string STRING_COUPON_FAIL2 = string.Empty;
	public static string STRING_COUPON_FAIL3 = string.Empty;
	public static string STRING_COUPON_FAIL4 = string.Empty;


	/// <summary>
	/// Reference reads and writes on these fields are atomic in .NET. A reader on another thread
	/// therefore sees either the old string or the new one, never a mix of the two.
	/// </summary>
	public static string STRING_CHECK_YOUR_GIFT_BOX = string.Empty;
	public static string STRING_EXPIRED_LINK = string.Empty;
	public static string STRING_INVALID_RECEIVING_REWARD_USER = string.Empty;

	public static string STRING_FULL_HOUSE_CASINO = string.Empty;

	public static string STRING_BONUS_CHANCE = string.Empty;
	public static string STRING_BONUS_CHANCE_MESSAGE = string.Empty;
	public static string STRING_LEVEL_UP = string.Empty;
	public static string STRING_BIG_WIN_SHARE_MESSAGE = string.Empty;
	public static string STRING_MEGA_WIN_SHARE_MESSAGE = string.Empty;
	public static string STRING_ULTRA_WIN_SHARE_MESSAGE = string.Empty;
	public static string STRING_JACKPOT_SHARE_MESSAGE = string.Empty;
	public static string STRING_LEVEL_UP_SHARE_MESSAGE = string.Empty;

	public static string STRING_GET_CHIPS = string.Empty;
	public static string STRING_SHARE_EVENT_AVAILABLE_ONCE_A_DAY = string.Empty;
	public static string STRING_WRONG_APPROACH = string.Empty;

	public static string STRING_DAY_COMMENT = string.Empty;
	public static string STRING_FRIEND_COMMENT = string.Empty;
	public static string STRING_DAILY_GIFT_LOBBY_ONLY = string.Empty;

	public static string STRING_PREMIUM_PACK_EXTEND = string.Empty;
	public static string STRING_PREMIUM_PACK_BUY_SUCCESS = string.Empty;
	public static string STRING_EXTEND_PERIOD_RECOMMAND = string.Empty;

	public static string STRING_CLICK_DAILY_GIFT = string.Empty;
	public static string STRING_DAILY_GIFT_ARRIVED = string.Empty;

	public static string STRING_GOLDEN_LINER_BUY_SUCCESS = string.Empty;

	/// <summary>
	/// Despite its name, STRING_EMPTY is an ordinary mutable field. It equals string.Empty only
	/// until something assigns it, so it cannot stand in for a constant empty string the way
	/// string.Empty itself does.
	/// </summary>
	public static string STRING_EMPTY = string.Empty;
	public static string STRING_NO_REGISTERED_FRIEND = string.Empty;
	public static string STRING_NO_FACEBOOK_FRIEND = string.Empty;
	public static string STRING_NO_QUEST_AVAILABLE = string.Empty;
	public static string STRING_NO_RECORD_FOR_THE_LAST_WEEK = string.Empty;

	public static string STRING_TIMEBONUS_COUNTING = string.Empty;
	public static string STRING_TIMEBONUS_COMPLETED_TODAY = string.Empty;
	public static string STRING_TIMEBONUS_BEFORE_PLAY = string.Empty;

	/// <summary>
	/// Eleven login fields run from here to STRING_LOGIN_IP_PILED. Each yields an empty string
	/// rather than an exception if read before assignment, so a missed assignment goes unnoticed.
	/// </summary>
	public static string STRING_LOGIN_ERROR_ALREADY= string.Empty;
	public static string STRING_LOGIN_NO_ID= string.Empty;
	public static string STRING_LOGIN_PASSWORD = string.Empty;
	public static string STRING_LOGIN_CALL_COUNT = string.Empty;
	public static string STRING_LOGIN_LEAVE = string.Empty;
	public static string STRING_LOGIN_ISOLATION = string.Empty;
	public static string STRING_LOGIN_LOGINED = string.Empty;
	public static string STRING_LOGIN_DB_ERROR = string.Empty;
	public static string STRING_LOGIN_VERSION = string.Empty;
	public static string STRING_LOGIN_NULL = string.Empty;
	public static string STRING_LOGIN_IP_PILED = string.Empty;


	public static string STRING_CREATE_NEUTRAL_TABLE = string.Empty;
	public static string STRING_CREATE_NO_OPTION = string.Empty;
	public static string STRING_CREATE_CANT_ADDLIST = string.Empty;

	/// <summary>
	/// Forty-one SYS fields run from here to STRING_SYS_EXPIRED, all plain scalars. None is
	/// collected into an array or dictionary, so adding another means declaring one more field and
	/// assigning it.
	/// </summary>
	public static string STRING_SYS_MAX_USER_ERROR = string.Empty;
	public static string STRING_SYS_FIX_SEAT_ERROR = string.Empty;
	public static string STRING_SYS_TABLE_ENTER_ERROR = string.Empty;
	public static string STRING_SYS_TABLE_ENTER_PW_ERROR = string.Empty;
	public static string STRING_SYS_TABLE_LEVEL_ERROR = string.Empty;
	public static string STRING_SYS_ACCEPT_FULL = string.Empty;
	public static string STRING_SYS_VERSION_ERROR = string.Empty;
	public static string STRING_SYS_ENOUGH_MONEY = string.Empty;
	public static string STRING_SYS_MULTI_LOGIN_ERROR = string.Empty;
	public static string STRING_SYS_MULTI_LOGIN_ERROR_LOBBY = string.Empty;
	public static string STRING_SYS_LOGIN_INVALID = string.Empty;
	public static string STRING_SYS_SERVER_REV_DESTROY = string.Empty;
	public static string STRING_SYS_TABLE_REV_DESTROY = string.Empty;
	public static string STRING_SYS_MONEY_FOR_HAND = string.Empty;
	public static string STRING_SYS_EXIST_ERROR = string.Empty;
	public static string STRING_SYS_RESERVEED_SEAT = string.Empty;
	public static string STRING_SYS_AUTOREBUY_OPTION = string.Empty;
	public static string STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN = string.Empty;
	public static string STRING_SYS_HEADUP_SITOUT_USERCLOSE = string.Empty;
	public static string STRING_SYS_DB_SET_ACCOUNT_ERROR = string.Empty;
	public static string STRING_SYS_NOT_EMPTY_SEAT = string.Empty;
	public static string STRING_SYS_FULL_SEATED = string.Empty;
	public static string STRING_SYS_SAME_IP_EXISTENCE= string.Empty;
	public static string STRING_SYS_DB_ERROR = string.Empty;
	public static string STRING_SYS_BE_SENT_OFF = string.Empty;
	public static string STRING_SYS_CANT_JOIN_BY_BE_SENT_OFF = string.Empty;
	public static string STRING_SYS_TABLE_CLOSE = string.Empty;
	public static string STRING_SYS_TABLE_CLOSE_AND_RECONNECT = string.Empty;
	public static string STRING_SYS_STAND_UP = string.Empty;
	public static string STRING_SYS_TOUR_REBUY_NO_MONEY = string.Empty;
	public static string STRING_SYS_TOUR_NO_REBUY_TYPE = string.Empty;
	public static string STRING_SYS_TOUR_REBUY_MAX_COUNT = string.Empty;
	public static string STRING_SYS_TOUR_ADDON_NO_MONEY = string.Empty;
	public static string STRING_SYS_TOUR_NO_ADDON_TYPE = string.Empty;
	public static string STRING_SYS_TOUR_ADDO_MAX_COUNT = string.Empty;
	public static string STRING_SYS_TOUR_DESTROY = string.Empty;
	public static string STRING_SYS_TOUR_MERGE_TABLE = string.Empty;
	public static string STRING_SYS_TOUR_REV_DESTROY = string.Empty;
	public static string STRING_SYS_TOUR_DESTROY_BY_MINPLAYER = string.Empty;
	public static string STRING_SYS_BLOCKED_USER = string.Empty;
	public static string STRING_SYS_EXPIRED = string.Empty;

	/// <summary>
	/// The ten hand-name fields, from STRING_PKHAND_ROYALFLUSH down to STRING_PKHAND_NONE, are
	/// scalars rather than an array. Nothing here maps a numeric hand rank to its text, so any such
	/// mapping has to name each field.
	/// </summary>
	public static string STRING_PKHAND_ROYALFLUSH = string.Empty;
	public static string STRING_PKHAND_STRAIGHTFLUSH = string.Empty;
	public static string STRING_PKHAND_FOURCARD= string.Empty;
	public static string STRING_PKHAND_FULLHOUSE = string.Empty;
	public static string STRING_PKHAND_FLUSH = string.Empty;
	public static string STRING_PKHAND_STRAIGHT = string.Empty;
	public static string STRING_PKHAND_THREECARD = string.Empty;
	public static string STRING_PKHAND_TWOPAIR = string.Empty;
	public static string STRING_PKHAND_ONEPAIR = string.Empty;
	public static string STRING_PKHAND_NONE= string.Empty;
	public static string STRING_POP_FREE_REFILL1 = string.Empty;
	public static string STRING_POP_FREE_REFILL2 = string.Empty;
	public static string STRING_POP_FREE_REFILL3 = string.Empty;
	public static string STRING_POP_CHALLANGE = string.Empty;
	public static string STRING_POP_NETWORK_ERROR= string.Empty;
	public static string STRING_POP_RAKEBACK = string.Empty;
	public static string STRING_GAME_WINNER = string.Empty;

	public static string STRING_TN_SUCCESS = string.Empty;
	public static string STRING_TN_ALREADY = string.Empty;
	public static string STRING_TN_CANCEL = string.Empty;
	public static string STRING_TN_FAIL = string.Empty;
	public static string STRING_TN_DELETE = string.Empty;
	public static string STRING_TN_MONEY = string.Empty;
	public static string STRING_TN_ERROR = string.Empty;
	public static string STRING_TN_TICKET = string.Empty;

	/// <summary>
	/// The tournament group holds twenty scalars, from STRING_TOURNAMENT_INFO_1 to
	/// STRING_TOURNAMENT_REBUY. They are separate from the tournament arrays and fields declared
	/// near the end.
	/// </summary>
	public static string STRING_TOURNAMENT_INFO_1 = string.Empty;
	public static string STRING_TOURNAMENT_INFO_2 = string.Empty;
	public static string STRING_TOURNAMENT_START_TIME = string.Empty;
	public static string STRING_TOURNAMENT_START = string.Empty;
	public static string STRING_TOURNAMENT_GOOD_LUCK = string.Empty;
	public static string STRING_TOURNAMENT_BLIND_UP = string.Empty;
	/// <summary>
	/// Identifiers in C# are case-sensitive, so this field is reached only through the exact
	/// spelling STRING_TOURNAMENT_BlIND, with a lowercase l. That name differs from the BLIND in
	/// STRING_TOURNAMENT_BLIND_UP above.
	/// </summary>
	public static string STRING_TOURNAMENT_BlIND = string.Empty;
	public static string STRING_TOURNAMENT_ANTE = string.Empty;
	public static string STRING_TOURNAMENT_BREAK_TIME = string.Empty;
	public static string STRING_TOURNAMENT_BREAK_TIME_OVER = string.Empty;
	public static string STRING_TOURNAMENT_TABLE_BALANCING = string.Empty;
	public static string STRING_TOURNAMENT_FINISH_THANK_YOU = string.Empty;
	public static string STRING_TOURNAMENT_FINISH_THANK_YOU_MSG = string.Empty;
	public static string STRING_TOURNAMENT_FINISH_PRIZE = string.Empty;
	public static string STRING_TOURNAMENT_FINISH_TICKET = string.Empty;
	public static string STRING_TOURNAMENT_ADDON_CHIP1 = string.Empty;
	public static string STRING_TOURNAMENT_ADDON_CHIP2 = string.Empty;
	public static string STRING_TOURNAMENT_ADDON_COMPLETE1 = string.Empty;
	public static string STRING_TOURNAMENT_ADDON_COMPLETE2 = string.Empty;
	public static string STRING_TOURNAMENT_REBUY = string.Empty;

	public static string STRING_INVITE_TXT = string.Empty;
	public static string STRING_INVITE = string.Empty;
	public static string STRING_ALREADY_INVITE = string.Empty;
	public static string STRING_GIFT_SEND_SUCCESS = string.Empty;
	public static string STRING_GIFT_FAIL = string.Empty;
	public static string STRING_GIFT_RECEIVE_SUCCESS = string.Empty;
	public static string STRING_GIFT_SENDMESSAGE = string.Empty;

	public static string STRING_NETWORK_ERROR_MSG = string.Empty;


	public static string STRING_TRANSFORM_MSG= string.Empty;

	public static string STRING_GUEST_FACEBOOK_MSG= string.Empty;
	public static string STRING_GUEST_FACEBOOK_ALREADY= string.Empty;
	public static string STRING_GUEST_TRANSFER_FAIL= string.Empty;

	public static string STRING_QUIT_MSG= string.Empty;

	/// <summary>
	/// The twelve tutorial fields, _01 through _12, use two-digit suffixes. Because they are
	/// scalars, stepping through them in order means naming each one, unlike the array fields
	/// declared later.
	/// </summary>
	public static string STRING_TUTORIAL_01= string.Empty;
	public static string STRING_TUTORIAL_02= string.Empty;
	public static string STRING_TUTORIAL_03= string.Empty;
	public static string STRING_TUTORIAL_04= string.Empty;
	public static string STRING_TUTORIAL_05= string.Empty;
	public static string STRING_TUTORIAL_06= string.Empty;
	public static string STRING_TUTORIAL_07= string.Empty;
	public static string STRING_TUTORIAL_08= string.Empty;
	public static string STRING_TUTORIAL_09= string.Empty;
	public static string STRING_TUTORIAL_10= string.Empty;
	public static string STRING_TUTORIAL_11= string.Empty;
	public static string STRING_TUTORIAL_12= string.Empty;

	public static string STRING_PAYMENT_SUCCESSFUL = string.Empty;
	public static string STRING_PAYMENT_FAILED = string.Empty;

	public static string STRING_TIMEBONUS_COLLECT_COUNT = string.Empty;
	public static string STRING_TIMEBONUS_COLLECT_REWARD = string.Empty;

	public static string STRING_TIMEBONUS_COLLECT_TEXT= string.Empty;
	public static string STRING_TIMEBONUS_NONE_TEXT1= string.Empty;
	public static string STRING_TIMEBONUS_NONE_TEXT2 = string.Empty;
	public static string STRING_TIMEBONUS_TIME_TEXT = string.Empty;
	public static string STRING_TIMEBONUS_TIME_TIME = string.Empty;

	public static string STRING_GUEST_TO_FACEBOOK_ACCOUNT= string.Empty;

	public static string STRING_EXCESS_MAX_BETTING= string.Empty;

	public static string STRING_TABLE_TRANSFER_FAIL= string.Empty;

	public static string STRING_INCORRECT_MONEY= string.Empty;
	public static string STRING_STORE_GETCHIP= string.Empty;
	public static string STRING_QUEST_COMPLETE_MSG= string.Empty;
	public static string STRING_LIKE_EVENT_COMPLETE= string.Empty;
	public static string STRING_ERROR_LOADING= string.Empty;
	public static string STRING_REVIEW_COMPLETE= string.Empty;
	public static string STRING_REVIEW_ERROR= string.Empty;
	public static string STRING_CHALLENGE_NOT_READY= string.Empty;
	public static string STRING_LOADING_MSG1= string.Empty;
	public static string STRING_LOADING_MSG2= string.Empty;
	/// <summary>
	/// This array has 5 slots, so valid indexes are 0 to 4 and index 5 throws
	/// IndexOutOfRangeException. Its slots start null, unlike the scalars LOADING_MSG1 and
	/// LOADING_MSG2 above. Before assignment, STRING_LOADING_MSGS[0].Length throws
	/// NullReferenceException, while STRING_LOADING_MSG1.Length returns 0.
	/// </summary>
	public static string[] STRING_LOADING_MSGS= new string[5];

	public static string STRING_COMMINGSOON= string.Empty;

	public static string STRING_WEAK_NETWORK = string.Empty;

	/// <summary>
	/// The SOCIALPOINTGUIDE scalars are numbered by name, and the _BC and _BOARD variants are
	/// further separate fields. The arrays STRING_PLAYBONUS_GUIDE and
	/// STRING_SOCIALPOINTGUIDE_PIRATE, mixed in among them, follow array rules instead.
	/// </summary>
	public static string STRING_SOCIALPOINTGUIDE1= string.Empty;
	public static string STRING_SOCIALPOINTGUIDE2= string.Empty;
	public static string STRING_SOCIALPOINTGUIDE3= string.Empty;
	public static string STRING_SOCIALPOINTGUIDE3_BC= string.Empty;
	public static string STRING_SOCIALPOINTGUIDE1_BOARD= string.Empty;
	public static string STRING_SOCIALPOINTGUIDE2_BOARD= string.Empty;
	/// <summary>
	/// This array has three slots, indexes 0 to 2. Because the field is not readonly, assigning a
	/// new array replaces both its contents and its length. Any code that kept a reference to the
	/// old array keeps reading the old one.
	/// </summary>
	public static string[] STRING_PLAYBONUS_GUIDE= new string[3];
	public static string STRING_SOCIALPOINTGUIDE_VP1= string.Empty;
	public static string STRING_SOCIALPOINTGUIDE_VP2= string.Empty;
	public static string STRING_SOCIALPOINTGUIDE_VP3= string.Empty;
	/// <summary>
	/// This is another three-slot array, indexes 0 to 2, whose slots stay null until each is
	/// assigned. Filling slot 0 leaves slots 1 and 2 null.
	/// </summary>
	public static string[] STRING_SOCIALPOINTGUIDE_PIRATE= new string[3];

	public static string STRING_QUICKMOVE_WAIT= string.Empty;
	public static string STRING_QUICKMOVE_IMBACK= string.Empty;
	public static string STRING_HOLDEM_WAITHAND= string.Empty;
	/// <summary>
	/// The social paytable arrays have 5, 9, 5 and 2 slots, so STRING_SOCIAL_PAYTABLE_WILD, for
	/// example, accepts indexes 0 to 8. A loop bounded by the array's Length stays in range if a
	/// size here changes; a hard-coded count does not.
	/// </summary>
	public static string[] STRING_SOCIAL_PAYTABLE_SCATTER= new string[5];
	public static string[] STRING_SOCIAL_PAYTABLE_WILD= new string[9];
	public static string[] STRING_SOCIAL_PAYTABLE_BONUS= new string[5];
	public static string[] STRING_SOCIAL_PAYTABLE_JACKPOT= new string[2];
	public static string[] STRING_CLASSICSLOT_PAYTABLE_SCATTER= new string[4];
	public static string[] STRING_CLASSICSLOT_PAYTABLE_WILD= new string[3];
	/// <summary>
	/// The hero paytable arrays hold 8, 4, 10 and 2 slots, 24 in all. Each array is separate, so
	/// the same index in two of them refers to unrelated slots.
	/// </summary>
	public static string[] STRING_HERO_PAYTABLE_SCATTER= new string[8];
	public static string[] STRING_HERO_PAYTABLE_WILD= new string[4];
	public static string[] STRING_HERO_PAYTABLE_FRIENDS= new string[10];
	public static string[] STRING_HERO_PAYTABLE_JACKPOT= new string[2];
	/// <summary>
	/// Each guide page is its own array with its own length. The four baccarat pages hold 3, 4, 3
	/// and 18 slots, 28 in all, so STRING_GAMEGUIDE_BACCARA_PAGE4 alone accepts indexes 0 to 17
	/// while the others stop at 2 or 3.
	/// </summary>
	public static string[] STRING_GAMEGUIDE_BACCARA_PAGE1= new string[3];
	public static string[] STRING_GAMEGUIDE_BACCARA_PAGE2= new string[4];
	public static string[] STRING_GAMEGUIDE_BACCARA_PAGE3= new string[3];
	public static string[] STRING_GAMEGUIDE_BACCARA_PAGE4= new string[18];
	public static string[] STRING_GAMEGUIDE_HOLDEM_PAGE1= new string[3];
	public static string[] STRING_GAMEGUIDE_HOLDEM_PAGE2= new string[4];
	public static string[] STRING_GAMEGUIDE_HOLDEM_PAGE3= new string[11];
	public static string[] STRING_GAMEGUIDE_HOLDEM_PAGE4= new string[10];
	public static string[] STRING_GAMEGUIDE_SICBO_PAGE1= new string[3];
	public static string[] STRING_GAMEGUIDE_SICBO_PAGE2= new string[3];
	public static string[] STRING_GAMEGUIDE_SICBO_PAGE3= new string[11];
	public static string[] STRING_GAMEGUIDE_SICBO_PAGE4= new string[11];
	/// <summary>
	/// The BLACKJACK guide has five pages rather than four, holding 3, 7, 2, 5 and 7 slots, 24 in
	/// all. Its PAGE3 has only indexes 0 and 1.
	/// </summary>
	public static string[] STRING_GAMEGUIDE_BLACKJACK_PAGE1= new string[3];
	public static string[] STRING_GAMEGUIDE_BLACKJACK_PAGE2= new string[7];
	public static string[] STRING_GAMEGUIDE_BLACKJACK_PAGE3= new string[2];
	public static string[] STRING_GAMEGUIDE_BLACKJACK_PAGE4= new string[5];
	public static string[] STRING_GAMEGUIDE_BLACKJACK_PAGE5= new string[7];
	public static string[] STRING_GAMEGUIDE_QUICKHOLDEM_PAGE1= new string[2];
	public static string[] STRING_GAMEGUIDE_QUICKHOLDEM_PAGE2= new string[5];
	/// <summary>
	/// This array has six slots, indexes 0 to 5, and is separate from STRING_LOADING_MSGS with its
	/// 5 slots. The two arrays are not interchangeable because their lengths differ.
	/// </summary>
	public static string[] STRING_ASSETLOADING_MSGS = new string[6];

	public static string STRING_SICBO_HISTORY_TRIPLE= string.Empty;
	public static string STRING_SICBO_HISTORY_SMALL= string.Empty;
	public static string STRING_SICBO_HISTORY_BIG= string.Empty;
	/// <summary>
	/// STRING_SICBO_DICEODDS_LOW has 5 slots (0 to 4) and STRING_SICBO_DICEODDS_UP has 9 (0 to 8).
	/// They are separate arrays, so an index that is valid in the second, such as 6, throws
	/// IndexOutOfRangeException in the first.
	/// </summary>
	public static string[] STRING_SICBO_DICEODDS_LOW= new string[5];
	public static string[] STRING_SICBO_DICEODDS_UP= new string[9];
	public static string STRING_SICBO_SEATDOWNMSG = string.Empty;
	public static string[] STRING_SICBO_SOCIALGUIDE= new string[3];
	public static string STRING_SICBO_EVENTEND = string.Empty;
	public static string STRING_VP_EVENTEND = string.Empty;
	public static string STRING_BLACKJACK_EVENTEND = string.Empty;


	/// <summary>
	/// Each slot game here has its own paytable array, sized in its declaration from 5 slots for
	/// STRING_JWSLOT_PAYTABLE up to 15 for STRING_WOJSLOT_PAYTABLE. An index must be checked
	/// against the specific array it is used on.
	/// </summary>
	public static string[] STRING_PANGSLOT_PAYTABLE= new string[9];
	public static string[] STRING_EQSLOT_PAYTABLE= new string[14];
	public static string[] STRING_PIRATESLOT_PAYTABLE= new string[8];
	public static string[] STRING_WWSLOT_PAYTABLE= new string[10];
	public static string[] STRING_GALAXYSLOT_PAYTABLE= new string[9];
	public static string[] STRING_CANDYBREAKSLOT_PAYTABLE= new string[8];
	public static string[] STRING_TOTSLOT_PAYTABLE= new string[11];
	public static string[] STRING_BABSLOT_PAYTABLE= new string[11];
	public static string[] STRING_TOMSLOT_PAYTABLE= new string[13];
	public static string[] STRING_DFSLOT_PAYTABLE= new string[10];
	public static string[] STRING_GDSLOT_PAYTABLE= new string[9];
	/// <summary>
	/// STRING_BINGO_GUIDE sits among the paytables but is a guide array of 18 slots, indexes 0 to
	/// 17. It is the largest array in this group.
	/// </summary>
	public static string[] STRING_BINGO_GUIDE= new string[18];
	public static string[] STRING_WOJSLOT_PAYTABLE= new string[15];
	public static string[] STRING_JWSLOT_PAYTABLE= new string[5];
	public static string[] STRING_SGSLOT_PAYTABLE= new string[11];
	public static string[] STRING_JBSLOT_PAYTABLE= new string[7];
	public static string[] STRING_SEASTORY_PAYTABLE= new string[9];
	public static string[] STRING_WILDAFRICA_PAYTABLE = new string[8];
	public static string[] STRING_PANDAWORLD_PAYTABLE = new string[8];
	public static string[] STRING_FSBSLOT_PAYTABLE = new string[10];
	/// <summary>
	/// STRING_SEASTORY_JACPOTPER_FORM is a scalar, not an array, even though it follows the
	/// paytable arrays. It starts as string.Empty and is separate from STRING_SEASTORY_PAYTABLE.
	/// </summary>
	public static string STRING_SEASTORY_JACPOTPER_FORM= string.Empty;


	public static string[] STRING_GAMEINVITE_TITLE= new string[7];
	public static string[] STRING_ALICESLOT_PAYTABLE= new string[7];
	public static string[] STRING_COSMIC_SLOT_PAYTABLE= new string[8];
	public static string[] STRING_SOCIALPOINTGUIDE_COSMIC= new string[3];
	/// <summary>
	/// This array has one slot, so only index 0 is valid. STRING_COSMIC_EVENT[0] reads as null, not
	/// string.Empty, until it is assigned.
	/// </summary>
	public static string[] STRING_COSMIC_EVENT = new string[1];
	public static string[] STRING_DERBYSLOT_PAYTABLE= new string[6];
	public static string[] STRING_KITTIESSLOT_PAYTABLE= new string[6];
	/// <summary>
	/// The KITTIES text lives in three separate arrays: STRING_KITTIESSLOT_PAYTABLE with 6 slots,
	/// this one with 14, and STRING_KITTIES_INFOTEXT further down with 9. Filling one does not fill
	/// the others.
	/// </summary>
	public static string[] STRING_KITTIESSLOT_FREESPINTEXT_PAYTABLE= new string[14];
	public static string[] STRING_FORTUNESLOT_PAYTABLE= new string[12];
	/// <summary>
	/// STRING_VIDEOPOKER_PAYTABLE holds 10 slots and STRING_VIDEOPOKERTITLE_PAYTABLE holds 4. An
	/// index from 4 to 9 is valid only in the first.
	/// </summary>
	public static string[] STRING_VIDEOPOKER_PAYTABLE= new string[10];
	public static string[] STRING_VIDEOPOKERTITLE_PAYTABLE= new string[4];


	public static string STRING_ASSETDOWN_REWARD= string.Empty;
	public static string STRING_ZEUS_SLOT_INTRO = string.Empty;
	public static string[] STRING_ZEUS_SLOT_PAYTABLE= new string[11];
	public static string[] STRING_KITTIES_INFOTEXT = new string[9];
	public static string[] STRING_BLAZING_PAYTABLE = new string[8];
	public static string[] STRING_SOLLEVIA_PAYTABLE = new string[12];

	/// <summary>
	/// These coupon scalars are separate from STRING_COUPON_FAIL1 to 4 declared earlier.
	/// STRING_COUPON_FAILE in particular is its own field with a different spelling.
	/// </summary>
	public static string STRING_COUPON_SUCCESS= string.Empty;

	public static string STRING_COUPON_FAILE= string.Empty;

	public static string STRING_COUPON_CHECK= string.Empty;
	public static string STRING_COUPON_EXP_TEXT= string.Empty;

	public static string STRING_COUPON_AUTH_ENTER_TEXT= string.Empty;

	public static string STRING_COUPON_AUTH_CHECK= string.Empty;

	public static string STRING_777COUPON_SUCCESS = string.Empty;
	public static string[] STRING_GAMERANK_NAMES= new string[4];

	/// <summary>
	/// These four _TXT scalars are distinct from the _SHARE_MESSAGE fields near the top, so both
	/// sets must be assigned for both to hold text.
	/// </summary>
	public static string STRING_BIGWIN_TXT= string.Empty;
	public static string STRING_MEGAWIN_TXT= string.Empty;
	public static string STRING_ULTRAWIN_TXT= string.Empty;
	public static string STRING_JACKPOT_TXT= string.Empty;

	public static string STRING_RANK_TXT= string.Empty;
	public static string STRING_LV_TXT= string.Empty;
	public static string STRING_BONUS_TXT= string.Empty;
	public static string STRING_YOURFRIENDS = string.Empty;

	// 계정 정보의 정리된 게임 통계
	public static string[] STRING_ACCOUNT_GAME_NAMES= new string[21];
	// 우수회원 혜택안내
	public static string[] STRING_VIP_BONUS_NAMES= new string[8];
	/// <summary>
	/// These two scalars follow the eight-slot STRING_VIP_BONUS_NAMES array but are not part of it.
	/// A loop over that array's indexes 0 to 7 never reaches them.
	/// </summary>
	public static string STRING_VIP_BONUS_TXT= string.Empty;
	public static string STRING_VIP_PRICE_PER_BONUS= string.Empty;

	public static string STRING_FBNOTI_MSG= string.Empty;
	public static string STRING_FBNOTI_SENDMSG= string.Empty;

	//Lobby 게임이름 타이틀
	public static string STRING_GAMENAME_BACCARAT= string.Empty;
	/// <summary>
	/// Each lobby game name is its own scalar, 26 of them from STRING_GAMENAME_BACCARAT to
	/// STRING_GAMENAME_DERBYSLOT. Nothing here indexes them, so adding a game means adding another
	/// field.
	/// </summary>
	public static string STRING_GAMENAME_SICBO= string.Empty;
	public static string STRING_GAMENAME_HOLDEM= string.Empty;
	public static string STRING_GAMENAME_QUICKHOLDEM= string.Empty;
	public static string STRING_GAMENAME_CLASSICSLOT= string.Empty;
	public static string STRING_GAMENAME_HEROSLOT= string.Empty;
	public static string STRING_GAMENAME_VEGASSLOT= string.Empty;
	public static string STRING_GAMENAME_PANGSLOT= string.Empty;
	public static string STRING_GAMENAME_EQSLOT= string.Empty;
	public static string STRING_GAMENAME_PIRATESLOT= string.Empty;
	public static string STRING_GAMENAME_BLACKJACK= string.Empty;
	public static string STRING_GAMENAME_WILDWESTERNSLOT= string.Empty;
	public static string STRING_GAMENAME_GALAXYSLOT= string.Empty;
	public static string STRING_GAMENAME_CANDYBREAKSLOT= string.Empty;
	public static string STRING_GAMENAME_TRICKORTREATSLOT = string.Empty;
	public static string STRING_GAMENAME_BEAUTYANDBEASTSLOT = string.Empty;
	public static string STRING_GAMENAME_TREASUREOFMAYASLOT = string.Empty;
	public static string STRING_GAMENAME_DREAMINGFREEZYSLOT = string.Empty;
	public static string STRING_GAMENAME_WHEELOFJACKPOTSLOT = string.Empty;
	public static string STRING_GAMENAME_JOURNEYTOTHEWESTSLOT = string.Empty;
	public static string STRING_GAMENAME_SLUGGERSLOT = string.Empty;
	public static string STRING_GAMENAME_JACKANDBEANSTALKSLOT = string.Empty;
	public static string STRING_GAMENAME_SEASTORYSLOT = string.Empty;
	public static string STRING_GAMENAME_WILDAFRICASLOT = string.Empty;
	public static string STRING_GAMENAME_PANDASLOT = string.Empty;
	public static string STRING_GAMENAME_DERBYSLOT = string.Empty;
	public static string[] STRING_QUEST_TYPE_TXT= new string[9];
	public static string STRING_QUEST_REWARD_GET_TXT= string.Empty;
	public static string STRING_QUEST_NEW_TXT= string.Empty;
	public static string STRING_QUEST_COMPLETE_TXT= string.Empty;
	public static string STRING_DAILY_EXP_BONUS_GET = string.Empty;
	public static string STRING_DAILY_CHIPS_BONUS_GET = string.Empty;


	public static string STRING_PAYMENT_DELAY_MSG= string.Empty;

	public static string STRING_BANKRUP_MSG_TXT_1= string.Empty;

	public static string STRING_BANKRUP_MSG_TXT_2= string.Empty;

	public static string STRING_GAME_BLCOK_MSG= string.Empty;

	public static string STRING_SYSTEM_DOWN_MSG= string.Empty;

	public static string STRING_HELPDESK_TITLE = string.Empty;
	public static string STRING_HELPDESK_MESSAGE1= string.Empty;
	public static string STRING_HELPDESK_MESSAGE2= string.Empty;
	public static string STRING_USER_ID= string.Empty;
	public static string STRING_LANMEMEX_ID= string.Empty;


	public static string STRING_POPUP_TIME_BONUS_DESC= string.Empty;
	public static string STRING_CHEER_UP_GIFT= string.Empty;
	public static string STRING_BIGWIN_RANK_DESC= string.Empty;
	public static string STRING_CHIPSWIN_RANK_DESC= string.Empty;


	public static string STRING_LOW_VIP_LEVEL= string.Empty;
	public static string STRING_LOW_USER_LEVEL= string.Empty;

	public static string STRING_EVENT_OUT_MSG= string.Empty;

	public static string STRING_LEADING_WRITING_REVIEW= string.Empty;

	public static string STRING_WAITING_FOR_INAPP_PURCHASE= string.Empty;

	public static string STRING_CHECK_NET_CONDITION= string.Empty;
	public static string STRING_ACCESS_LIMIT_MSG= string.Empty;

	public static string STRING_DAY_AGO= string.Empty;
	public static string STRING_TODAY= string.Empty;

	//퀘스트 게임별 안내 메세지
	public static string STRING_SETQUESTLIST_BACCARAT= string.Empty;
	public static string STRING_SETQUESTLIST_HOLDEM= string.Empty;
	public static string STRING_SETQUESTLIST_HERO= string.Empty;
	public static string STRING_SETQUESTLIST_CLASSIC= string.Empty;
	public static string STRING_CASINOBUDDY_INVITE= string.Empty;
	public static string STRING_WEEKLYRANKING_DAYS_HOUR_MIN= string.Empty;
	public static string STRING_CLICK_YOUR_SCREEN= string.Empty;
	public static string STRING_NO_SERVER_INFO= string.Empty;
	public static string STRING_USERLEVEL_LIMITED= string.Empty;
	public static string STRING_USERPLEVEL_LIMITED= string.Empty;

	public static string STRING_BINGO_GAME_CONTINUE = string.Empty;
	public static string STRING_JACKPOT_GUIDE = string.Empty;

	/// <summary>
	/// The roulette arrays hold 7, 14, 12, 2, 4 and 3 slots, 42 in all, and STRING_ROULETTE_PAYOUT
	/// has only indexes 0 and 1. STRING_ROULETTE_TIP after them is a scalar that starts as
	/// string.Empty.
	/// </summary>
	public static string[] STRING_ROULETTE_HISTORY = new string[7];
	public static string[] STRING_ROULETTE_BASIC = new string[14];
	public static string[] STRING_ROULETTE_BETNAME = new string[12];
	public static string[] STRING_ROULETTE_PAYOUT = new string[2];
	public static string[] STRING_ROULETTE_JACKPOT = new string[4];
	public static string[] STRING_ROULETTE_BIGWHEELGUIDE = new string[3];
	public static string STRING_ROULETTE_TIP = string.Empty;

	//admob
	public static string STRING_ADMOB_LOAD_FAILED = string.Empty;
	/// <summary>
	/// The ADMOB fields from STRING_ADMOB_LOAD_FAILED to STRING_ADMOB_UNKNOWN_LOAD_FAILED are
	/// eleven independent scalars. The EVENT and REWARD_ERROR pairs are numbered by name only.
	/// </summary>
	public static string STRING_ADMOB_REWARD_SUCCESS= string.Empty;
	public static string STRING_ADMOB_DATA_LOAD_FAILED= string.Empty;

	public static string STRING_ADMOB_EVENT1_WATCHEDALL= string.Empty;
	public static string STRING_ADMOB_EVENT2_WATCHEDALL= string.Empty;
	public static string STRING_ADMOB_REWARD_ERROR1 = string.Empty;
	public static string STRING_ADMOB_EXCEPTION_ERROR= string.Empty;
	public static string STRING_ADMOB_EVENT_RUNOUT= string.Empty;
	public static string STRING_ADMOB_REWARD_ERROR2 = string.Empty;
	public static string STRING_ADMOB_REWATCHING_TIMER = string.Empty;
	public static string STRING_ADMOB_UNKNOWN_LOAD_FAILED = string.Empty;

	//Link Event
	public static string[] STRING_LINK_EVENT_REWARD_MSG= new string[3];

	//Nickname Change
	public static string[] STRING_NICKNAMECHANGE_TXTS = new string[6];

	//토너먼트 UI
	public static string[] STRING_TOURNAMENT_UI_TEXTS = new string[5];
	/// <summary>
	/// STRING_TOURNAMENT_UI_TEXTS above has 5 slots, indexes 0 to 4. This field and the tournament
	/// fields after it are scalars kept apart from that array.
	/// </summary>
	public static string STRING_TOURNAMENT_NO_RANK = string.Empty;

	public static string STRING_TOURNAMENT_NOT_AVAILABLE = string.Empty;

	public static string STRING_TOURNAMENT_RESERVATION = string.Empty;

	public static string STRING_CLIENT_UPDATE_MSG = string.Empty;

	public static string[] STRING_RANKING_ALRAM_TXT = new string[2];

	public static string STRING_CHIP = string.Empty;

	public static string[] STRING_TOURNA_RESULT_MSGS = new string[2];

	/// <summary>
	/// This scalar is separate from STRING_TOURNAMENT_RESERVATION. Assigning one leaves the other
	/// at its own value, which starts as string.Empty.
	/// </summary>
	public static string STRING_IOS_TOURNAMENT_RESERVATION_TEXT = string.Empty;

}
