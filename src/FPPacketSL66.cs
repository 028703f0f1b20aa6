/*
 * Maps a received packet's two-word code to an empty message object of the matching SL66 type,
 * ready for its ReadContent to fill. The outer switch accepts only the header word 0x1042, and the
 * inner switch picks a class by protocol code. Any other header word falls through to a null
 * return. So does any code with no case, including the request codes 11 and 14.
 */
using UnityEngine;

public class FPPacketSL66
{
	public const int HPD_SL66							= 0x1042;
	
	
	public const int MPSC_SL66_TABLE_INFO_TAG			= 1;
	public const int MPSC_SL66_START_GAME_TAG			= 2;
	
	public const int MPCS_SL66_SELECT_REQ_TAG			= 11;
	public const int MPSC_SL66_RESULT_INFO_TAG			= 12;
	public const int MPSC_SL66_EXTRAGAME_RESULT_TAG		= 13;
	public const int MPCS_SL66_DOUBLE_BONUS_REQ_TAG		= 14;
	public const int MPSC_SL66_DOUBLE_BONUS_RES_TAG		= 15;
	
	public const int MPSC_SL66_BOSS_ALERT_TAG			= 22;
	
	public const int MPSC_SL66_BOSS_MODE_TAG			= 30;
	public const int MPSC_SL66_BOSS_INFO_TAG			= 31;
	public const int MPSC_SL66_POINT_PAYMENT_TAG		= 32;
	
	public FPPacketSL66()
	{
		
	}
	
	/// <summary>
	/// Builds a fresh instance on each call. For example, (0x1042, 30) yields a new
	/// MPSC_SL66_BOSS_MODE, and (0x1041, 30) yields null.
	/// </summary>
	public static HS_PK_HEADER	CreateHeader(int HWord, int LWord)
	{
		//	Process Packet
		switch (HWord)
		{
		case HPD_SL66:		//	Header Name
			{
				switch (LWord)		//	Protocol Code
				{
				case MPSC_SL66_TABLE_INFO_TAG:
					return new MPSC_SL66_TABLE_INFO();
				case MPSC_SL66_START_GAME_TAG:
					return new MPSC_SL66_START_GAME();
					
				case MPSC_SL66_RESULT_INFO_TAG:
					return new MPSC_SL66_RESULT_INFO();
				case MPSC_SL66_EXTRAGAME_RESULT_TAG:
					return new MPSC_SL66_EXTRAGAME_RESULT();
				
				case MPSC_SL66_POINT_PAYMENT_TAG:
					return new MPSC_SL66_POINT_PAYMENT();
					
				case MPSC_SL66_DOUBLE_BONUS_RES_TAG:
					return new MPSC_SL66_DOUBLE_BONUS_RES();
				
				case MPSC_SL66_BOSS_MODE_TAG:
					return new MPSC_SL66_BOSS_MODE();
				case MPSC_SL66_BOSS_INFO_TAG:
					return new MPSC_SL66_BOSS_INFO();
				case MPSC_SL66_BOSS_ALERT_TAG:
					return new MPSC_SL66_BOSS_ALERT();
				}
			}
			break;
		}
		return null;
	}
}
