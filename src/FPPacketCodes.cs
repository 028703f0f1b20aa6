/*
 * Defines the FPPacket family of codes and maps each recognized (HWord, LWord) pair to a new,
 * unparsed packet object. HWord selects a group: connect, system, play, event or casino-system.
 * LWord selects the message inside that group. LWord values repeat across groups, so a tag only
 * has meaning together with its HWord. CreateHeader is one link in FPFactory's chain, and
 * returning null passes the pair on to the next family. Declared codes that have no case here also
 * yield null.
 */
using syviTia;

public class FPPacket
{
    /// <summary>
    /// HPD_* constants are group values compared against HWord. The MPSC/MPCS constants after each
    /// one are LWord values inside that group.
    /// </summary>
    public const int HPD_CONNECT = 0x0001;  //0000 0000 0000 0001
    public const int MPSC_CONNECT_RES_TAG = 0x0002;
    public const int MPCS_CONNECT_CLOSE_REQ_TAG = 0x0003;
    public const int MPSC_CONNECT_CLOSE_INFO_TAG = 0x0004;
    public const int MPSC_CONNECT_CLOSE_RES_TAG = 0x0005;
    

    /// <summary>
    /// HPD_SYS equals MPSC_CONNECT_RES_TAG (0x0002). They never collide, because one is matched
    /// against HWord and the other against LWord.
    /// </summary>
    public const int HPD_SYS = 0x0002;
    public const int MPSC_NOTICE_QUESTCLEAR_TAG = 0x000B;

    
    public const int MPBT_SYS_ERROR_TAG = 0x0021;
    public const int MPBT_MSG_TAG = 0x0022;
    public const int MPSC_CHAT_BLOCK_TAG = 0x0023;
    public const int MPSC_CHANGE_ACCOUNT_TAG = 0x0024;
    public const int MPCS_ACCOUNT_WITHDRAW_TAG = 0x0025;

    public const int MPCS_STORE_OPEN_REQ_TAG = 0x0028;
    public const int MPSC_STORE_OPEN_RES_TAG = 0x0029;

    public const int MPSC_NOTICE_JACKPOT_TAG = 0x0032;
    public const int MPSC_NOTICE_BIGWIN_TAG = 0x0033;
    public const int MPSC_NOTICE_MESSAGE_TAG = 0x0034;

    public const int MPSC_STATUS_INFO_TAG		  = 0x003C;


    /// <summary>
    /// These seat, stage and table tags are declared after the system tags, but CreateHeader
    /// matches them under HPD_PLAY.
    /// </summary>
    public const int MPSC_SEAT_DOWN3_TAG = 0x31; //Send -> 테이블에 착석한 유저들 정보
    public const int MPSC_SEAT_DOWN2_TAG = 0x32; //Send -> 모든 유저들에게 유저의 착석시 브로드 캐스팅(기존에 착석된 유저의 돈을 보여줌)
    public const int MPSC_SEAT_INFO_TAG = 0x33; //Send -> 주기적 혹은 개인에게 남은 시간 알려줌
    public const int MPSC_SEATDOWN_CASINO_TAG = 0x34;

    public const int MPSC_STAGE_INFO_TAG = 0x41; //Send -> 스테이지 정보(홀족보). 모든 유저에게 현재 진행하는 스테이지의 정보를 제공(홀족보)
    public const int MPSC_TIME_INFO_TAG = 0x42; //Send -> 타이머 정보 보냄
    public const int MPCS_TIMEOUT_INFO_TAG = 0x43;  //Recv -> 타이머 타임 관리
    public const int MPSC_STAGE_END_REQ_TAG = 0x45; //Recv 스테이지 종료 요청
    public const int MPCS_STAGE_END_RES_TAG = 0x46; //Send 스테이지 종료 응답
    public const int MPSC_STAGE_CLEAR_TAG = 0x47; //Send 스테이지 강제종료 요청
    public const int MPSC_ACHIEVEMENT_INFO_TAG = 0x48;  //Recv 업적요청
    public const int MPSC_ACHIEVE_INFO_TAG = 0x49; //Send 업적 전송

    public const int MPSC_TABLE_STATE_TAG = 0x60;

    
    public const int MPCS_DISCONNECT_REQ_TAG = 0x0070;


    public const int HPD_PLAY = 0x0003;	
    public const int HPD_EVENT = 0x0004;
    public const int MPCS_PRESENT_SEND_REQ_TAG = 0x4004;
    public const int MPSC_PRESENT_SEND_RES_TAG = 0x4005;
    public const int MPSC_QUEST_COMPLETE_TAG	= 0x4006;
    public const int MPCS_QUEST_ADD_TAG = 0x4007;
    

    public const int HPD_CASINO_SYS = 0x0005;
    /// <summary>
    /// The social tags restart at 0x0001 and overlap the connect tags. The outer HWord switch is
    /// the only thing that tells them apart.
    /// </summary>
    public const int MPCS_SOCIAL_INFO_REQ_TAG	= 0x0001;
    public const int MPSC_SOCIAL_INFO_TAG		= 0x0002;
    public const int MPSC_SOCIAL_USER_ENTER_TAG = 0x0003;
    public const int MPSC_SOCIAL_USER_LEAVE_TAG	= 0x0004;
    public const int MPSC_SOCIAL_CHANGE_TAG		= 0x0005;
    public const int MPSC_SOCIAL_PAYMENT_TAG	= 0x0006;

	/// <summary>
	/// 0x000B is also MPSC_NOTICE_QUESTCLEAR_TAG under HPD_SYS. Each value keeps its own meaning
	/// within its group.
	/// </summary>
	public const int MPSC_PLAYER_STATE_TAG		= 0x000B;
	public const int MPBT_PLAYER_EMOTICON_TAG	= 0x000C;	// 게임내에서 이모티콘 처리
    


    /// <summary>
    /// HWord와 LWord를 이용해서 HS_PK_HEADER를 상속받은 패킷객체를 생성하여 리턴한다.
    /// </summary>
    /// <param name="HWord"></param>
    /// <param name="LWord"></param>
    /// <returns></returns>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        // The outer switch picks the group and the inner switch picks the message. Each case
        // returns a freshly constructed object whose fields hold defaults until ReadPacket fills
        // them.
        switch (HWord)
        {
            //Connect
            case HPD_CONNECT:

                switch (LWord)
                {
                    case MPSC_CONNECT_RES_TAG:
                        return new MPSC_CONNECT_RES();
                    case MPCS_CONNECT_CLOSE_REQ_TAG:
                        return new MPCS_CONNECT_CLOSE_REQ();
                    case MPSC_CONNECT_CLOSE_INFO_TAG:
                        return new MPSC_CONNECT_CLOSE_INFO();
                    case MPSC_CONNECT_CLOSE_RES_TAG:
                        return new MPSC_CONNECT_CLOSE_RES();
                } // switch LWord
                // An unknown LWord inside a known group leaves the inner switch and ends at the
                // final return null; no exception is thrown.
                break;

            case HPD_SYS:
                switch (LWord)
                {
                    case MPSC_NOTICE_QUESTCLEAR_TAG:
						// A quest-clear notice is only logged. Control breaks out to return null,
						// so FPFactory goes on to try the later families for this pair.
						Debug.Log("MPSC_NOTICE_QUESTCLEAR_TAG ");
                        break; 
                    case MPBT_SYS_ERROR_TAG:
                        return new MPBT_SYS_ERROR();
                    case MPBT_MSG_TAG:
                        return new MPBT_MSG();
                    case MPSC_CHAT_BLOCK_TAG:
                        return new MPSC_CHAT_BLOCK();
                    case MPSC_CHANGE_ACCOUNT_TAG:
                        return new MPSC_CHANGE_ACCOUNT();
                    case MPSC_STORE_OPEN_RES_TAG:
                        return new MPSC_STORE_OPEN_RES();
                    case MPSC_NOTICE_JACKPOT_TAG:
                        return new MPSC_NOTICE_JACKPOT();
                    case MPSC_NOTICE_BIGWIN_TAG:
                        return new MPSC_NOTICE_BIGWIN();
                    case MPSC_NOTICE_MESSAGE_TAG:
                        // The plain notice tag is decoded by the V2 class, which reads a message
                        // string followed by a version string.
                        return new MPSC_NOTICE_MESSAGE_V2();
                    case MPSC_STATUS_INFO_TAG:
                        return new MPSC_STATUS_INFO();
                }
                break;

            case HPD_PLAY: //0x0003
                switch (LWord)
                {
                    case MPSC_SEAT_DOWN3_TAG:
                        return new MPSC_SEAT_DOWN3();
                    case MPSC_SEAT_DOWN2_TAG:
                        return new MPSC_SEAT_DOWN_2();
                    case MPSC_SEATDOWN_CASINO_TAG:
                        return new MPSC_SEATDOWN_CASINO();
                    case MPSC_SEAT_INFO_TAG:
                        return new MPSC_SEAT_INFO();
                    case MPSC_STAGE_INFO_TAG:
                        return new MPSC_STAGE_INFO();
                    case MPSC_TIME_INFO_TAG:
                        return new MPSC_TIME_INFO();
                    // Some client-to-server tags are mapped as well, so those objects can be built
                    // from bytes too. MPCS_TIMEOUT_INFO's ReadContent consumes no body.
                    case MPCS_TIMEOUT_INFO_TAG:
                        return new MPCS_TIMEOUT_INFO();
                    case MPCS_STAGE_END_RES_TAG:
                        return new MPCS_STAGE_END_RES();
                    case MPSC_STAGE_CLEAR_TAG:
                        return new MPSC_STAGE_CLEAR();
                    case MPSC_TABLE_STATE_TAG:
                        return new MPSC_TABLE_STATE();
                    case MPSC_STAGE_END_REQ_TAG:
                        return new MPSC_STAGE_END_REQ();
                    case MPSC_ACHIEVEMENT_INFO_TAG:
                        return new MPSC_ACHIEVEMENT_INFO();
                    case MPSC_ACHIEVE_INFO_TAG:
                        return new MPSC_ACHIEVE_INFO();
                }
            break;

            case HPD_EVENT: //0x0004
                switch (LWord)
                {
                    // Only the server-to-client tags of this group have cases. The present-send
                    // request and quest-add tags fall through to null.
                    case MPSC_PRESENT_SEND_RES_TAG:
                        return new MPSC_PRESENT_SEND_RES();
                    case MPSC_QUEST_COMPLETE_TAG:
                        return new MPSC_QUEST_COMPLETE();
                }
                break;

            case HPD_CASINO_SYS: //0x5
                switch (LWord)
                {
                    case MPSC_SOCIAL_INFO_TAG:
                        return new MPSC_SOCIAL_INFO();
                    case MPSC_SOCIAL_USER_ENTER_TAG:
                        return new MPSC_SOCIAL_USER_ENTER();
                    case MPSC_SOCIAL_USER_LEAVE_TAG:
                        return new MPSC_SOCIAL_USER_LEAVE();
                    case MPSC_SOCIAL_CHANGE_TAG:
                        return new MPSC_SOCIAL_CHANGE();
                    case MPSC_SOCIAL_PAYMENT_TAG:
                        return new MPSC_SOCIAL_PAYMENT();
					// The emoticon and player-state tags are matched in the casino-system group,
					// not under HPD_SYS.
					case MPBT_PLAYER_EMOTICON_TAG	: 
						return new MPBT_PLAYER_EMOTICON();	
					case MPSC_PLAYER_STATE_TAG		: 
						return new MPSC_PLAYER_STATE();	
                }
                break;
        } // switch HWord
        // Reached for unknown groups, unknown tags in a known group, and the logged quest-clear
        // case.
        return null;
    }
}
