/*
 * Turns a group word and a message word into a new, empty message object for the HPD_SL64 group,
 * covering eight message words from table info through the score and social messages.
 */
using UnityEngine;

public class FPPacketSL64 {
	public const int HPD_SL64  = 0x1040;	//타이쿤 패킷
	
	public const int MPSC_SL64_TABLE_INFO_TAG = 0x0001;//테이블 정보
	public const int MPSC_SL64_START_GAME_TAG = 0x0002;//결제 응답
	
	public const int MPCS_SL64_SELECT_REQ_TAG = 0x000B;//요청
	
	public const int MPSC_SL64_RESULT_INFO_TAG = 0x000C;//결과물
	public const int MPSC_SL64_EXTRAGAME_RESULT_TAG = 0x000D;//돈때문에 보너스 못할때 돈 정보


	/// <summary>
	/// These three words sit at 0x0015–0x0017, apart from the 0x0001–0x000D block above. Each has
	/// its own case in CreateHeader.
	/// </summary>
	public const int MPSC_SL64_POINT_TIME_TAG = 0x0015;//스코어 처리 카운트 시작
	public const int MPSC_SL64_SOCIAL_INFO_TAG = 0x0016;//소셜정보 보타내기
	public const int MPSC_SL64_POINT_PAYMENT_TAG = 0x0017;//점수 지급 
	
	public static HS_PK_HEADER CreateHeader(int HWord,int LWord)
	{
		switch(HWord)
		{
			case HPD_SL64:
			{
				switch(LWord)
				{
				case MPSC_SL64_START_GAME_TAG:				return new MPSC_SL64_START_GAME(); 
				case MPSC_SL64_RESULT_INFO_TAG:				return new MPSC_SL64_RESULT_INFO(); 
				case MPSC_SL64_EXTRAGAME_RESULT_TAG:		return new MPSC_SL64_EXTRAGAME_RESULT(); 
				case MPCS_SL64_SELECT_REQ_TAG:				return new MPCS_SL64_SELECT_REQ();
				case MPSC_SL64_POINT_TIME_TAG:				return new MPSC_SL64_POINT_TIME();
                case MPSC_SL64_POINT_PAYMENT_TAG: return new MPSC_SL64_POINT_PAYMENT();
                case MPSC_SL64_SOCIAL_INFO_TAG:           return new MPSC_SL64_SOCIAL_INFO();
				case MPSC_SL64_TABLE_INFO_TAG:				return new MPSC_SL64_TABLE_INFO(); 
				}
			}
			break;
		}
		// A null result means the group word or the message word matched no case.
		return null;
	}
}
