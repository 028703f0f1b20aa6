/*
 * Holds one buddy's ranking entry as plain public fields; the Facebook id starts as an empty
 * string rather than null.
 */
using UnityEngine;

public class BuddyRank
{
	public byte bGameType;
	public byte bRank;
	public string sNick;
	public int iUsn;
	public byte bLevel;
	public string sBuddyAlias;
	public string sAvatarUrl;
	public float fRatio;
	public byte bFavorite;
	public long lAccount;
	public long lBigWinMoney;
	public long lFacebookNo;
	public bool bAppUser;
	public GameObject goPopupInvite;
	public bool bGiftButton;
	public string sFacebookId = string.Empty;
}
