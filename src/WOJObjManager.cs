/*
 * Drives the slot screen's bottom controls: the bet tabs, bet and total-bet labels, spin button
 * animation states, auto-spin list, result panels and the slide transitions between the reels and
 * the double-up bar. It finds WOJManager and WOJRillManager in Awake, and most methods read option
 * data through them or send clicks back to them. The bet chips, the selected tab and the player
 * level together decide the shown bet and the stored total bet. NAllUIHide and NAllUIShow run
 * timed coroutines that move the slot UI and the double-up bar in opposite directions, so the two
 * calls are meant to pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine;
using Spine.Unity;
using UnityEngine;

public class WOJObjManager : MonoBehaviour
{
	// setSpinBt states: 1 spin_disable, 2 skip_idle
	public const int SPIN_BTN_STATE_SKIP = 2;

	public static class BT_STATE
	{
		public const int NOT_SPINABLE = 1;
		public const int STOPABLE = 2;
	}

	private WOJManager wwManager;

	private WOJRillManager wwRillManager;

	public SkeletonAnimation doubleUpBt;

	public tk2dSprite doubleUpBtSprite;

	public N_SocialTimer socialTimer;

	public tk2dTextMesh socialTablePointTxt;

	private long _socialTablePoint;

	public SkeletonAnimation betBtAni;

	public tk2dSprite betBtSprite;

	public long[] n64BetChip;

	public tk2dTextMesh betChipLabel;

	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

	public tk2dTextMesh lineLabel;

	public tk2dTextMesh totalbet;

	private long tTotalbet;

	public tk2dTextMesh freeSpinCntTxt;

	public BoxCollider colliderBtnAutoSpin;

	public SkeletonAnimation spinBtn;

	public tk2dUIToggleButtonGroup betTabObjs;

	public GameObject payTable;

	public GameObject socialGuide;

	public int[] autoSpinCnts;

	public Transform[] autoSpinListItems;

	public GameObject autoSpinList;

	public Transform youHaveFreeSpinObj;

	public Transform freeSpinResult;

	public Transform bonugGameResult;

	public Transform bottomCommonUIObj;

	public Transform bottomUIObj;

	public Transform backObj1;

	public Transform slotUIObj;

	public Transform userUIObj;

	public Transform slotBgObj;

	public Transform doubleUpObj;

	public Transform characterUIObj;

	public Vector3 firstBottomUIPos;

	public Vector3 firstBottomCommonUIPos;

	public Vector3 bottomDoubleupFirstPos;

	public Vector3 bonusBottomDoubleupFirstPos;

	private Vector3 firstSlotUIPos;

	private Vector3 firstUserUIPos;

	/// <summary>
	/// Lookups must run before initToggleBts, because it routes the tab clicks to wwManager's
	/// GameObject.
	/// </summary>
	private void Awake()
	{
		wwManager = UnityEngine.Object.FindObjectOfType<WOJManager>();
		wwRillManager = UnityEngine.Object.FindObjectOfType<WOJRillManager>();
		doubleUpBtSprite.SetSprite("wj_bt_doubleup_disable");
		initToggleBts();
	}

	/// <summary>
	/// Stores the starting local positions that the transition coroutines use, then parks the
	/// double-up bar 1200 units right of its start position until a hide transition brings it in.
	/// </summary>
	private void Start()
	{
		StartCoroutine(waitForOneFrame());
		bottomDoubleupFirstPos = wwManager.doubleUpObj.doubleupBottomObj.localPosition;
		bonusBottomDoubleupFirstPos = wwManager.bonusGameObj.bottomBtns.transform.localPosition;
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstBottomCommonUIPos = bottomCommonUIObj.localPosition;
		wwManager.doubleUpObj.doubleupBottomObj.localPosition = new Vector3(bottomDoubleupFirstPos.x + 1200f, bottomDoubleupFirstPos.y, bottomDoubleupFirstPos.z);
	}

	/// <summary>
	/// Waits one frame before setting the idle spin animation, so it runs after the Start calls of
	/// the scene's other objects.
	/// </summary>
	private IEnumerator waitForOneFrame()
	{
		yield return 0;
		setSpinBt(0);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Each of the four bet tabs sends "onSelectBetTap" to the WOJManager object, and its chip
	/// label is cached in chipLabels for setBetChips.
	/// </summary>
	private void initToggleBts()
	{
		for (int i = 0; i < 4; i++)
		{
			tk2dUIItem item = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = wwManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics")
				.Find("chip")
				.GetComponent<tk2dTextMesh>();
		}
	}

	/// <summary>
	/// Setting the value also rewrites the on-screen label in money format.
	/// </summary>
	private long socialTablePoint
	{
		get
		{
			return _socialTablePoint;
		}
		set
		{
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

	public void setSocialPoint(long p_n64TablePoint)
	{
		socialTablePoint = p_n64TablePoint;
	}

	/// <summary>
	/// The bet button only counts as enabled while it shows the "wj_bt_bet" sprite.
	/// EnableBetBt(false) swaps that sprite, so a second click while the tab is open does nothing.
	/// The tab opens by scaling from 10% height to full over 0.2 s.
	/// </summary>
	public void onClickBets()
	{
		if (betBtSprite.spriteId != betBtSprite.GetSpriteIdByName("wj_bt_bet"))
		{
			return;
		}
		WOJManager.sndPlayer.playSound(19);
		EnableBetBt(false);
		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve);
		PopupManager.Instance.showJackpotReGuide();
	}

	public void EnableBetBt(bool isEnable)
	{
		BoxCollider betBtCollider = betBtSprite.transform.parent.GetComponent<BoxCollider>();
		betBtCollider.enabled = isEnable;
		if (isEnable)
		{
			betBtSprite.SetSprite("wj_bt_bet");
		}
		else
		{
			betBtSprite.SetSprite("wj_bt_bet_disable");
		}
	}

	/// <summary>
	/// Stores the newly selected chip as the default bet, refreshes the jackpot display and then
	/// the labels. The sound plays twice, here and in closeBetTab.
	/// </summary>
	public void onSelectBetTap()
	{
		WOJManager.sndPlayer.playSound(19);
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		wwManager.wojElectronic.UpdateJackpotMoney(wwManager.CurrentJackpotMoney);
		closeBetTab();
		setLineBetLabels();
	}

	public void closeBetTab()
	{
		WOJManager.sndPlayer.playSound(19);
		betTabObjs.gameObject.SetActive(false);
		EnableBetBt(true);
	}

	public void closeTabs()
	{
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	/// <summary>
	/// Hides each tab whose level limit is above the player level. Tabs that meet the limit are
	/// shown again, so calling this after a level change is enough.
	/// </summary>
	public void setBetListLock()
	{
		for (int i = 0; i < 4; i++)
		{
			if (wwManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
			}
			else
			{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// A stored defaultBetMoney overrides p_betChip, and a zero one is replaced by p_betChip. If no
	/// chip equals the bet, the selected tab is left as it was. The selection is then capped at the
	/// highest tier the level allows.
	/// </summary>
	public void setBetChipCurrent(uint p_betChip, int p_payLine)
	{
		if (N_GData.instance.defaultBetMoney > 0)
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
			N_GData.instance.defaultBetMoney = p_betChip;
		}
		for (int i = 0; i < 4; i++)
		{
			if (n64BetChip[i] == p_betChip)
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}
		int maxTier = 1;
		// Finds the highest bet tier the player's level unlocks. Tier 0 is always treated as open;
		// the loop stops at the first tier whose dwBetLimit exceeds g_bLevel. Example: limits
		// {0,5,10,20} at level 12 stops with maxTier=3, so maxTier-- gives 2.
		for (maxTier = 1; maxTier < 4 && GlobalData.g_bLevel >= wwManager.slotOptionInfo.dwBetLimit[maxTier]; maxTier++)
		{
		}
		maxTier--;
		if (betTabObjs.SelectedIndex > maxTier)
		{
			betTabObjs.SelectedIndex = maxTier;
		}
		setLineBetLabels();
	}

	public void setBetChips(long[] p_n64BetChip)
	{
		for (int i = 0; i < 4; i++)
		{
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}

	/// <summary>
	/// Total bet is chip × getSelectedLine(). For example, a chip of 100 gives 100 × 5 = 500, which
	/// is both shown and kept in tTotalbet for getTotalBet.
	/// </summary>
	private void setLineBetLabels()
	{
		betChipLabel.text = GameManager.Instance.ToStringMoney(getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * (long)getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = getBetChip() * (long)getSelectedLine();
	}

	public long getTotalBet()
	{
		return tTotalbet;
	}

	/// <summary>
	/// The line count is fixed at 5, so every total bet is five times the chip.
	/// </summary>
	public byte getSelectedLine()
	{
		return 5;
	}

	/// <summary>
	/// Indexes the chip array by the selected tab, so n64BetChip must hold at least four entries
	/// before any label refresh.
	/// </summary>
	public long getBetChip()
	{
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	public long getMaxBet()
	{
		return n64BetChip[3];
	}

	/// <summary>
	/// Write-only. It only updates the label, which setSpinBt shows in state 3 alone.
	/// </summary>
	public byte freeSpinCnt
	{
		set
		{
			freeSpinCntTxt.text = value.ToString();
		}
	}

	/// <summary>
	/// Skipped during free spins so the free-spin button state set elsewhere is not overwritten.
	/// EnableBtnsForBonusGame mirrors it.
	/// </summary>
	public void DisableBtnsForBonusGame()
	{
		if (wwManager._espin != WOJManager.eSpin.FreeSpin)
		{
			setSpinBt(1);
			colliderBtnAutoSpin.enabled = false;
		}
	}

	public void EnableBtnsForBonusGame()
	{
		if (wwManager._espin != WOJManager.eSpin.FreeSpin)
		{
			setSpinBt(0);
			colliderBtnAutoSpin.enabled = true;
		}
	}

	/// <summary>
	/// Index 0 is idle, 3 is the free-spin idle that also shows the count, and 4 is skip disabled.
	/// Any index clears the free-spin count first, and an unknown index changes only that.
	/// </summary>
	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt " + p_index);
		freeSpinCntTxt.gameObject.SetActive(false);
		switch (p_index)
		{
		case 0:
			spinBtn.state.SetAnimation(0, "spin_idle", true);
			break;
		case 1:
			spinBtn.state.SetAnimation(0, "spin_disable", true);
			break;
		case 2:
			spinBtn.state.SetAnimation(0, "skip_idle", true);
			break;
		case 3:
			spinBtn.state.SetAnimation(0, "freespin_idle", true);
			freeSpinCntTxt.gameObject.SetActive(true);
			break;
		case 4:
			spinBtn.state.SetAnimation(0, "skip_disable", true);
			break;
		}
	}

	public void gameTypeChanged()
	{
		setLineBetLabels();
		wwRillManager.showPayLineGameType();
	}

	public void showPayTable()
	{
		WOJManager.sndPlayer.playSound(19);
		payTable.SetActive(true);
	}

	public void showSocialGuide()
	{
		socialGuide.SetActive(true);
	}

	/// <summary>
	/// Rebuilds the four auto-spin counts from option data. Entries whose level limit is above the
	/// player level are hidden and the others are shown.
	/// </summary>
	public void setAutoSpinListLabel()
	{
		autoSpinCnts = new int[4];
		for (int i = 0; i < 4; i++)
		{
			autoSpinCnts[i] = (int)wwManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			if (GlobalData.g_bLevel < wwManager.slotOptionInfo.dwSpinLimit[i])
			{
				autoSpinListItems[i].gameObject.SetActive(false);
			}
			else
			{
				autoSpinListItems[i].gameObject.SetActive(true);
			}
		}
	}

	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop pop = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		pop.showType = 2;
		pop.callbackObj = p_obj;
	}

	/// <summary>
	/// A parent named "bgright" marks a locked bet tab, and anything else a locked auto-spin entry.
	/// The digit 1–3 in the item name picks which level limit the toast shows. For example, "bet2"
	/// under "bgright" shows dwBetLimit[2]. Index 0 is never checked, and the first digit found
	/// wins.
	/// </summary>
	public void openVipPop(tk2dUIItem item)
	{
		if (item.transform.parent.name == "bgright")
		{
			for (int i = 1; i < 4; i++)
			{
				if (item.name.Contains(string.Empty + i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, wwManager.slotOptionInfo.dwBetLimit[i]), 1f, 1000);
					break;
				}
			}
		}
		else
		{
			for (int j = 1; j < 4; j++)
			{
				if (item.name.Contains(string.Empty + j))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, wwManager.slotOptionInfo.dwSpinLimit[j]), 1f, 1000);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Resets the free-spin winnings total to zero so that this round counts from zero. A copy of
	/// the banner is spawned with the count, the tabs are closed, the bet button is locked, and the
	/// copy is destroyed after 3 s.
	/// </summary>
	public void showYouHaveFreeSpin(int p_cnt)
	{
		WOJManager.sndPlayer.playSound(18);
		wwManager.totalFreeSpinMoney = 0L;
		Transform freeSpinObj = UnityEngine.Object.Instantiate(youHaveFreeSpinObj);
		freeSpinObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>()
			.text = p_cnt.ToString();
		closeTabs();
		EnableBetBt(false);
		UnityEngine.Object.Destroy(freeSpinObj.gameObject, 3f);
	}

	/// <summary>
	/// The callback is stored on the panel's N_ObjAutoHide component rather than called here.
	/// </summary>
	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		freeSpinResult.gameObject.SetActive(true);
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBonusGameResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		Debug.LogWarning("showBonusGameResult!!!! " + p_freeSpinCnt + " " + p_totalGain);
		bonugGameResult.gameObject.SetActive(true);
		bonugGameResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		bonugGameResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		bonugGameResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	/// <summary>
	/// Slides the reels down 600 units over 3 s. It then resets the double-up bar to its parked
	/// spot and slides it 1200 units left over 1.3 s. The 1.8 s wait covers that move before the
	/// double-up buttons are enabled.
	/// </summary>
	private IEnumerator AllUIHideCorourine(bool p_isBonusIn)
	{
		wwManager.doubleUpObj.initButtons(p_isBonusIn);
		HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x, slotUIObj.localPosition.y - 600f, slotUIObj.localPosition.z), 0f, 3f, EaseType.AnimationCurve);
		yield return new WaitForSeconds(3f);
		wwManager.doubleUpObj.doubleupBottomObj.localPosition = new Vector3(bottomDoubleupFirstPos.x + 1200f, bottomDoubleupFirstPos.y, bottomDoubleupFirstPos.z);
		HotweenAnimation.MoveTo(wwManager.doubleUpObj.doubleupBottomObj, new Vector3(wwManager.doubleUpObj.doubleupBottomObj.localPosition.x - 1200f, wwManager.doubleUpObj.doubleupBottomObj.localPosition.y, wwManager.doubleUpObj.doubleupBottomObj.localPosition.z), 0f, 1.3f, EaseType.AnimationCurve);
		yield return new WaitForSeconds(1.8f);
		wwManager.doubleUpObj.spinBtnObj.enabled = true;
		ShowBoxCollider();
		wwManager.doubleUpObj.initButtonCollider(p_isBonusIn);
	}

	private void HideBoxCollider()
	{
		wwManager.doubleUpObj.spinBtnObj.GetComponent<BoxCollider>().enabled = false;
		wwManager.doubleUpObj.collectBtnObj.GetComponent<BoxCollider>().enabled = false;
		wwManager.doubleUpObj.doubleupBtnObj.GetComponent<BoxCollider>().enabled = false;
	}

	private void ShowBoxCollider()
	{
		wwManager.doubleUpObj.spinBtnObj.GetComponent<BoxCollider>().enabled = true;
		wwManager.doubleUpObj.collectBtnObj.GetComponent<BoxCollider>().enabled = true;
		wwManager.doubleUpObj.doubleupBtnObj.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Both coroutines are started by name, so StopCoroutine with the same string can stop them.
	/// </summary>
	public void NAllUIHide(bool p_isBonusIn)
	{
		doubleUpBtSprite.SetSprite("wj_bt_doubleup_disable");
		wwManager.wojElectronic.HideAllPartsAni();
		StartCoroutine("PlayChangeSound");
		StartCoroutine("AllUIHideCorourine", p_isBonusIn);
	}

	private IEnumerator PlayChangeSound()
	{
		WOJManager.sndPlayer.playSound(8);
		yield return new WaitForSeconds(0.032f);
	}

	public void NAllUIShow()
	{
		wwManager.wojElectronic.HideAllPartsAni();
		StartCoroutine("AllUIShowCorourine");
	}

	/// <summary>
	/// Reverses the hide transition: the double-up bar slides 1200 right, then the reels rise 600
	/// over 2.6 s. Only then are the double-up colliders turned off.
	/// </summary>
	private IEnumerator AllUIShowCorourine()
	{
		HotweenAnimation.MoveTo(wwManager.doubleUpObj.doubleupBottomObj, new Vector3(wwManager.doubleUpObj.doubleupBottomObj.localPosition.x + 1200f, wwManager.doubleUpObj.doubleupBottomObj.localPosition.y, wwManager.doubleUpObj.doubleupBottomObj.localPosition.z), 0f, 1.3f, EaseType.AnimationCurve);
		yield return new WaitForSeconds(1.8f);
		HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x, slotUIObj.localPosition.y + 600f, slotUIObj.localPosition.z), 0f, 2.6f, EaseType.AnimationCurve);
		yield return new WaitForSeconds(2.6f);
		HideBoxCollider();
	}
}
