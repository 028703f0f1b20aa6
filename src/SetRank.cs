/*
 * Fills one row of a big-win ranking list, or the player's own rank row. SetRankList shows a medal
 * sprite for ranks up to 3 and a number label otherwise, formats the money values and downloads
 * the avatar asynchronously. SetMyRank takes level, nick and avatar from the player's global data
 * instead. The stored user number lets showUserProfile open that user's account popup.
 */
using UnityEngine;

public class SetRank : cUIScrollListBase
{
	protected Transform myTrans;

	public UISprite spriteRank;
	public UITexture _profile;
	public UILabel lbl_Level;
	public UILabel lbl_Nick;
	public UILabel lbl_BigwinMoney;
	public UILabel lbl_Reward;
	public UILabel lbl_Rank;

	private int userNo;

	void Awake()
	{
		myTrans = transform;
	}

	public void SetRankList(BigWinRank rank)
	{
		userNo = rank.usn;
		// The rank number picks the sprite name, so rank 2 uses g_popup_challenge_bar_rank2.
		if (rank.iRank <= 3)
		{
			spriteRank.gameObject.SetActive(true);
			spriteRank.spriteName = "g_popup_challenge_bar_rank" + rank.iRank;
		}
		else
		{
			spriteRank.gameObject.SetActive(false);
			lbl_Rank.gameObject.SetActive(true);
			lbl_Rank.text = rank.iRank.ToString();
		}

		lbl_Level.text = "Lv. " + rank.sLevel;
		lbl_Nick.text = rank.sNick;
		lbl_BigwinMoney.text = GameManager.Instance.ToStringMoney(rank.lBigwin, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		lbl_Reward.text = GameManager.Instance.ToStringMoney(rank.lReward, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

		StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(rank.sAvatar, string.Empty, new MGASClient.CasinoLoadAvatarCallback((MGASClient.RESULT result, string aText, Texture2D aTexture) =>
		{
			_profile.mainTexture = aTexture;
		})));
	}

	public void SetBigWinOrChipsWin(string spriteName)
	{
		myTrans.Find("Img_Win").GetComponent<UISprite>().spriteName = spriteName;
	}

	public void showUserProfile()
	{
		PopupManager.Instance.showUserAccount(userNo, null);
	}

	public void SetMyRank(MyRank rank)
	{
		userNo = rank.iUsn;
		Debug.Log("rank.sRankGrade " + rank.sRankGrade);

		// "NO RANK" shows dashes. Otherwise spaces in the grade become line breaks, so "A B" shows
		// on two lines.
		if (rank.sRankGrade == "NO RANK")
		{
			lbl_Rank.text = "-";
			lbl_Reward.text = "-";
		}
		else
		{
			lbl_Rank.text = rank.sRankGrade.Replace(" ", "\n");
			lbl_Reward.text = GameManager.Instance.ToStringMoney(rank.lReward, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}

		lbl_Level.text = "Lv. " + GlobalData.g_bLevel;
		lbl_Nick.text = GlobalData.g_UserNick;
		lbl_BigwinMoney.text = GameManager.Instance.ToStringMoney(rank.lRankValue, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// Reuses the avatar texture that CasinoProfile stores in LobbyManager instead of
		// downloading it again.
		_profile.mainTexture = LobbyManager.Instance.tUserProfile;
	}
}
