/*
 * Runs the slot screen's UI: bet tabs, the auto-spin list, result popups, free-spin and respin
 * transitions, and an animated game text banner. Awake finds the slot and reel managers. It routes
 * bet tab clicks to the slot manager and lock clicks to openVipPop here, and loads the result
 * popups under the popup camera. Bet amounts arrive through setBetChips, setBetChipCurrent picks
 * the selected tab, and setLineBetLabels multiplies the chip by the fixed 30 lines and caches that
 * total for getTotalBet. Player level checked against slotManager.slotOptionInfo limits decides
 * which bet and auto-spin entries are enabled.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class FSBSlotObjManager : MonoBehaviour {

	private FSBSlotManager slotManager;
	private FSBRillManager slotRillManager;

	public GameObject fiveOfAKindObj;
	public Transform popCameraTran;
	public GameObject nguiBlockObj;
	public GameObject dummyForLoadObj;

	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	/// <summary>
	/// Backing value for socialTablePoint; write through the property so the on-screen text stays
	/// in step.
	/// </summary>
	private long _socialTablePoint;

	public GameObject betBt;

	public byte[] bGauge;				// 게이지 창 정보
	public long[] n64BetChip;			// 서버로부터 받는 배팅금액
	public MS_SL83_MS_PAYTALBE paytableInfo;	// 서버로부터 받은 페이테이블 정보
	
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;

	/// <summary>
	/// Total bet cached by setLineBetLabels only; getTotalBet returns it and it stays 0 until
	/// labels are first set.
	/// </summary>
	private long tTotalbet;

	/// <summary>
	/// Highest unlocked bet tab index, written only by setBetListLock and read by getMaxBetChip; it
	/// is 0 until setBetListLock runs.
	/// </summary>
	private int maxBetIndex;

	public tk2dTextMesh freeSpinCntTxt;
	public tk2dTextMesh reSpinCntTxt;

	public GameObject[] spinBts;
	/// <summary>
	/// Always four entries, filled in initToggleBts from the "chip" text under each tab's RadioBtn.
	/// </summary>
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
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
	public Transform charConTran;			// 메인 씬에서 캐릭터 들어가는 컨테이너.........
	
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

	/// <summary>
	/// True while changeToUIModeInterval is running, from its start until its last step.
	/// </summary>
	public bool isUIChanging;

	public GameObject pauseBt;

	/// <summary>
	/// Three tween slots for the game text: pop-in scale, settle scale and slide-out. Each new
	/// banner kills any that are still alive.
	/// </summary>
	private Tweener[] tweeners = new Tweener[3];

	private int _lastBetIndex = 0;

	public GameObject gameTxtObj;
	public GameObject[] gameTxts;
	/// <summary>
	/// Seconds the current banner has left on screen, counted down each frame in
	/// showGameTxtInterval.
	/// </summary>
	public float gameTxtHideTime = 0;
	
	void Awake()
	{
		pauseBt.SetActive(false);

		// These lookups must run before initToggleBts, which reads slotManager.gameObject.
		slotManager = GameObject.FindObjectOfType<FSBSlotManager>();
		slotRillManager = GameObject.FindObjectOfType<FSBRillManager>();

		initToggleBts();
		initVipLockBt(betTabObjs.transform.Find("bg"));
		initVipLockBt(autoSpinList.transform.Find("bg"));

		if(N_Utils.is4x3Resolution())
		{
		}


		// Each popup is loaded, given the shared NGUI blocker, parented to popCameraTran and
		// placed at its own depth: 120, 115 and 110 on Z for free spin, respin and bonus, and -200
		// for the five-of-a-kind popup. Only the bonus popup is hidden here.
		freeSpinResult		= AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		freeSpinResult.parent	= popCameraTran;
		freeSpinResult.localPosition = 	Vector3.forward * 120;

		reSpinResult		= AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
		reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		reSpinResult.parent	= popCameraTran;
		reSpinResult.localPosition = 	Vector3.forward * 115;

		bonusResult		= AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
		bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		bonusResult.parent	= popCameraTran;
		bonusResult.localPosition = 	Vector3.forward * 110;
		bonusResult.gameObject.SetActive(false);

		fiveOfAKindObj = AndroidManager.Instance.bundleManager.Load("slotgamepopup/5OfAKind");
		fiveOfAKindObj.transform.parent = popCameraTran;
		fiveOfAKindObj.transform.localPosition = Vector3.back * 200;

	}

	void Start()
	{
		Destroy(dummyForLoadObj, 1f);
		// Copies clip 1 of the shared sound player into the popup's first clip slot; this relies
		// on Awake having already loaded fiveOfAKindObj.
		fiveOfAKindObj.transform.GetComponent<N_SoundPlayer>().soundClips[0] = FSBSlotManager.sndPlayer.soundClips[1];
	}

	void Update () 
	{
	}

	private void initToggleBts()
	{
		// Tabs are looked up by the names "bet0" to "bet3". Each RadioBtn click is sent by
		// SendMessage as "onSelectBetTap" to the slot manager's GameObject, not to this object.
		for (int i = 0; i < 4; i++)
		{
			tk2dUIItem item = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = slotManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";

			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn")
								.Find ("Graphics").Find ("chip").GetComponent<tk2dTextMesh>();
		}
	}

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
	/// Hides the bet button and grows the tab list from 10% height to full size over 0.2 seconds.
	/// </summary>
	public void onClickBets()
	{
		FSBSlotManager.sndPlayer.playSound(0);
		betBt.SetActive(false);
		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, EaseType.AnimationCurve);

		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	public void onSelectBetTap()
	{
		FSBSlotManager.sndPlayer.playSound(0);
		// getBetChip reads the tab group's current SelectedIndex, and the chip is narrowed to uint
		// for the stored default bet.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		betBt.SetActive(true);
		closeBetTab();

		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels();

		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	private void initVipLockBt(Transform p_LockParent)
	{
		// Includes inactive children, so lock buttons that are hidden at this point are wired too.
		tk2dUIItem[] items = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		foreach (tk2dUIItem item in items)
		{
			item.sendMessageTarget = this.gameObject;
			item.SendMessageOnClickMethodName = "openVipPop";
		}
	}

	public void closeBetTab()
	{
		// Unlike closeTabs, this brings the bet button back.
		betTabObjs.gameObject.SetActive(false);
		betBt.SetActive(true);
	}

	public void closeTabs()
	{
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	/// <summary>
	/// Tabs are checked in ascending order, so maxBetIndex ends at the highest unlocked tab.
	/// Example: limits {0,5,10,20} and level 12 show tabs 0 to 2 and set maxBetIndex to 2. If no
	/// tab is unlocked, the field keeps its previous value.
	/// </summary>
	public void setBetListLock()
	{
		for (int i = 0; i < 4; i++)
		{
			if(slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			}
			else
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
				maxBetIndex = i;
			}
		}
	}

	// bet 창 에 표시되는 금액들을 설정하자 
	public void setBetChipCurrent(uint p_betChip)
	{
		// A stored default bet (non-zero) overrides the argument; on first entry the argument
		// becomes the default.
		if(N_GData.instance.defaultBetMoney > 0)
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
			// 첫 진입시의 처리 
			N_GData.instance.defaultBetMoney = p_betChip;
		}

		// When no chip matches, SelectedIndex is left as it was.
		for (int i = 0; i < 4; i++)
		{
			if(n64BetChip[i] == p_betChip)
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		// Vip 불일치 
		int maxBetIndex = 1;
		for (; maxBetIndex < 4; maxBetIndex++)
		{
			if(GlobalData.g_bLevel < (int)slotManager.slotOptionInfo.dwBetLimit[maxBetIndex]) break;
		}	
		maxBetIndex--;

		// Clamps a remembered bet that the current level no longer allows.
		if(betTabObjs.SelectedIndex > maxBetIndex) betTabObjs.SelectedIndex = maxBetIndex;

		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels();
	}

	// bet 창 에 표시되는 금액들을 설정하자 
	public void setBetChips(long[] p_n64BetChip)
	{
		// Each tab shows its per-line chip times 30 lines, so 100 shows as 3000. The labels are
		// built from the argument before n64BetChip is replaced. The final setLineBetLabels call
		// then reads the new array.
		for (int i = 0; i < 4; i++)
		{
			Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i] * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}

	public void setLineBetLabels(long p_betChip = -1)
	{
		// -1 means "use the selected tab's chip". Example: 500 gives a line label of 500 and a
		// total of 15000.
		if(p_betChip == -1) p_betChip = getBetChip();
		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = p_betChip * getSelectedLine();
	}

	public long getTotalBet()
	{
		return tTotalbet;
	}

	/// <summary>
	/// The line count is fixed at 30, and every total and tab label multiplies by it.
	/// </summary>
	public byte getSelectedLine()
	{
		return 30;
	}

	public long getBetChip()
	{
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip()
	{
		return n64BetChip[maxBetIndex];
	}

	/// <summary>
	/// Linear search that returns 0 on a miss, the same value as a match on the first entry.
	/// </summary>
	public int findBetIndex(long p_betChip)
	{
		for (int i = 0; i < n64BetChip.Length; i++)
		{
			if(n64BetChip[i] == p_betChip) return i;
		}
		return 0;
	}

	/// <summary>
	/// Write-only properties that only refresh their counters' text.
	/// </summary>
	public byte freeSpinCnt
	{
		set
		{
			freeSpinCntTxt.text = value.ToString();
		}
	}
	public byte reSpinCnt
	{
		set
		{
			reSpinCntTxt.text = value.ToString();
		}
	}

	/// <summary>
	/// The coroutines below pass 5 for free-spin mode and 6 for respin mode.
	/// </summary>
	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void showPayTable()
	{
		FSBSlotManager.sndPlayer.playSound(0);
		payTable.SetActive(true);	
	}

	public void showSocialGuide()
	{
		FSBSlotManager.sndPlayer.playSound(0);
		socialGuide.SetActive(true);		
	}

	public void setAutoSpin(int p_onOff)
	{
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	/// <summary>
	/// Rebuilds autoSpinCnts from dwSpinCount on every call and hides entries whose dwSpinLimit is
	/// above the player's level, showing their dim instead. Unlike setBetListLock it records no
	/// maximum index.
	/// </summary>
	public void setAutoSpinListLabel()
	{

		autoSpinCnts = new int[4];

		for (int i = 0; i < 4; i++)
		{
			autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			if(GlobalData.g_bLevel < (int)slotManager.slotOptionInfo.dwSpinLimit[i])
			{
				autoSpinListItems[i].gameObject.SetActive(false);
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			}
			else
			{
				autoSpinListItems[i].gameObject.SetActive(true);				
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
			}
		}
	}

	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop vipPop = (PopupManager.Instance.showAccount()).GetComponent<N_MyAccountPop>();
		// Opens the account popup with showType 2; p_obj is handed on as its callback object.
		vipPop.showType = 2;
		vipPop.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item)
	{
		// A lock item two levels under "betList" reports the bet limit; any other item reports the
		// auto-spin limit. The index comes from the first digit 1 to 3 found in the item name. A
		// name with none of these shows no toast.
		if(item.transform.parent.parent.name == "betList")
		{
			for (int i = 1; i < 4; i++)
			{
				if(item.name.Contains(i+""))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, (int)slotManager.slotOptionInfo.dwBetLimit[i]), 1, 1000);
					break;
				}
			}
		}
		else
		{
			for (int i = 1; i < 4; i++)
			{
				if(item.name.Contains(i+""))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, (int)slotManager.slotOptionInfo.dwSpinLimit[i]), 1, 1000);
					break;
				}
			}
		}
	}

	public void showYouHaveFreeSpin(int p_cnt)
	{
		FSBSlotManager.sndPlayer.playSound(19);
		// The copy is destroyed after 3 seconds; the source object itself is not touched.
		Transform tmpItem = (Transform)Instantiate(youHaveFreeSpinObj);
	
		tmpItem.Find("txt").Find("cnt").GetComponent< tk2dTextMesh>().text = p_cnt.ToString();

		closeTabs();

		betBt.SetActive(false);

		Destroy(tmpItem.gameObject, 3f);
	}

	/// <summary>
	/// The callback goes to the popup's N_ObjAutoHide component. The respin popup reuses the same
	/// child names "freespinCnt" and "totalWinTxt".
	/// </summary>
	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		FSBSlotManager.sndPlayer.stopBGMContinue();
		freeSpinResult.gameObject.SetActive(true);		
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		FSBSlotManager.sndPlayer.stopBGMContinue();
		reSpinResult.gameObject.SetActive(true);		
		reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		
		reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	/// <summary>
	/// Unlike the free-spin and respin results, this leaves the background music running.
	/// </summary>
	public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		bonusResult.gameObject.SetActive(true);		
		bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		
		bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void AllUIHide(bool p_isNoAni)
	{
		// Saves the current positions for AllUIShow. A second hide before a show would save the
		// already moved positions instead.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;

		// Moves the bottom UI down and the slot and user UI right by 1350 units, instantly or over
		// 0.1 seconds; AllUIShow takes 1 second to return them.
		float posMoreX = 1350;

		if(p_isNoAni)
		{
			bottomUIObj.localPosition = new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - posMoreX, bottomUIObj.localPosition.z);
			slotUIObj.localPosition = new Vector3(slotUIObj.localPosition.x + posMoreX, slotUIObj.localPosition.y, slotUIObj.localPosition.z);
			userUIObj.localPosition = new Vector3(userUIObj.localPosition.x + posMoreX, userUIObj.localPosition.y, userUIObj.localPosition.z);
		}
		else
		{
			HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - posMoreX, bottomUIObj.localPosition.z), 0, 0.1f, EaseType.AnimationCurve);
			HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + posMoreX, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0, 0.1f, EaseType.AnimationCurve);
			HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + posMoreX, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 0.1f, EaseType.AnimationCurve);
		}
	}

	public void AllUIShow()
	{
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0, 1f, EaseType.AnimationCurve);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0, 1f, EaseType.AnimationCurve);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0, 1f, EaseType.AnimationCurve);		
	}

	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	public void showRespinMode()
	{
		StartCoroutine(showRespinModeInterval());
	}

	/// <summary>
	/// Keeps isSpined set for about 4 seconds: 2 seconds after switching the reels to respin mode,
	/// then banner 0 for 1 second, then 2 more seconds. After that it shows respin button 6, clears
	/// the flag and spins.
	/// </summary>
	private IEnumerator showRespinModeInterval()
	{
		slotManager.isSpined = true;
		slotManager.rillManager.changeRespinMode();
		yield return new WaitForSeconds(2.0f);
		showGameTxt(0, 1);
		yield return new WaitForSeconds(2.0f);
		setSpinBt(6);
		slotManager.isSpined = false;
		slotManager.spin();
	}

	/// <summary>
	/// Range's integer upper bound is exclusive, so this draws 1 to 6 and redraws until the value
	/// differs from p_preNum. If p_preNum is outside 1 to 6, the first draw is returned.
	/// </summary>
	private int getRanNumNotSame(int p_preNum)
	{
		int returen_num = UnityEngine.Random.Range(1, 7);
		while(returen_num == p_preNum)
		{
			returen_num = UnityEngine.Random.Range(1, 7);
		}
		return returen_num;
	}

	private IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		isUIChanging = true;
		// tkuiBlock stays active for the whole sequence, including the 2.5-second banner wait.
		tkuiBlock.SetActive(true);
		if(p_isFreeSpin)
		{
		}
		else
		{
			FSBSlotManager.sndPlayer.stopBGM();
		}
		if(p_isFreeSpin)
		{
			showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds(2.5f);
		}

		if(p_isFreeSpin)
		{
			// Free spin: shows spin button 5, zeroes the total-win counter, spins straight away
			// and starts music track 17. Otherwise it zeroes the win counter and hands control to
			// the auto-spin check.
			setSpinBt(5);
			slotManager.totalWinchipUpdater.gameObject.SetActive(true);
			slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);
			slotManager.spinDirect();			
			FSBSlotManager.sndPlayer.playBGM(17);
		}
		else
		{
			slotManager.winchipUpdater.gameObject.SetActive(true);
			slotManager.winchipUpdater.setLabelLongWithOrigin(0);
			slotManager.checkAutoSpin();
		}

		tkuiBlock.SetActive(false);
		isUIChanging = false;

	}

	public void childrenMoveDone()
	{
	}


	public void resetVipLock()
	{
		// Re-checks both the bet tabs and the auto-spin list against the current
		// GlobalData.g_bLevel.
		setBetListLock();
		setAutoSpinListLabel();
	}

	public void setPause()
	{
		// Switches between 0 and 1; any other non-zero timeScale becomes 0.
		if(Time.timeScale == 0)
		{
			Time.timeScale = 1;
		}
		else
		{
			Time.timeScale = 0;
		}
	}

	public int lastBetIndex
	{
		get
		{
			return _lastBetIndex;
		}
		set
		{
			_lastBetIndex = value;
		}
	}

	public void showGameTxt(int p_index, float p_hideTime = 1.0f)
	{
		StartCoroutine(showGameTxtInterval(p_index, p_hideTime));
	}

	private IEnumerator showGameTxtInterval(int p_index , float p_hideTime = 1.0f)
	{
		// The countdown lives in a shared field, so a new call also resets the timer for any
		// earlier banner coroutine still waiting.
		gameTxtHideTime = p_hideTime;

		for (int i = 0; i < tweeners.Length; i++) 
		{
			if(tweeners[i] != null)HotweenAnimation.DestoryAnimation(tweeners[i]);
			tweeners[i] = null;
		}

		// Waits one frame after killing the old tweens before the new ones start.
		yield return 0;

		gameTxtObj.SetActive(true);

		gameTxtObj.transform.localPosition = Vector3.back * 150;

		N_Utils.setObjActiveInArr(gameTxts, p_index);
		
		// Pops from 3.5x down to 0.95x in 0.15 seconds, then settles to 1x after a 0.16-second
		// delay.
		tweeners[0] = HotweenAnimation.ScaleFromTo(gameTxtObj.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0, 0.15f, EaseType.Linear, null, 0, LoopType.Yoyo);
		tweeners[1] = HotweenAnimation.ScaleTo(gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, EaseType.Linear, null);

		while (gameTxtHideTime > 0)
		{
			yield return 0;
			// Time.deltaTime is scaled, so while setPause holds timeScale at 0 the banner never
			// leaves.
			gameTxtHideTime -= Time.deltaTime;
		}
		tweeners[2] = HotweenAnimation.MoveTo(gameTxtObj.transform, Vector3.right * 1200 + Vector3.back * 150, 0, 0.2f, EaseType.Linear, null);
	}


}
