/// <summary>
/// Holds the tag numbers for header word 0x104C and a CreateHeader that returns a new, empty
/// message for a known tag, or null for any other high word or tag. Its table maps request tags 11
/// and 18 to objects as well as the server tags. Tag 16 yields MPSC_SL76_BOARD_GAME, while tags 15,
/// 17 and 20 give null.
/// </summary>
public class FPPacketSL76 {

	public const int HPD_SL76 = 0x104C;

	public const int MPSC_SL76_TABLE_INFO_TAG = 1;
	public const int MPSC_SL76_START_GAME_TAG = 2;
	public const int MPCS_SL76_SELECT_REQ_TAG = 11;
	public const int MPSC_SL76_RESULT_INFO_TAG = 12;
	public const int MPSC_SL76_EXTRAGAME_RESULT_TAG = 13;
	
	public const int MPCS_SL76_BOARD_GAME_REQ_TAG = 15;
	public const int MPCS_SL76_BOARD_GAME_TAG = 16;	
	public const int MPCS_SL76_BOARD_RESULT_REQ_TAG = 17;

	public const int MPCS_SL76_BONUS_INFO_REQ_TAG = 18;
	public const int MPSC_SL76_BONUS_INFO_TAG = 19;
	public const int MPCS_SL76_BONUS_RESULT_REQ_TAG = 20;
	public const int MPSC_SL76_POINT_TIME_TAG = 21;
	public const int MPSC_SL76_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL76_POINT_PAYMENT_TAG = 32;

	/// <summary>
	/// A null result means this pair is not decoded here, so callers must check it before calling
	/// ReadContent on the returned object.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord) {
		switch (HWord) {
		case HPD_SL76:
		{
			switch (LWord) {
			// M_TO_S
			case MPSC_SL76_TABLE_INFO_TAG					: return new MPSC_SL76_TABLE_INFO();
			case MPSC_SL76_START_GAME_TAG					: return new MPSC_SL76_START_GAME();
			case MPCS_SL76_SELECT_REQ_TAG					: return new MPCS_SL76_SELECT_REQ();
			case MPSC_SL76_RESULT_INFO_TAG					: return new MPSC_SL76_RESULT_INFO();
			case MPSC_SL76_EXTRAGAME_RESULT_TAG				: return new MPSC_SL76_EXTRAGAME_RESULT();
			case MPCS_SL76_BOARD_GAME_TAG					: return new MPSC_SL76_BOARD_GAME();
			case MPCS_SL76_BONUS_INFO_REQ_TAG				: return new MPCS_SL76_BONUS_INFO_REQ();
			case MPSC_SL76_BONUS_INFO_TAG					: return new MPSC_SL76_BONUS_INFO();
			case MPSC_SL76_POINT_TIME_TAG					: return new MPSC_SL76_POINT_TIME();
			case MPSC_SL76_SOCIAL_INFO_TAG					: return new MPSC_SL76_SOCIAL_INFO();
			case MPSC_SL76_POINT_PAYMENT_TAG				: return new MPSC_SL76_POINT_PAYMENT();
			default 										: break;
			}	
		}	break;

		default : break;
		}

		return null;		
	}
}
