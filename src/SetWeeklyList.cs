/*
 * Fills one row of the weekly ranking list from a WeeklyRank entry: rank, nickname, the big-win
 * amount in jackpot format, a friend or overall badge, and a marker on the current player's own
 * row; the profile picture arrives separately through CBApiBuddyProfileImg.
 */
using UnityEngine;

public class SetWeeklyList : cUIScrollListBase {
	public UILabel labelRank;
	public UILabel labelNick;
	public UILabel labelChip;
	public UITexture texProfile;
	public UISprite spriteRank;
	protected Transform myTrans;
	public GameObject goMyRank;

	private void Awake() {
		myTrans = transform;
	}

	public void SetWeeklyItem(WeeklyRank rank) {
		labelRank.text = rank.sRank;
		labelNick.text = rank.sNick;

		Debug.Log ("Gartatia Weekly Ranking Error Test : " + rank.sBigWinMoney);
		// sBigWinMoney must be integer text, because long.Parse throws on empty or non-numeric
		// input.
		labelChip.text = GameManager.Instance.ToStringMoney( long.Parse(rank.sBigWinMoney), GameManager.eMoneyPrintType.MONEY_TYPE_JACKPOT);

		// Any state other than FRIEND gets the overall badge sprite.
		if (rank.eWeekly == WeeklyRanking.eWeeklyState.FRIEND) {
			spriteRank.spriteName = "popup_weeklyRanking_ranking_friend";
		} else {
			spriteRank.spriteName = "popup_weeklyRanking_ranking_grand";
		}

		// The marker is set both ways, so a previous value never carries over when this row is
		// filled again.
		if (rank.iUsn == GlobalData.g_iUSN) {
			goMyRank.SetActive (true);
		} else {
			goMyRank.SetActive (false);
		}
	}

	/// <summary>
	/// Swaps in the profile texture whenever the image arrives, replacing any earlier one.
	/// </summary>
	public void CBApiBuddyProfileImg(Texture2D tex) {
		texProfile.mainTexture = tex;
	}
}
