/*
 * Drives the slot screen's bet tabs, auto-spin list, pay-table button states, result popups and
 * animated banner text. Awake points the bet radio buttons at the BlazingSlotManager and every
 * dimmed lock button at openVipPop, and loads the result popups under the popup camera. Chip
 * values arrive through setBetChips, setBetChipCurrent then picks the selected tab, and getBetChip
 * and getTotalBet read n64BetChip at the tab group's SelectedIndex, so setBetChips has to run
 * before any bet read. Player level against the limits in slotOptionInfo decides which bet tabs
 * and auto-spin entries are dimmed, and coroutines time the respin start and the free-spin mode
 * switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BlazingSlotObjManager : MonoBehaviour
{
	/* ---------[ public variables ]--------- */
	public GameObject fiveOfAKindObj;

	public Transform popCameraTran;
	public GameObject nguiBlockObj;
	public GameObject dummyForLoadObj;

	public GameObject[] arrGoPayTableBtn;
	private BoxCollider colPayTableBtn;

	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	private long _socialTablePoint;
	/// <summary>
	/// Setting this also rewrites socialTablePointTxt, so the label always shows the last value
	/// set.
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

	public GameObject betBt;
	public byte[] bGauge = null;
	public long[] n64BetChip = null;

	/// <summary>
	/// One label per bet tab, filled by initToggleBts from the bet0 to bet3 children and rewritten
	/// by setBetChips.
	/// </summary>
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

	public MS_SL88_PAYTABLE paytableInfo;
	
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;
	/// <summary>
	/// Cached total bet written only by setLineBetLabels; it stays 0 until that runs.
	/// </summary>
	private long tTotalbet = 0;
	
	/// <summary>
	/// Highest unlocked bet tab index, set by setBetListLock; getMaxBetChip reads it, and it stays
	/// 0 until the lock pass runs.
	/// </summary>
	private int maxBetIndex = 0;
	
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
	/// Captured by AllUIHide so AllUIShow can tween back; AllUIShow returns to whatever positions
	/// the latest AllUIHide recorded.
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
	public Spine.Unity.SkeletonAnimation ledDisplayAni;
	public Spine.Unity.SkeletonAnimation cheerLeaderAni;

	public bool isUIChanging = false;

	public GameObject pauseBt;


	/// <summary>
	/// Three tween slots for the banner text (pop-in, settle, slide-out); each showGameTxtInterval
	/// kills whatever is still in them first.
	/// </summary>
	private Holoville.HOTween.Tweener[] tweeners = new Holoville.HOTween.Tweener[3];

	//object
	private BlazingSlotManager slotManager;
	private BlazingRillManager slotRillManager;
	
	/// <summary>
	/// slotManager must be found before initToggleBts, because the bet buttons take its GameObject
	/// as their message target.
	/// </summary>
	void Awake()
	{
		pauseBt.SetActive(false);

		this.slotManager = GameObject.FindObjectOfType<BlazingSlotManager>();
		this.slotRillManager = GameObject.FindObjectOfType<BlazingRillManager>();
		
		this.initToggleBts();
		this.initVipLockBt(this.betTabObjs.transform.Find("bg"));
		this.initVipLockBt(this.autoSpinList.transform.Find("bg"));

		if(N_Utils.is4x3Resolution()) {
		}

		// Each result popup is loaded, tied to the shared NGUI blocker and parented to the popup
		// camera at its own depth (120, 115, 110), so they never share a z position.
		this.freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		this.freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.freeSpinResult.parent = this.popCameraTran;
		this.freeSpinResult.localPosition = Vector3.forward * 120;
		
		this.reSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
		this.reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.reSpinResult.parent = this.popCameraTran;
		this.reSpinResult.localPosition = Vector3.forward * 115;

		this.bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
		this.bonusResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
		this.bonusResult.parent = this.popCameraTran;
		this.bonusResult.localPosition = Vector3.forward * 110;
		this.bonusResult.gameObject.SetActive(false);

		this.fiveOfAKindObj = AndroidManager.Instance.bundleManager.Load("slotgamepopup/5OfAKind");
		this.fiveOfAKindObj.transform.parent = this.popCameraTran;
		this.fiveOfAKindObj.transform.localPosition = Vector3.back * 200;

		// The collider must be cached here, before PayTableOff disables it.
		this.colPayTableBtn = GameObject.Find("paytableBt").GetComponent<BoxCollider>();
		GameObject.Find("autospinOnBt").GetComponent<BoxCollider>().enabled = false;
		PayTableOff();
	}

	void Start()
	{
		Destroy(this.dummyForLoadObj, 1f);
	}

	/// <summary>
	/// Expects children bet0 to bet3, each with RadioBtn/Graphics/chip; a click on a tab is sent as
	/// onSelectBetTap to the slot manager's GameObject.
	/// </summary>
	private void initToggleBts()
	{
		for(int i = 0 ; i < 4 ; i++)
		{
			tk2dUIItem eachUiBt = this.betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			eachUiBt.sendMessageTarget = this.slotManager.gameObject;
			eachUiBt.SendMessageOnClickMethodName = "onSelectBetTap";

			this.chipLabels[i] = this.betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	

	//bet button
	public void onClickBets()
	{
		BlazingSlotManager.sndPlayer.playSound(BlazingSlotSoundPlayer.eFxSoundType.FX_SELECTCLICK);

		this.betBt.SetActive(false);

		this.betTabObjs.gameObject.SetActive(true);
		// Starting at 0.1 height and tweening to full scale over 0.2 seconds makes the tab list
		// unfold vertically.
		this.betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
		HotweenAnimation.ScaleTo(this.betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.AnimationCurve);
	}

	private int _lastBetIndex = 0;
	public int lastBetIndex
	{
		get { return this._lastBetIndex; }
		set { this._lastBetIndex = value; }
	}
	/// <summary>
	/// Storing the chip in defaultBetMoney lets a later setBetChipCurrent reselect this chip;
	/// lastBetIndex and the labels follow the new SelectedIndex.
	/// </summary>
	public void onSelectBetTap()
	{
		BlazingSlotManager.sndPlayer.playSound(BlazingSlotSoundPlayer.eFxSoundType.FX_SELECTCLICK);
		N_GData.instance.defaultBetMoney = (uint)this.getBetChip();
		
		this.betBt.SetActive(true);
		this.closeBetTab();
		
		this.lastBetIndex = this.betTabObjs.SelectedIndex;
		this.setLineBetLabels(-1);

		PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
		
		GameObject.FindObjectOfType<BlazingTopUI>().ChangeBetBlazingReserveMoney();
	}

	private void initVipLockBt(Transform p_LockParent)
	{
		// Passing true includes inactive children, so dim buttons hidden right now still get wired
		// to openVipPop.
		tk2dUIItem[] dimBts = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		//for bet list
		foreach(tk2dUIItem dimBt in dimBts)
		{
			dimBt.sendMessageTarget = this.gameObject;
			dimBt.SendMessageOnClickMethodName = "openVipPop";
		}
	}

	public void closeBetTab()
	{
		this.betTabObjs.gameObject.SetActive(false);
		this.betBt.SetActive(true);
	}

	public GameObject gameTxtObj;
	public GameObject[] gameTxts;

	public float gameTxtHideTime;

	public void closeTabs()
	{
		BlazingSlotManager.sndPlayer.playSound(BlazingSlotSoundPlayer.eFxSoundType.FX_SELECTCLICK);
		this.betTabObjs.gameObject.SetActive(false);
		this.autoSpinList.SetActive(false);
	}

	/// <summary>
	/// A tab is locked when its limit exceeds the player level. Example: limits {0,10,20,30}, level
	/// 15 gives tabs 0 and 1 shown, 2 and 3 dimmed, maxBetIndex 1. If no tab unlocks, maxBetIndex
	/// keeps its earlier value.
	/// </summary>
	public void setBetListLock()
	{
		for(int i = 0 ; i < 4 ; i++)
		{
			if(this.slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				this.betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
				this.betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			}
			else
			{
				this.betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
				this.betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
				this.maxBetIndex = i;
			}
		}
	}
	
	public void setBetChipCurrent(uint p_betChip)
	{
		// A stored nonzero default wins over the argument; when none is stored, the argument
		// becomes the default.
		if(N_GData.instance.defaultBetMoney > 0)
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
			N_GData.instance.defaultBetMoney = p_betChip;
		}
		//select current
		for(int i = 0 ; i < 4 ; i++)
		{
			if(this.n64BetChip[i] == (long)p_betChip)
			{
				this.betTabObjs.SelectedIndex = i;
				break;
			}
		}

		int pcMLvFindLoop;
		// Finds the first tab from index 1 whose limit is above the level, then steps back one to
		// get the last allowed tab. Example: limits {0,10,20,30}, level 25 breaks at 3 and gives
		// 2; level 40 runs to 4 and gives 3; level 5 gives 0. Tab 0 is never checked.
		for(pcMLvFindLoop = 1 ; pcMLvFindLoop < 4 ; pcMLvFindLoop++)
		{
			if(GlobalData.g_bLevel < this.slotManager.slotOptionInfo.dwBetLimit[pcMLvFindLoop])
			{
				break;
			}
		}
		pcMLvFindLoop-- ;
		
		if(this.betTabObjs.SelectedIndex > pcMLvFindLoop)
		{
			this.betTabObjs.SelectedIndex = pcMLvFindLoop;
		}
		
		this.lastBetIndex = this.betTabObjs.SelectedIndex;
		this.setLineBetLabels(-1);
	}
	
	/// <summary>
	/// Reads four entries of the array; a missing label is logged and skipped, but the array is
	/// still stored and the labels refreshed.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip)
	{
		for(int i = 0 ; i < 4 ; i++)
		{
			Debug.Log ("p_n64BetChip[i] " + p_n64BetChip[i]);
			if(this.chipLabels[i] == null)
			{
				Debug.LogError ("ChipLabels == null");
				continue;
			}
			this.chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i]);
		}
		
		this.n64BetChip = p_n64BetChip;
		this.setLineBetLabels(-1);
	}
	
	/// <summary>
	/// -1 means use the selected tab's chip. The total is the chip times 25, for example 200 gives
	/// 5000.
	/// </summary>
	public void setLineBetLabels(long p_betChip = -1)
	{
		if(p_betChip == -1)
		{
			p_betChip = this.getBetChip();
		}

		this.betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip);

		this.tTotalbet = p_betChip * 25;
		this.totalbet.text = GameManager.Instance.ToStringMoney(this.getTotalBet());
	}
	
	public long getTotalBet()
	{
		return this.tTotalbet;
	}
	
	public long getBetChip()
	{
		// Indexes n64BetChip with the current tab, so it throws if setBetChips has not supplied
		// the array yet.
		return this.n64BetChip[this.betTabObjs.SelectedIndex];
	}
	public long getMaxBetChip()
	{
		return this.n64BetChip[this.maxBetIndex];
	}
	
	/// <summary>
	/// Returns 0 both for a match at index 0 and for no match.
	/// </summary>
	public int findBetIndex(long p_betChip)
	{
		for(int i = 0 ; i < this.n64BetChip.Length ; i++)
		{
			if(this.n64BetChip[i] == p_betChip)
			{
				return i;
			}
		}
		return 0;
	}

	// freespin & spin
	public byte freeSpinCnt
	{
		// Write-only: the count is not kept, only shown as text.
		set
		{
			this.freeSpinCntTxt.text = value.ToString();
		}
	}

	public byte reSpinCnt
	{
		set
		{
			this.reSpinCntTxt.text = value.ToString();
		}
	}

	/// <summary>
	/// p_index is a BlazingSlotManager.eSpinBtns value cast to int.
	/// </summary>
	public void setSpinBt(int p_index)
	{
		Debug.Log ("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(this.spinBts, p_index);
	}

	public void showPayTable()
	{
		BlazingSlotManager.sndPlayer.playSound(BlazingSlotSoundPlayer.eFxSoundType.FX_SELECTCLICK);

		// The spin buttons switch to index 3 while the top UI runs mode 64, and its completion
		// callback puts them back to index 0.
		PayTableOff();
		N_Utils.setObjActiveInArr(this.spinBts, 3);
		GameObject.FindObjectOfType<BlazingTopUI>().SetUiMode(64, () => {
			N_Utils.setObjActiveInArr(this.spinBts, 0);
		});
	}

	//social guide
	public void showSocialGuide()
	{
		this.socialGuide.SetActive(true);
	}

	//auto spin
	public void setAutoSpin(int p_onOff)
	{
		N_Utils.setObjActiveInArr(this.autoSpinBts, p_onOff);
	}
	
	public void setAutoSpinListLabel()
	{
		// Rebuilt from dwSpinCount on each call. An entry whose dwSpinLimit exceeds the player
		// level hides its graph and shows betDim with the same index.
		this.autoSpinCnts = new int[4];
		for(int i = 0 ; i < 4 ; i++)
		{
			this.autoSpinCnts[i] = (int)this.slotManager.slotOptionInfo.dwSpinCount[i];
			this.autoSpinListItems[i].Find("graph/txt").GetComponent<tk2dTextMesh>().text = this.autoSpinCnts[i].ToString();
			if(GlobalData.g_bLevel < this.slotManager.slotOptionInfo.dwSpinLimit[i])
			{
				this.autoSpinListItems[i].Find("graph").gameObject.SetActive(false);
				this.autoSpinListItems[i].Find("betDim"+i).gameObject.SetActive(true);
			}
			else
			{
				this.autoSpinListItems[i].Find("graph").gameObject.SetActive(true);
				this.autoSpinListItems[i].Find("betDim"+i).gameObject.SetActive(false);
			}
		}
	}

	//vip
	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop _pop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		_pop.showType = 2;
		_pop.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item)
	{
		// Whether the click came from the bet list is judged by the grandparent's name; otherwise
		// the auto-spin limits are used.
		if(item.transform.parent.parent.name == "betList")
		{
			// The limit index comes from the first digit from 1 to 3 found in the item name, e.g.
			// "betDim2" gives dwBetLimit[2]. A name with none of these digits shows no toast.
			for(int i = 1 ; i < 4 ; i++)
			{
				if(item.name.Contains(""+i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwBetLimit[i]), 1.0f, 1000);
					break;
				}
			}
		}
		else
		{
			for(int i = 1 ; i < 4 ; i++)
			{
				if(item.name.Contains(""+i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwSpinLimit[i]), 1.0f, 1000);
					break;
				}
			}
		}
	}

	//freespin
	public void showYouHaveFreeSpin(int p_cnt)
	{
		// A fresh copy is shown and destroyed after 3 seconds; tabs close and the bet button hides
		// so the bet can't change meanwhile.
		Transform _youHaveFreeSpinObj = (Transform)GameObject.Instantiate(this.youHaveFreeSpinObj);
		_youHaveFreeSpinObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		this.closeTabs();
		this.betBt.SetActive(false);
		
		GameObject.Destroy(_youHaveFreeSpinObj.gameObject, 3.0f);
	}

	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		BlazingSlotManager.sndPlayer.stopBGMContinue();
		this.freeSpinResult.gameObject.SetActive(true);
		// The callback goes to the popup's N_ObjAutoHide rather than being called here.
		this.freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		this.freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
	}

	//respin
	public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		BlazingSlotManager.sndPlayer.stopBGMContinue();
		this.reSpinResult.gameObject.SetActive(true);
		this.reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		this.reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
	}

	//bonus
	public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		// Unlike the free-spin and respin results, this popup leaves the background music playing.
		this.bonusResult.gameObject.SetActive(true);
		this.bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		this.bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		this.bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
	}

	//ui hidding
	public void AllUIHide(bool p_isNoAni)
	{
		// Positions are recorded before moving. The bottom UI then drops 1350 units and the slot
		// and user UIs move 1350 to the right, either at once or over 0.1 seconds.
		this.firstBottomUIPos = this.bottomUIObj.localPosition;
		this.firstSlotUIPos = this.slotUIObj.localPosition;
		this.firstUserUIPos = this.userUIObj.localPosition;

		float mvVal = 1350f;
		
		if(p_isNoAni)
		{
			this.bottomUIObj.localPosition = new Vector3(this.bottomUIObj.localPosition.x, this.bottomUIObj.localPosition.y - mvVal, this.bottomUIObj.localPosition.z);
			this.slotUIObj.localPosition = new Vector3(this.slotUIObj.localPosition.x + mvVal, this.slotUIObj.localPosition.y, this.slotUIObj.localPosition.z);
			this.userUIObj.localPosition = new Vector3(this.userUIObj.localPosition.x + mvVal, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z);
		}
		else
		{
			HotweenAnimation.MoveTo(this.bottomUIObj, new Vector3(this.bottomUIObj.localPosition.x, this.bottomUIObj.localPosition.y - mvVal, this.bottomUIObj.localPosition.z), 0, 0.1f, Holoville.HOTween.EaseType.AnimationCurve);
			HotweenAnimation.MoveTo(this.slotUIObj, new Vector3(this.slotUIObj.localPosition.x + mvVal, this.slotUIObj.localPosition.y, this.slotUIObj.localPosition.z), 0, 0.1f, Holoville.HOTween.EaseType.AnimationCurve);
			HotweenAnimation.MoveTo(this.userUIObj, new Vector3(this.userUIObj.localPosition.x + mvVal, this.userUIObj.localPosition.y, this.userUIObj.localPosition.z), 0, 0.1f, Holoville.HOTween.EaseType.AnimationCurve);
		}
	}

	public void AllUIShow()
	{
		// Returns over 1 second, much slower than the 0.1-second hide.
		HotweenAnimation.MoveTo(this.bottomUIObj, this.firstBottomUIPos, 0, 1f, Holoville.HOTween.EaseType.AnimationCurve);
		HotweenAnimation.MoveTo(this.slotUIObj, this.firstSlotUIPos, 0, 1f, Holoville.HOTween.EaseType.AnimationCurve);
		HotweenAnimation.MoveTo(this.userUIObj, this.firstUserUIPos, 0, 1f, Holoville.HOTween.EaseType.AnimationCurve);
	}
	
	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		StartCoroutine(this.changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	public void showRespinMode()
	{
		StartCoroutine(this.showRespinModeInterval());
	}

	/// <summary>
	/// isSpined stays true across the 4-second lead-in (2 s, respin banner index 0, 2 s) and is
	/// cleared just before spin is called.
	/// </summary>
	IEnumerator showRespinModeInterval()
	{
		this.slotManager.isSpined = true;
		yield return new WaitForSeconds(2f);
		
		this.showGameTxt(0);//respin
		yield return new WaitForSeconds(2f);
		
		this.setSpinBt((int)BlazingSlotManager.eSpinBtns.SPIN_BT_RESPIN);
		this.slotManager.isSpined = false;
		
		this.slotManager.spin();
	}

	private int getRanNumNotSame(int p_preNum)
	{
		// Integer Random.Range excludes the maximum, so results run from 1 to 6 and are redrawn
		// until they differ from p_preNum. Example: p_preNum 3 yields 1, 2, 4, 5 or 6.
		int _ran = Random.Range(1, 7);
		while(_ran == p_preNum)
		{
			_ran = Random.Range(1, 7);
		}
		return _ran;
	}

	/// <summary>
	/// isUIChanging and tkuiBlock stay on in free-spin mode until the top UI's mode-6 callback sets
	/// the stop button and calls spinDirect. The other path stops the music, shows the win-chip
	/// updater, checks auto-spin and clears both flags at once. All of this runs before the single
	/// yield.
	/// </summary>
	IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		this.isUIChanging = true;
		tkuiBlock.SetActive(true);

		if(p_isFreeSpin)
		{
		}
		else
		{
			BlazingSlotManager.sndPlayer.stopBGM();
		}
		
		if(p_isFreeSpin)
		{
			int nTopUiMode = 0;
			nTopUiMode = 6;
			
			GameObject.FindObjectOfType<BlazingTopUI>().SetUiMode(nTopUiMode, () => {
				this.setSpinBt((int)BlazingSlotManager.eSpinBtns.SPIN_BT_STOP);
				this.slotManager.spinDirect();
				tkuiBlock.SetActive(false);
				this.isUIChanging = false;
			});
		}
		else
		{
			this.slotManager.winchipUpdater.gameObject.SetActive(true);
			this.slotManager.checkAutoSpin();
		}

		if(!p_isFreeSpin)
		{
			tkuiBlock.SetActive(false);
			this.isUIChanging = false;
		}
		yield return 0;
	}
	
	public void childrenMoveDone()
	{
	}
	
	public void resetVipLock()
	{
		this.setBetListLock();
		this.setAutoSpinListLabel();
	}

	public void setPause()
	{
		// Toggles between 0 and 1; any other time scale, such as 0.5, goes to 0.
		if(Time.timeScale == 0)
		{
			Time.timeScale = 1;
		}
		else
		{
			Time.timeScale = 0;
		}
	}

	/* nudge */
	public void showGameTxt(int p_index, float p_hideTime = 1.0f)
	{
		StartCoroutine(this.showGameTxtInterval(p_index, p_hideTime));
	}

	IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1.0f)
	{
		// The countdown uses Time.deltaTime, which is 0 while paused, so the banner stays up until
		// time runs again.
		this.gameTxtHideTime = p_hideTime;
		
		for(int i = 0 ; i < this.tweeners.Length ; i++)
		{
			if(this.tweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(this.tweeners[i]);
			}
			this.tweeners[i] = null;
		}
		
		// One frame passes between killing the old tweens and starting the new ones.
		yield return 0;
		this.gameTxtObj.SetActive(true);
		this.gameTxtObj.transform.localPosition = Vector3.back * 150;
		N_Utils.setObjActiveInArr(this.gameTxts, p_index);
		
		// Scales from 3.5 down to 0.95 over 0.15 seconds with a yoyo loop, then settles to 1 after
		// a 0.16-second delay.
		this.tweeners[0] = HotweenAnimation.ScaleFromTo(this.gameTxtObj.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0.0f, 0.15f, Holoville.HOTween.EaseType.Linear, null, 0, Holoville.HOTween.LoopType.Yoyo);
		this.tweeners[1] = HotweenAnimation.ScaleTo(this.gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, Holoville.HOTween.EaseType.Linear);
		
		while(this.gameTxtHideTime > 0)
		{
			yield return 0;
			this.gameTxtHideTime -= Time.deltaTime;
		}

		// After the hide time runs out, the text slides to x 1200 at the same depth of -150.
		this.tweeners[2] = HotweenAnimation.MoveTo(this.gameTxtObj.transform, Vector3.right * 1200 + Vector3.back * 150, 0f, 0.2f, Holoville.HOTween.EaseType.Linear);
	}

	/// <summary>
	/// Down, Up and Off show button states 1, 0 and 2; Up enables the collider, Off disables it,
	/// and Down leaves it as it is.
	/// </summary>
	public void PayTableDown()
	{
		N_Utils.setObjActiveInArr(this.arrGoPayTableBtn, 1);
	}
	public void PayTableUp()
	{
		N_Utils.setObjActiveInArr(this.arrGoPayTableBtn, 0);
		this.colPayTableBtn.enabled = true;
	}
	public void PayTableOff()
	{
		N_Utils.setObjActiveInArr(this.arrGoPayTableBtn, 2);
		this.colPayTableBtn.enabled = false;
	}
}
