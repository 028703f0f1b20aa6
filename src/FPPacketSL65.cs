/*
 * Maps a received packet's two-word code to an empty message object of the matching SL65 type,
 * ready for its ReadContent to fill. The outer switch accepts only the header word 0x1041, and the
 * inner switch picks a class by protocol code. Any other header word falls through to a null
 * return. So does any code with no case, including the request codes 11, 14 and 16.
 */
using UnityEngine;

public class FPPacketSL65
{
	public const int HPD_SL65							= 0x1041;
	
	public const int MPSC_SL65_TABLE_INFO_TAG			= 1;
	public const int MPSC_SL65_START_GAME_TAG			= 2;
	
	public const int MPCS_SL65_SELECT_REQ_TAG			= 11;
	public const int MPSC_SL65_RESULT_INFO_TAG			= 12;
	public const int MPSC_SL65_EXTRAGAME_RESULT_TAG		= 13;
	public const int MPCS_SL65_DOUBLE_BONUS_REQ_TAG		= 14;
	public const int MPSC_SL65_DOUBLE_BONUS_RES_TAG		= 15;
	public const int MPCS_SL65_MONEYWHEEL_REQ_TAG		= 16;
	public const int MPSC_SL65_MONEYWHEEL_RES_TAG		= 17;
	
	public const int MPSC_SL65_POINT_TIME_TAG			= 21;
	
	public const int MPSC_SL65_SOCIAL_INFO_TAG			= 31;
	public const int MPSC_SL65_POINT_PAYMENT_TAG		= 32;
	
	public FPPacketSL65()
	{
		
	}
	
	/// <summary>
	/// Builds a fresh instance on each call. For example, (0x1041, 12) yields a new
	/// MPSC_SL65_RESULT_INFO, and (0x1041, 99) yields null.
	/// </summary>
	public static HS_PK_HEADER	CreateHeader(int HWord, int LWord)
	{
		//	Process Packet
		switch (HWord)
		{
		case HPD_SL65:		//	Header Name
			{
				switch (LWord)		//	Protocol Code
				{
				case MPSC_SL65_TABLE_INFO_TAG:
					return new MPSC_SL65_TABLE_INFO();
				case MPSC_SL65_START_GAME_TAG:
					return new MPSC_SL65_START_GAME();
					
				case MPSC_SL65_RESULT_INFO_TAG:
					return new MPSC_SL65_RESULT_INFO();
				case MPSC_SL65_EXTRAGAME_RESULT_TAG:
					return new MPSC_SL65_EXTRAGAME_RESULT();
				case MPSC_SL65_POINT_TIME_TAG:
					return new MPSC_SL65_POINT_TIME();
				case MPSC_SL65_SOCIAL_INFO_TAG:
					return new MPSC_SL65_SOCIAL_INFO();
				case MPSC_SL65_POINT_PAYMENT_TAG:
					return new MPSC_SL65_POINT_PAYMENT();
					
				case MPSC_SL65_DOUBLE_BONUS_RES_TAG:
					return new MPSC_SL65_DOUBLE_BONUS_RES();
				case MPSC_SL65_MONEYWHEEL_RES_TAG:
					return new MPSC_SL65_MONEYWHEEL_RES();
				}
			}
			break;
		}
		return null;
	}
}
