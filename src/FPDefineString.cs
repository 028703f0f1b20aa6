/// <summary>
/// Error-message ids. The values are part of the wire protocol, so never renumber an existing
/// entry. Value 30 is not defined here.
/// </summary>
public class FPDefineString 
{
    public const int IDS_NONE                    = 0;
    public const int IDS_TABLE_ENTER_MAX_USER_ERROR = 1;
    public const int IDS_TABLE_ENTER_FIX_SEAT_ERROR = 2;
    public const int IDS_TABLE_ENTER_ERROR        = 3;
    public const int IDS_TABLE_ENTER_PW_ERROR     = 4;
    public const int IDS_TABLE_ENTER_LEVEL_ERROR  = 5;
    public const int IDS_SERVER_ACCEPT_FULL       = 6;
    public const int IDS_VERSION_ERROR            = 7;
    public const int IDS_PLAY_NOT_ENOUGH_MONEY    = 8;
    public const int IDS_TABLE_MULTI_LOGIN_ERROR  = 9;
    public const int IDS_LOGIN_INVALID			  = 10;
    public const int IDS_SERVER_REV_DESTROY		  = 11;
    public const int IDS_TABLE_REV_DESTROY		  = 12;

    public const int IDS_NOT_ENOUGH_MONEY_FOR_HAND = 13;
    public const int IDS_TABLE_EXIST_ERROR = 14;
    public const int IDS_NOT_YOU_RESERVEED_SEAT = 15; //본인이 예약하지 않은 좌석 선택시.


    public const int IDS_AUTOREBUY_OPTION = 16; // 자동리바인 부족

    public const int IDS_NOT_ENOUGH_MONEY_FOR_SITDOWN = 17;
    public const int ISD_HEADUP_SITOUT_USERCLOSE  = 18;  // 헤즈업시 시 아웃후 접속이 끊어 진 경우 보여줌.
    public const int IDS_DB_SET_ACCOUNT_ERROR = 19; // DB에서 잘못된 정보로 수정하는 경우.

    public const int IDS_NOT_EMPTY_SEAT			  = 20; // 앉으려고 한 자리에 이미 누가 앉았을 경우 보여준다.
    public const int IDS_FULL_SEATED              = 21;// seat 가득찬경우 보여줌.

    public const int IDS_SAME_IP_EXISTENCE      = 22;    // 같은 아이피가 존재합니다.
    public const int IDS_DB_ERROR				  = 23;
    public const int IDS_BE_SENT_OFF              = 24; // 강제 퇴장 당하셨습니다.
    public const int IDS_CANT_JOIN_BY_BE_SENT_OFF = 25; // 강퇴 당하셨으므로 게임에 참여할수 없습니다.
    public const int IDS_TABLE_CLOSE			  = 26; // 테이블이 닫혔습니다.
    public const int IDS_STAND_UP				  = 27; // 스텐드업 됐습니다.
    public const int IDS_STAND_UP_FOR_MONEY_OVER  = 28; // 돈이 모잘라서 다시 STAND UP 당했음!
    public const int IDS_BUYIN_FAIL_FOR_MONEY_OVER= 29; // UP 못되서 퇴장당했습니다.
	public const int IDS_MISMATCH_GAME_TYPE		  = 31; // 게임서버와 맞지않아서 테이블 입장 실패
	public const int IDS_NO_LONGER_SPIN		  = 32; // 테이블에서 스핀이 불가능 할 경우.

	public const int IDS_GAME_LOGIC_ERROR		  = 33; // 패킷전달 중 게임획득머니, 토탈머니가 맞지 않는 오류가 있을 시.
    
    public const int IDS_ISOLATION				  = 34; // 격리

    public const int IDS_EXIST_TWO_ID			  = 35; // 같은 ID의 사용자가 본 테이블에 존재할 경우.
    public const int IDS_ROLLBACK_UID_TO_DID		  = 36; //UID 를 SocialID 로 되돌려 처리.

    /// <summary>
    /// Tournament ids start at 111. Values 114 and 118 to 121 are not defined here.
    /// </summary>
    public const int IDS_TOUR_REBUY_NO_MONEY    = 111;
    public const int IDS_TOUR_NO_REBUY_TYPE     = 112;
    public const int IDS_TOUR_REBUY_MAX_COUNT   = 113;
    public const int IDS_TOUR_ADDON_NO_MONEY    = 115;
    public const int IDS_TOUR_NO_ADDON_TYPE     = 116;
    public const int IDS_TOUR_ADDON_MAX_COUNT   = 117;
    public const int IDS_TOUR_DESTROY			= 122;
    public const int IDS_TOUR_MERGE_TABLE		= 123; //테이블통합과정 메시지;
    public const int IDS_TOUR_REV_DESTROY		= 124;
    public const int IDS_TOUR_DESTROY_BY_MINPALYER = 125; // 인원부족으로 인한 토너먼트 종료 메시지
}
