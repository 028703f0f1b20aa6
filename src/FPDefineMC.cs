/// <summary>
/// Holds lobby-side limits and code tables: fixed string-field lengths, timers, and the values for
/// tournaments, buy-ins, entry fees, transactions and notices. Some groups are bit masks, such as
/// tournament options, states, entry-fee kinds and notice times. Others are sequential codes, such
/// as cut, entry and transaction types. Check which kind a group is before combining its values.
/// </summary>
public class FPDefineMC
{
    public const int MD_VERCHECK_TICKETCHANGE = 4;
    public const int MD_VERCHECK_TOURLIST_CHANGE = 5;
    public const int MD_VERCHECK_AVATA = 6;
    public const int MD_MC_VERSION = 213;
    public const int MD_MC_LIMIT_VERSION = 2;
    /// <summary>
    /// These lengths are byte sizes of fixed fields. The seat and board readers in this program
    /// pass 33 and 51 as literals, so changing these constants does not change those reads.
    /// </summary>
    public const int MD_MAX_NICKNAME = 33;
    public const int MD_MAX_USER_ID = 51;
    public const int MD_MAX_USER_PW = 16;
    public const int MD_MAX_MAIL_ADDRESS = 64;
    public const int MD_MAX_WAITLISTREQ = 12;
    public const int MD_MAX_WAITLIST_INTABLE = 12;

    public const int MD_MAX_TABLE_PW = 25;
    public const int MD_MAX_TOURNAMENT_PW = 8;
    public const int MD_MAX_IP = 21;
    public const int MD_MAX_DOMAIN_IP = 33;
    public const int MD_MAX_LOGIN_TOKEN = 33;

    public const int MD_MAX_LOBBY_CHAT = 513;
    public const int MD_MAX_TICKETNAME = 101;
    public const int MD_MAX_TOURNAMENT_NAME = 101;
    public const int MD_MAX_TOURNAMENT_DES = 501;

    public const int MD_MAX_LANGUAGE = 4;
    public const int MD_MAX_CLIENT_VERSION = 33;
    public const int MD_MAX_UPDATEMASSEGE = 129;

    public const int MD_BUYIN_CANCEL_TIME = 60;
    public const int MD_PREV_TGS_START_TIME = 180;
    public const int MD_TOURNAMENT_REBUY_TIME = 12;

    // 사용여부.
    public const int MD_TO_NOUSE = 0x00;	// 사용안함
    /// <summary>
    /// MD_TO_USE and the platform bits 0x10 to 0x40 use separate bits, so one value can mark an
    /// option in use and name its platforms; 0x31 means in use on PC and mobile.
    /// </summary>
    public const int MD_TO_USE = 0x01;	// 사용
    public const int MD_TO_PC = 0x10;	// PC
    public const int MD_TO_MOBILE = 0x20;	// MOBILE
    public const int MD_TO_WEB = 0x40;	// WEB
    // 바이인 타입		
    public const int MD_BT_FREE = 0x00;	// 무료
    public const int MD_BT_MONEY = 0x01;	// 머니
    public const int MD_BT_TICKET = 0x02;	// 티켓

    /// <summary>
    /// Each tournament option takes one bit, so 0x0011 combines GUARANTEE and REBUY.
    /// </summary>
    public const int MD_TOT_GUARANTEE = 0x0001;
    public const int MD_TOT_TURBO = 0x0002;
    public const int MD_TOT_DOUBLE_BUYIN = 0x0004;
    public const int MD_TOT_LATEREGISTRATION = 0x0008;
    public const int MD_TOT_REBUY = 0x0010;
    public const int MD_TOT_ADDON = 0x0020;
    public const int MD_TOT_POKERLIFE = 0x0040;
    public const int MD_TOT_SECRET = 0x0080;

    // 상태.
    public const int MD_CTS_NONE = 0x00;    // 상태 없음.
    /// <summary>
    /// Each state is its own bit from 0x01 to 0x80, so all eight fit in one byte and NONE has no
    /// bit set.
    /// </summary>
    public const int MD_CTS_VIEW = 0x01;    // 홍보중.
    public const int MD_CTS_REGISTRATION = 0x02;    // 등록중.
    public const int MD_CTS_REG_CANCEL = 0x04;    // 등록 이후 취소.
    public const int MD_CTS_PLAY = 0x08;    // 진행중.
    public const int MD_CTS_LATERAGISTRATION = 0x10;    // 지각등록중.
    public const int MD_CTS_END = 0x20;    // 종료.
    public const int MD_CTS_HIDE = 0x40;    // 숨김.
    public const int MD_CTS_CRASH = 0x80;    // 기타.

    public const int MD_TUCUT_PLAY = 0x01;
    public const int MD_TUCUT_REBUY = 0x02;
    /// <summary>
    /// Cut types are sequential codes: DOUBLE_REBUY is 3, which equals PLAY | REBUY, so compare
    /// them with == and never as bits.
    /// </summary>
    public const int MD_TUCUT_DOUBLE_REBUY = 0x03;
    public const int MD_TUCUT_ADDON = 0x04;
    // 선수료 관련
    public const int MD_PT_NONE = 0x00;    //선수료 없음.
    /// <summary>
    /// Entry-fee kinds are separate bits, 0x01, 0x02 and 0x04, with NONE as 0.
    /// </summary>
    public const int MD_PT_MONEY = 0x01;    // 선수료 머니
    public const int MD_PT_TICKET = 0x02;    // 선수료 티켓
    public const int MD_PT_CRASH = 0x04;    // 선수료 기타

    /// <summary>
    /// Entry types are plain codes 1 to 3, not bits.
    /// </summary>
    public const int MD_ENTERTYPE_NORMAL_BUYIN = 0x01;    // 일반 등록(바이인, 레이팅, 프리롤 등 선수 가입)
    public const int MD_ENTERTYPE_LR_BUYIN = 0x02;    // 지각 등록
    public const int MD_ENTERTYPE_REBUY = 0x03;	// 리바이인

    //트랜잭션 종류
    public const int MD_TRT_BUYIN = 0x01;    // 일반참가비 경우
    /// <summary>
    /// Transaction types run 0x01 to 0x06 as plain codes, so compare them by equality.
    /// </summary>
    public const int MD_TRT_DOUBLE_BUYIN = 0x02;   // 더블바이인
    public const int MD_TRT_TICKET = 0x03;   // 티켓
    public const int MD_TRT_DOUBLE_TICKET = 0x04;   // 더블티켓
    public const int MD_TRT_REBUYIN = 0x05;   // 리바이인
    public const int MD_TRT_BUYIN_CANCEL = 0x06;    // 바이인 취소.(무료를 제외한 결제의 경우 결제 취소)

    // 종료 공지 시간 타입.
    public const int MD_TNOTICE_NONE = 0x00;
    /// <summary>
    /// Notice times are bits, so LOBBY (0x08) can be set together with one of the minute values.
    /// </summary>
    public const int MD_TNOTICE_1_MIN = 0x01;
    public const int MD_TNOTICE_5_MIN = 0x02;
    public const int MD_TNOTICE_10_MIN = 0x04;
    public const int MD_TNOTICE_LOBBY = 0x08;

    public const int MD_TOUR_TITLE = 64;
    public const int MD_TOUR_GAME_COUNT = 5;

    /// <summary>
    /// No member has the value 0, so an unset field of this type holds 0, which matches no name.
    /// </summary>
    public enum ME_TourType
    {
        TT_BIG = 1,
        TT_LOAT_TO_BIG = 2,
        TT_TICKET = 3,
        TT_GUARANTED = 4,
        TT_FREEROLL = 5,
        TT_ETC = 6,
        TT_REGION = 7
    }
}
