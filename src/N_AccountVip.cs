/*
 * Builds the VIP tab: the level sprites, a progress gauge, a table of every VIP level's bonuses
 * and a table comparing the current and next level. OnEnable asks the top menu for user profile
 * info, passing this object. onProfileInited is the public hook that builds everything through
 * initList. Both tables come from one row builder and are filled from VIP_DATA read through the
 * sqlite manager. The current table's daily chip and exp buttons post /VIPDailyBonusReceive, fade
 * out, and on success show a reward popup and clear the static flags that decide the buttons'
 * visibility.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class N_AccountVip : MonoBehaviour
{
	private bool isInited;

	public tk2dUIScrollableArea vipNowScrollArea;

	public tk2dUIScrollableArea vipAllScrollArea;

	public Transform vipNowBonusList;

	public Transform vipAllBonusList;

	public Transform listVipAllItem;

	public Transform listVipNowItem;

	private tk2dClippedSprite levelGage;

	public tk2dTextMesh expLabel;

	/// <summary>
	/// Indexed by bonus type with eight slots; only 0–3 and 5 hold rows, so slots 4, 6 and 7 stay
	/// null.
	/// </summary>
	private Transform[] vipAllListItems;

	private Transform[] vipNowListItems;

	public N_ObjChanger vipAllTitle;

	public SysFontText vipBonusTxt;

	public GameObject[] vipAllBackBt;

	public GameObject vipAllNextBt;

	private Transform dailyChipBonusBt;

	private Transform dailyExpBonusBt;

	/// <summary>
	/// Static, so the flags outlive this popup. They are read when the current table is built and
	/// cleared after a successful claim.
	/// </summary>
	public static bool isDailyChipBonus = false;

	public static bool isDailyExpBonus;

	/// <summary>
	/// Set through SetShowGameOpen and read in OnDestroy.
	/// </summary>
	private bool isShowGameOpen;

	private void Start()
	{
	}

	private void OnEnable()
	{
		// HideNewImage(4) runs on every enable, even when the tab is already built.
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(4);
		if (!this.isInited)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().getUserProfileInfo(base.gameObject);
		}
	}

	public void onProfileInited()
	{
		this.initList();
	}

	private void initList()
	{
		N_Utils.removeAllChild(this.vipNowBonusList);
		N_Utils.removeAllChild(this.vipAllBonusList);
		this.vipNowScrollArea.ContentLength = 0f;
		this.vipAllScrollArea.ContentLength = 0f;
		// Set before building, so later enables do not ask for profile info again.
		this.isInited = true;
		Transform topObjs = base.transform.Find("topObjs");
		Transform vipLvSpr = topObjs.Find("vipLvSpr");
		// The current sprite uses userVipLv + 1 and the next uses + 2, so level 0 shows popup_vip1
		// and popup_vip2.
		vipLvSpr.GetComponent<tk2dSprite>().SetSprite("popup_vip" + (GlobalData.userVipLv + 1));
		vipLvSpr.Find("vipNextLvSpr").GetComponent<tk2dSprite>().SetSprite("popup_vip" + (GlobalData.userVipLv + 2));
		this.levelGage = vipLvSpr.Find("gageBg").Find("levelGage").GetComponent<tk2dClippedSprite>();
		// Below level 9 the gauge is the fraction of the VIP span reached; for example, start 0,
		// target 10000 and g_lFPPoint 2500 give 0.25. From 9 up the gauge is full and the label
		// reads "- / -".
		if (GlobalData.userVipLv < 9)
		{
			this.levelGage.ClipRect = new Rect(0f, 0f, (float)((double)(GlobalData.g_lFPPoint - ClientInfo.Instance.vipStartPoint) / (double)(ClientInfo.Instance.vipTargetPoint - ClientInfo.Instance.vipStartPoint)), 1f);
			this.expLabel.text = GameManager.Instance.ToStringMoney((GlobalData.g_lFPPoint - ClientInfo.Instance.vipStartPoint) / 1000L, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY) + " / " + GameManager.Instance.ToStringMoney((ClientInfo.Instance.vipTargetPoint - ClientInfo.Instance.vipStartPoint + 1L) / 1000L, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
		else
		{
			this.levelGage.ClipRect = new Rect(0f, 0f, 1f, 1f);
			this.expLabel.text = "- / -";
		}
		// Quests 93 and 94 are checked with 1 once the level is at least 1 and 2.
		if (GlobalData.userVipLv >= 1)
		{
			QuestManager.Instance.CheckCompleteQuest(93, 1);
		}
		if (GlobalData.userVipLv >= 2)
		{
			QuestManager.Instance.CheckCompleteQuest(94, 1);
		}
		this.makeAllVipList();
		this.makeNowVipList();
	}

	private void makeAllVipList()
	{
		this.insertVipAllItem(this.vipAllBonusList);
	}

	private void makeNowVipList()
	{
		this.insertNowLvItem(this.vipNowBonusList);
	}

	/// <summary>
	/// Reads VIP_DATA for p_vipLv + 1. Levels 0–4 fill lowLvObj/vipTxt0–4 and levels 5–9 fill
	/// highLvObj/vipTxt(p_vipLv − 5); level 7, for example, writes highLvObj/vipTxt2 with level 8
	/// data. The exp bonus is divided by 1000 and the share ratio by 100; row 4 gets nothing.
	/// </summary>
	private void insertVipBonusData(Transform[] p_listItems, int p_vipLv)
	{
		VIP_DATA vipData = AndroidManager.Instance.sqlitemanager.GetVipData(p_vipLv + 1);
		if (p_vipLv < 5)
		{
			p_listItems[0].Find("lowLvObj").Find("vipTxt" + p_vipLv).GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(vipData.daily_chip_bonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			p_listItems[1].Find("lowLvObj").Find("vipTxt" + p_vipLv).GetComponent<tk2dTextMesh>().text = "EXP " + GameManager.Instance.ToStringMoney(vipData.daily_level_bonus / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
			p_listItems[2].Find("lowLvObj").Find("vipTxt" + p_vipLv).GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(vipData.payment_level_bonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			p_listItems[3].Find("lowLvObj").Find("vipTxt" + p_vipLv).GetComponent<tk2dTextMesh>().text = "X " + vipData.share_bonus_ratio / 100;
			p_listItems[5].Find("lowLvObj").Find("vipTxt" + p_vipLv).GetComponent<tk2dTextMesh>().text = "+ " + vipData.quest_bonus_ratio + "%";
		}
		else
		{
			p_listItems[0].Find("highLvObj").Find("vipTxt" + (p_vipLv - 5)).GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(vipData.daily_chip_bonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			p_listItems[1].Find("highLvObj").Find("vipTxt" + (p_vipLv - 5)).GetComponent<tk2dTextMesh>().text = "EXP " + GameManager.Instance.ToStringMoney(vipData.daily_level_bonus / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
			p_listItems[2].Find("highLvObj").Find("vipTxt" + (p_vipLv - 5)).GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(vipData.payment_level_bonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			p_listItems[3].Find("highLvObj").Find("vipTxt" + (p_vipLv - 5)).GetComponent<tk2dTextMesh>().text = "X " + vipData.share_bonus_ratio / 100;
			p_listItems[5].Find("highLvObj").Find("vipTxt" + (p_vipLv - 5)).GetComponent<tk2dTextMesh>().text = "+ " + vipData.quest_bonus_ratio + "%";
		}
	}

	/// <summary>
	/// Makes rows for indices 0–5 but skips 4; index 5 moves up to position 4, giving five rows 73
	/// units apart. Each name comes from STRING_VIP_BONUS_NAMES at the unshifted index, and each
	/// row is stored at that index.
	/// </summary>
	private Transform[] insertVipBonusItem(Transform p_parent, Transform p_listItemPre, Vector3 firstPos)
	{
		Transform[] rows = new Transform[8];
		for (int i = 0; i < 6; i++)
		{
			if (i != 4)
			{
				Transform row = UnityEngine.Object.Instantiate(p_listItemPre) as Transform;
				row.parent = p_parent;
				row.localScale = Vector3.one;
				int rowIndex = i;
				if (rowIndex > 4)
				{
					rowIndex = i - 1;
				}
				row.localPosition = firstPos + Vector3.down * 73f * (float)rowIndex;
				row.Find("giftName").GetComponent<SysFontText>().Text = StringPack.STRING_VIP_BONUS_NAMES[i];
				rows[i] = row;
			}
		}
		return rows;
	}

	private void insertVipAllItem(Transform p_parent)
	{
		this.vipBonusTxt.Text = StringPack.STRING_VIP_BONUS_TXT;
		this.vipAllListItems = this.insertVipBonusItem(p_parent, this.listVipAllItem, Vector3.zero);
		// 365 is five rows of 73.
		this.vipAllScrollArea.ContentLength = 365f;
		// Fills one column per level for levels 0 through 9; the low and high pages each hold
		// five.
		for (int i = 0; i < 10; i++)
		{
			this.insertVipBonusData(this.vipAllListItems, i);
		}
		this.showLowLvObj();
	}

	public void showLowLvObj()
	{
		// The null check skips the unused slots. Page 0 shows levels 0–4, the next button is shown
		// and the back buttons get index 0.
		for (int i = 0; i < this.vipAllListItems.Length; i++)
		{
			if (this.vipAllListItems[i] != null)
			{
				this.vipAllListItems[i].GetComponent<N_ObjChanger>().setObj(0);
			}
		}
		this.vipAllTitle.setObj(0);
		this.vipAllNextBt.SetActive(true);
		N_Utils.setObjActiveInArr(this.vipAllBackBt, 0);
	}

	private void showVipNow()
	{
		// Sends clickVipNow up to the object two levels above.
		base.transform.parent.parent.SendMessage("clickVipNow");
	}

	public void showHighLvObj()
	{
		for (int i = 0; i < this.vipAllListItems.Length; i++)
		{
			if (this.vipAllListItems[i] != null)
			{
				// Page 1 shows levels 5–9; the next button is hidden and the back buttons get
				// index 1.
				this.vipAllListItems[i].GetComponent<N_ObjChanger>().setObj(1);
			}
		}
		this.vipAllTitle.setObj(1);
		N_Utils.setObjActiveInArr(this.vipAllBackBt, 1);
		this.vipAllNextBt.SetActive(false);
	}

	private void insertNowLvItem(Transform p_parent)
	{
		this.vipNowListItems = this.insertVipBonusItem(p_parent, this.listVipNowItem, Vector3.zero);
		this.vipNowScrollArea.ContentLength = 365f;
		this.insertVipBonusNowData(this.vipNowListItems, GlobalData.userVipLv);
	}

	/// <summary>
	/// Column 0 is the current level and column 1 the next, each using VIP_DATA for p_vipLv + 1 +
	/// i. A column past level 9 shows dashes; for example, at userVipLv 9, column 1 shows "-".
	/// </summary>
	private void insertVipBonusNowData(Transform[] p_listItems, int p_vipLv)
	{
		this.dailyChipBonusBt = p_listItems[0].Find("bonusBt");
		this.dailyExpBonusBt = p_listItems[1].Find("bonusBt");
		for (int i = 0; i < 2; i++)
		{
			VIP_DATA vipData = AndroidManager.Instance.sqlitemanager.GetVipData(p_vipLv + 1 + i);
			if (p_vipLv + i > 9)
			{
				p_listItems[0].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "-";
				p_listItems[1].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "-";
				p_listItems[2].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "-";
				p_listItems[3].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "-";
				p_listItems[5].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "-";
			}
			else
			{
				p_listItems[0].Find("vipTxt" + i).GetComponent<SysFontText>().Text = GameManager.Instance.ToStringMoney(vipData.daily_chip_bonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
				p_listItems[1].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "EXP " + GameManager.Instance.ToStringMoney(vipData.daily_level_bonus / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
				p_listItems[2].Find("vipTxt" + i).GetComponent<SysFontText>().Text = GameManager.Instance.ToStringMoney(vipData.payment_level_bonus, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
				p_listItems[3].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "X " + vipData.share_bonus_ratio / 100;
				p_listItems[5].Find("vipTxt" + i).GetComponent<SysFontText>().Text = "+ " + vipData.quest_bonus_ratio + "%";
			}
		}
		// Visibility follows the static flags. Clicks are routed here by method name to
		// getDailyChipBonus and getDailyExpBonus.
		this.dailyChipBonusBt.gameObject.SetActive(N_AccountVip.isDailyChipBonus);
		this.dailyExpBonusBt.gameObject.SetActive(N_AccountVip.isDailyExpBonus);
		this.dailyChipBonusBt.GetComponent<tk2dUIItem>().sendMessageTarget = base.gameObject;
		this.dailyChipBonusBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "getDailyChipBonus";
		this.dailyExpBonusBt.GetComponent<tk2dUIItem>().sendMessageTarget = base.gameObject;
		this.dailyExpBonusBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "getDailyExpBonus";
	}

	private IEnumerator btActiveInterval()
	{
		yield return 0;
	}

	/// <summary>
	/// The button fades out at once, before the reply; fadeOutButton disables its collider first,
	/// so a second tap cannot start another request.
	/// </summary>
	public void getDailyChipBonus()
	{
		base.StartCoroutine(this.fadeOutButton(this.dailyChipBonusBt.GetComponent<tk2dUIItem>()));
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/VIPDailyBonusReceive").SetParam(delegate(MGASClient.MGASElement el)
		{
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
			{
				return false;
			}
			// Chips are claimed with reward_type 1 and exp with 2. Both send usn and login_token
			// as body parameters.
			el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("reward_type", 1);
			return true;
		}).SetCallback(new MGASClient.MGASCallback(this.ApiVIPDailyBonusReceiveChipCallback)));
	}

	private void ApiVIPDailyBonusReceiveChipCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log(string.Format("dailyChipBonusResult => {0}", text));
			SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(text);
			if (root == null)
			{
				return;
			}
			// Only PROC_STAT "00" shows the popup with REWARD_CNT and clears the flag; any other
			// outcome shows nothing.
			if ("00".Equals(root["Result"]["PROC_STAT"].Value))
			{
				GameObject rewardPop = PopupManager.Instance.createRewardPop();
				rewardPop.GetComponent<N_RewardPop>().setReward(StringPack.STRING_DAILY_CHIPS_BONUS_GET, root["List"]["REWARD_CNT"].AsLong, true);
				N_AccountVip.isDailyChipBonus = false;
			}
		}
	}

	/// <summary>
	/// Removes any TweenScale so it cannot fight the new tween. The button then scales to double
	/// size over 0.5 s while its background fades, and is deactivated after the same 0.5 s wait.
	/// </summary>
	private IEnumerator fadeOutButton(tk2dUIItem p_button)
	{
		p_button.GetComponent<BoxCollider>().enabled = false;
		UnityEngine.Object.Destroy(p_button.GetComponent<TweenScale>());
		HotweenAnimation.ScaleTo(p_button.transform, Vector3.one * 2f, 0f, 0.5f, (EaseType)31, null);
		p_button.transform.Find("Background").GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(0.5f, 0f);
		yield return new WaitForSeconds(0.5f);
		p_button.gameObject.SetActive(false);
		yield return 0;
	}

	public void getDailyExpBonus()
	{
		base.StartCoroutine(this.fadeOutButton(this.dailyExpBonusBt.GetComponent<tk2dUIItem>()));
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/VIPDailyBonusReceive").SetParam(delegate(MGASClient.MGASElement el)
		{
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
			{
				return false;
			}
			el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("reward_type", 2);
			return true;
		}).SetCallback(new MGASClient.MGASCallback(this.ApiVIPDailyBonusReceiveExpCallback)));
	}

	private void ApiVIPDailyBonusReceiveExpCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log(string.Format("dailyExpBonusResult => {0}", text));
			SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(text);
			if (root == null)
			{
				return;
			}
			if ("00".Equals(root["Result"]["PROC_STAT"].Value))
			{
				GameObject rewardPop = PopupManager.Instance.createRewardPop();
				// The exp amount is divided by 1000 as in the other EXP labels. The popup also
				// gets the new level point, the level-up and VIP level-up flags, this component
				// and the level-up bonus money.
				rewardPop.GetComponent<N_RewardPop>().setReward(StringPack.STRING_DAILY_EXP_BONUS_GET, root["List"]["REWARD_CNT"].AsLong / 1000L, false, root["List"]["USER_LEVEL_POINT"].AsLong, root["List"]["LEVEL_UP_YN"].AsBool, root["List"]["VIP_LEVELUP_YN"].AsBool, this, root["List"]["LEVELUP_BONUS_MONEY"].AsLong);
				N_AccountVip.isDailyExpBonus = false;
			}
		}
	}

	public void SetShowGameOpen(bool b)
	{
		this.isShowGameOpen = b;
	}

	/// <summary>
	/// Only in the casino lobby: the lobby's game-open effect plays if SetShowGameOpen(true) was
	/// called, and the flag is then reset.
	/// </summary>
	private void OnDestroy()
	{
		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
		{
			if (this.isShowGameOpen)
			{
				UnityEngine.Object.FindObjectOfType<N_LobbyManager>().showOpenGameEff();
			}
			this.isShowGameOpen = false;
		}
	}
}
