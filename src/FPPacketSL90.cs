/*
 * Turns a header's protocol number and tag into a new, empty packet object for protocol 4186, so
 * the caller can then decode a server payload into it or fill a request before sending.
 */
using UnityEngine;

public class FPPacketSL90
{
	public const int HPD_SL90 = 4186;    //프로토콜 넘버
	
	public const int MPSC_SL90_TABLE_INFO_TAG = 1;
	public const int MPSC_SL90_START_GAME_TAG = 2;
	public const int MPCS_SL90_SELECT_REQ_TAG = 11;
	public const int MPSC_SL90_RESULT_INFO_TAG = 12;
    public const int MPSC_SL90_EXTRAGAME_RESULT_TAG = 13;
    public const int MPCS_SL90_BONUS_INFO_REQ_TAG = 16;
    public const int MPSC_SL90_BONUS_INFO_TAG = 17;
    public const int MPCS_SL90_BONUS_RESULT_REQ_TAG = 18;
    public const int MPSC_SL90_POINT_TIME_TAG = 21;
	public const int MPSC_SL90_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL90_POINT_PAYMENT_TAG = 32;
	
	public FPPacketSL90()
	{
    }

    /// <summary>
    /// Allocates a fresh instance on every hit, for example (4186, 12) gives an
    /// MPSC_SL90_RESULT_INFO.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        switch (HWord)
        {
            // Any tag without a case below leaves the inner switch through the break, and the
            // method returns null, as it does for every other protocol number, so callers must
            // check for null.
            case HPD_SL90:
                switch (LWord)
            {

            //Server->Client
			case MPSC_SL90_TABLE_INFO_TAG   : return new MPSC_SL90_TABLE_INFO();
			case MPSC_SL90_START_GAME_TAG   : return new MPSC_SL90_START_GAME();
			case MPSC_SL90_RESULT_INFO_TAG  : return new MPSC_SL90_RESULT_INFO();
            case MPSC_SL90_EXTRAGAME_RESULT_TAG: return new MPSC_SL90_EXTRAGAME_RESULT();
            case MPSC_SL90_POINT_TIME_TAG: return new MPSC_SL90_POINT_TIME();
			case MPSC_SL90_SOCIAL_INFO_TAG: return new MPSC_SL90_SOCIAL_INFO();
			case MPSC_SL90_POINT_PAYMENT_TAG: return new MPSC_SL90_POINT_PAYMENT();
			case MPSC_SL90_BONUS_INFO_TAG : return new MPSC_SL90_BONUS_INFO();

            //Client->Server
			case MPCS_SL90_SELECT_REQ_TAG: return new MPCS_SL90_SELECT_REQ();
			}
				break;
		}
		return null;
	}
}
