/*
 * Drives one row of a quest popup, with the row's state shared through its private fields.
 * SetQuest fills the title, text, progress gauge, reward labels and game button from a QuestList.
 * A receive click sends one reward request through QuestManager; its callback parses the JSON
 * reply, builds a RewardData, forwards it to the quest window and reward popup, then animates the
 * button away. RefreshQuest queues the linked follow-up quest and asks QuestManager to reload,
 * after which OnUpdateQuestList redraws this row for that quest. The game button goes to
 * moveOtherGame, which checks lobby support and the level limit before starting a scene load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using SimpleJSON;
using UnityEngine;

public class N_QuestPopItem : MonoBehaviour
{
	public Transform gameBt;

	public tk2dTextMesh questName;

	public SysFontText titleTxt;

	public SysFontText questTxt;

	public tk2dTextMesh rewardTxt;

	public tk2dTextMesh rewardBonusTxt;

	public tk2dTextMesh gageTxt;

	public tk2dClippedSprite gageSpr;

	/// <summary>
	/// Reward-state objects: index 0 holds the tk2dUIItem receive button that fadeOutButton
	/// animates, and index 1 is switched on once that animation ends.
	/// </summary>
	public GameObject[] rewardDisplayObjs;

	public GameObject newIcon;

	public N_QuestPopup questPop;

	public GameObject playSpr;

	private string qName = string.Empty;

	/// <summary>
	/// Quest number this row shows; it is sent with the reward request and compared against
	/// RewardData.all_quest_seq in UpdateItem.
	/// </summary>
	private int questNum;

	/// <summary>
	/// Target count kept from SetQuest so UpdateItem can redraw the gauge without the QuestList.
	/// </summary>
	private int qlComCnt;

	/// <summary>
	/// Quest that OnUpdateQuestList redraws into this row, chosen by RefreshQuest from the linked
	/// field.
	/// </summary>
	private int nextQuestNum;

	private bool bComplete;

	/// <summary>
	/// Set on the first receive click so repeated taps send only one request; cleared when the
	/// server reply reports a failure or UpdateItem resets the row.
	/// </summary>
	private bool bReqReceiveReward;

	/// <summary>
	/// Game type of the button, written by initGameBt and re-read from the button name in
	/// moveOtherGame.
	/// </summary>
	private byte bGameType;

	/// <summary>
	/// Set once a scene load has started, so later taps on the game button return at once.
	/// </summary>
	private bool nowMovingOtherGame;

	private int tCoinObjId;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetQuest(QuestList ql)
	{
		initGameBt((byte)ql.iGameType);
		titleTxt.Text = ql.sQuestName;
		questTxt.Text = ql.sQuestContents.Replace("$%", "\n");
		gageTxt.text = string.Format("{0:N0}", ql.iAchieveCnt) + " / " + string.Format("{0:N0}", ql.iCompleteCnt);
		// The gauge width is the achieved share of the target, e.g. 3 of 10 gives a clip width of
		// 0.3.
		gageSpr.ClipRect = new Rect(0f, 0f, (float)ql.iAchieveCnt / (float)ql.iCompleteCnt, 1f);
		qlComCnt = ql.iCompleteCnt;
		bComplete = ql.bComplete;
		questNum = ql.iQuestNum;
		if (ql.bComplete)
		{
			// Completed quests drop their stored new-icon key so the marker starts fresh if the
			// number reappears.
			PlayerPrefs.DeleteKey("Quest New Icon " + ql.iQuestNum);
			N_Utils.setObjActiveInArr(rewardDisplayObjs, 0);
		}
		else
		{
			N_Utils.setObjActiveInArr(rewardDisplayObjs, 1);
			// The key is created with value 0 the first time an open quest is seen;
			// OnUpdateQuestList writes 1 for the follow-up quest.
			if (PlayerPrefs.HasKey("Quest New Icon " + ql.iQuestNum))
			{
				if (PlayerPrefs.GetInt("Quest New Icon " + ql.iQuestNum) != 0)
				{
					newIcon.SetActive(false);
				}
			}
			else
			{
				PlayerPrefs.SetInt("Quest New Icon " + ql.iQuestNum, 0);
			}
		}
		// This runs on every path, so the icon ends hidden whatever the branches above decided;
		// they only maintain the stored key.
		newIcon.SetActive(false);
		float aTC_RATIO = 0f;
		// The bonus table is read at the VIP level plus one.
		aTC_RATIO = AndroidManager.Instance.sqlitemanager.GetVIPQuestBonusRatio(GlobalData.userVipLv + 1);
		if (ql.iRewardType == 1)
		{
			rewardTxt.text = string.Format("$ {0:#,###0}", ql.iRewardCnt);
			// Bonus is a percentage of the base reward, e.g. 1000 with a ratio of 15 prints "+ $
			// 150"; the format rounds the float to a whole number.
			rewardBonusTxt.text = string.Format("+ $ {0:#,###0}", ql.iRewardCnt * aTC_RATIO / 100f);
		}
		else if (ql.iRewardType == 2)
		{
			rewardTxt.text = string.Format("EXP {0:#,###0}", ql.iRewardCnt);
			rewardBonusTxt.text = string.Format("+ EXP {0:#,###0}", ql.iRewardCnt * aTC_RATIO / 100f);
		}
		else
		{
			rewardTxt.text = string.Empty;
			rewardBonusTxt.text = string.Empty;
		}
	}

	public void OnClickReceiveReward()
	{
		if (!bReqReceiveReward)
		{
			bReqReceiveReward = true;
			ReqReceiveReward();
		}
	}

	private void ReqReceiveReward()
	{
		Debug.LogWarning("questNum - " + questNum);
		QuestManager.Instance.ReqQuestReward(questNum, CBApiQuestReward);
	}

	private void CBApiQuestReward(MGASClient.RESULT result, string text)
	{
		Debug.LogWarning(result.ToString());
		Debug.LogWarning(text);
		if (result != 0)
		{
			return;
		}
		// Any nonzero result or unparsable body returns here with bReqReceiveReward still set.
		JSONNode root = JSON.Parse(text);
		if (root == null)
		{
			return;
		}
		string procStat = string.Empty;
		JSONNode procStatNode = root["Result"]["PROC_STAT"];
		if (procStatNode != null)
		{
			procStat = procStatNode.Value;
		}
		Debug.Log(string.Format("CBApiQuestComplete 결과 에러코드 => {0} ", procStat));
		Debug.Log("CBApiQuestReward " + text);
		if (procStat.Equals("00"))
		{
			JSONNode listNode = root["List"];
			if (listNode != null)
			{
				QuestManager.RewardData rewardData = new QuestManager.RewardData();
				rewardData.ql = QuestManager.Instance.FindQuestQuestNum(questNum);
				rewardData.reward_type = listNode["REWARD_TYPE"].AsInt;
				rewardData.reward_cnt = listNode["REWARD_CNT"].AsInt;
				if (rewardData.reward_type == 2)
				{
					// EXP arrives scaled up by 1000 and is cut with integer division, e.g. 25000
					// becomes 25 and 999 becomes 0.
					rewardData.reward_cnt /= 1000;
				}
				rewardData.next_quest = listNode["NEXT_QUEST"].AsInt;
				rewardData.levelup_yn = listNode["LEVELUP_YN"].AsBool;
				rewardData.user_level = listNode["USER_LEVEL"].AsInt;
				rewardData.vip_level = listNode["VIP_LEVEL"].AsInt;
				rewardData.levelup_bonus = listNode["LEVELUP_BONUS"].AsInt;
				rewardData.level_point = listNode["LEVEL_POINT"].AsLong;
				if (listNode["SHARE_AUTH_KEY"] != null && !string.IsNullOrEmpty(listNode["SHARE_AUTH_KEY"].Value))
				{
					rewardData.share_auth_key = listNode["SHARE_AUTH_KEY"].Value;
				}
				else
				{
					rewardData.share_auth_key = null;
				}
				rewardData.all_quest_seq = listNode["ALL_QUEST_SEQ"].AsInt;
				rewardData.all_complete_cnt = listNode["ALL_COMPLETE_CNT"].AsInt;
				rewardData.nQI = this;
				// A positive all_quest_seq names a quest whose progress this reward changed; both
				// branches pass the data to the open quest window, and only a remaining count of 0
				// first reports that quest to CheckCompleteQuest.
				if (rewardData.all_quest_seq > 0)
				{
					if (rewardData.all_complete_cnt == 0)
					{
						QuestManager.Instance.CheckCompleteQuest(rewardData.all_quest_seq, 1);
						GameObject questWindow = PopupManager.Instance.FindQuestWindow();
						if (questWindow != null)
						{
							questWindow.SendMessage("UpdateQuestItem", rewardData);
						}
					}
					else
					{
						GameObject questWindow2 = PopupManager.Instance.FindQuestWindow();
						if (questWindow2 != null)
						{
							questWindow2.SendMessage("UpdateQuestItem", rewardData);
						}
					}
				}
				PopupManager.Instance.ShowQuestReward(rewardData);
				// The popup is shown before the button animation starts, and element 0 must carry
				// a tk2dUIItem for this call.
				StartCoroutine(fadeOutButton(rewardDisplayObjs[0].GetComponent<tk2dUIItem>()));
			}
		}
		else
		{
			// On a failing PROC_STAT the receive button is restored and the guard cleared so the
			// player can retry.
			N_Utils.setObjActiveInArr(rewardDisplayObjs, 0);
			bReqReceiveReward = false;
		}
	}

	public void RefreshQuest()
	{
		QuestList questList = QuestManager.Instance.FindQuestQuestNum(questNum);
		// A negative link ends the chain and tells the popup to refresh; 0 repeats the same quest
		// number and a positive value is the follow-up quest.
		if (questList.linked >= 0)
		{
			nextQuestNum = ((questList.linked != 0) ? questList.linked : questNum);
			QuestManager.Instance.nextQuestNumArr.Add(nextQuestNum);
			// The row's GameObject is handed to the reload so the reply can reach this row.
			QuestManager.Instance.RecvQuestList(base.gameObject);
		}
		else
		{
			questPop.UpdateAfterReward(false);
		}
	}

	public void OnUpdateQuestList()
	{
		int questCount = QuestManager.Instance.QuestCount;
		bool anyComplete = false;
		for (int i = 0; i < questCount; i++)
		{
			// Quests are looked up by index from 1 through QuestCount, and missing entries are
			// skipped.
			QuestList questList = QuestManager.Instance.FindQuestIndex(i + 1);
			if (questList == null)
			{
				continue;
			}
			if (questList.iQuestNum == nextQuestNum)
			{
				// Writing 1 before SetQuest marks the follow-up quest as already seen for
				// SetQuest's key check.
				PlayerPrefs.SetInt("Quest New Icon " + questList.iQuestNum, 1);
				SetQuest(questList);
			}
			if (questList.bComplete)
			{
				anyComplete = true;
			}
		}
		if (anyComplete)
		{
			// Slot 0 of the top menu's new marker mirrors whether any quest in the list is
			// complete.
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(0);
		}
		else
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(0);
		}
		questPop.CheckCompleteIcon();
	}

	private IEnumerator fadeOutButton(tk2dUIItem p_button)
	{
		// The collider is switched off first so the button can't be tapped again during the 0.5
		// second scale and fade.
		p_button.GetComponent<BoxCollider>().enabled = false;
		HotweenAnimation.ScaleTo(p_button.transform, Vector3.one * 2f, 0f, 0.5f, EaseType.AnimationCurve, null);
		p_button.transform.Find("Background").GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(0.5f, 0f);
		yield return new WaitForSeconds(0.5f);
		p_button.gameObject.SetActive(false);
		// One frame passes after hiding the button before the element at index 1 is shown.
		yield return 0;
		rewardDisplayObjs[1].SetActive(true);
	}

	public bool UpdateItem(QuestManager.RewardData data)
	{
		// Only the row whose quest equals all_quest_seq reacts; the true or false result tells the
		// caller whether this row matched.
		if (questNum == data.all_quest_seq)
		{
			Debug.Log("UpdateItem ");
			int all_complete_cnt = data.all_complete_cnt;
			// all_complete_cnt is treated as the remaining count, e.g. a target of 5 with 2
			// remaining shows "3 / 5" and a 0.6 gauge.
			gageTxt.text = string.Format("{0:N0}", qlComCnt - all_complete_cnt) + " / " + string.Format("{0:N0}", qlComCnt);
			gageSpr.ClipRect = new Rect(0f, 0f, (float)(qlComCnt - all_complete_cnt) / (float)qlComCnt, 1f);
			// This holds only when the remaining count is 0, and then the row switches to its
			// completed state.
			if (qlComCnt - all_complete_cnt == qlComCnt)
			{
				newIcon.gameObject.SetActive(false);
				N_Utils.setObjActiveInArr(rewardDisplayObjs, 0);
				bReqReceiveReward = false;
				bComplete = true;
			}
			return true;
		}
		return false;
	}

	private void initGameBt(byte p_gameNum)
	{
		bGameType = p_gameNum;
		// The game type is kept in the button's name, which moveOtherGame parses back with
		// byte.Parse.
		gameBt.name = p_gameNum.ToString();
		// A nonzero type the lobby doesn't list gets the "quest_update" sprite with the level and
		// download markers hidden.
		if (N_LobbyManager.getLobbyGameIndexByGameType(p_gameNum) == -1 && p_gameNum > 0)
		{
			gameBt.GetComponent<tk2dSprite>().SetSprite("quest_update");
			gameBt.Find("levelLimit").gameObject.SetActive(false);
			gameBt.Find("downSpr").gameObject.SetActive(false);
		}
		else
		{
			checkUserLvLimit(gameBt, p_gameNum);
			gameBt.GetComponent<tk2dSprite>().SetSprite(GetQuestIconName(p_gameNum));
		}
	}

	private bool checkUserLvLimit(Transform p_item, byte p_gameType)
	{
		// Without condition data nothing is changed and the markers keep their previous state.
		if (N_GData.instance.gameOpenConditionByUserLv == null)
		{
			return false;
		}
		if (p_gameType == 0)
		{
			gameBt.Find("levelLimit").gameObject.SetActive(false);
			gameBt.Find("downSpr").gameObject.SetActive(false);
			return false;
		}
		foreach (JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
		{
			// The first entry for this game whose required level is above the player's level shows
			// that level, greys the button to 0.6 and returns true.
			if (item["gameType"].AsInt == p_gameType && GlobalData.g_bLevel < item["usrLv"].AsInt)
			{
				p_item.Find("levelLimit").gameObject.SetActive(true);
				p_item.Find("levelLimit/lv").GetComponent<tk2dTextMesh>().text = item["usrLv"].Value;
				p_item.Find("downSpr").gameObject.SetActive(false);
				p_item.GetComponent<tk2dSprite>().color = new Color(0.6f, 0.6f, 0.6f);
				return true;
			}
			// This runs for every entry that doesn't lock the game, so the marker ends hidden when
			// the loop finishes.
			p_item.Find("levelLimit").gameObject.SetActive(false);
		}
		// A cached scene shows the play marker; otherwise the download marker appears with its
		// radial progress reset to 0.
		if (SceneManager.Instance.IsCachedScene(p_gameType))
		{
			playSpr.SetActive(true);
			p_item.Find("downSpr").gameObject.SetActive(false);
		}
		else
		{
			p_item.Find("downSpr").gameObject.SetActive(true);
			p_item.Find("downSpr").GetComponent<tk2dRadialSprite>().Value = 0f;
		}
		return false;
	}

	public void moveOtherGame(tk2dUIItem p_item)
	{
		if (nowMovingOtherGame)
		{
			return;
		}
		bGameType = byte.Parse(p_item.name);
		if (bGameType == 0)
		{
			return;
		}
		int lobbyGameIndexByGameType = N_LobbyManager.getLobbyGameIndexByGameType(bGameType);
		if (lobbyGameIndexByGameType == -1)
		{
			// A game the lobby doesn't list closes the quest popup and shows the client update
			// message.
			CPopupManager.Instance.FindQuestWindow().GetComponent<N_QuestPopup>().closePop();
			CPopupManager.Instance.showClientUpdateMsg();
		}
		else if (p_item.transform.Find("levelLimit").gameObject.activeSelf)
		{
			CPopupManager.Instance.ShowToastMsg(string.Format(StringPack.STRING_LOW_USER_LEVEL, p_item.transform.Find("levelLimit/lv").GetComponent<tk2dTextMesh>().text), 1f, 0);
		}
		else
		{
			// The load reports back to this GameObject through the method name "gameDownCallBack"
			// and uses the download marker as its progress display.
			SceneManager.Instance.StartInGameSceneWithLoadFromCacheOrDownload(bGameType, base.gameObject, "gameDownCallBack", gameBt.Find("downSpr").GetComponent<tk2dRadialSprite>());
			nowMovingOtherGame = true;
		}
	}

	public void gameDownCallBack()
	{
	}

	public void getGameBlindList()
	{
		// Hands the stored game type to the quest popup's moveToGame.
		CPopupManager.Instance.FindQuestWindow().GetComponent<N_QuestPopup>().moveToGame(bGameType);
	}

	private void requestAssetDownGift()
	{
		int lobbyGameIndexByGameType = N_LobbyManager.getLobbyGameIndexByGameType(bGameType);
		// When the lobby index is known and still owes a download reward, that index is stored in
		// tCoinObjId and a /GameDownloadInfo request is queued.
		if (lobbyGameIndexByGameType != -1 && N_LobbyManager.getIsHaveDownReward(lobbyGameIndexByGameType))
		{
			tCoinObjId = lobbyGameIndexByGameType;
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/GameDownloadInfo").SetParam(delegate(MGASClient.MGASElement el)
			{
				// The parameter callback returns false without adding body values when there is no
				// user number or login token.
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("game_type", bGameType);
				return true;
			}).SetCallback(ApiGameDownloadInfoCallback));
		}
		else
		{
			// This clears the flag at the index kept in tCoinObjId by an earlier request.
			N_LobbyManager.isHaveDownReward[tCoinObjId] = false;
		}
	}

	private void ApiGameDownloadInfoCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log(string.Format("gameDownGiftResult => {0}", text));
			JSONNode root = JSON.Parse(text);
			if (root == null)
			{
				return;
			}
			switch (root["PROC_STAT"].Value)
			{
			// Only a PROC_STAT of "00" clears the stored download-reward flag; other codes leave
			// it set.
			case "00":
				N_LobbyManager.isHaveDownReward[tCoinObjId] = false;
				break;
			}
		}
	}

	public static string GetQuestIconName(int gameType)
	{
		// Maps a game type to its quest sprite name; any type not listed, including 0, gets
		// "quest_common".
		switch ((MD_CLIENTTYPE_ID)gameType)
		{
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HO:
			return "quest_table_holdem";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_QHO:
			return "quest_table_quickholdem";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BC:
			return "quest_table_baccarat";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SICBO:
			return "quest_table_sicbo";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ROULETTE:
			return "quest_table_roulette";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BJ:
			return "quest_table_blackjack";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_CLASSIC_SLOT:
			return "quest_slot_classic";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HERO_SLOT:
			return "quest_slot_hero";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SOCIAL_SLOT:
			return "quest_slot_social";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ZOOPANG_SLOT:
			return "quest_slot_pang";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL65:
			return "quest_slot_eq";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL66:
			return "quest_slot_pirate";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL67:
			return "quest_slot_western";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL68:
			return "quest_slot_galaxy";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL69:
			return "quest_slot_candy";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL70:
			return "quest_slot_trickortreat";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL71:
			return "quest_slot_bb";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL72:
			return "quest_slot_maya";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BG:
			return "quest_table_bingo";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL73:
			return "quest_slot_df";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL74:
			return "quest_slot_gd";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL75:
			return "quest_slot_wj";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL76:
			return "quest_slot_jw";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL77:
			return "quest_slot_slugger";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL78:
			return "quest_slot_jack";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL79:
			return "quest_slot_sea";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL80:
			return "quest_slot_wa";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL81:
			return "quest_slot_panda";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL82:
			return "quest_slot_alice";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL83:
			return "quest_slot_fsb";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL84:
			return "quest_slot_cosmic";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL85:
			return "quest_slot_derby";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL86:
			return "quest_slot_zeus";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL87:
			return "quest_slot_kitties";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL88:
			return "quest_slot_blazing";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_VP:
			return "quest_table_video";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL89:
			return "quest_slot_sollevia";
		case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL90:
			return "quest_slot_fortune";
		default:
			return "quest_common";
		}
	}
}
