/*
 * Shows the casino room list popup for the current game type. SetCasinoPop stores the table list,
 * sets the title and money sprites for the game type and scales the popup up over 0.1 seconds.
 * When that tween completes, SetFinished fills up to four table rows, picks the row recommended
 * for the player's account and hooks the play-now button to enter it. ClosePop scales the popup
 * down and deactivates the object once that tween ends.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using SimpleJSON;

public class SetCasinoRoom : MonoBehaviour
{
	protected Transform myTrans;

	public GameObject objRoomListPopup;
	public GameObject objAlphaCollision;
	public UISprite spriteMoney;
	public UILabel labelRate;
	public UILabel labelBiggest;
	public UISprite spriteTitle;
	public GameObject goHero;
	public GameObject goHighScorePanel;
	public GameObject goRanking;
	public GameObject[] goRankingPanel;
	public UISprite spriteRecommand;

	protected LMSC_M_TABLELIST_RES _tableList;

	public UIButton playNowBt;
	public Transform suited;

	private int iRecommend;

	public List<GameObject> lCommonTable = new List<GameObject>();
	public List<GameObject> lSlotTable = new List<GameObject>();
	public EaseType testType = EaseType.EaseInOutBounce;

	public void Start()
	{
		myTrans = transform;
	}

	public void ClosePop()
	{
		HotweenAnimation.ScaleTo(objRoomListPopup.transform, new Vector3(0.1f, 0.1f, 0.1f), 0f, 0.2f, EaseType.Linear, new TweenDelegate.TweenCallback(ClosePopScaleComplete));
	}

	public void ClosePopScaleComplete()
	{
		Debug.Log("ClosePopScaleComplete");
		gameObject.SetActive(false);
	}

	public void SetTutorialPanel()
	{
		Debug.Log("SetCasinoRoom::SetTutorialPanel");
		// Gives the first table row its own UIPanel at depth 806, so it draws in a separate panel
		// layer.
		UIPanel panel = lCommonTable[0].AddComponent<UIPanel>();
		panel.depth = 806;
	}

	private void SetCasinoPop(LMSC_M_TABLELIST_RES tableList)
	{
		Debug.Log("Tester Packet Test LMSC_MTableListRes ChannelCnt : " + tableList.bChannelCnt);
		objRoomListPopup.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

		TweenParms parms = new TweenParms();
		parms.Prop("localScale", new Vector3(1f, 1f, 1f));
		parms.Ease(EaseType.Linear);
		parms.OnComplete(new TweenDelegate.TweenCallback(SetFinished));
		HOTween.To(objRoomListPopup.transform, 0.1f, parms);
		HOTween.Play();

		// Game types not listed here leave both sprites as they were.
		switch (LobbyManager.Instance.bGameType)
		{
			case 1:
				spriteTitle.spriteName = "gamelist_title_holdem";
				spriteMoney.spriteName = "gamelist_blind";
				break;
			case 51:
				spriteTitle.spriteName = "gamelist_title_baccarat";
				spriteMoney.spriteName = "gamelist_minMax";
				break;
			case 52:
				spriteTitle.spriteName = "gamelist_title_heroslot";
				spriteMoney.spriteName = "gamelist_minMax";
				break;
			case 62:
				spriteTitle.spriteName = "gamelist_title_classicSlot";
				spriteMoney.spriteName = "gamelist_minMax";
				break;
			case 63:
				spriteTitle.spriteName = "gamelist_title_FullhouseSlot";
				spriteMoney.spriteName = "gamelist_minMax";
				break;
			case 11:
				spriteTitle.spriteName = "gamelist_title_sicBo";
				spriteMoney.spriteName = "gamelist_minMax";
				break;
			case 64:
				spriteTitle.spriteName = "gamelist_title_pangpangSlot";
				spriteMoney.spriteName = "gamelist_minMax";
				break;
		}

		Debug.Log("Slot Channel Count : " + tableList.bChannelCnt);
		spriteTitle.MakePixelPerfect();
		spriteMoney.MakePixelPerfect();
		_tableList = tableList;
	}

	// Index of the table suited to the player's account, or -1 when the account is below the minimum.
	private static int GetRecommendIndex(long account, long minimum, long low, long middle, long high)
	{
		// Example with the slot thresholds 1000, 500000, 5000000 and 50000000: an account of
		// 600000 passes the first two checks and is below 5000000, so it returns 1.
		if (account < minimum)
			return -1;
		if (account < low)
			return 0;
		if (account < middle)
			return 1;
		if (account < high)
			return 2;
		return 3;
	}

	private void SetFinished()
	{
		// At most four rows are filled, and rows beyond the channel count are left untouched. A
		// count of zero returns before the play-now button is hooked.
		int tableCount = _tableList.bChannelCnt > 4 ? 4 : _tableList.bChannelCnt;
		if (tableCount <= 0)
			return;

		for (int i = 0; i < tableCount; i++)
		{
			lCommonTable[i].GetComponent<UISprite>().spriteName = "gamelist_bar_bg_940";
			lCommonTable[i].SendMessage("SetTargetTable", _tableList.bChnnelInfo[i], SendMessageOptions.DontRequireReceiver);
		}

		long account = GlobalData.g_lTotAccount;
		// Game types not listed keep the previous iRecommend, which starts at 0.
		switch (LobbyManager.Instance.bGameType)
		{
			case 1:
				iRecommend = GetRecommendIndex(account, 10000L, 1000000L, 10000000L, 100000000L);
				break;
			case 51:
			case 52:
			case 62:
			case 11:
				iRecommend = GetRecommendIndex(account, 1000L, 500000L, 5000000L, 50000000L);
				break;
			case 63:
			case 64:
				iRecommend = GetRecommendIndex(account, 2000L, 1000000L, 10000000L, 100000000L);
				break;
		}

		// The index is clamped to the last filled row, so index 3 with two tables becomes 1. A
		// negative index hides the suited marker, and playNow falls back to row 0.
		if (iRecommend >= tableCount)
			iRecommend = tableCount - 1;
		if (iRecommend >= 0)
		{
			suited.gameObject.SetActive(true);
			suited.parent = lCommonTable[iRecommend].transform;
			suited.localPosition = new Vector3(-482f, 0f, 0f);
			lCommonTable[iRecommend].GetComponent<UISprite>().spriteName = "gamelist_bar_suited_bg_940";
		}
		else
		{
			iRecommend = 0;
			suited.gameObject.SetActive(false);
		}

		// playNow depends on iRecommend, so the button is hooked only after the recommendation is
		// set.
		EventDelegate.Add(playNowBt.onClick, new EventDelegate.Callback(playNow));
	}

	public void playNow()
	{
		lCommonTable[iRecommend].SendMessage("GoRoomIn");
	}

	public void CBApiGameRanking(JSONNode node)
	{
		// Parses big_win_money as a long and shows it with a dollar sign and comma grouping.
		labelBiggest.text = "$ " + Manager.Long2StrWithComma(long.Parse(node["big_win_money"].Value));
	}
}
