/*
 * Drives the on-screen UI of a slot game: the bet tabs, the auto-spin list, the spin buttons, the
 * result popups and the timed mode-change sequences. It reports to the SolleviaSlotManager and
 * SolleviaRillManager it finds in the scene during Awake. Bet state starts in setBetChips, which
 * stores the four chip values. setBetChipCurrent or onSelectBetTap then sets
 * betTabObjs.SelectedIndex, and setLineBetLabels multiplies the selected chip by the fixed 25
 * lines to get the shown and cached total bet. Level gates are read from
 * slotManager.slotOptionInfo, and coroutines time the free-spin and respin transitions before
 * calling back into the slot manager to spin.
 */
using UnityEngine;
using System.Collections;

public class SolleviaSlotObjManager : MonoBehaviour
{
	
	SolleviaSlotManager slotManager;
	SolleviaRillManager slotRillManager;

	public GameObject goBonusGame = null;
	public Spine.Unity.SkeletonAnimation skaBg = null;
	public GameObject fiveOfAKindObj;
	public Transform popCameraTran;
	public GameObject nguiBlockObj;
		
	public GameObject dummyForLoadObj;


	public N_SocialTimer socialTimer = null;
	public tk2dTextMesh socialTablePointTxt = null;
	long _socialTablePoint = 0;
	public GameObject betBt;
	public byte[] bGauge = null; 
	public long[] n64BetChip = null;
	public MS_SL89_MS_PAYTALBE paytableInfo;
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;
	long tTotalbet;
	int maxBetIndex;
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

	Vector3 firstBottomUIPos;
	Vector3 firstSlotUIPos;
	Vector3 firstUserUIPos;
	Vector3 firstMainBgPos;
	Vector3 firstCharPos;
	public GameObject tkuiBlock;
	
	public GameObject freeSpinOverBg;
	
	public GameObject[] mainBg;

	public tk2dClippedSprite socialGageBar;
	public Transform cheerDisplayTran;

	public Spine.Unity.SkeletonAnimation ledDisplayAni;
	public Spine.Unity.SkeletonAnimation cheerLeaderAni;

	public bool isUIChanging;


	void Awake()
	{
		pauseBt.SetActive(false);


		// The managers must be looked up before initToggleBts, which uses slotManager.gameObject
		// as the click message target.
		slotManager = FindObjectOfType<SolleviaSlotManager>();
		slotRillManager = FindObjectOfType<SolleviaRillManager>();

		initToggleBts();
		initVipLockBt(betTabObjs.transform.Find("bg"));
		initVipLockBt(autoSpinList.transform.Find("bg"));


		if(N_Utils.is4x3Resolution())
		{
		}

		// Each popup is loaded from the bundle and parented under popCameraTran. Its z offset sets
		// the stacking order: 120, 115 and 110 forward for the three results, and 200 back for
		// 5OfAKind.
		freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		freeSpinResult.parent = popCameraTran;
		freeSpinResult.localPosition = Vector3.forward * 120;

		reSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
		reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		reSpinResult.parent = popCameraTran;
		reSpinResult.localPosition = Vector3.forward * 115;
        
        bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
        bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        bonusResult.parent = popCameraTran;
        bonusResult.localPosition = Vector3.forward * 110;
        // Only the bonus result is deactivated here; the free-spin and respin results keep
        // whatever active state they were loaded with.
        bonusResult.gameObject.SetActive(false);

		fiveOfAKindObj = AndroidManager.Instance.bundleManager.Load("slotgamepopup/5OfAKind");
		fiveOfAKindObj.transform.parent = popCameraTran;
		fiveOfAKindObj.transform.localPosition = Vector3.back * 200;
	}
	

	void Start()
	{
		// The placeholder object is destroyed one second after Start, not immediately.
		Destroy(dummyForLoadObj, 1);
		
		// Replaces the first clip of the 5OfAKind sound player with clip 1 of the slot manager's
		// shared sound player.
		fiveOfAKindObj.transform.GetComponent<N_SoundPlayer>().soundClips[0] = SolleviaSlotManager.sndPlayer.soundClips[1];
	}
	
	void Update()
	{

	}
    /// <summary>
    /// Plain wrapper over _lastBetIndex; it is rewritten each time the bet selection settles.
    /// </summary>
    public int lastBetIndex
    {
        get { return _lastBetIndex; }
        set { _lastBetIndex = value; }
    }
	
	/// <summary>
	/// Assumes exactly four tab children, bet0 to bet3. Each radio button sends "onSelectBetTap" to
	/// the slot manager's object, and its chip label is cached so that setBetChips can fill it
	/// later.
	/// </summary>
	void initToggleBts()
	{
        int i = 0;
        for (i = 0; i < 4; i++)
        {
            var item = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
    		item.sendMessageTarget = slotManager.gameObject;
    		item.SendMessageOnClickMethodName = "onSelectBetTap";

            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
	}
	
	/// <summary>
	/// Every write reformats the table point label, so the text always matches the stored value.
	/// </summary>
	long socialTablePoint
	{
		set
		{
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY );
		}
		get
		{
			return _socialTablePoint;
		}
	}
	
	public void setSocialPoint(long p_n64TablePoint)
	{
		socialTablePoint = p_n64TablePoint;
	}
	
	//bet 버튼 터치
	public void onClickBets()
	{
		SolleviaSlotManager.sndPlayer.playSound(25);
		
		// The bet button is hidden while the tab is open. closeBetTab or onSelectBetTap shows it
		// again.
		betBt.SetActive( false );
		
		betTabObjs.gameObject.SetActive(true);
        // The tab opens by scaling from a tenth of its height to full size over 0.2 seconds.
        betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}
	
	//bet 창에서 비트금액을 선택
	public void onSelectBetTap()
	{
		SolleviaSlotManager.sndPlayer.playSound(25);
		// The chosen chip is saved as the default bet, cast to uint. On later calls,
		// setBetChipCurrent prefers this saved value over the value passed to it.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();

        betBt.SetActive(true);

		closeBetTab();
        lastBetIndex = betTabObjs.SelectedIndex;

        // Passing -1 makes the labels read the chip from the newly selected tab.
        setLineBetLabels(-1);
        
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	/// <summary>
	/// Includes inactive children because of the true argument. Every tk2dUIItem under the given
	/// parent sends openVipPop, with itself as the argument, to this object.
	/// </summary>
	void initVipLockBt(Transform p_LockParent)
	{
		var lockUiArr = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		for(int i=0;i<lockUiArr.Length;i++)
		{
			lockUiArr[i].sendMessageTarget = base.gameObject;
			lockUiArr[i].SendMessageOnClickMethodName = "openVipPop";
		}
	}
	
	public void closeBetTab()
	{
		betTabObjs.gameObject.SetActive(false);
        betBt.SetActive(true);
	}

	public void closeTabs() {
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}
	
	/// <summary>
	/// A tier is shown only when its dwBetLimit is at most the player's level; otherwise its dim
	/// overlay is shown instead. maxBetIndex ends on the highest unlocked index, and it keeps its
	/// old value if no tier is unlocked. Example: limits {0,10,20,30} at level 15 show bet0 and
	/// bet1, and maxBetIndex becomes 1.
	/// </summary>
	public void setBetListLock()
	{
		for(int i=0;i<4 ;i++)
		{
			if(slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			}
			else
			{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
				maxBetIndex = i;
			}
		}
	}

	public void setBetChipCurrent(uint p_betChip)
	{
		// A saved default bet above zero overrides the argument; otherwise the argument becomes
		// the saved default.
		if(N_GData.instance.defaultBetMoney > 0)
		{
            p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
            N_GData.instance.defaultBetMoney = p_betChip;
		}

        // The first tab whose chip equals the bet is selected. If no chip matches, SelectedIndex
        // is left unchanged.
        for (int i = 0; i < 4; i++)
        {
            if (n64BetChip[i] == p_betChip)
            {
                betTabObjs.SelectedIndex = i;
                break;
            }
        }
        // Scans from tier 1 for the first limit above the level, then steps back one. Example:
        // limits {0,10,20,30} at level 25 break at 3, giving 2. If the level meets every limit,
        // the loop ends at 4, giving 3. Tier 0 is never tested, so the result is at least 0.
        int levelLimitIndex = 1;
		for(; levelLimitIndex<4 ;levelLimitIndex++)
		{
			if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[levelLimitIndex])
			{
				break;
			}
		}
		levelLimitIndex--;
		
		// Clamps a saved bet that the player's level does not yet allow down to the highest
		// reachable tier.
		if(betTabObjs.SelectedIndex > levelLimitIndex)
		{
			betTabObjs.SelectedIndex = levelLimitIndex;
		}

        lastBetIndex = betTabObjs.SelectedIndex;

        setLineBetLabels(-1);
	}
	
	/// <summary>
	/// Needs at least four entries. The field then refers to the same array that was passed in, and
	/// the labels are refreshed through the current SelectedIndex.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip)
	{
		for(int i=0;i<4 ;i++)
        {
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }

        n64BetChip = p_n64BetChip;

        setLineBetLabels(-1);
	}

	/// <summary>
	/// -1 is a sentinel meaning "use the selected chip". Example: a chip of 1000 shows 1000 per
	/// line and a total of 25000, and 25000 is cached in tTotalbet for getTotalBet.
	/// </summary>
	public void setLineBetLabels(long p_betChip = -1)
	{
        if (p_betChip == -1)
        {
            p_betChip = getBetChip();
        }

		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = p_betChip * getSelectedLine();
	}

	public long getTotalBet()
	{
		return tTotalbet;
	}
	
	public byte getSelectedLine()
	{
        // The line count is fixed at 25; no line selection exists.
        return 25;
	}
	
	public long getBetChip()
	{
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	/// <summary>
	/// Depends on maxBetIndex as last set by setBetListLock.
	/// </summary>
	public long getMaxBetChip()
	{
		return n64BetChip[maxBetIndex];
	}
	
	/// <summary>
	/// Returns 0 when nothing matches, which cannot be told apart from a match at index 0.
	/// </summary>
	public int findBetIndex(long p_betChip)
	{
        for (int i = 0; i < n64BetChip.Length; i++)
		{
            if (n64BetChip[i] == p_betChip)
			{
				return i;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Write-only; it only updates the label.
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
	/// This class passes 5 for free-spin mode and 6 for respin mode.
	/// </summary>
	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}
	
	public void showPayTable()
	{
		SolleviaSlotManager.sndPlayer.playSound(25);
		payTable.SetActive(true);
	}
	
	public void showSocialGuide()
	{
		SolleviaSlotManager.sndPlayer.playSound(25);
		socialGuide.SetActive(true);
	}
	
	public void setAutoSpin(int p_onOff)
	{
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff );
	}
	
	//리스트 체크 (vip lv 등)
	public void setAutoSpinListLabel()
	{
        // The counts array is rebuilt on every call from dwSpinCount. An entry is hidden, and its
        // dim shown, while the level is below its dwSpinLimit.
        autoSpinCnts = new int[4];
		
		for(int i=0 ; i < 4 ;i++)
		{
            autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];

			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			
			if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i])
			{
				autoSpinListItems[i].gameObject.SetActive(false);
				autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			}
			else
			{
				autoSpinListItems[i].gameObject.SetActive(true);
				autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
			}
		}
	}
	
	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop popObj = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		
		// Opens the account popup in display type 2 and hands it the object to call back.
		popObj.showType = 2;
		popObj.callbackObj = p_obj;
	}
	
	//p_item betlist 혹은 아니면 turbolist
	public void openVipPop(tk2dUIItem item)
	{
		// The grandparent's name decides which limit table applies: "betList" uses bet limits,
		// anything else uses spin limits. Only the digits 1 to 3 are searched in the item name, so
		// an item naming 0 or no digit shows no toast.
		if(item.transform.parent.parent.name == "betList")
		{
			for(int n = 1; n < 4 ;n ++ )
			{
				if(item.name.Contains("" + n))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[n]), 1f, 1000);
					break;
				}
			}
		}
		else
		{
			for(int n = 1; n < 4 ;n ++ )
			{
				if(item.name.Contains("" + n))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[n]), 1f, 1000);
					break;
				}
			}
		}
	}
	
	public void showYouHaveFreeSpin(int p_cnt)
	{
		SolleviaSlotManager.sndPlayer.playSound(24);
		
		// Shows a temporary copy of the banner with the free-spin count, closes both tabs, hides
		// the bet button, and destroys the copy after three seconds.
		Transform resObj = Instantiate(youHaveFreeSpinObj) as Transform;
		resObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

        closeTabs();
		
		betBt.SetActive(false);
		
		Destroy(resObj.gameObject, 3);
	}

	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		SolleviaSlotManager.sndPlayer.stopBGMContinue();

		freeSpinResult.gameObject.SetActive(true);
		// The persistent popup is reused, and the caller's callback is handed to its N_ObjAutoHide
		// component.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		// Clears the reel manager's respin type to NONE before showing the result.
		slotRillManager.ReSpinType = ME_SL89_RESPIN_TYPE.NONE ;

		SolleviaSlotManager.sndPlayer.stopBGMContinue();

		reSpinResult.gameObject.SetActive(true);
		reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		
        reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
        reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

    public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        // Unlike the other two result popups, this one does not stop the background music.
        bonusResult.gameObject.SetActive(true);
        bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

        bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

	public void AllUIHide(bool p_isNoAni)
	{
		// Current positions are recorded as restore targets, so AllUIShow returns to the positions
		// captured by the most recent AllUIHide.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
			
		// The bottom bar moves down by 1350, and the slot and user panels move right by 1350,
		// either instantly or over 0.1 seconds.
		float moveDown = 1350;
			
		if(p_isNoAni)
		{
			bottomUIObj.localPosition = new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - moveDown, bottomUIObj.localPosition.z);
			slotUIObj.localPosition = new Vector3(slotUIObj.localPosition.x + moveDown, slotUIObj.localPosition.y, slotUIObj.localPosition.z);
			userUIObj.localPosition = new Vector3(userUIObj.localPosition.x + moveDown, userUIObj.localPosition.y, userUIObj.localPosition.z);
		}
		else
		{
            HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - moveDown, bottomUIObj.localPosition.z), 0f, 0.1f, Holoville.HOTween.EaseType.EaseOutBack);
            HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + moveDown, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0f, 0.1f, Holoville.HOTween.EaseType.EaseOutBack);
            HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + moveDown, userUIObj.localPosition.y, userUIObj.localPosition.z), 0f, 0.1f, Holoville.HOTween.EaseType.EaseOutBack);
		}
	}

	public void AllUIShow()
	{
		// The restore tweens run over 1 second, ten times longer than the hide tweens.
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseOutBack);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseOutBack);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseOutBack);
	}

	public void changeToUIMode(bool p_isFreeSpin = false, int p_freeSpinGet = 0)
	{
		StartCoroutine (changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	public void showRespinMode()
	{
		StartCoroutine(showRespinModeInterval());
	}

	IEnumerator showRespinModeInterval()
	{
		// isSpined stays true for the whole sequence and is cleared just before spin is called.
		slotManager.isSpined = true ;

		slotManager.rillManager.changeRespinMode();

		// The first spin adds 4.6 seconds, so the banner appears after 4.3 or 8.9 seconds and the
		// respin starts 3 seconds later, at 7.3 or 11.9 seconds.
		if( slotManager.isFirstSpin )
			yield return new WaitForSeconds(4.6f);

		yield return new WaitForSeconds(4.3f);

		showYouHaveReSpin(slotManager.bReSpin_Count);

		yield return new WaitForSeconds(3.0f);
		
		setSpinBt(6);
		
		slotManager.isSpined = false ;
		slotManager.spin();
	}

	int getRanNumNotSame(int p_preNum)
	{
		int value = UnityEngine.Random.Range(1, 7);
		while( value == p_preNum )
			value = UnityEngine.Random.Range(1, 7);

		return value;
	}

	IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		// isUIChanging and tkuiBlock stay set until either branch finishes. On the non-free-spin
		// path there is no yield, so the whole coroutine runs inside the changeToUIMode call.
		isUIChanging = true;
		tkuiBlock.SetActive(true);

		if(p_isFreeSpin)
		{}
		else
		{
			SolleviaSlotManager.sndPlayer.stopBGM();
		}
		
		// The free-spin path keeps the music playing, shows the banner and waits 2.5 seconds
		// before switching to spin button 5 and spinning directly.
		if(p_isFreeSpin)
		{
			showYouHaveFreeSpin(p_freeSpinGet);
			
			yield return new WaitForSeconds(2.5f);
		}

		if(p_isFreeSpin)
		{
			setSpinBt(5);

			slotManager.totalWinchipUpdater.gameObject.SetActive(true);
			
			slotManager.spinDirect();
		}
		else
		{
			// The normal path resets the win counter to 0 and lets the slot manager decide whether
			// auto-spin continues.
			slotManager.winchipUpdater.gameObject.SetActive(true);
			slotManager.winchipUpdater.setLabelLongWithOrigin(0);
			
			slotManager.checkAutoSpin();
		}

		tkuiBlock.SetActive(false);
		isUIChanging = false;
	}
	
	public void childrenMoveDone()
	{}

	public void resetVipLock()
	{
		// Reapplies both level gates, for use after the player's level changes.
		setBetListLock();
		setAutoSpinListLabel();
	}

	//---IOS 테스트용---

	public GameObject pauseBt;
	public void setPause()
	{
		// Toggles between paused and normal speed; any other time scale, such as 0.5, becomes 0.
		if(Time.timeScale == 0)
		{
			Time.timeScale = 1;
		}
		else
		{
			Time.timeScale = 0;
		}
	}
	//---IOS 테스트용---

	int _lastBetIndex = 0 ;
	
	public GameObject[] gameTxts ;

	Holoville.HOTween.Tweener[] tweeners = new Holoville.HOTween.Tweener[3];


	public float gameTxtHideTime;

	public void showGameTxt(int p_index, float p_hideTime = 1 )
	{
		StartCoroutine(showGameTxtInterval(p_index, p_hideTime));
	}

	IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1 )
	{
		// gameTxtHideTime is a shared field, so a new call also resets the countdown of any
		// coroutine still running. Both then end in the same frame, and each hides all texts.
		gameTxtHideTime = p_hideTime;
		
		for(int i=0;i<tweeners.Length; i++)
		{
			if(tweeners[i] != null)
			{
                HotweenAnimation.DestoryAnimation(tweeners[i]);
			}
			tweeners[i] = null;
		}

        // Waits one frame after the tweens are cleared before activating the chosen text.
        yield return 0;
		
		N_Utils.setObjActiveInArr(gameTxts, p_index);
		
		// Counts down by frame time. Example: a hide time of 1 at 60 frames per second lasts about
		// 60 frames.
		while(gameTxtHideTime > 0)
		{
			yield return 0;
			
			gameTxtHideTime -= Time.deltaTime;
		}

		for(int i=0;i<gameTxts.Length; i++)
		{
			gameTxts[i].SetActive(false);
		}
	}

    public Transform youHaveReSpinObj;
    public void showYouHaveReSpin(int p_cnt)
    {
        SolleviaSlotManager.sndPlayer.playSound(24);

        // Unlike showYouHaveFreeSpin, this leaves the bet button as it is; it only closes the tabs
        // and destroys the banner copy after three seconds.
        Transform resObj = Instantiate(youHaveReSpinObj) as Transform;
        resObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

        closeTabs();

        Destroy(resObj.gameObject, 3);
    }
}
