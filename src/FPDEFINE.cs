/// <summary>
/// Holds the program's shared protocol constants: client-type numbers, game-option masks, poker
/// hand ranks, seat states, action and speed buttons, platform and language codes, and a few size
/// limits. Most groups are one of two kinds. Some are sequential codes, which are compared with ==.
/// Others are single-bit masks, which are combined with | and tested with &amp;. Mixing the two
/// kinds gives wrong answers. IsSlotGame is the only method, and it uses only the client-type
/// values.
/// </summary>
public class FPDefine
{
    public const int MD_CLIENTTYPE_HO = 1;
    public const int MD_CLIENTTYPE_QHO = 2;
    public const int MD_CLIENTTYPE_SICBO = 11;
    public const int MD_CLIENTTYPE_BJ = 12;
    public const int MD_CLIENTTYPE_BG = 13;
    public const int MD_CLIENTTYPE_ROULETTE = 14;
    public const int MD_CLIENTTYPE_BC = 51;
    public const int MD_CLIENTTYPE_SL = 60;
    public const int MD_CLIENTTYPE_HERO_SLOT = 52;
    /// <summary>
    /// Client-type codes are not grouped by kind: 51, 52 and 60 fall below 62, while 62 through 90
    /// form an unbroken run that IsSlotGame's range test covers.
    /// </summary>
    public const int MD_CLIENTTYPE_CLASSIC_SLOT = 62;
    public const int MD_CLIENTTYPE_SOCIAL_SLOT = 63;
    public const int MD_CLIENTTYPE_ZOOPANG_SLOT = 64;
    public const int MD_CLIENTTYPE_SL65 = 65;
    public const int MD_CLIENTTYPE_SL66 = 66;
    public const int MD_CLIENTTYPE_SL67 = 67;
    public const int MD_CLIENTTYPE_SL68 = 68;
    public const int MD_CLIENTTYPE_SL69 = 69;
    public const int MD_CLIENTTYPE_SLOT70 = 70;
    public const int MD_CLIENTTYPE_SLOT71 = 71;
    public const int MD_CLIENTTYPE_SLOT72 = 72;
    public const int MD_CLIENTTYPE_SLOT73 = 73;
    public const int MD_CLIENTTYPE_SLOT74 = 74;
    public const int MD_CLIENTTYPE_SLOT75 = 75;
    public const int MD_CLIENTTYPE_SLOT76 = 76;
    public const int MD_CLIENTTYPE_SLOT77 = 77;
    public const int MD_CLIENTTYPE_SLOT78 = 78;
    public const int MD_CLIENTTYPE_SLOT79 = 79;
    public const int MD_CLIENTTYPE_SLOT80 = 80;
    public const int MD_CLIENTTYPE_SLOT81 = 81;
    public const int MD_CLIENTTYPE_SLOT82 = 82;
    public const int MD_CLIENTTYPE_SLOT83 = 83;
    public const int MD_CLIENTTYPE_SLOT84 = 84;
    public const int MD_CLIENTTYPE_SLOT85 = 85;
    public const int MD_CLIENTTYPE_SLOT86 = 86;
    public const int MD_CLIENTTYPE_SLOT87 = 87;
    public const int MD_CLIENTTYPE_SLOT88 = 88;
    public const int MD_CLIENTTYPE_SLOT89 = 89;
    public const int MD_CLIENTTYPE_SLOT90 = 90;
    public const int MD_CLIENTTYPE_VP = 15;
    public const int MD_BOT_SITEKEY = 43;
    public const int MD_GS_VERCHECK_PRIZEINFO = 1;
    public const int MD_GS_VERCHECK_AVATA = 2;

    public const int MD_HO_MAX_SEAT = 9;

    public const long MD_MULTIPLY_CHIPS = 1;

    public const int MD_SHAREKEY_LENGTH = 32;

    /// <summary>
    /// These betting-structure values are sequential codes, not bits: POT_LIMIT (3) equals
    /// FIXED_LIMIT | NO_LIMIT, so test them with == rather than &amp;.
    /// </summary>
    public const int MD_GAME_TYPE_NONE = 0x00000000;
    public const int MD_GAME_TYPE_FIXED_LIMIT = 0x00000001;
    public const int MD_GAME_TYPE_NO_LIMIT = 0x00000002;
    public const int MD_GAME_TYPE_POT_LIMIT = 0x00000003;

    /// <summary>
    /// GAME_TYPE2 values are single bits and can be combined; for example 0x05 sets both HIGHSPEED
    /// and RAISE_FOLD.
    /// </summary>
    public const int MD_GAME_TYPE2_NONE = 0x00000000;
    public const int MD_GAME_TYPE2_HIGHSPEED = 0x00000001;
    public const int MD_GAME_TYPE2_RATHOLRING = 0x00000002;
    public const int MD_GAME_TYPE2_RAISE_FOLD = 0x00000004;
    public const int MD_GAME_TYPE2_SECREITROOM = 0x00000008;

    /// <summary>
    /// The BA_ set repeats the four MD_GAME_TYPE2 bits with the same values and adds four more,
    /// 0x10 through 0x80, so the shared low four bits mean the same in either set.
    /// </summary>
    public const int BA_GAME_TYPE2_NONE = 0x00000000;
    public const int BA_GAME_TYPE2_HIGHSPEED = 0x00000001;
    public const int BA_GAME_TYPE2_RATHOLRING = 0x00000002;
    public const int BA_GAME_TYPE2_RAISE_FOLD = 0x00000004;
    public const int BA_GAME_TYPE2_SECREITROOM = 0x00000008;
    public const int BA_GAME_TYPE2_HALFSEED = 0x00000010;
    public const int BA_GAME_TYPE2_DOUBLESEED = 0x00000020;
    public const int BA_GAME_TYPE2_PREMORNINGF = 0x00000040;
    public const int BA_GAME_TYPE2_AFTERMORNINGF = 0x00000080;

    /// <summary>
    /// Each hand rank has its own bit, and a stronger hand name sits on a higher bit, so
    /// single-rank values order numerically: ROYALFLUSH 0x800 exceeds STRAIGHTFLUSH 0x400, down to
    /// ONEPAIR at 0x08, with NONE as 0.
    /// </summary>
    public const int MD_PKHAND_ROYALFLUSH = 0x00000800;
    public const int MD_PKHAND_STRAIGHTFLUSH = 0x00000400;
    public const int MD_PKHAND_FOURCARD = 0x00000200;
    public const int MD_PKHAND_FULLHOUSE = 0x00000100;
    public const int MD_PKHAND_FLUSH = 0x00000080;
    public const int MD_PKHAND_STRAIGHT = 0x00000040;
    public const int MD_PKHAND_THREECARD = 0x00000020;
    public const int MD_PKHAND_TWOPAIR = 0x00000010;
    public const int MD_PKHAND_ONEPAIR = 0x00000008;
    public const int MD_PKHAND_NONE = 0x00000000;

    public const int MD_ST_NONE = 0x00000000; // 없음
    public const int MD_ST_SITDOWN = 0x00000002; // 착석
    public const int MD_ST_SITOUT = 0x00000004; // 떠남
    public const int MD_ST_SITPLAY = 0x00000008; // 참가

    public const int MD_STG_PLAYER = MD_ST_SITPLAY; // 참가
    /// <summary>
    /// Both group masks equal 0x04 | 0x02 | 0x08 = 0x0E (14), so (state &amp; mask) is nonzero for
    /// any of the three seat bits and zero for MD_ST_NONE.
    /// </summary>
    public const int MD_STG_SEAT = MD_ST_SITOUT | MD_ST_SITDOWN | MD_ST_SITPLAY;
    public const int MD_STG_ALLUSER = MD_ST_SITOUT | MD_ST_SITDOWN | MD_ST_SITPLAY;

    /// <summary>
    /// Button values are uint bits so one mask can offer several buttons at once; SMALL | BIG, for
    /// example, is 3.
    /// </summary>
    public const uint MD_BTN_NONE = 0;
    public const uint MD_BTN_SMALL = 1 << 0;
    public const uint MD_BTN_BIG = 1 << 1;
    public const uint MD_BTN_POST = 1 << 2;
    public const uint MD_BTN_DEAD = 1 << 3;
    public const uint MD_BTN_CHECK = 1 << 4;
    public const uint MD_BTN_BET = 1 << 5;
    public const uint MD_BTN_CALL = 1 << 6;
    public const uint MD_BTN_RAISE = 1 << 7;
    public const uint MD_BTN_ALLIN_CALL = 1 << 8;
    public const uint MD_BTN_ALLIN_RAISE = 1 << 9;
    public const uint MD_BTN_FOLD = 1 << 10;
    public const uint MD_BTN_BETPOT = 1 << 12;
    public const uint MD_BTN_TWOTHIRDS_BETPOT = 1 << 13;
    public const uint MD_BTN_HALF_BETPOT = 1 << 14;
    public const uint MD_BTN_6MULTIPLE = 1 << 15;
    public const uint MD_BTN_4MULTIPLE = 1 << 16;
    public const uint MD_BTN_2MULTIPLE = 1 << 17;
    public const uint MD_BTN_SHOWCARDS = 1 << 18;
    public const uint MD_BTN_YOULOSTMUCK = 1 << 19;
    public const uint MD_BTN_YOUWONDONTSHOW = 1 << 20;
    public const uint MD_BTN_WAITFORBB = 1 << 21;
    public const uint MD_BTN_SITOUT = 1 << 22;
    public const uint MD_BTN_ANTE = 1 << 23;

    /// <summary>
    /// Speed-button bits overlap numerically with the MD_BTN_ set (MD_SPEEDBTN_CHECK 0x02 equals
    /// MD_BTN_BIG), so a mask must only be tested against the set it was built from.
    /// </summary>
    public const uint MD_SPEEDBTN_FOLD = 0x00000001;
    public const uint MD_SPEEDBTN_CHECK = 0x00000002;
    public const uint MD_SPEEDBTN_BET = 0x00000004;
    public const uint MD_SPEEDBTN_CHECKFOLD = 0x00000008;
    public const uint MD_SPEEDBTN_CHECKCALL = 0x00000010;
    public const uint MD_SPEEDBTN_ALLIN = 0x00000020;
    public const uint MD_SPEEDBTN_CALL = 0x00000040;
    public const uint MD_SPEEDBTN_RAISE = 0x00000080;
    public const uint MD_SPEEDBTN_CALLFOLD = 0x00000100;
    public const uint MD_SPEEDBTN_CALLANY = 0x00000200;

    public const int MD_PLATFORM_PC = 1;
    public const int MD_PLATFORM_WEB = 2;
    public const int MD_PLATFORM_MOBILE = 3;

    /// <summary>
    /// Language codes start at 0 and fit a byte; FPDefineMC.MD_MAX_LANGUAGE is 4, one more than the
    /// last code here, CHS = 3.
    /// </summary>
    public const byte MD_LANGUAGE_KR = 0;
    public const byte MD_LANGUAGE_EN = 1;
    public const byte MD_LANGUAGE_CH = 2;
    public const byte MD_LANGUAGE_CHS = 3;

    /// <summary>
    /// These values are bits that can be combined in one mask; NONE clears them all.
    /// </summary>
    public const int MD_APST_NONE = 0x00000000;
    public const int MD_APST_SITDOWN = 0x00000001;
    public const int MD_APST_BUYIN = 0x00000002;
    public const int MD_APST_NOCHECK_SAME_IP = 0x00000004;
    public const int MD_APST_WAITLIST = 0x00000008;

    public const int MD_COUPON_STRING_MAX = 33;

    /// <summary>
    /// Returns true for the two named enum members HERO_SLOT and SL, or for any client type whose
    /// numeric value is at least MD_CLIENTTYPE_CLASSIC_SLOT (62). A value of 70 passes on the range
    /// test alone, while a value below 62 counts only if it is one of the two named members. The
    /// range test casts the enum to int, so it relies on the enum's numbers lining up with this
    /// class's constants.
    /// </summary>
    public static bool IsSlotGame(MD_CLIENTTYPE_ID clientType)
    {
        return clientType == MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HERO_SLOT ||
            clientType == MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL || (int)clientType >= MD_CLIENTTYPE_CLASSIC_SLOT;
    }
}
