/*
 * Maps a group word and a message word to a new, empty slot message object across three group ids.
 * Message words repeat across groups, so 0x0001 alone is ambiguous: it yields a table info object
 * under HPD_SL, an option info object under HPD_SL_COMMON and a result info object under HPD_SL62.
 */
using UnityEngine;

public class FPPacketSL
{
	public const int HPD_SL  = 0x103C;	//타이쿤 패킷
	public const int HPD_SL62  = 0x103E;//라스트 인베이더스 패킷
	public const int HPD_SL_COMMON  = 0x001E;//공용 패킷
	
	public const int MPSC_SL_TABLE_INFO_TAG = 0x0001;//테이블 정보
	public const int MPSC_SL_START_GAME_TAG = 0x000B;//결제 응답
	public const int MPCS_SL_SELECT_REQ_TAG = 0x000C;//요청
	public const int MPSC_SL_EXTRAGAME_RESULT_TAG = 0x000D;//돈때문에 보너스 못할때 돈 정보
	public const int MPSC_SC_BETTING_CHIPS_TAG	= 0x000E;	//배팅칩 보냄

	public const int MPSC_SL_RESULT_INFO_TAG = 0x0001;//결과물
	public const int MPSC_SL62_RESULT_INFO_TAG = 0x0001;//결과물 정보

	public const int MPSC_SL_OPTION_INFO_TAG = 0x0001;//머신 옵션 정보

	
	public static HS_PK_HEADER CreateHeader(int HWord,int LWord)
	{
		switch(HWord)
		{
			case HPD_SL:
			{
				switch(LWord)
				{
				case MPSC_SL_TABLE_INFO_TAG:				return new MPSC_SL_TABLE_INFO();
				case MPSC_SL_START_GAME_TAG:			return new MPSC_SL_START_GAME(); 
				case MPCS_SL_SELECT_REQ_TAG:			return new MPCS_SL_SELECT_REQ();  
				case MPSC_SL_EXTRAGAME_RESULT_TAG:		return new MPSC_SL_EXTRAGAME_RESULT(); 
				case MPSC_SC_BETTING_CHIPS_TAG:			return new MPSC_SC_BETTING_CHIPS();
				}
			}
			break;

			case HPD_SL_COMMON:
			{
				switch(LWord)
				{
				case MPSC_SL_OPTION_INFO_TAG:				return new MPSC_SL_OPTION_INFO();
				}
			}
			break;


			case HPD_SL62:
			{
				switch(LWord)
				{
				case MPSC_SL62_RESULT_INFO_TAG:			return new MPSC_SL62_RESULT_INFO(); 
				}
			}
			break;
		}
		// Any unmatched pair ends here as null, whether the group word or the message word is
		// unknown.
		return null;
	}
}
