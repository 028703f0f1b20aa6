/*
 * Defines the numeric packet identifiers for the lobby protocol and the packet classes that carry
 * them. Each identifier is a pair: a high word that names a service group and a low word that
 * names a message within it. CreatHeader turns an incoming pair into an empty HS_PK_HEADER
 * subclass, and the caller fills it by calling ReadContent with the received bytes and a start
 * offset. Each ReadContent returns the offset just past what it consumed, so nested structures can
 * be read one after another from the same buffer. Outgoing request classes set their own HWord and
 * LWord in their constructors, and WriteContent appends their fields, in wire order, to an
 * ArrayList of bytes.
 */
using System.Collections;
using System;

/// <summary>
/// Holds the identifier table and the factory. The low words are reused across groups, so a low
/// word only identifies a message together with its high word.
/// </summary>
public class FPPacket_LSMC
{
  
    /// <summary>
    /// High word for the transport-level system group. Its low words (ping, secret number,
    /// disconnect, handshake) overlap numerically with low words of other groups, such as the value
    /// 2 used for LMSC_LOGIN_RES2_TAG.
    /// </summary>
    public const int HSD_PK_SYSTEM						= 65280; // 0xFF00 <short>	
    public const int HSD_PK_ALIVE_PING					= 0; // 0x0000 <short>	
    public const int HSD_PK_REQ_SECRET_NUM				= 1; // 0x0001 <short>	
    public const int HSD_PK_RES_SECRET_NUM				= 2; // 0x0002 <short>	
    public const int HSD_PK_RPT_CL_SECRET				= 3; // 0x0003 <short>	
    public const int HSD_PK_DISCONNECT_REQ				= 4; // 0x0004 <short>	
    public const int HSD_PK_SSL_START_HANDSHAKE			= 16; // 0x0010 <short>	
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_LM_SYNC						= 20481; // 0x5001 <short>	
    public const int LMSC_LOGIN_RES2_TAG				= 2; // 0x0002 <short>	로그인
    public const int LMCS_LOGIN_REQ2_TAG				= 3; // 0x0003 <short>	
    public const int LMSC_APIKEY_INFO_TAG				= 4; // 0x0004 <short>
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_LM_DATA						= 20482; // 0x5002 <short>	
    public const int LMSC_LOGIN_BY_TOKEN_RES2_TAG		= 4098; // 0x1002 <short>	
    public const int LMCS_LOGOUT_REQ_TAG				= 4099; // 0x1003 <short>	
    public const int LMSC_LOGOUT_RES_TAG				= 4100; // 0x1004 <short>	
    public const int LMCS_ACCOUNT_CHACK_REQ_TAG			= 4101; // 0x1005 <short>	
    public const int LMSC_ACCOUNT_INFO_TAG				= 4102; // 0x1006 <short>	
    public const int LMCS_LOBBY_CHAT_REQ_TAG			= 4103; // 0x1007 <short>	
    public const int LMSC_LOBBY_CHAT_RES_TAG			= 4104; // 0x1008 <short>	
    public const int LMCS_LOGIN_BY_TOKEN_REQ3_TAG		= 4105; // 0x1009 <short>	
    // ////////////////////////////////////////////////////////////////////
    // Table Option Service
    // LMSC_TABLE_OPTION_SERVICE:	테이블 옵션 서비스
    public const int LMSC_TABLEOPTION_LIST_TAG			= 4113; // 0x1011	
    public const int LMSC_TABLEOPTION_ADD_TAG			= 4114; // 0x1012	
    public const int LMSC_TABLEOPTION_CHANGE_TAG		= 4115; // 0x1013	
    public const int LMCS_TABLELIST_REQ_TAG				= 8193; // 0x2001	
    public const int LMSC_GSLIST_TAG					= 8194; // 0x2002	
    public const int LMSC_TABLELIST_TAG					= 8195; // 0x2003	
    public const int LMCS_ROOMLIST_REQ_TAG				= 8196; // 0x2004	
    public const int LMSC_ROOMLIST_RES_TAG				= 8197; // 0x2005 	
    public const int LMSC_ADD_GS_TAG					= 12289; // 0x3001	
    public const int LMSC_DEL_GS_TAG					= 12290; // 0x3002	
    public const int LMSC_ADD_TABLE_TAG					= 12291; // 0x3003	
    public const int LMSC_MIDDLE_TABLEINFO_TAG			= 12292; // 0x3004	
    public const int LMSC_SUMMARY_INFO_TAG				= 12293; // 0x3005	
    public const int LMSC_DEL_TABLE_TAG					= 12294; // 0x3006	
    public const int LMSC_SEATDOWN_INFO_TAG				= 12295; // 0x3007	
    public const int LMSC_CHIPCHANGE_INFO_TAG			= 12296; // 0x3008	
    public const int LMSC_STANDUP_INFO_TAG				= 12297; // 0x3009	
    public const int LMSC_ADDWAIT_INFO_TAG				= 12298; // 0x300A	
    public const int LMSC_DELWAIT_INFO_TAG				= 12299; // 0x300B	
			// //////////////////////////////////////////////////////////////////////////	
    public const int LMSC_ENTRANCE_NOTICE_TAG             = 12300;
    /// <summary>
    /// High word for the wait-list group. Its four low words pair requests and responses, and the
    /// factory only builds objects for the ones it can parse.
    /// </summary>
    public const int HPD_LM_WAITLIST					= 20483; // 0x5003 <short>	waitlist
    public const int LMCS_WAITLIST_REQ_TAG				= 16385; // 0x4001 <short>	
    public const int LMSC_WAITLIST_RES_TAG				= 16386; // 0x4002 <short>	
    public const int LMSC_WAITLIST_NOTICE_REQ_TAG		= 16387; // 0x4003 <short>	
    public const int LMCS_WAITLIST_NOTICE_RES_TAG		= 16388; // 0x4004 <short>	
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_LM_CREATE_ROOM					= 20484; // 0x5004 <short>	Disconnect and Room Create Service 
    /// <summary>
    /// This low word has the same numeric value as HPD_LM_SYNC, and LMSC_CREATEROOM_RES_TAG matches
    /// HPD_LM_DATA. This is harmless only because they are matched as low words under
    /// HPD_LM_CREATE_ROOM.
    /// </summary>
    public const int LMCS_CREATEROOM_REQ_TAG			= 20481; // 0x5001	
    public const int LMSC_CREATEROOM_RES_TAG			= 20482; // 0x5002 <short>	
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_LM_ASK							= 20485; // 0x5005 <short>	Reqest Service between A to B
    public const int LMCS_USER_PROFILE_REQ_TAG			= 24585; // 0x6009 <short>	
    public const int LMSC_USER_PROFILE_RES_TAG			= 24586; // 0x600A <short>	
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_LM_T_DATA						= 20486; // 0x5006 <short>	
    public const int LMCS_T_LIST_REQ_TAG				= 28673; // 0x7001	TMC				Request Tournament List	
    public const int LMSC_T_LIST_RES2_TAG				= 28674; // 0x7002	TMS				Tournament List	
    public const int LMSC_T_LIST_CHANGEPLAYER_TAG		= 28675; // 0x7003	TMS				Tournament Change Count	
    public const int LMSC_T_LIST_CHANGESTATE_TAG		= 28676; // 0x7004	TMS				Tournament Change State	
    public const int LMSC_T_LIST_CREATE2_TAG			= 28677; // 0x7005	TMS				Tournament Create
    public const int LMCS_T_SEMIINFO_REQ_TAG			= 28689; // 0x7011	TMC				Request Member Count
    public const int LMSC_T_SEMIINFO_RES_TAG			= 28690; // 0x7012	TMS				Member Count
    public const int LMCS_TL_VIEWCHANGE_REQ_TAG			= 28705; // 0x7021	LMC-M,TMC		토너먼트 레벨 정보 요청
    public const int LMSC_TL_BASIC_INFO3_TAG			= 28706; // 0x7022	LMS:M/TMS		토너먼트의 기본정보
    public const int LMSC_TL_BLINDOPTION_TAG			= 28707; // 0x7023	LMS:M/TMS		토너먼트의 블라인드 정보
    public const int LMSC_TL_ENTRANTS_INFO_TAG			= 28708; // 0x7024	LMS:M/TMS		참가 인원 관련
    public const int LMSC_TL_GAMESSERVER_INFO_TAG		= 28709; // 0x7025	LMS:M/TMS		입장한 게임 서버의 정보
    public const int LMSC_TL_VIEWCHANGE_RES_TAG			= 28710; // 0x7026	LMS:M/TMS		토너먼트 레벨 정보 변경 알림
    public const int LMCS_TL_REGISTRATION_REQ_TAG		= 28721; // 0x7031	LMC				토너먼트 등록
    public const int LMSC_TL_ENTRANT_ADD_TAG			= 28722; // 0x7032	LMS				추가된 참가자
    public const int LMSC_TL_ENTRANT_DEL_TAG			= 28723; // 0x7033	LMS				떨어져 나간 참가자
    public const int LMSC_TL_REGISTRATION_RES_TAG		= 28724; // 0x7034	LMS				<new> 토너먼트 등록 결과
    public const int LMSC_TL_BUSTOUT_TAG				= 28725; // 0x7035	LMS				테이블 바스트 아웃 정보
    public const int LMSC_TL_CHANGEBLIND_TAG			= 28737; // 0x7041	LMS				블라인드 정보 변경
    public const int LMSC_TL_CHANGEPRIZESET_TAG			= 28738; // 0x7042	LMS				상금내역 정보
    public const int LMSC_TL_CHANGECHIPS_TAG			= 28739; // 0x7043	LMS				칩변경블라인드 슈팅시 규모 변경
    public const int LMSC_TL_CHANGETABLENO_TAG			= 28740; // 0x7044	LMS				토너먼트 테이블 및 시트 배치순서 정보
    public const int LMSC_TL_CHANGESTATE_TAG			= 28741; // 0x7045	LMS				유저의 상태 변경정보
    public const int LMSC_TL_RENEW_CHIPINFO_TAG			= 28742; // 0x7046	LMS				새로운 칩정보
    // 토너먼트 공지사항 프로토콜
    public const int LMSC_T_ENTRANCE_NOTICE_TAG           = 28753; // 0x7051	LMS:M/TMS		 GameServer 입장할 때
    public const int LMSC_TOURNAMENT_NOTICE2_TAG          = 28754;
    public const int LMSC_TOURNAMENT_BANNER2_TAG          = 28755;
    // 티켓관련 프로토콜
    public const int LMCS_USER_TICKET_LIST_REQ_TAG		= 28768;
    public const int LMSC_USER_TICKET_LIST_RES_TAG		= 28769;
    public const int LMCS_ENABLE_REG_TOUR_REQ_TAG		= 28770;
    public const int LMSC_ENABLE_REG_TOUR_RES2_TAG		= 28771;
    public const int LMCS_ENABLE_TICKET_REQ_TAG			= 28772;
    public const int LMSC_ENABLE_TICKET_RES_TAG			= 28773;
    public const int LMSC_USER_TICKET_LIST_RES2_TAG		= 28774;
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_NOTICE							= 20488; // 0x5008 <short>	
    public const int LMSC_MAILADDRESS_AUTH_TAG			= 36865; // 0x9001	
    public const int LMSC_MANTOMAN_ANSWER_TAG			= 36866; // 0x9002 <short>	
    public const int LMSC_NOTE_FROMMANAGER_TAG			= 36867; // 0x9003 DELETED <DB라인 제거, 프로토콜 유지>	
    public const int LMSC_NOTICE_MESSAGE_TAG			= 36868; // 0x9004 <short>	
    public const int LMSC_NOTICE_SLIPPAPER_TAG			= 36869; // 0x9005	
    public const int LMBT_NOTICE_NEWTHING_TAG			= 36870; // 0x9006
    public const int LMBT_NOTICE_QUESTCLEAR_TAG			= 36871;
    public const int LMBT_NOTICE_MONEYCHANGE_TAG          = 36872;
    public const int LMSC_NOTICE_JACKPOT_TAG              = 36873;
    public const int LMBT_NOTICE_PAYMENTENDED_TAG         = 36874;
    /// <summary>
    /// V2 UTF-16버전, 이전에 모든 유니캐스트 게임 서버의 메시지를 대한 공용 메시지 인데
    /// 최근 Realtime 토너먼트 시스템의 필요성에 의해
    /// 불가피하게 version up을 해야 하고, LMSV 코드 수정없이 GameServer 단에서의
    /// 어플리케이션 코드 수정이 필요한 곳에 적용함 
    /// 
    /// 이 메시지를 사용하지 않는 테이블 
    /// - 9, 10, 15 게임 (전부), 
    /// - 52, 53 (구버전), 
    /// - 102 (아마, 에그(?) M에서는 이 메시지를 사용했을 것이다.)
    /// </summary>
    public const int LMSC_NOTICE_GAME_MESSAGE_TAG         = 36896;
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_BUDDY							= 20489; // 0x5009 <short>	
    public const int LMCS_BUDDYLIST_REQ_TAG				= 40961; // 0xA001	
    public const int LMSC_BUDDYLIST_RES_TAG				= 40962; // 0xA002 	
    public const int LMCS_BUDDYRANKING_REQ_TAG			= 40963;
    public const int LMSC_BUDDYRANKING_RES_TAG			= 40964;
    public const int LMCS_HOLDEMRANKING_REQ_TAG			= 40965;
    public const int LMSC_HOLDEMRANKING_RES_TAG			= 40966;
    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_MOBILE							= 20490; // 0x500A <short>	
    /// <summary>
    /// 모바일 요청 1.1
    /// </summary>
    public const int LMCS_TM_LOBBYINFO_REQ_TAG          = 0xB001;
    public const int LMSC_TM_LOBBYINFO_RES_TAG			= 45058; // 0xB002 	
    /// <summary>
    /// 모바일 요청 2.1
    /// </summary>
    public const int LMCS_M_TABLELIST_REQ_TAG			= 45059; // 0xB003
    public const int LMSC_M_TABLELIST_RES_TAG			= 45060; // 0xB004
    public const int LMCS_M_TABLEINFO_REQ_TAG			= 45061; // 0xB005	
    public const int LMSC_M_TABLEINFO_RES_TAG			= 45062; // 0xB006
    public const int LMSC_M_QUEST_COMPLETE_TAG			= 45063; // 0xB007
    //// 클라 초기화 관련 부가 정보를 묶어 놓음.
    public const int LMSC_M_INITIALIZE_INFO_TAG           = 0xB011;
	/// <summary>
	/// 모바일 페이스북 회원정보 설정 요청
	/// </summary>
	public const int LMCS_M_FACEBOOKMEMBER_SET_REQ_TAG    = 45074;
	public const int LMSC_M_FACEBOOKMEMBER_SET_RES_TAG    = 45075;
	/// <summary>
	/// 모바일 게스트 업그레이드 요청
	/// </summary>
	public const int LMCS_M_GUESTMEMBER_REQ_TAG			= 45076; // Upgrade이나 일원화를 위해서 MEMBER를 붙임
	public const int LMSC_M_GUESTMEMBER_RES_TAG			= 45077;
	/// <summary>
	/// 모바일 회원 정보 요청
	/// </summary>
	public const int LMCS_M_USERACCOUNT_INFO_REQ_TAG      = 0xB016;
	public const int LMSC_M_USERACCOUNT_INFO_RES_TAG      = 0xB017;
	/// <summary>
	/// 모바일 게임서버 정보 요청
	/// </summary>
	public const int LMCS_M_GAMESERVER_INFO_REQ_TAG		= 45080; // 0xB018	
	public const int LMSC_M_GAMESERVER_INFO_RES_TAG		= 45081; // 0xB019	
	/// <summary>
	/// 모바일 블라인드 정보 Get 요청 2.1
	/// </summary>
	public const int LMCS_M_BLINDLIST_GET_REQ_TAG			= 45082; // 0xB01A 블라인드 Get
	public const int LMSC_M_BLINDLIST_GET_RES_TAG			= 45083; // 0xB01B 블라인드 정보 Response
	/// <summary>
	/// M로비 진입후 DB서버에 로그인 팝업이 있는지 체크하는 과정
	/// </summary>
	public const int LMCS_LOGIN_POPUP_CHK_REQ_TAG			= 64; // 0x0040
	public const int LMSC_LOGIN_POPUP_CHK_RES_TAG			= 65; // 0x0041
	public const int LMCS_ATTENDANCE_INFO_REQ_TAG			= 45136; // 0xB050
	public const int LMSC_ATTENDANCE_INFO_RES_TAG			= 45137; // 0xB051
	public const int LMCS_ATTENDANCE_REWARD_REQ_TAG		= 45138; // 0xB052
	public const int LMSC_ATTENDANCE_REWARD_RES_TAG		= 45139; // 0xB053

    // //////////////////////////////////////////////////////////////////////////
    public const int HPD_LOBBY_SYS						= 20491; // 0x500B <short>	
    // 시스템 에러 메시지
    public const int LMSC_SYS_ERROR_TAG					= 49153; // 0xC001	
    // 쿠폰번호 체크/수령
    public const int LMCS_COUPONE_CHECK_REQ_TAG			= 49168; // 0xC010	
    public const int LMSC_COUPONE_CHECK_RES_TAG			= 49169; // 0xC011	
    public const int LMCS_COUPONE_USE_REQ_TAG			= 49170; // 0xC012	
    public const int LMSC_COUPONE_USE_RES_TAG				= 49171; // 0xC013
	/// <summary>
	/// 광고 이벤트
	/// </summary>
	public const int LMCS_ADEVENT_CHECK_REQ_TAG  = 49184; // 0xC020
	public const int LMSC_ADEVENT_CHECK_RES_TAG  = 49185; // 0xC021
	public const int LMCS_ADEVENT_GET_REQ_TAG  = 49186; // 0xC022
	public const int LMSC_ADEVENT_GET_RES_TAG  = 49187; // 0xC023
	public const int LMCS_ADEVENT_SET_REQ_TAG  = 49188; // 0xC024
	public const int LMSC_ADEVENT_SET_RES_TAG  = 49189; // 0xC025
	
	// //////////////////////////////////////////////////////////////////////////
	public const int HPD_LOBBY							= 20492; // 0x500C <short>	
    /// <summary>
    /// 다용도로 블라인드 정보를 보냄
    /// </summary>
    public const int LMSC_BLINDOPTION_INFO_TAG          = 45312; // 0xB100
    /// <summary>
    /// 블라인드에 정보를 더함.
    /// </summary>
    public const int LMCS_BLINDOPTION_CHANGE_TAG          = 45313; // 0xB101
    /// <summary>
    /// 블라인드 정보를 제거함
    /// </summary>
    public const int LMSC_BLINDOPTION_DEL_TAG             = 45314; // 0xB102
    // 테이블 리스트
    public const int LMSC_TABLELIST_INFO_TAG			= 45344; // 0xB120
    public const int LMCS_TABLELIST_CHANGE_TAG			= 45345; // 0xB121
    public const int LMSC_TABLELIST_DEL_TAG				= 45346; // 0xB122
    public const int LMSC_TABLE_ENTERED_TAG				= 45347; // 0xB123
    // 테이블 상세정보 	
    public const int LMCS_TABLEDETAIL_REQ_TAG				= 45360; // 0xB130
    public const int LMSC_TABLEDETAIL_RES_TAG				= 45361; // 0xB131
    public const int LMSC_TABLEDETAIL_SITDOWN_TAG			= 45362; // 0xB132
    public const int LMSC_TABLEDETAIL_STANDUP_TAG			= 45363; // 0xB133
    public const int LMSC_TABLEDETAIL_CHANGE_TAG			= 45364; // 0xB134
    // GS LIST 
    public const int LMSC_GSLIST_INFO_TAG					= 45376; // 0xB140Game Server List
    public const int LMCS_GSLIST_CHANGE_TAG				= 45377; // 0xB141
    public const int LMSC_GSLIST_DEL_TAG					= 45378; // 0xB142
    // 토너 리스트 요청 
    public const int LMCS_TOURNAMENT_LIST_REQ_TAG          = 45392; // 0xB150
    public const int LMSC_TOURNAMENT_LIST_RES_TAG			= 45393; // 0xB151
    // 토너 정보 
    public const int LMSC_TOURNAMENT_INFO_TAG				= 45395; // 0xB153
    public const int LMSC_TOURNAMENT_STATE_TAG			= 45396; // 0xB154
    // 토너 등록 요청과 결과
    public const int LMCS_TOURNAMENT_REPORT_REQ_TAG		= 45399; // 0xB157
    public const int LMSC_TOURNAMENT_REPORT_RES_TAG		= 45400; // 0xB158

    /// <summary>
    /// Maps a received (HWord, LWord) pair to a new packet object ready for ReadContent. It uses a
    /// switch on the high word, then a nested switch on the low word. It returns null for an
    /// unknown pair, for low words that name client-to-server requests, and for the quest-clear
    /// notice, so callers must check for null before reading. Example: HWord 20482 with LWord 4102
    /// gives a new LMSC_ACCOUNT_INFO. The same LWord 4102 under any other high word gives null.
    /// </summary>
    public static HS_PK_HEADER CreatHeader( int HWord, int LWord )
    {
        switch ( HWord )
        {
            case HSD_PK_SYSTEM:
                switch ( LWord )
                {
                    case HSD_PK_ALIVE_PING:
                        return new HSD_AlivePing();
                    case HSD_PK_REQ_SECRET_NUM:
                        // Tags that break here reach the shared return null at the end of the
                        // method rather than a packet.
                        break;
                    case HSD_PK_RES_SECRET_NUM:
                        return new MPSC_SecretNumRes();
                    case HSD_PK_RPT_CL_SECRET:
                        break;
                    case HSD_PK_DISCONNECT_REQ:
                        break;
                    case HSD_PK_SSL_START_HANDSHAKE:
                        break;
                    default:
                        break;
                }
                // Breaking out of the inner switch lands on this outer break and then on return
                // null, so an unmatched system low word never falls into another group.
                break;
            case HPD_LM_SYNC:
                switch ( LWord ) {
                    case LMSC_LOGIN_RES2_TAG:
                        return new LMSC_LOGIN_RES2();
                    case LMSC_APIKEY_INFO_TAG:
                        return new LMSC_APIKEY_INFO();
                    default:
                        break;
		        }
                break;
            case HPD_LM_DATA:
                switch ( LWord )
                {
                    case LMSC_LOGIN_BY_TOKEN_RES2_TAG:
                        return new LMSC_LOGIN_BY_TOKEN_RES2();
                    case LMCS_LOGOUT_REQ_TAG:
                        break;
                    case LMSC_LOGOUT_RES_TAG:
                        return new LMSC_LOGOUT_RES();
                    case LMCS_ACCOUNT_CHACK_REQ_TAG:
                        break;
                    case LMSC_ACCOUNT_INFO_TAG:
                        return new LMSC_ACCOUNT_INFO();
                    case LMCS_LOBBY_CHAT_REQ_TAG:
                        break;
                    case LMSC_LOBBY_CHAT_RES_TAG:
                        return new LMSC_LOBBY_CHAT_RES();
                    case LMCS_LOGIN_BY_TOKEN_REQ3_TAG:
                        break;
                    // TABLE OPTION SERVICE
                    case LMSC_TABLEOPTION_LIST_TAG:
                        return new LMSC_TABLEOPTION_LIST();
                    case LMSC_TABLEOPTION_ADD_TAG:
                        return new LMSC_TABLEOPTION_ADD();
                    case LMSC_TABLEOPTION_CHANGE_TAG:
                        return new LMSC_TABLEOPTION_CHANGE();
                    case LMCS_TABLELIST_REQ_TAG:
                        break;
                    case LMSC_GSLIST_TAG:
                        return new LMSC_GSLIST();
                    case LMSC_TABLELIST_TAG:
                        // The table-list tag is parsed by the class named LMCS_TABLELIST, whose
                        // ReadContent reads the server-sent table list.
                        return new LMCS_TABLELIST();
                    case LMCS_ROOMLIST_REQ_TAG:
                        break;
                    case LMSC_ROOMLIST_RES_TAG:
                        return new LMSC_ROOMLIST_RES();
                    case LMSC_ADD_GS_TAG:
                        return new LMSC_ADD_GS();
                    case LMSC_DEL_GS_TAG:
                        return new LMSC_DEL_GS();
                    case LMSC_ADD_TABLE_TAG:
                        return new LMSC_ADD_TABLE();
                    case LMSC_MIDDLE_TABLEINFO_TAG:
                        return new LMSC_MIDDLE_TABLEINFO();
                    case LMSC_SUMMARY_INFO_TAG:
                        return new LMSC_SUMMARY_INFO();
                    case LMSC_DEL_TABLE_TAG:
                        return new LMSC_DEL_TABLE();
                    case LMSC_SEATDOWN_INFO_TAG:
                        return new LMSC_SEATDOWN_INFO();
                    case LMSC_CHIPCHANGE_INFO_TAG:
                        return new LMSC_CHIPCHANGE_INFO();
                    case LMSC_STANDUP_INFO_TAG:
                        return new LMSC_STANDUP_INFO();
                    case LMSC_ADDWAIT_INFO_TAG:
                        return new LMSC_ADDWAIT_INFO();
                    case LMSC_DELWAIT_INFO_TAG:
                        return new LMSC_DELWAIT_INFO();
                    // 입장권 공지
                    case LMSC_ENTRANCE_NOTICE_TAG:
                        return new LMSC_ENTRANCE_NOTICE();
                    default:
                        break;
		        }
                break;
            case HPD_LM_WAITLIST:
                switch ( LWord ) {
                    case LMCS_WAITLIST_REQ_TAG:
                        break;
                    case LMSC_WAITLIST_RES_TAG:
                        return new LMSC_WAITLIST_RES();
                    case LMSC_WAITLIST_NOTICE_REQ_TAG:
                        break;
                    case LMCS_WAITLIST_NOTICE_RES_TAG:
                        // This low word is answered with a parser object named
                        // LMCS_WAITLIST_NOTICE_RES, while LMSC_WAITLIST_NOTICE_REQ_TAG above
                        // returns null.
                        return new LMCS_WAITLIST_NOTICE_RES();
                    default:
                        break;
		        }
                break;
            case HPD_LM_CREATE_ROOM:
                switch ( LWord ) {
                    case LMCS_CREATEROOM_REQ_TAG:
                        break;
                    case LMSC_CREATEROOM_RES_TAG:
                        // The create-room response uses the class LMSC_CreateRoomRes. Its low word
                        // 20482 is distinct here only because the outer case already fixed the
                        // high word to HPD_LM_CREATE_ROOM.
                        return new LMSC_CreateRoomRes();
                    default:
                        break;
		        }
                break;
            case HPD_LM_ASK:
                switch ( LWord ) {
                    case LMCS_USER_PROFILE_REQ_TAG:
                        break;
                    case LMSC_USER_PROFILE_RES_TAG:
                        return new LMSC_USER_PROFILE_RES();
                    default:
                        break;
		        }
                break;
            case HPD_LM_T_DATA:
                switch ( LWord ) {
                    case LMSC_TL_GAMESSERVER_INFO_TAG:
                        return new LMSC_TLGameServerInfo();
                    case LMCS_TL_REGISTRATION_REQ_TAG:
                        break;
                    case LMSC_TL_REGISTRATION_RES_TAG:
                        return new LMSC_TLRegistrationRes();
                    // 토너먼트 공지사항 프로토콜
                    case LMSC_T_ENTRANCE_NOTICE_TAG:
                        return new LMSC_TEntranceNotice();
                    // 티켓관련 프로토콜
                    case LMCS_ENABLE_TICKET_REQ_TAG:
                        break;
                    case LMSC_ENABLE_TICKET_RES_TAG:
                        return new LMSC_EnabelTicketRes();
                    case LMCS_USER_TICKET_LIST_REQ_TAG:
                        break;
                    default:
                        break;
		        }
                break;
            case HPD_NOTICE:
                switch ( LWord )
                {
                    case LMSC_MAILADDRESS_AUTH_TAG:
                        return new LMSC_MAILADDRESS_AUTH();
                    case LMSC_MANTOMAN_ANSWER_TAG:
                        return new LMSC_MANTOMAN_ANSWER();
                    case LMSC_NOTE_FROMMANAGER_TAG:
                        break;
                    case LMSC_NOTICE_MESSAGE_TAG:
                        return new LMSC_NOTICE_MESSAGE();
                    case LMSC_NOTICE_SLIPPAPER_TAG:
                        return new LMSC_NOTICE_SLIPPAPER();
                    case LMBT_NOTICE_NEWTHING_TAG:
                        return new LMBT_NOTICE_NEWTHING();
                    case LMBT_NOTICE_QUESTCLEAR_TAG:
                        // The quest-clear notice carries no packet object. When a QuestManager
                        // exists and no PopupManager instance is present, it asks the quest
                        // manager to reload its quest list. Either way the method then returns
                        // null, so callers see this tag as having nothing to parse.
                        if ( QuestManager.Instance != null && PopupManager.Instance == null )
                        {
                            QuestManager.Instance.RecvQuestList( QuestManager.Instance.gameObject );
                        }
                        break;
                    case LMBT_NOTICE_MONEYCHANGE_TAG:
                        return new LMBT_NOTICE_MONEYCHANGE();
                    case LMSC_NOTICE_JACKPOT_TAG:
                        return new LMSC_NOTICE_JACKPOT();
                    case LMBT_NOTICE_PAYMENTENDED_TAG:
                        break;
                    case LMSC_NOTICE_GAME_MESSAGE_TAG:
                        // This tag is parsed by the V2 class, which matches the UTF-16
                        // game-message format described on the constant.
                        return new LMSC_NOTICE_GAME_MESSAGE_V2();
                    default:
                        break;
                }
                break;
            case HPD_BUDDY:
                switch ( LWord )
                {
                    // Only the three buddy and ranking responses are built here; their request
                    // tags are not listed and fall through to null.
                    case LMSC_BUDDYLIST_RES_TAG:
                        return new LMSC_BUDDYLIST_RES();
                    case LMSC_BUDDYRANKING_RES_TAG:
                        return new LMSC_BUDDYRANKING_RES();
                    case LMSC_HOLDEMRANKING_RES_TAG:
                        return new LMSC_HOLDEMRANKING_RES();
                    default:
                        break;
                }
                break;
            case HPD_MOBILE:
                switch ( LWord ) {
                    case LMCS_TM_LOBBYINFO_REQ_TAG:
                        break;
                    case LMSC_TM_LOBBYINFO_RES_TAG:
                        return new LMSC_TM_LOBBYINFO_RES();
                    case LMCS_M_TABLELIST_REQ_TAG:
                        break;
                    case LMSC_M_TABLELIST_RES_TAG:
                        return new LMSC_M_TABLELIST_RES();
                    case LMCS_M_TABLEINFO_REQ_TAG:
                        break;
                    case LMSC_M_TABLEINFO_RES_TAG:
                        return new LMSC_M_TABLEINFO_RES();
                    case LMSC_M_QUEST_COMPLETE_TAG:
                        return new LMSC_M_QUEST_COMPLETE();
                    case LMSC_M_INITIALIZE_INFO_TAG:
                        return new LMSC_M_INITIALIZE_INFO();
					case LMCS_M_FACEBOOKMEMBER_SET_REQ_TAG:
                        break;
					case LMSC_M_FACEBOOKMEMBER_SET_RES_TAG:
						return new LMSC_M_FACEBOOKMEMBER_SET_RES();
					case LMCS_M_GUESTMEMBER_REQ_TAG:
						break;
					case LMSC_M_GUESTMEMBER_RES_TAG:
						return new LMSC_M_GUESTMEMBER_RES();
					case LMCS_M_USERACCOUNT_INFO_REQ_TAG:
                        break;
                    case LMSC_M_USERACCOUNT_INFO_RES_TAG:
                        return new LMSC_M_USERACCOUNT_INFO_RES();
                    case LMCS_M_GAMESERVER_INFO_REQ_TAG:
                        break;
                    case LMSC_M_GAMESERVER_INFO_RES_TAG:
                        return new LMSC_M_GAMESERVER_INFO_RES();
                    case LMCS_M_BLINDLIST_GET_REQ_TAG:
                        break;
                    case LMSC_M_BLINDLIST_GET_RES_TAG:
                        return new LMSC_M_BLINDLIST_GET_RES();
                    case LMCS_LOGIN_POPUP_CHK_REQ_TAG:
                        break;
                    case LMSC_LOGIN_POPUP_CHK_RES_TAG:
                        return new LMSC_LOGIN_POPUP_CHK_RES();
                    case LMCS_ATTENDANCE_INFO_REQ_TAG:
                        break;
                    case LMSC_ATTENDANCE_INFO_RES_TAG:
                        return new LMSC_ATTENDANCE_INFO_RES();
                    case LMCS_ATTENDANCE_REWARD_REQ_TAG:
                        break;
                    case LMSC_ATTENDANCE_REWARD_RES_TAG:
                        return new LMSC_ATTENDANCE_REWARD_RES();
                    default:
                        break;
                }
                break;
            case HPD_LOBBY_SYS:
                switch ( LWord )
                {
                    // Coupon and ad-event request tags are not listed in this group, so only the
                    // server responses produce objects.
                    case LMSC_SYS_ERROR_TAG:
                        return new LMSC_SYS_ERROR();
                    case LMSC_COUPONE_CHECK_RES_TAG:
                        return new LMSC_COUPONE_CHECK_RES();
                    case LMSC_COUPONE_USE_RES_TAG:
                        return new LMSC_COUPONE_USE_RES();
                    // 광고 이벤트
                    case LMSC_ADEVENT_CHECK_RES_TAG:
                        return new LMSC_ADEVENT_CHECK_RES();
                    case LMSC_ADEVENT_GET_RES_TAG:
                        return new LMSC_ADEVENT_GET_RES();
                    case LMSC_ADEVENT_SET_RES_TAG:
                        return new LMSC_ADEVENT_SET_RES();
                    default:
                        break;
                }
                break;
            case HPD_LOBBY:
                switch ( LWord ) {
                    case LMSC_TOURNAMENT_LIST_RES_TAG:
                        return new LMSC_TOURNAMENT_LIST_RES();
                    case LMSC_TOURNAMENT_REPORT_RES_TAG:
                        return new LMSC_TOURNAMENT_REPORT_RES();
                    case LMSC_TOURNAMENT_INFO_TAG:
                        return new LMSC_TOURNAMENT_INFO();
                    case LMSC_TOURNAMENT_STATE_TAG:
                        return new LMSC_TOURNAMENT_STATE();
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        return null;
    }
}
/// <summary>
/// Login request with an ID and password. Its WriteContent emits 51 + 16 + 1 + 1 + 1 + 2 + 1 = 73
/// content bytes, in the order ID, password, site key, platform, language, version and force flag.
/// </summary>
public class LMCS_LoginReq2 : HS_PK_HEADER {
    public string szID = string.Empty;

    public string szPW = string.Empty;

    public byte bSiteKey;

    public byte bPlatform;

    public byte bLanguage;

    public ushort wMCVersion;

    public byte bForceLoginYN;

    public LMCS_LoginReq2() {
        this.HWord = FPPacket_LSMC.HPD_LM_SYNC;
        this.LWord = FPPacket_LSMC.LMCS_LOGIN_REQ2_TAG;
        // Constructor defaults for the site, platform, language, client version and force-login
        // fields. These are sent as they are unless the caller overwrites the fields before
        // WriteContent.
        this.bSiteKey = 8;
        this.bPlatform = 3;
        this.bLanguage = 1;
        wMCVersion       = 0x00D5;
        this.bForceLoginYN = 1;
	}
	
	// 패킷을 위한 추가 함수 선언
	public override int ReadContent( byte[] buff, int index ) { 
		// A client-sent request has nothing to parse, so the offset is returned unchanged.
		return index;
	}
	
	public override void WriteContent( ArrayList buffer ) {
		// The width arguments 51 and 16 set how many bytes the ID and password take, so the byte
		// offsets of every field after them depend on these numbers matching the server layout.
		WriteASCIIArray( buffer, this.szID, 51 );
		WriteASCIIArray( buffer, this.szPW,	16 );
		buffer.Add ( this.bSiteKey );
		buffer.Add ( this.bPlatform );
		buffer.Add ( this.bLanguage );
        // BitConverter.GetBytes on a ushort yields exactly 2 bytes in the machine's byte order, so
        // the version always takes two bytes.
        buffer.AddRange( BitConverter.GetBytes ( this.wMCVersion ) );
        buffer.Add ( this.bForceLoginYN );
	}
}
/// <summary>
/// Login result, also the base of the token-login result. The payload is the login info structure
/// followed by one error byte.
/// </summary>
public class LMSC_LOGIN_RES2 : HS_PK_HEADER {
    /// <summary>
    /// bErrorCode is stored as a byte, so compare it against these values by casting between byte
    /// and Code.
    /// </summary>
    public enum Code : int {
        ER_NO               = 0,
        ER_ALREADY_CALL     = 1,
        ER_NO_ID            = 2,
        ER_PASSushort       = 3,
        ER_LOGIN_CALL_COUNT = 4,
        ER_LEAVE            = 5,
        ER_ISOLATION        = 6,
        ER_ALREADY_LOGINED  = 7,
        ER_DB_ERROR         = 8,
        ER_VERSION_ERROR    = 9,
    }
	public byte bErrorCode;
	public MS_DBLoginInfo2 login_info = new MS_DBLoginInfo2();
    
    public LMSC_LOGIN_RES2(){}

    // ///////////////////////////////////////////////////////////////////////

    public override int ReadContent(byte []buff, int index) {
        // The login info is read first, and its ReadContents returns the offset where it ended.
        // The error code is the single byte at that offset, so a change in the info structure's
        // size shifts where the error code is read.
        index = login_info.ReadContents( buff, index );
        bErrorCode = buff[index++];
    	
        return index;
    }
    
    public override void WriteContent( ArrayList buffer )
    {

    }
}

public class LMSC_APIKEY_INFO : HS_PK_HEADER {
	public string szKey = string.Empty;

    public LMSC_APIKEY_INFO() { }
    
    public override int ReadContent(byte []buff, int index) {
    	// The key is a fixed 65-byte field. The offset advances by the full 65 whatever the string
    	// length, keeping later reads aligned.
    	szKey = ReadASCIIArray( buff, index, 65 );
        index += 65;    	
		
		return index;
    }
	
    public override void WriteContent( ArrayList buffer ) {}
}

/// <summary>
/// Token login request. Its WriteContent emits 2 + 51 + 33 = 86 bytes: the language widened to two
/// bytes, then the ID and the token.
/// </summary>
public class LMCS_LoginByTokenReq : HS_PK_HEADER {
    public byte bLanguage;

    public string szID = string.Empty;

    public string szLoginToken = string.Empty;

    public LMCS_LoginByTokenReq() {}

    // ///////////////////////////////////////////////////////////////////////
    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(ArrayList buffer)
    {
        // bLanguage is cast to short, so here it takes two bytes, while LMCS_LoginByTokenReq3
        // writes the same field as a single byte.
        buffer.AddRange( BitConverter.GetBytes( (short)bLanguage ) );
        WriteASCIIArray( buffer, szID, 51 );
        WriteASCIIArray( buffer, szLoginToken, 33 );
    }
}

/// <summary>
/// 요청을 분리하기 전의 3. x G2014.06.23
/// 3.1에서 요청을 보낸 모든 3이 붙은 정보 요청에 대해 3이 응답으로 들어옴.
/// </summary>
public class LMCS_LoginByTokenReq3 : HS_PK_HEADER {
	
    /// <summary>
    /// Fields of the third token-login request. Its WriteContent puts the ID and token first and
    /// the byte fields after them, the reverse of LMCS_LoginReq2.
    /// </summary>
    public byte bSiteKey;

    public byte bPlatform;
	
    public byte bLanguage;
	
    public ushort wMCVersion;
	
    public string szID = string.Empty;
	
    public string szLoginToken = string.Empty;
	
    public LMCS_LoginByTokenReq3() { 
		// The constructor fixes the header pair, so the packet is routed as HPD_LM_DATA /
		// LMCS_LOGIN_BY_TOKEN_REQ3_TAG without the caller setting it.
		this.HWord = FPPacket_LSMC.HPD_LM_DATA; this.LWord = FPPacket_LSMC.LMCS_LOGIN_BY_TOKEN_REQ3_TAG;
	}

    // ///////////////////////////////////////////////////////////////////////
    public override int ReadContent(byte[] buff, int index) { return index; }
	
    /// <summary>
    /// Emits 51 + 33 + 1 + 1 + 1 + 2 = 89 content bytes: ID, token, site key, platform, language
    /// and a 2-byte version.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        WriteASCIIArray( buffer, szID, 51 );
        WriteASCIIArray( buffer, szLoginToken, 33 );
        buffer.Add( this.bSiteKey );
        buffer.Add( this.bPlatform );
        buffer.Add( this.bLanguage );
        buffer.AddRange( BitConverter.GetBytes ( this.wMCVersion )  );
    }
}
// C: 퀘스트 클리어 5.1 g2014.06.19
public class LMBT_NOTICE_QUESTCLEAR : HS_PK_HEADER {
    /// <summary>
    /// The quest-clear notice has an empty body. CreatHeader handles its tag directly and does not
    /// construct this class.
    /// </summary>
    public LMBT_NOTICE_QUESTCLEAR() {}
	
    #region Override Requried
    public override int ReadContent(byte[] buff, int index) {
        return index;
    }
    
    public override void WriteContent( ArrayList buffer ) {
    	
    }
    #endregion
}

/// <summary>
/// The token-login result reuses the whole LMSC_LOGIN_RES2 layout, login info then error byte. Any
/// change to the base parser changes both messages.
/// </summary>
public class LMSC_LOGIN_BY_TOKEN_RES2 : LMSC_LOGIN_RES2 {
    public LMSC_LOGIN_BY_TOKEN_RES2()
    {
	}
}

/// <summary>
/// Logout request with an empty body; both overrides do nothing.
/// </summary>
public class LMCS_LogoutReq : HS_PK_HEADER
{
    public LMCS_LogoutReq()
    {
    }
	
	#region Override Requried
	public override int ReadContent(byte []buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		
	}
	#endregion
	
}

/// <summary>
/// Logout response with no payload. ReadContent consumes zero bytes, so the offset after it equals
/// the offset passed in.
/// </summary>
public class LMSC_LOGOUT_RES : HS_PK_HEADER
{
	public LMSC_LOGOUT_RES()
	{
	}
	
	#region Override Requried
	public override int ReadContent(byte []buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		
	}
	#endregion
}

// //////////////////////////////////////////////////////////////////////////
public class LMCS_AccountCheckReq : HS_PK_HEADER
{
    /// <summary>
    /// Account check request with an empty body.
    /// </summary>
    public LMCS_AccountCheckReq() { }

    // //////////////////////////////////////////////////////////////////////////
    public override int ReadContent(byte []buff, int index)
    {
    	return index;
    }
    public override void WriteContent( ArrayList buffer ) { }
}

// //////////////////////////////////////////////////////////////////////////
public class LMSC_ACCOUNT_INFO : HS_PK_HEADER
{
	public MS_AccountInfo account_info = new MS_AccountInfo();
	
	public LMSC_ACCOUNT_INFO()
	{
	}
	
    #region Override Requried
    public override int ReadContent( byte []buff, int index ) {
    	// The whole payload is one account-info structure, so the offset it returns is the
    	// packet's end offset.
    	return account_info.ReadContents( buff, index );
    }
    public override void WriteContent( ArrayList buffer ) { }
    #endregion
	
}

// //////////////////////////////////////////////////////////////////////////
public class LMCS_LobbyChatReq : HS_PK_HEADER {
    /// <summary>
    /// Set by WriteContent from pMsg, so any value the caller assigns beforehand is overwritten.
    /// </summary>
    public ushort wAddedNullLength;

    public string osRecvNickName = string.Empty;

    public string pMsg = string.Empty;

    public LMCS_LobbyChatReq() { }

    public override int ReadContent(byte []buff, int index) { return index; }

    /// <summary>
    /// Layout: a 33-byte recipient nickname, a 2-byte length in UTF-16 units, then the message
    /// text.
    /// </summary>
    public override void WriteContent( ArrayList buffer ) {
        WriteASCIIArray(buffer, osRecvNickName, 33);
        // The length counts the message's UTF-16 code units plus one for a terminator. For
        // example, "hi" gives 3, and the reader in LMSC_LOBBY_CHAT_RES then skips 3 * 2 = 6 bytes
        // of text. A message longer than 65534 units would wrap the ushort.
        wAddedNullLength = (ushort)( pMsg.Length + 1 );
        // The length is written before the text so the receiver knows how many bytes of text
        // follow.
        buffer.AddRange(BitConverter.GetBytes(this.wAddedNullLength));
        WriteUTF16Array(buffer, pMsg, this.wAddedNullLength);
    }
}

/// <summary>
/// Incoming chat line. Its layout is two 33-byte nicknames, a sender site byte, a 2-byte unit
/// count, then that many UTF-16 units, for 69 + 2 * count bytes in total.
/// </summary>
public class LMSC_LOBBY_CHAT_RES : HS_PK_HEADER
{
	public string osSendNickName = string.Empty;
	public string osRecvNickName = string.Empty;
	public byte bSendSitekey;
	public ushort wAddedNullLength;
	public string pMsg = string.Empty;
	
    public LMSC_LOBBY_CHAT_RES() { }

    public override int ReadContent(byte[] buff, int index) {
			
		osSendNickName = ReadASCIIArray(buff, index, 33);
        index += 33;
		
        osRecvNickName = ReadASCIIArray(buff, index, 33);
        index += 33;
		
        bSendSitekey = buff[index++];
		
        wAddedNullLength = BitConverter.ToUInt16(buff, index);
        index += 2;
		
        // With a zero count no text is read and pMsg keeps its current value, which is an empty
        // string on a fresh instance.
        if (wAddedNullLength > 0)
        {
	        pMsg = ReadUTF16Array(buff, index, wAddedNullLength);
	        // The count is in UTF-16 units of two bytes each, so a count of 5 advances the offset
	        // by 10.
	        index += wAddedNullLength * 2;
        }
		return index;
    }

    public override void WriteContent( ArrayList buffer ) { }
}
// //////////////////////////////////////////////////////////////////////////
public class LMSC_TABLEOPTION_LIST : HS_PK_HEADER {
	/// <summary>
	/// A byte count, so at most 255 options can arrive in one packet.
	/// </summary>
	public byte bOptionCount;
	public byte bSendAll;
	public MS_TableOption[] table_option;
	
    public LMSC_TABLEOPTION_LIST() { }

    /// <summary>
    /// Reads a 2-byte header (count, send-all flag), then that many table options back to back.
    /// Each option starts where the previous one's ReadContents ended.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        this.bOptionCount = buff[index++];
        this.bSendAll = buff[index++];

        // With a zero count table_option stays null rather than becoming an empty array, so
        // readers of this field must check for null.
        if ( this.bOptionCount > 0 ) {
            this.table_option = new MS_TableOption[ this.bOptionCount ];
	        for ( int i = 0; i < this.bOptionCount; i++ ) {
                this.table_option[i] = new MS_TableOption();
		        index = this.table_option[i].ReadContents( buff, index );
	        }
        }
        return index;
    }
    public override void WriteContent( ArrayList buffer ) { }
}

public class LMSC_TABLEOPTION_ADD : HS_PK_HEADER
{
	/// <summary>
	/// The payload is one table option, so its ReadContents' returned offset is the packet's end.
	/// </summary>
	public MS_TableOption table_option = new MS_TableOption();
	
    public LMSC_TABLEOPTION_ADD() { }
    #region Override Requried
    public override int ReadContent( byte[] buff, int index )
    {
    	return table_option.ReadContents( buff, index );
    }
    public override void WriteContent( ArrayList buffer ) { }
    #endregion
	
}

public class LMSC_TABLEOPTION_CHANGE : HS_PK_HEADER
{
	public ushort wTableOptionNo;
	public byte bUseType;
	
    public LMSC_TABLEOPTION_CHANGE() { }
    #region Override Requried
    public override int ReadContent( byte[] buff, int index )
    {
        // The option number occupies the first two bytes of the payload.
        wTableOptionNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        bUseType = buff[index];
        index += 2;
    	return index;
    }
    public override void WriteContent( ArrayList buffer ) { }
    #endregion
}

public class LMCS_TableListReq : HS_PK_HEADER
{
	/// <summary>
	/// The single byte sent by this request.
	/// </summary>
	public byte bSINo;

    #region 생성자
    public LMCS_TableListReq()
    {
    }
    #endregion
	
    #region Override Requried
    public override int ReadContent( byte[] buff, int index ) { return 0; }
	
    public override void WriteContent(ArrayList buffer)
    {
		// The whole request body is this one byte.
		buffer.Add( bSINo );
    }
    #endregion
}

/// <summary>
/// Game-server list. The byte count limits it to 255 entries per packet, and the send-all flag is
/// read but not interpreted in this class.
/// </summary>
public class LMSC_GSLIST : HS_PK_HEADER
{
	public byte bSINo;
	public byte bGSCount;
	public byte bSendAll;
	public MS_GSInfo[] gslist;
	
	public LMSC_GSLIST() { }
	
    #region Override Requried
    /// <summary>
    /// Reads a 3-byte header (site number, count, send-all flag), then the entries. gslist stays
    /// null when the count is zero.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index];
        index++;
        bGSCount = buff[index];
        index++;
        bSendAll = buff[index];
        index++;

        if (bGSCount > 0)
        {
            gslist = new MS_GSInfo[bGSCount];
	        for ( int i = 0; i < bGSCount; i++ )
	        {
                gslist[i] = new MS_GSInfo();
		        // Entries are read in sequence, each starting at the offset the previous one
		        // returned, so one entry with a wrong size misaligns all that follow.
		        index = gslist[i].ReadContents( buff, index );
	        }
        }
    	
    	return index;
    }
    public override void WriteContent(ArrayList buffer) { }
    #endregion
}

/// <summary>
/// Table list parsed from the server's LMSC_TABLELIST_TAG message. Its count is a ushort, so up to
/// 65535 tables can arrive in one packet.
/// </summary>
public class LMCS_TABLELIST : HS_PK_HEADER
{
	public byte bSINo;
	public ushort wTableCount;
	public byte bSendAll;
	public MS_TableInfo[] tables;
	
	public LMCS_TABLELIST() { }
	
    #region Override Requried
    /// <summary>
    /// The header takes 1 + 2 + 1 = 4 bytes: site number, 2-byte table count and send-all flag. The
    /// tables follow back to back, and tables stays null when the count is zero.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index];
        index++;
        wTableCount = BitConverter.ToUInt16(buff, index);
        index += 2;
        bSendAll = buff[index];
        index++;

        if (wTableCount > 0)
        {
            tables = new MS_TableInfo[wTableCount];
	        for ( int i = 0; i < wTableCount; i++ )
	        {
                this.tables[i] = new MS_TableInfo();
		        index = this.tables[i].ReadContents( buff, index );
	        }
        }
    	return index;
    }
    public override void WriteContent(ArrayList buffer) { }
    #endregion
}

public class LMCS_RoomListReq : HS_PK_HEADER
{
	/// <summary>
	/// The two identifiers sent by this request: a one-byte game-server number and a two-byte table
	/// number.
	/// </summary>
	public byte bGSNo;
	public ushort wTableNo;
	
	public LMCS_RoomListReq() { }
	
	#region Override Requried
	public override int ReadContent(byte []buff, int index)
	{
		return 0;
	}
	
	/// <summary>
	/// The request body is 3 bytes: the game-server number, then the table number as two bytes from
	/// BitConverter.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
        buffer.Add(this.bGSNo);
        buffer.AddRange(BitConverter.GetBytes(this.wTableNo));
	}
	#endregion
}

/// <summary>
/// Room contents for one table: the seated players followed by the waiting players.
/// </summary>
public class LMSC_ROOMLIST_RES : HS_PK_HEADER
{
	public byte bGSNo;
	public ushort wTableNo;
	public byte bSeatCount;
	public byte bWaitCount;
	public byte bSendAll;	// 전체 보내기 YN
	public MS_Seat_UserInfo[] seatInfo;
	public MS_Wait_UserInfo[] waitInfo;
	
	public LMSC_ROOMLIST_RES() { }
	
    #region Override Requried
    /// <summary>
    /// The header takes 1 + 2 + 1 + 1 + 1 = 6 bytes: game-server number, table number, seat count,
    /// wait count and send-all flag. All seat entries are read first, then all wait entries, and
    /// either array stays null when its count is zero.
    /// </summary>
    public override int ReadContent(byte []buff, int index)
    {
        bGSNo = buff[index];
        index++;
        wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        bSeatCount = buff[index];
        index++;
        bWaitCount = buff[index];
        index++;
        bSendAll = buff[index];
        index++;

        if (bSeatCount > 0)
        {
            seatInfo = new MS_Seat_UserInfo[bSeatCount];
	        for ( int i = 0; i < bSeatCount; i++ )
	        {
                this.seatInfo[i] = new MS_Seat_UserInfo();
		        index = this.seatInfo[i].ReadContents( buff, index );
	        }
        }
        // The wait entries start at the offset left by the last seat entry, so the seat entries
        // must be consumed completely before this block.
        if (bWaitCount > 0)
        {
            waitInfo = new MS_Wait_UserInfo[bWaitCount];
	        for ( int i = 0; i < bWaitCount; i++ )
	        {
                this.waitInfo[i] = new MS_Wait_UserInfo();
		        index = this.waitInfo[i].ReadContents( buff, index );
	        }
        }
		return index;
    }
    public override void WriteContent(ArrayList buffer)
    {

    }
    #endregion
}
