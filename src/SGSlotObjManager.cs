/*
 * Drives the user interface of a baseball-themed slot screen: bet tier tabs, line and total bet
 * labels, auto-spin counts, result popups, ball/strike/out markers and mode-change sequences.
 * Awake finds the SGSlotManager and SGRillManager, wires tab clicks and loads the result popups,
 * so these must exist before other calls arrive. n64BetChip, the bet tab's SelectedIndex and
 * _lastBetIndex are shared state. Changing the bet refreshes the labels, the cached total and the
 * ball markers for that tier. Timed sequences run as coroutines on scaled time, which setPause can
 * freeze.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine.Unity;



public class SGSlotObjManager : MonoBehaviour
{
	private SGSlotManager slotManager;

	private SGRillManager slotRillManager;

	public Transform popCameraTran;

	public GameObject nguiBlockObj;

	public GameObject dummyForLoadObj;

	public N_SocialTimer socialTimer;

	public tk2dTextMesh socialTablePointTxt;

	private long _socialTablePoint;

	public GameObject betBt;

	/// <summary>
	/// Holds one byte per bet tier. In setBallObjs, 255 hides every marker, and any other value is
	/// read as decimal digits: hundreds are outs, tens are strikes, ones are balls.
	/// </summary>
	public byte[] bGauge;

	/// <summary>
	/// Chip amounts for the four bet tiers, indexed like the bet tab's SelectedIndex. setBetChips
	/// replaces the whole array.
	/// </summary>
	public long[] n64BetChip;

	public MS_SL77_MS_PAYTALBE paytableInfo;

	public tk2dTextMesh betChipLabel;

	public tk2dTextMesh totalbet;

	/// <summary>
	/// Cached product of the current chip and the line count. It is refreshed only by
	/// setLineBetLabels and read back by getTotalBet.
	/// </summary>
	private long tTotalbet;

	/// <summary>
	/// Highest tier index that passed the level check in the last setBetListLock call. If no tier
	/// passes, it keeps its old value, 0 at first.
	/// </summary>
	private int maxBetIndex;

	public tk2dTextMesh freeSpinCntTxt;

	public tk2dTextMesh reSpinCntTxt;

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

	public Transform reSpinResult;

	public Transform bonusResult;

	public Transform bottomUIObj;

	public Transform slotUIObj;

	public Transform userUIObj;

	public Transform mainBgObj;

	public Transform charConTran;

	/// <summary>
	/// The five saved positions below are filled by AllUIHide and read by AllUIShow.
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

	public Transform cheerDisplayTran;

	public SkeletonAnimation ledDisplayAni;

	public SkeletonAnimation cheerLeaderAni;

	public bool isUIChanging;

	public GameObject pauseBt;

	public GameObject[] ballObjs;

	public GameObject[] strikeObjs;

	public GameObject[] outObjs;

	public byte[] ballData;

	public ME_SL77_BALL_RESULT nowBallResult;

	/// <summary>
	/// Bet tier whose ballData entry is on screen. Set it through lastBetIndex so the markers
	/// redraw.
	/// </summary>
	private int _lastBetIndex;

	public GameObject gameTxtObj;

	public GameObject[] gameTxts;

	public float gameTxtHideTime;

	/// <summary>
	/// Chip text meshes of tabs bet0 to bet3, cached by initToggleBts and filled by setBetChips.
	/// </summary>
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	/// <summary>
	/// Tweens of the current game-text banner: scale-in, settle and slide-out. They are kept so the
	/// next showGameTxt call can destroy them before starting its own.
	/// </summary>
	private Holoville.HOTween.Tweener[] tweeners = new Holoville.HOTween.Tweener[3];

	public SGSlotObjManager()
	{
	}

	private void Awake()
	{
		this.pauseBt.SetActive(false);
		// Both lookups must come before initToggleBts, which reads slotManager.gameObject.
		this.slotManager = UnityEngine.Object.FindObjectOfType<SGSlotManager>();
		this.slotRillManager = UnityEngine.Object.FindObjectOfType<SGRillManager>();
        // Passes index 1 to the spin button helper as the starting state.
        this.setSpinBt(1);
		this.initToggleBts();
		// Every lock button under the two "bg" roots, inactive ones included, is routed to
		// openVipPop.
		this.initVipLockBt(this.betTabObjs.transform.Find("bg"));
		this.initVipLockBt(this.autoSpinList.transform.Find("bg"));

		if (N_Utils.is4x3Resolution())
		{
		}
		// Each popup is loaded from the bundle and parented under popCameraTran. Its NGUI blocker
		// gets nguiBlockObj. The forward offsets (10.5, 120, 115, 110) set how far each popup sits
		// along local z under that camera.
		this.socialGuide = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialGuide");
		this.socialGuide.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.socialGuide.transform.parent = this.popCameraTran;
		this.socialGuide.transform.localPosition = UnityEngine.Vector3.forward * 10.5f;
		this.freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		this.freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.freeSpinResult.parent = this.popCameraTran;
		this.freeSpinResult.localPosition = UnityEngine.Vector3.forward * 120f;
		this.reSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
		this.reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.reSpinResult.parent = this.popCameraTran;
		this.reSpinResult.localPosition = UnityEngine.Vector3.forward * 115f;
		this.bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
		this.bonusResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.bonusResult.parent = this.popCameraTran;
		this.bonusResult.localPosition = UnityEngine.Vector3.forward * 110f;
		this.bonusResult.gameObject.SetActive(false);
	}

	private void Start()
	{
		// Destroys the placeholder object one second after Start.
		UnityEngine.Object.Destroy(this.dummyForLoadObj, 1f);
		base.StartCoroutine(this.ranChangeLEDDisplay());
	}

	private void Update()
	{
	}

    private void initToggleBts()
    {
        // Exactly four tabs, bet0 to bet3, are expected under the tab group. Each must have
        // RadioBtn/Graphics/chip, or Find returns null and the following call throws.
        for(int i = 0; i < 4; ++i) 
        {
            tk2dUIItem item = this.betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            // A radio click sends "onSelectBetTap" to the SGSlotManager's game object, not to this
            // component.
            item.sendMessageTarget = this.slotManager.gameObject;
            item.SendMessageOnClickMethodName = "onSelectBetTap";
            this.chipLabels[i] = this.betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }
	/// <summary>
	/// Setting the value also rewrites socialTablePointTxt, so the label and the stored value stay
	/// in step.
	/// </summary>
	private long socialTablePoint
	{
		get
		{
			return this._socialTablePoint;
		}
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

	public void onClickBets()
	{
		SGSlotManager.sndPlayer.playSound(1);
		this.betBt.SetActive(false);
		this.betTabObjs.gameObject.SetActive(true);
		// The tab group starts flattened to 0.1 on y and grows to full scale over 0.2 s.
		this.betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
		HotweenAnimation.ScaleTo(this.betTabObjs.transform, UnityEngine.Vector3.one, 0f, 0.2f, Holoville.HOTween.EaseType.EaseInStrong, null);
        PopupManager.Instance.showJackpotReGuide();
        // Tells the jackpot guide which tier is currently selected so it can place its marker.
        PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
	}

    public void onSelectBetTap() 
    {
        SGSlotManager.sndPlayer.playSound(1);
        // Stores the selected chip as the default bet. The cast narrows the long chip to uint.
        // setBetChipCurrent prefers this stored value on later calls.
        N_GData.instance.defaultBetMoney = (uint) getBetChip(); 
        this.betBt.SetActive(true);
        this.closeBetTab();
        // Assigning lastBetIndex redraws the ball markers for the new tier before the labels are
        // refreshed.
        this.lastBetIndex = this.betTabObjs.SelectedIndex;
		this.setLineBetLabels(-1L);
        PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
    }

	private void initVipLockBt(Transform p_LockParent)
	{
		// The true argument also collects inactive children, so buttons under hidden dims are
		// wired as well.
		tk2dUIItem[] lockButtons = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		foreach (tk2dUIItem item in lockButtons)
		{
			item.sendMessageTarget = base.gameObject;
			item.SendMessageOnClickMethodName = "openVipPop";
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

	public void setBetListLock()
	{
		// A tier is unlocked when its dwBetLimit is at most GlobalData.g_bLevel. Unlocked tiers
		// show their tab and hide the "betDim" overlay, and locked tiers do the reverse. Tiers are
		// checked in order, so maxBetIndex ends on the highest unlocked one.
		for (int i = 0; i < 4; i++)
		{
			if ((long)((ulong)this.slotManager.slotOptionInfo.dwBetLimit[i]) > GlobalData.g_bLevel)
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

	public void setBetChipCurrent(uint p_betChip)
	{
        // A default bet saved earlier wins over the caller's chip. Only when no default is set (0)
        // is the caller's chip saved as the default.
        if(N_GData.instance.defaultBetMoney > 0)
        {
		    p_betChip = N_GData.instance.defaultBetMoney;
        }
        else
        {
            N_GData.instance.defaultBetMoney = p_betChip;
        }

		// Selects the first tab whose chip equals the bet. If no chip matches, SelectedIndex keeps
		// its previous value.
		for (int i = 0; i < 4; i++)
		{
			if (this.n64BetChip[i] == (long)((ulong)p_betChip))
			{
				this.betTabObjs.SelectedIndex = i;
				break;
			}
		}
		int j;
		// Finds the first tier from 1 whose limit is above the level, then steps back one.
		// Example: limits 0, 10, 20, 30 with level 15 break at j = 2, giving j = 1, so a selected
		// tier 3 drops to 1. If every tier is unlocked, j reaches 4 and becomes 3. Tier 0 is never
		// tested.
		for (j = 1; j < 4; j++)
		{
			if (GlobalData.g_bLevel < (long)((ulong)this.slotManager.slotOptionInfo.dwBetLimit[j]))
			{
				break;
			}
		}
		j--;
		if (this.betTabObjs.SelectedIndex > j)
		{
			this.betTabObjs.SelectedIndex = j;
		}
		// Also redraws the ball markers for the final tier.
		this.lastBetIndex = this.betTabObjs.SelectedIndex;
		this.setLineBetLabels(-1L);
	}

	public void setBetChips(long[] p_n64BetChip)
	{
        // p_n64BetChip must have at least four entries. The array is stored by reference after the
        // labels are written.
        for (int i = 0; i < 4; i++)
		{
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);

            this.chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		this.n64BetChip = p_n64BetChip;
		this.setLineBetLabels(-1L);
	}

	public void setLineBetLabels(long p_betChip = -1)
	{
		// -1 is the marker for "use the selected tab's chip". Any other value is shown as given,
		// even if it is not one of the tier chips.
		if (p_betChip == -1L)
		{
			p_betChip = this.getBetChip();
		}
		this.betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// The total is the chip times the fixed 25 lines. Example: a chip of 100 shows 2500 and
		// caches 2500 in tTotalbet.
		this.totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * (long)this.getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		this.tTotalbet = p_betChip * (long)this.getSelectedLine();
	}

	public long getTotalBet()
	{
		return this.tTotalbet;
	}

	public byte getSelectedLine()
	{
		return 25;
	}

	public long getBetChip()
	{
		// Throws if SelectedIndex is outside n64BetChip, for example before setBetChips has
		// supplied the array.
		return this.n64BetChip[this.betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip()
	{
		return this.n64BetChip[this.maxBetIndex];
	}

	public int findBetIndex(long p_betChip)
	{
		for (int i = 0; i < this.n64BetChip.Length; i++)
		{
			if (this.n64BetChip[i] == p_betChip)
			{
				return i;
			}
		}
		// A chip that is not found gives 0, the same result as a match at tier 0.
		return 0;
	}

	/// <summary>
	/// Write-only: setting it only updates the free spin count label.
	/// </summary>
	public byte freeSpinCnt
	{
		set
		{
			this.freeSpinCntTxt.text = ((int)value).ToString();
		}
	}

	public byte reSpinCnt
	{
		set
		{
			this.reSpinCntTxt.text = ((int)value).ToString();
		}
	}

	public void setSpinBt(int p_index)
	{
        Debug.Log("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(this.spinBts, p_index);
	}

	public void showPayTable()
	{
		SGSlotManager.sndPlayer.playSound(1);
		this.payTable.SetActive(true);
	}

	public void showSocialGuide()
	{
		SGSlotManager.sndPlayer.playSound(1);
		this.socialGuide.SetActive(true);
	}

    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(this.autoSpinBts, p_onOff);
    }

	public void setAutoSpinListLabel()
	{
		// Rebuilt on each call from slotOptionInfo: one spin count per item, with the item hidden
		// and its "betDim" shown when dwSpinLimit is above the player's level.
		this.autoSpinCnts = new int[4];
		for (int i = 0; i < 4; i++)
		{
			this.autoSpinCnts[i] = (int)this.slotManager.slotOptionInfo.dwSpinCount[i];
			this.autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = this.autoSpinCnts[i].ToString();
			if ((long)((ulong)this.slotManager.slotOptionInfo.dwSpinLimit[i]) > GlobalData.g_bLevel)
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

	public void openVipPop(tk2dUIItem item)
	{
		// A button whose grandparent is "betList" belongs to the bet tabs and is reported with
		// dwBetLimit. Any other button is treated as an auto-spin item and reported with
		// dwSpinLimit.
		if (item.transform.parent.parent.name == "betList")
		{
			// The tier is taken from the first digit 1 to 3 found in the button name. A name
			// holding none of these shows no toast, and tier 0 is never checked.
			for (int i = 1; i < 4; i++)
			{
				if (item.name.Contains(string.Empty + i))
				{
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1f, 1000);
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
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[j]), 1f, 1000);
					break;
				}
			}
		}
	}

	public void showYouHaveFreeSpin(int p_cnt)
	{
		SGSlotManager.sndPlayer.playSound(25);
		// Each call creates a new copy of the notice and destroys it after 3 s, so quick repeat
		// calls can stack copies.
		Transform freeSpinNotice = UnityEngine.Object.Instantiate(this.youHaveFreeSpinObj) as Transform;
		freeSpinNotice.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		// Closes open tabs and hides the bet button so the bet cannot change while the free spin
		// notice is up.
		this.closeTabs();
		this.betBt.SetActive(false);
		UnityEngine.Object.Destroy(freeSpinNotice.gameObject, 3f);
	}

	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		SGSlotManager.sndPlayer.stopBGMContinue();
		this.freeSpinResult.gameObject.SetActive(true);
		// N_ObjAutoHide on the popup holds p_callback. The caller's continuation depends on that
		// component.
		this.freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		this.freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		SGSlotManager.sndPlayer.stopBGMContinue();
		this.reSpinResult.gameObject.SetActive(true);
		this.reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		this.reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		// Unlike the free spin and respin results, this one does not stop the background music.
		// Its count still goes to the child named "freespinCnt".
		this.bonusResult.gameObject.SetActive(true);
		this.bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		this.bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void AllUIHide(bool p_isNoAni)
	{
		// The current positions are saved first so AllUIShow can restore them. A second call
		// before AllUIShow overwrites them with the hidden positions.
		this.firstBottomUIPos = this.bottomUIObj.localPosition;
		this.firstSlotUIPos = this.slotUIObj.localPosition;
		this.firstUserUIPos = this.userUIObj.localPosition;
		this.firstCharPos = this.charConTran.localPosition;
		// Bottom UI moves down 1350 and the slot and user UI move right 1350. The character goes
		// to 1350 left of the user UI's saved spot.
		float moveDist = 1350f;
		if (p_isNoAni)
		{
			this.bottomUIObj.localPosition = new Vector3(this.bottomUIObj.localPosition.x, this.bottomUIObj.localPosition.y - moveDist, this.bottomUIObj.localPosition.z);
			this.slotUIObj.localPosition = new Vector3(this.slotUIObj.localPosition.x + moveDist, this.slotUIObj.localPosition.y, this.slotUIObj.localPosition.z);
			this.userUIObj.localPosition = new Vector3(this.userUIObj.localPosition.x + moveDist, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z);
			// The character target is worked out from userUIObj's saved position, not its own, so
			// the move above does not change it.
			this.charConTran.localPosition = new Vector3(this.firstUserUIPos.x - moveDist, this.firstUserUIPos.y, this.firstUserUIPos.z);
		}
		else
		{
			HotweenAnimation.MoveTo(this.bottomUIObj, new Vector3(this.bottomUIObj.localPosition.x, this.bottomUIObj.localPosition.y - moveDist, this.bottomUIObj.localPosition.z), 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
			HotweenAnimation.MoveTo(this.slotUIObj, new Vector3(this.slotUIObj.localPosition.x + moveDist, this.slotUIObj.localPosition.y, this.slotUIObj.localPosition.z), 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
			HotweenAnimation.MoveTo(this.userUIObj, new Vector3(this.userUIObj.localPosition.x + moveDist, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z), 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
			// The target uses userUIObj's position before its tween moves it, the same as the
			// no-animation branch.
			HotweenAnimation.MoveTo(this.charConTran, new Vector3(this.userUIObj.localPosition.x - moveDist, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z), 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
		}
	}

	public void AllUIShow()
	{
		// Tweens back to the positions saved by the last AllUIHide over 1 s, so AllUIHide must
		// have run first or the fields are still zero vectors.
		HotweenAnimation.MoveTo(this.bottomUIObj, this.firstBottomUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
		HotweenAnimation.MoveTo(this.slotUIObj, this.firstSlotUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
		HotweenAnimation.MoveTo(this.userUIObj, this.firstUserUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
		HotweenAnimation.MoveTo(this.charConTran, this.firstCharPos, 0f, 1f, Holoville.HOTween.EaseType.EaseInStrong, null);
	}

	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		base.StartCoroutine(this.changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	public void showRespinMode()
	{
		base.StartCoroutine(this.showRespinModeInterval());
	}

	private IEnumerator showRespinModeInterval()
	{
		// isSpined is raised while the reels switch to respin mode and the banners play, then
		// cleared just before spin() is called.
		this.slotManager.isSpined = true;
		this.slotManager.rillManager.changeRespinMode();
		SGSlotManager.sndPlayer.playSound(3);
		// Timeline: 2 s after the respin sound the text banner 0 shows, and 2 s later the spin
		// button goes to state 6 and the spin starts.
		yield return new WaitForSeconds(2f);
		this.showGameTxt(0, 1f);
		SGSlotManager.sndPlayer.playSound(25);
		yield return new WaitForSeconds(2f);
		this.setSpinBt(6);
		this.slotManager.isSpined = false;
		this.slotManager.spin();
		yield break;
	}

	private IEnumerator ranChangeLEDDisplay()
	{
		int preAniIndex = -1;
		// Runs for the life of the component. Every 10 s it loops one of "message_1" to
		// "message_6", never the same one twice in a row.
		for (;;)
		{
			int ranNum = this.getRanNumNotSame(preAniIndex);
			preAniIndex = ranNum;
			this.ledDisplayAni.state.SetAnimation(0, "message_" + ranNum, true);
			yield return new WaitForSeconds(10f);
		}
	}

	private int getRanNumNotSame(int p_preNum)
	{
		// Range with int bounds excludes the maximum, so values are 1 to 6. The first call passes
		// -1, which never matches, so it needs no retry.
		int ranNum = UnityEngine.Random.Range(1, 7);
		while (ranNum == p_preNum)
		{
			ranNum = UnityEngine.Random.Range(1, 7);
		}
		return ranNum;
	}

	private IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		// isUIChanging and tkuiBlock stay set for the whole sequence and are cleared only at its
		// end.
		this.isUIChanging = true;
		this.tkuiBlock.SetActive(true);
		if (p_isFreeSpin)
		{
		}
		else
		{
			SGSlotManager.sndPlayer.stopBGM();
		}
		if (p_isFreeSpin)
		{
			this.showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds(2.5f);
		}
		// Free spin path: after the 2.5 s notice, the spin button goes to state 5 and the total
		// win counter resets to 0. The cheer display slides to y -54.2 in 0.5 s and the
		// cheerleader restarts after 0.5 s more. Another 0.5 s later spinDirect starts the first
		// free spin and BGM 24 plays.
		if (p_isFreeSpin)
		{
			this.setSpinBt(5);
			this.slotManager.totalWinchipUpdater.gameObject.SetActive(true);
			this.slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0L);
			this.cheerLeaderAni.gameObject.SetActive(false);
			HotweenAnimation.MoveTo(this.cheerDisplayTran, new Vector3(this.cheerDisplayTran.localPosition.x, -54.2f, this.cheerDisplayTran.localPosition.z), 0f, 0.5f, Holoville.HOTween.EaseType.Linear, null);
			yield return new WaitForSeconds(0.5f);
			this.cheerLeaderAni.gameObject.SetActive(true);
			this.cheerLeaderAni.Reset();
			yield return new WaitForSeconds(0.5f);
			this.slotManager.spinDirect();
			SGSlotManager.sndPlayer.playBGM(24);
		}
		else
		{
			// Normal path: the cheer display slides up to y 299.8. After 1.1 s the cheerleader is
			// hidden, the win counter resets to 0, and checkAutoSpin runs.
			HotweenAnimation.MoveTo(this.cheerDisplayTran, new Vector3(this.cheerDisplayTran.localPosition.x, 299.8f, this.cheerDisplayTran.localPosition.z), 0f, 0.5f, Holoville.HOTween.EaseType.Linear, null);
			yield return new WaitForSeconds(1.1f);
			this.cheerLeaderAni.gameObject.SetActive(false);
			this.slotManager.winchipUpdater.gameObject.SetActive(true);
			this.slotManager.winchipUpdater.setLabelLongWithOrigin(0L);
			this.slotManager.checkAutoSpin();
		}
		this.tkuiBlock.SetActive(false);
		this.isUIChanging = false;
		yield break;
	}

	public void childrenMoveDone()
	{
	}

    public void resetVipLock()
    {
        // Re-runs both level checks, for example after the player's level changes.
        this.setBetListLock();
        this.setAutoSpinListLabel();
    }

	public void setPause()
	{
        // Toggles between frozen and normal time. Coroutines waiting with WaitForSeconds use
        // scaled time and stop while it is 0.
        if(Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        else
        {
            Time.timeScale = 0.0f;
        }
	}

	public void setBallObjs(ME_SL77_BALL_RESULT p_ballResult = ME_SL77_BALL_RESULT.NONE)
	{
		this.nowBallResult = p_ballResult;
		// ballData is indexed by the last bet tier, so it needs an entry for every tier index
		// used.
		if (this.ballData[this._lastBetIndex] == 255)
		{
			N_Utils.setObjActiveInArrToIndex(this.ballObjs, -1);
			N_Utils.setObjActiveInArrToIndex(this.strikeObjs, -1);
			N_Utils.setObjActiveInArrToIndex(this.outObjs, -1);
		}
		else
		{
			// Digits are split from the byte and capped at each array's length. Example: 123 gives
			// 1 out, 2 strikes and 3 balls. Because a byte is at most 255 and 255 is reserved,
			// outs are 0 to 2.
			int strikeCnt = Mathf.Min(this.ballData[this._lastBetIndex] % 100 / 10, this.strikeObjs.Length);
			int ballCnt = Mathf.Min(this.ballData[this._lastBetIndex] % 10, this.ballObjs.Length);
			int outCnt = Mathf.Min(this.ballData[this._lastBetIndex] / 100, this.outObjs.Length);
			N_Utils.setObjActiveInArrToIndex(this.ballObjs, ballCnt);
			N_Utils.setObjActiveInArrToIndex(this.strikeObjs, strikeCnt);
			N_Utils.setObjActiveInArrToIndex(this.outObjs, outCnt);
			// Only the newest marker, at count minus 1, plays its hit animation and then its idle.
			// A strike also reports quest 216, and an out plays sound 6. NONE redraws the markers
			// without animating.
			if (p_ballResult == ME_SL77_BALL_RESULT.STRIKE && strikeCnt > 0)
			{
                QuestManager.Instance.CheckCompleteQuest(216,1);
				SkeletonAnimation strikeAni = this.strikeObjs[strikeCnt - 1].GetComponent<SkeletonAnimation>();
				strikeAni.state.SetAnimation(0, "strike", false);
				strikeAni.state.AddAnimation(0, "strike_idle", false, 0f);
			}
			else if (p_ballResult == ME_SL77_BALL_RESULT.BALL && ballCnt > 0)
			{
				SkeletonAnimation ballAni = this.ballObjs[ballCnt - 1].GetComponent<SkeletonAnimation>();
				ballAni.state.SetAnimation(0, "ball", false);
				ballAni.state.AddAnimation(0, "ball_idle", false, 0f);
			}
			else if (p_ballResult == ME_SL77_BALL_RESULT.STRIKE_OUT && outCnt > 0)
			{
				SGSlotManager.sndPlayer.playSound(6);
				SkeletonAnimation outAni = this.outObjs[outCnt - 1].GetComponent<SkeletonAnimation>();
				outAni.state.SetAnimation(0, "out", false);
				outAni.state.AddAnimation(0, "out_idle", false, 0f);
			}
		}
	}

	public int lastBetIndex
	{
		get
		{
			return this._lastBetIndex;
		}
		set
		{
			// Any change of tier redraws the markers from that tier's ballData with no hit
			// animation.
			this._lastBetIndex = value;
			this.setBallObjs(ME_SL77_BALL_RESULT.NONE);
		}
	}

	public void showGameTxt(int p_index, float p_hideTime = 1f)
	{
		base.StartCoroutine(this.showGameTxtInterval(p_index, p_hideTime));
	}

	private IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1f)
	{
		// The countdown lives in a field, so a newer call also resets the countdown an older
		// coroutine is still reading.
		this.gameTxtHideTime = p_hideTime;
		// Tweens left from a previous banner are destroyed so they cannot fight the new ones. The
		// one-frame yield below lets that settle.
		for (int i = 0; i < this.tweeners.Length; i++)
		{
			if (this.tweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(this.tweeners[i]);
			}
			this.tweeners[i] = null;
		}
		yield return 0;
		if (p_index == 1)
		{
			SGSlotManager.sndPlayer.playSound(21);
		}
		this.gameTxtObj.SetActive(true);
		this.gameTxtObj.transform.localPosition = Vector3.back * 150f;
		N_Utils.setObjActiveInArr(this.gameTxts, p_index);
		// The banner is placed at z -150 and scales from 3.5 down to 0.95 over 0.15 s (yoyo). From
		// 0.16 s it settles to 1 over 0.02 s.
		this.tweeners[0]= HotweenAnimation.ScaleFromTo(this.gameTxtObj.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0f, 0.15f, Holoville.HOTween.EaseType.Linear, null, 0, Holoville.HOTween.LoopType.Yoyo);
		this.tweeners[1]= HotweenAnimation.ScaleTo(this.gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, Holoville.HOTween.EaseType.Linear, null);
		// Counts down with scaled delta time, so a pause with timeScale 0 holds the banner on
		// screen.
		while (this.gameTxtHideTime > 0f)
		{
			yield return 0;
			this.gameTxtHideTime -= Time.deltaTime;
		}
		// After the hold, the banner slides to x 1200 in 0.2 s while keeping z -150. It is never
		// deactivated here.
		this.tweeners[2]= HotweenAnimation.MoveTo(this.gameTxtObj.transform, Vector3.right * 1200f + Vector3.back * 150f, 0f, 0.2f, Holoville.HOTween.EaseType.Linear, null);
		yield break;
	}
}
