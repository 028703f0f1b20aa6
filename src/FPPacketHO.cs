/// <summary>
/// Turns a pair of numeric identifiers into a new, empty packet object. CreateHeader checks the
/// high word first: only HPD_HO and HPD_QHO are accepted, and both share one low-word table, so a
/// tag gives the same class under either one. The low word then picks which HS_PK_HEADER subclass
/// to construct, and the caller can parse the body into it with ReadContent. Any other high word
/// returns null. So does a low word with no case, such as the quickfold request or tablemove
/// response tags. Every call builds a fresh instance, so packets share no state.
/// </summary>
public class FPPacketHO
{
	public const int HPD_HO = 0x1001;
	public const int HPD_QHO = 0x1002;
	
	/** Texas Board Option */
	public const int MPSC_HO_TABLE_OPTION_TAG = 0x0101;
	public const int MPBT_HO_CHECKOPTION_INFO_TAG = 0x0102;
	
	/** Texas Actions */
	public const int MPSC_HO_DEALTCARD_INFO_TAG = 0x0110;
	public const int MPSC_HO_BCARD3_INFO_TAG = 0x0111;
	public const int MPSC_HO_BCARD1_INFO_TAG = 0x0112;
	public const int MPSC_HO_PCARD_INFO_TAG = 0x0113;
	public const int MPSC_HO_CARDHAND_INFO_TAG = 0x0114;
	public const int MPSC_HO_BLIND_INFO_TAG = 0x0116;
	public const int MPSC_HO_SELECT_REQ_TAG = 0x0117;
	public const int MPCS_HO_SELECT_RES_TAG = 0x0118;
	public const int MPSC_HO_SELECT_INFO_TAG = 0x0119;
	public const int MPSC_HO_SPEEDBTN_INFO_TAG = 0x0150;
	public const int MPSC_HO_SHOW_REQ_TAG = 0x0120;
	public const int MPCS_HO_SHOW_RES_TAG = 0x0121;
	public const int MPSC_HO_SHOW_INFO_TAG = 0x0122;
	public const int MPSC_HO_MUCKCARD_INFO_TAG = 0x0123;
	
	/** Texas Pot */
	public const int MPSC_HO_RETURNCHIP_INFO_TAG = 0x0130;
	public const int MPSC_HO_CHIPTABLE_INFO_TAG = 0x0131;
	public const int MPSC_HO_HANDS_INFO_TAG = 0x0133;
	public const int MPSC_HO_POT_INFO_TAG = 0x0134;
	public const int MPSC_HO_RESULT_INFO_TAG = 0x0135;
	public const int MPSC_HO_RESULT_USERSINFO_TAG = 0x0136;
	
	/** Table 정보 */
	public const int MPSC_HO_TABLE_INFO_TAG = 0x0140;
	public const int MPSC_HO_WINNERPOS_INFO_TAG = 0x0141;
	public const int MPSC_HO_ACCOUNT_ANI_TAG = 0x0142;
	
	public const int MPCS_HO_QUICKFOLD_REQ_TAG = 0x0165;
	
	/** tablemove */
	public const int MPSC_HO_TABLEMOVE_NOTICE_TAG = 0x0166;
	public const int MPSC_HO_TABLEMOVE_REQ_TAG = 0x0167;
	public const int MPCS_HO_TABLEMOVE_RES_TAG = 0x0168;
	
	/** bonus system */
	public const int MPSC_HO_BONUSSYSTEM_INFO_TAG = 0x0170;
	public const int MPSC_HO_BONUSSYSTEM_RESULT_TAG = 0x0171;
	
	
	public FPPacketHO ()
	{
	}
	
	public static HS_PK_HEADER CreateHeader( int HWord, int LWord )
	{
		switch(HWord)
		{		
		case HPD_HO:
		case HPD_QHO:
			switch(LWord)
			{
			case MPSC_HO_TABLE_OPTION_TAG:
				return new MPSC_HO_TABLE_OPTION();
			case MPBT_HO_CHECKOPTION_INFO_TAG:
				return new MPBT_HO_CHECKOPTION_INFO();
			
			case MPSC_HO_DEALTCARD_INFO_TAG:
				return new MPSC_HO_DEALTCARD_INFO();
			case MPSC_HO_BCARD3_INFO_TAG:
				return new MPSC_HO_BCARD3_INFO();
			case MPSC_HO_BCARD1_INFO_TAG:
				return new MPSC_HO_BCCARD1_INFO();
			case MPSC_HO_PCARD_INFO_TAG:
				return new MPSC_HO_PCARD_INFO();
			case MPSC_HO_CARDHAND_INFO_TAG:
				return new MPSC_HO_CARDHAND_INFO();
			case MPSC_HO_BLIND_INFO_TAG:
				return new MPSC_HO_BLIND_INFO();
			case MPSC_HO_SELECT_REQ_TAG:
				return new MPSC_HO_SELECT_REQ();
			case MPCS_HO_SELECT_RES_TAG:
				return new MPCS_HO_SELECT_RES();
			case MPSC_HO_SELECT_INFO_TAG:
				return new MPSC_HH_SELECT_INFO();
			
			case MPSC_HO_SPEEDBTN_INFO_TAG:
				return new MPSC_HO_SPEEDBTN_INFO();
			
			case MPSC_HO_SHOW_REQ_TAG:
				return new MPSC_HO_SHOW_REQ();
			case MPCS_HO_SHOW_RES_TAG:
				return new MPCS_HO_SHOW_RES();
			case MPSC_HO_SHOW_INFO_TAG:
				return new MPSC_HO_SHOW_INFO();
			case MPSC_HO_MUCKCARD_INFO_TAG:
				return new MPSC_HO_MUCKCARD_INFO();
			
			case MPSC_HO_RETURNCHIP_INFO_TAG:
				return new MPSC_HO_RETURNCHIP_INFO();
			case MPSC_HO_CHIPTABLE_INFO_TAG:
				return new MPSC_HO_CHIPTABLE_INFO();
			case MPSC_HO_HANDS_INFO_TAG:
				return new MPSC_HO_HANDS_INFO();
			case MPSC_HO_POT_INFO_TAG:
				return new MPSC_HO_POT_INFO();
			case MPSC_HO_RESULT_INFO_TAG:
				return new MPSC_HO_RESULT_INFO();
			case MPSC_HO_RESULT_USERSINFO_TAG:
				return new MPCS_HO_RESULT_USERSINFO();
			
			case MPSC_HO_TABLE_INFO_TAG:
				return new MPSC_HO_TABLE_INFO();
			case MPSC_HO_WINNERPOS_INFO_TAG :
				return new MPSC_HO_WINNERPOS_INFO();
			case MPSC_HO_TABLEMOVE_NOTICE_TAG :
				return new MPSC_HO_TABLEMOVE_NOTICE();
			case MPSC_HO_ACCOUNT_ANI_TAG:
				return new MPSC_HO_ACCOUNT_ANI();
				
			// bonus system 추가.
			case MPSC_HO_TABLEMOVE_REQ_TAG:
				return new MPSC_HO_TABLEMOVE_REQ();
			case MPSC_HO_BONUSSYSTEM_INFO_TAG:
				return new MPSC_HO_BONUSSYSTEM_INFO();
			case MPSC_HO_BONUSSYSTEM_RESULT_TAG:
				return new MPSC_HO_BONUSSYSTEM_RESULT();
			default:
				break;
			}
			break;
		}
		return null;
	}
}
