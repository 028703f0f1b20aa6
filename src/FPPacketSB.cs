/*
 * Maps a two-part packet id to a new, empty message object for the dice betting table.
 * CreateHeader takes the group word and the message word, and the caller then fills the returned
 * object from the received bytes through its ReadContent. The constants are also the case labels
 * of that lookup, so adding a message needs both a constant and a case here. Every call allocates
 * a fresh instance, so decoded packets share no state.
 */
using UnityEngine;

public class FPPacketSB {
	/// <summary>
	/// HWord must equal this group id before any message word is looked at. All fifteen message
	/// constants below belong to this group.
	/// </summary>
	public const int HPD_SB = 0x100B;   //상군 패킷
	
	public const int MPSC_SB_TABLE_OPTION_TAG		= 0x0101;	//테이블 옵션
	public const int MPBT_SB_CHECKOPTION_INFO_TAG = 0x0102;	//체크옵션 정보

    public const int MPSC_SB_SELECT_REQ_TAG = 0x0111;	//플레이어의 배팅요청
    public const int MPCS_SB_SELECT_RES_TAG = 0x0112;	//플레이어의 배팅응답
    public const int MPSC_SB_OTHERSELECT_INFO_TAG = 0x0113;	//다른 플레이어의 배팅 정보
    public const int MPSC_SB_SELECT_RESULT_TAG = 0x0114;	//배팅결과
    public const int MPBT_SB_DICE_POWER_TAG = 0x0115;	//주사위 조작권한

    public const int MPSC_SB_RESULT_INFO_TAG = 0x0121;	//매칭 결과
    public const int MPSC_SB_SOCIALPOINT_TAG = 0x0122;	//소셜 배팅 결과
    public const int MPSC_SB_SOCIALREWARD_TAG = 0x0123;	//소셜 결과 지급

    public const int MPSC_SB_TABLE_INFO_TAG = 0x0130;	//테이블 정보
    public const int MPSC_SB_ACCOUNT_ANI_TAG = 0x0131;	//돈 올라가는 표시
    public const int MPSC_SB_POINT_TIME_TAG = 0x0150;	//스코어 처리 카운트 시작
    public const int MPSC_SB_SOCIAL_INFO_TAG = 0x0151;	//소셜정보 보타내기
    public const int MPSC_SB_POINT_PAYMENT_TAG = 0x0152;	//점수 지급 

	
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch(HWord)
		{
		case HPD_SB:
		{
			switch(LWord)
			{
			 case MPSC_SB_TABLE_OPTION_TAG:				return new MPSC_SB_TABLE_OPTION(); 
			 case MPBT_SB_CHECKOPTION_INFO_TAG:			return new MPBT_SB_CHECKOPTION_INFO();
			 case MPSC_SB_SELECT_REQ_TAG:				return new MPSC_SB_SELECT_REQ(); 
			 case MPCS_SB_SELECT_RES_TAG:				return new MPCS_SB_SELECT_RES(); 
			 case MPSC_SB_OTHERSELECT_INFO_TAG:			return new MPSC_SB_OTHERSELECT_INFO(); 
			 case MPSC_SB_SELECT_RESULT_TAG:			return new MPSC_SB_SELECT_RESULT();  
			 case MPBT_SB_DICE_POWER_TAG:				return new MPBT_SB_DICE_POWER(); 
			 case MPSC_SB_RESULT_INFO_TAG:				return new MPSC_SB_RESULT_INFO(); 
			 case MPSC_SB_SOCIALPOINT_TAG:				return new MPSC_SB_SOCIALPOINT(); 
			 case MPSC_SB_SOCIALREWARD_TAG:				return new MPSC_SB_SOCIALREWARD(); 
			 case MPSC_SB_TABLE_INFO_TAG:				return new MPSC_SB_TABLE_INFO(); 
			 case MPSC_SB_ACCOUNT_ANI_TAG:				return new MPSC_SB_ACCOUNT_ANI(); 
			 case MPSC_SB_POINT_TIME_TAG:				return new MPSC_SB_POINT_TIME(); 
             case MPSC_SB_SOCIAL_INFO_TAG:              return new MPSC_SB_SOCIAL_INFO(); 
			 case MPSC_SB_POINT_PAYMENT_TAG:			return new MPSC_SB_POINT_PAYMENT(); 
			}
		}
		break;
		
        }
		// Reached for any other group word. Also reached for an unknown message word in this
		// group, because the inner switch has no default and falls to the break. A null result
		// therefore means the id pair is not recognised.
		return null;
	}
}
