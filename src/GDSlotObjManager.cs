/*
 * Drives the slot game's on-screen controls: the four-tier bet selector, the auto-spin list, the
 * spin buttons, the result popups and the slide-out of the main UI. Awake finds the slot and reel
 * managers. It wires the bet radio buttons to message the slot manager and the dimmed lock items
 * to openVipPop here. It also loads three popups under the popup camera. The bet toggle's
 * SelectedIndex is the shared state: getBetChip, the reel character's ball count and the bet
 * labels all read n64BetChip and bGauge at that index, so both arrays need four entries before any
 * label refresh.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class GDSlotObjManager : MonoBehaviour
{
	private GDSlotManager slotManager;

	private GDRillManager slotRillManager;

	public Transform popCameraTran;

	public GameObject nguiBlockObj;

	public GameObject dummyForLoadObj;

	public N_SocialTimer socialTimer;

	public tk2dTextMesh socialTablePointTxt;

	private long _socialTablePoint;

	public GameObject betBt;

	/// <summary>
	/// Ball count per bet tier, indexed like n64BetChip and copied into the reel character's
	/// ballCnt whenever the active tier changes.
	/// </summary>
	public byte[] bGauge;

	public long[] n64BetChip;

	public MS_SL74_MS_PAYTALBE paytableInfo;

	public tk2dTextMesh betChipLabel;

	public tk2dTextMesh totalbet;

	/// <summary>
	/// Filled once by initToggleBts from each tab's "chip" text mesh; setBetChips writes the
	/// formatted chip values into it.
	/// </summary>
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

	/// <summary>
	/// Cached total bet, written only by setLineBetLabels as chip times getSelectedLine.
	/// </summary>
	private long tTotalbet;

	/// <summary>
	/// Highest tier unlocked by the player's level, as set by setBetListLock; it stays 0 until that
	/// runs.
	/// </summary>
	private int maxBetIndex;

	public tk2dTextMesh freeSpinCntTxt;

	public GameObject[] spinBts;

	public tk2dUIToggleButtonGroup betTabObjs;

	public GameObject payTable;

	public GameObject socialGuide;

	public GameObject[] autoSpinBts;

	public int[] autoSpinCnts;

	public Transform[] autoSpinListItems;

	public GameObject autoSpinList;

	public Transform youHaveFreeSpinObj;

	public Transform freeSpinResult;

	public Transform bonusResult;

	public Transform bottomUIObj;

	public Transform slotUIObj;

	public Transform userUIObj;

	public Transform mainBgObj;

	public Transform charConTran;

	/// <summary>
	/// Saved by AllUIHide so AllUIShow can tween back; these positions are the zero vector until
	/// AllUIHide has run once.
	/// </summary>
	private Vector3 firstBottomUIPos;

	private Vector3 firstSlotUIPos;

	private Vector3 firstUserUIPos;

	private Vector3 firstMainBgPos;

	private Vector3 firstCharPos;

	public GameObject tkuiBlock;

	public GameObject freeSpinOverBg;

	public GameObject[] mainBg;

	public tk2dClippedSprite socialGageBar;

	/// <summary>
	/// True from the start of changeToUIModeInterval until its last step.
	/// </summary>
	public bool isUIChanging;

	public GameObject pauseBt;

	/// <summary>
	/// Each loaded popup gets nguiBlockObj as its blocker, is parented under popCameraTran and is
	/// placed at its own local depth (10.5, 120 or 110 along z).
	/// </summary>
	private void Awake()
	{
		this.pauseBt.SetActive(false);
		this.slotManager = UnityEngine.Object.FindObjectOfType<GDSlotManager>();
		this.slotRillManager = UnityEngine.Object.FindObjectOfType<GDRillManager>();
		this.setSpinBt(0);
		this.initToggleBts();
		this.initVipLockBt(this.betTabObjs.transform.Find("bg"));
		this.initVipLockBt(this.autoSpinList.transform.Find("bg"));
		this.socialGuide = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialGuide");
		this.socialGuide.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.socialGuide.transform.parent = this.popCameraTran;
		this.socialGuide.transform.localPosition = Vector3.forward * 10.5f;
		this.freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		this.freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.freeSpinResult.parent = this.popCameraTran;
		this.freeSpinResult.localPosition = Vector3.forward * 120f;
		this.bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
		this.bonusResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.bonusResult.parent = this.popCameraTran;
		this.bonusResult.localPosition = Vector3.forward * 110f;
		this.bonusResult.gameObject.SetActive(false);
	}

	private void Start()
	{
		UnityEngine.Object.Destroy(this.dummyForLoadObj, 1f);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Each tab "bet0".."bet3" needs a RadioBtn/Graphics/chip child path, because Transform.Find
	/// returns null on a miss and the chained call would then throw. Clicks are sent by message to
	/// the slot manager's object under the name "onSelectBetTap".
	/// </summary>
	private void initToggleBts()
	{
		for (int i = 0; i < 4; i++)
		{
			tk2dUIItem radioBtn = this.betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			radioBtn.sendMessageTarget = this.slotManager.gameObject;
			radioBtn.SendMessageOnClickMethodName = "onSelectBetTap";
			this.chipLabels[i] = this.betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	private long socialTablePoint
	{
		get
		{
			return this._socialTablePoint;
		}
		// Setting the value also redraws the text in money format, so assign through the property
		// rather than the field.
		set
		{
			this._socialTablePoint = value;
			this.socialTablePointTxt.text = GameManager.Instance.ToStringMoney(this._socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

	public void setSocialPoint(long p_n64TablePoint)
	{
		this.socialTablePoint = p_n64TablePoint;
	}

	/// <summary>
	/// Opens the bet tab with a vertical pop: y scale starts at 0.1 and tweens to 1 over 0.2
	/// seconds while the bet button is hidden.
	/// </summary>
	public void onClickBets()
	{
		GDSlotManager.sndPlayer.playSound(1);
		this.betBt.SetActive(false);
		this.betTabObjs.gameObject.SetActive(true);
		this.betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
		HotweenAnimation.ScaleTo(this.betTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve, null);
		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
	}

	/// <summary>
	/// Stores the new chip as the default bet, truncated to uint. It then loads the tier's ball
	/// count, closes the tab and refreshes the labels from the new selection.
	/// </summary>
	public void onSelectBetTap()
	{
		GDSlotManager.sndPlayer.playSound(1);
		N_GData.instance.defaultBetMoney = (uint)this.getBetChip();
		this.slotRillManager.charCon.ballCnt = this.bGauge[this.betTabObjs.SelectedIndex];
		this.betBt.SetActive(true);
		this.closeBetTab();
		this.setLineBetLabels(-1L);
		PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
	}

	/// <summary>
	/// The true argument includes inactive children, so dim overlays hidden at start are also
	/// routed to openVipPop.
	/// </summary>
	private void initVipLockBt(Transform p_LockParent)
	{
		tk2dUIItem[] componentsInChildren = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		foreach (tk2dUIItem lockItem in componentsInChildren)
		{
			lockItem.sendMessageTarget = base.gameObject;
			lockItem.SendMessageOnClickMethodName = "openVipPop";
		}
	}

	public void closeBetTab()
	{
		this.betTabObjs.gameObject.SetActive(false);
		this.betBt.SetActive(true);
	}

	public void closeTabs()
	{
		this.betTabObjs.gameObject.SetActive(false);
		this.autoSpinList.SetActive(false);
	}

	/// <summary>
	/// A tier is locked when its level limit exceeds the player's level, which hides its tab and
	/// shows its "betDimN" overlay. maxBetIndex ends at the last unlocked tier. For example, with
	/// limits {0,5,10,20} and level 12, tiers 0-2 unlock and maxBetIndex is 2. If none unlock, the
	/// value is left unchanged.
	/// </summary>
	public void setBetListLock()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				this.betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
				this.betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			}
			else
			{
				this.betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
				this.betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
				this.maxBetIndex = i;
			}
		}
	}

	/// <summary>
	/// A nonzero stored default bet wins over the argument; otherwise the argument becomes the
	/// default. The first tier whose chip equals that value is selected, and a value with no match
	/// leaves the selection unchanged.
	/// </summary>
	public void setBetChipCurrent(uint p_betChip)
	{
		if (N_GData.instance.defaultBetMoney > 0u)
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
			N_GData.instance.defaultBetMoney = p_betChip;
		}
		for (int i = 0; i < 4; i++)
		{
			if (this.n64BetChip[i] == p_betChip)
			{
				this.betTabObjs.SelectedIndex = i;
				break;
			}
		}
		int j;
		// Tier 0 is never tested. j stops at the first tier above the player's level, so j-- gives
		// the highest unlocked tier in an unbroken run. For example, limits {0,5,10,20} with level
		// 7 break at j=2 and clamp the selection to 1; with all tiers unlocked j reaches 4 and the
		// clamp is 3.
		for (j = 1; j < 4; j++)
		{
			if (GlobalData.g_bLevel < this.slotManager.slotOptionInfo.dwBetLimit[j])
			{
				break;
			}
		}
		j--;
		if (this.betTabObjs.SelectedIndex > j)
		{
			this.betTabObjs.SelectedIndex = j;
		}
		this.setLineBetLabels(-1L);
	}

	/// <summary>
	/// Needs at least four entries; the labels are written before the array is stored, and then the
	/// bet labels refresh from the new values.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip)
	{
		for (int i = 0; i < 4; i++)
		{
			Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
			this.chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		this.n64BetChip = p_n64BetChip;
		this.setLineBetLabels(-1L);
	}

	/// <summary>
	/// The sentinel -1 means "use the selected chip". The total is chip times 50 lines; for
	/// example, chip 200 gives 10,000.
	/// </summary>
	public void setLineBetLabels(long p_betChip = -1L)
	{
		if (p_betChip == -1L)
		{
			p_betChip = this.getBetChip();
		}
		this.betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		this.totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * this.getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		this.tTotalbet = p_betChip * this.getSelectedLine();
	}

	/// <summary>
	/// Returns the value cached by the last setLineBetLabels; it is not recomputed here.
	/// </summary>
	public long getTotalBet()
	{
		return this.tTotalbet;
	}

	/// <summary>
	/// The line count is fixed at 50 whatever the UI shows.
	/// </summary>
	public byte getSelectedLine()
	{
		return 50;
	}

	public long getBetChip()
	{
		return this.n64BetChip[this.betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip()
	{
		return this.n64BetChip[this.maxBetIndex];
	}

	public int getMaxBetIndex()
	{
		return this.maxBetIndex;
	}

	/// <summary>
	/// Temporarily uses the highest unlocked tier's ball count; returnNomalBall restores the count
	/// for the selected tier.
	/// </summary>
	public void setMaxbetBall()
	{
		this.slotRillManager.charCon.ballCnt = this.bGauge[this.maxBetIndex];
	}

	public void returnNomalBall()
	{
		this.slotRillManager.charCon.ballCnt = this.bGauge[this.betTabObjs.SelectedIndex];
	}

	/// <summary>
	/// Write-only; it updates the label and stores no count.
	/// </summary>
	public byte freeSpinCnt
	{
		set
		{
			this.freeSpinCntTxt.text = value.ToString();
		}
	}

	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(this.spinBts, p_index);
	}

	public void showPayTable()
	{
		GDSlotManager.sndPlayer.playSound(1);
		this.payTable.SetActive(true);
	}

	public void showSocialGuide()
	{
		GDSlotManager.sndPlayer.playSound(1);
		this.socialGuide.SetActive(true);
	}

	public void setAutoSpin(int p_onOff)
	{
		N_Utils.setObjActiveInArr(this.autoSpinBts, p_onOff);
	}

	/// <summary>
	/// Rebuilds autoSpinCnts from the slot options and labels each item. Items whose spin level
	/// limit exceeds the player's level are hidden and their "betDimN" overlay is shown.
	/// </summary>
	public void setAutoSpinListLabel()
	{
		this.autoSpinCnts = new int[4];
		for (int i = 0; i < 4; i++)
		{
			this.autoSpinCnts[i] = (int)this.slotManager.slotOptionInfo.dwSpinCount[i];
			this.autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = this.autoSpinCnts[i].ToString();
			if (GlobalData.g_bLevel < this.slotManager.slotOptionInfo.dwSpinLimit[i])
			{
				this.autoSpinListItems[i].gameObject.SetActive(false);
				this.autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			}
			else
			{
				this.autoSpinListItems[i].gameObject.SetActive(true);
				this.autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
			}
		}
	}

	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop accountPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		accountPop.showType = 2;
		accountPop.callbackObj = p_obj;
	}

	/// <summary>
	/// The clicked item's grandparent name picks the table: "betList" reports bet limits, and
	/// anything else reports spin limits. The tier is the first digit from 1 to 3 found in the item
	/// name, so "betDim2" reports limit 2. A name holding only 0 shows no toast.
	/// </summary>
	public void openVipPop(tk2dUIItem item)
	{
		if (item.transform.parent.parent.name == "betList")
		{
			for (int i = 1; i < 4; i++)
			{
				if (item.name.Contains(string.Empty + i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwBetLimit[i]), 1f, 1000);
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
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwSpinLimit[j]), 1f, 1000);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Spawns a copy of the template with the count filled in, closes open tabs and hides the bet
	/// button; the copy destroys itself after 3 seconds.
	/// </summary>
	public void showYouHaveFreeSpin(int p_cnt)
	{
		GDSlotManager.sndPlayer.playSound(26);
		Transform freeSpinMsg = UnityEngine.Object.Instantiate<Transform>(this.youHaveFreeSpinObj);
		freeSpinMsg.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		this.closeTabs();
		this.betBt.SetActive(false);
		UnityEngine.Object.Destroy(freeSpinMsg.gameObject, 3f);
	}

	/// <summary>
	/// Reuses the one popup loaded in Awake, so each call overwrites its callback and texts; unlike
	/// showBonusResult, it also stops the music.
	/// </summary>
	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		GDSlotManager.sndPlayer.stopBGMContinue();
		this.freeSpinResult.gameObject.SetActive(true);
		this.freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		this.freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		this.bonusResult.gameObject.SetActive(true);
		this.bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		this.bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	/// <summary>
	/// Saves the current positions first, so a second call before AllUIShow would overwrite them
	/// with mid-tween positions. The bottom, slot and user UI slide 1350 to the right over 1
	/// second. The background and character targets are built from userUIObj's position, with the
	/// character moving 1350 to the left.
	/// </summary>
	public void AllUIHide()
	{
		this.firstBottomUIPos = this.bottomUIObj.localPosition;
		this.firstSlotUIPos = this.slotUIObj.localPosition;
		this.firstUserUIPos = this.userUIObj.localPosition;
		this.firstMainBgPos = this.mainBgObj.localPosition;
		this.firstCharPos = this.charConTran.localPosition;
		float slideDistance = 1350f;
		HotweenAnimation.MoveTo(this.bottomUIObj, new Vector3(this.bottomUIObj.localPosition.x + slideDistance, this.bottomUIObj.localPosition.y, this.bottomUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.slotUIObj, new Vector3(this.slotUIObj.localPosition.x + slideDistance, this.slotUIObj.localPosition.y, this.slotUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.userUIObj, new Vector3(this.userUIObj.localPosition.x + slideDistance, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.mainBgObj, new Vector3(this.userUIObj.localPosition.x + slideDistance, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.charConTran, new Vector3(this.userUIObj.localPosition.x - slideDistance, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);
	}

	public void AllUIShow()
	{
		HotweenAnimation.MoveTo(this.bottomUIObj, this.firstBottomUIPos, 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.slotUIObj, this.firstSlotUIPos, 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.userUIObj, this.firstUserUIPos, 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.mainBgObj, this.firstMainBgPos, 0f, 1f, EaseType.AnimationCurve, null);
		HotweenAnimation.MoveTo(this.charConTran, this.firstCharPos, 0f, 1f, EaseType.AnimationCurve, null);
	}

	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		base.StartCoroutine(this.changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	/// <summary>
	/// Input stays blocked by tkuiBlock throughout. In free-spin mode, the message shows and the
	/// coroutine waits 2.5 seconds, switches to spin button set 5, waits 1 second and then spins
	/// directly, taking 3.5 seconds in all. Otherwise the music stops, the character changes, and
	/// after 1.1 seconds auto-spin is checked.
	/// </summary>
	private System.Collections.IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		this.isUIChanging = true;
		this.tkuiBlock.SetActive(true);
		if (p_isFreeSpin)
		{
			GDSlotManager.sndPlayer.playBGM(6);
		}
		else
		{
			GDSlotManager.sndPlayer.stopBGM();
			this.slotRillManager.charCon.setStoneDragon();
		}
		if (p_isFreeSpin)
		{
			this.showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds(2.5f);
		}
		if (p_isFreeSpin)
		{
			this.setSpinBt(5);
			yield return new WaitForSeconds(1f);
			this.slotManager.spinDirect();
		}
		else
		{
			yield return new WaitForSeconds(1.1f);
			this.slotManager.checkAutoSpin();
		}
		this.tkuiBlock.SetActive(false);
		this.isUIChanging = false;
		yield break;
	}

	public void childrenMoveDone()
	{
	}

	/// <summary>
	/// Re-evaluates both the bet and the auto-spin lock lists against the current
	/// GlobalData.g_bLevel.
	/// </summary>
	public void resetVipLock()
	{
		this.setBetListLock();
		this.setAutoSpinListLabel();
	}

	/// <summary>
	/// Any scale other than 0 counts as running and becomes 0. While paused, WaitForSeconds uses
	/// scaled time, so the waits in changeToUIModeInterval do not advance.
	/// </summary>
	public void setPause()
	{
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
		}
		else
		{
			Time.timeScale = 0f;
		}
	}
}
