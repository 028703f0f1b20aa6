/// <summary>
/// Codes of a lobby notice message (LMSC_NOTICE_MESSAGE.bMessageCode), as CasinoLobby names them:
/// the first two are LMSC_NOTICE_MESSAGE.Code's ER_GAMEBLOCK and ER_SYSTEM_DOWN. A plain text
/// notice comes after its ER_NEED_UPDATE; CasinoLobby shows nothing for it.
/// </summary>
public enum NOTICEMSG_CODE
{
	BLOCK_USER = (int)LMSC_NOTICE_MESSAGE.Code.ER_GAMEBLOCK,
	SYSTEM_DOWN = (int)LMSC_NOTICE_MESSAGE.Code.ER_SYSTEM_DOWN,
	NORMAL_TEXT = (int)LMSC_NOTICE_MESSAGE.Code.ER_NEED_UPDATE + 1,
}
