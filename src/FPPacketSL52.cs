/*
 * Turns a group word and a message word into a new, empty slot message object, recognising four
 * message words under the single group HPD_SL52.
 */
using UnityEngine;

public class FPPacketSL52 {
	public const int HPD_SL52  = 0x1034;	//타이쿤 패킷
	
	public const int MPSC_SL52_TABLE_INFO_TAG = 0x0001;//테이블 정보
	public const int MPSC_SL52_START_GAME_TAG = 0x0002;//결제 응답
	
	public const int MPCS_SL52_SELECT_REQ_TAG = 0x000B;//요청
	
	public const int MPSC_SL52_RESULT_INFO_TAG = 0x000C;//결과물
	public const int MPSC_SL52_EXTRAGAME_RESULT_TAG = 0x000D;//돈때문에 보너스 못할때 돈 정보
	
	public static HS_PK_HEADER CreateHeader(int HWord,int LWord)
	{
		switch(HWord)
		{
			case HPD_SL52:
			{
				switch(LWord)
				{
				case MPSC_SL52_TABLE_INFO_TAG:				return new MPSC_SL52_TABLE_INFO(); 
				case MPSC_SL52_START_GAME_TAG:				return new MPSC_SL52_START_GAME(); 
				case MPSC_SL52_RESULT_INFO_TAG:			return new MPSC_SL52_RESULT_INFO(); 
				case MPSC_SL52_EXTRAGAME_RESULT_TAG:		return new MPSC_SL52_EXTRAGAME_RESULT(); 
				}
			}
			break;
		}
		// Unknown group words and unknown message words both fall through to here and yield null.
		return null;
	}
}
