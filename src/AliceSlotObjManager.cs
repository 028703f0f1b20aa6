/*
 * Drives the slot screen's UI: the four-tab bet selector and its labels, the auto-spin count list,
 * the level-locked buttons, the result popups, the UI slide-out, the mode-change sequences, the
 * banner texts and the potion gauge. Awake must run first, because it finds the AliceSlotManager,
 * AliceSlotRillmanager and AliceSlotCharCon in the scene and wires buttons to them. Bet limits,
 * spin counts and spin limits are read from slotManager.slotOptionInfo and compared with
 * GlobalData.g_bLevel. setBetChips must store n64BetChip before any call that reads a chip by tab
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class AliceSlotObjManager : MonoBehaviour
{
    /// <summary>
    /// Found in Awake before initToggleBts runs, because that method routes tab clicks to this
    /// manager's GameObject.
    /// </summary>
    AliceSlotManager slotManager;
    AliceSlotRillmanager slotRillManager;
    AliceSlotCharCon charCon;

    public Transform popCameraTran;

    public GameObject nguiBlockObj;

    /// <summary>
    /// 베팅선택 UI 들
    /// </summary>
    public GameObject dummyForLoadObj;

    public GameObject betBt;

    public byte[] bGauge;

    public long[] n64BetChip;
    public MS_SL82_MS_PAYTALBE paytableInfo;

    /// <summary>
    /// Cached by setLineBetLabels as the line bet times 50 lines; getTotalBet returns this cache,
    /// so it only changes when the labels are refreshed.
    /// </summary>
    long tTotalbet; //총 배팅 금액

    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh totalbet;

    public tk2dTextMesh freeSpinCntTxt;
    public tk2dTextMesh reSpinCntTxt;
    public GameObject[] spinBts;

    /// <summary>
    /// Set by setBetListLock to the highest unlocked tab; getMaxBetChip indexes n64BetChip with it.
    /// </summary>
    int maxBetIndex;
    public tk2dUIToggleButtonGroup betTabObjs;
    /// <summary>
    /// Filled by initToggleBts; slot i holds the chip label of tab "bet" + i.
    /// </summary>
    tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

    ///<summary> 
    /// 오토스핀 * 페이테이블 등 버튼들
    /// </summary>
    public GameObject payTable;
    
    public GameObject[] autoSpinBts;
    public int[] autoSpinCnts;
    public Transform[] autoSpinListItems;
    public GameObject autoSpinList;


    ///<summary>
    /// 프리스핀 리스핀 보너스 팝업들
    /// </summary>
    public Transform youHaveFreeSpinObj;

    public Transform freeSpinResult;
    public Transform reSpinResult;
    public Transform bonusResult;

    ///<summary>
    /// 모드 변경시에 UI들 변경 애니메이션을 위한 변수들
    /// </summary>
	public Transform bottomUIObj;
	public Transform slotUIObj;
	public Transform userUIObj;
	public Transform mainBgObj;
	public Transform charConTran;

	/// <summary>
	/// AllUIHide records the bottom and slot positions here, and AllUIShow tweens back to them.
	/// </summary>
	Vector3 firstBottomUIPos;
	Vector3 firstSlotUIPos;
	Vector3 firstUserUIPos;
	Vector3 firstMainBgPos;
	Vector3 firstCharPos;

	public GameObject tkuiBlock; //  tk2dui 블럭

	public GameObject freeSpinOverBg; //프리스핀 끝내기 얼굴표현 

	public GameObject[] mainBg;

	public bool isUIChanging;

	public Transform potionPaticlePre;

	public GameObject pauseBt;

	int _lastBetIndex;

	public GameObject gameTxtObj;
	public GameObject[] gameTxts;

	public float gameTxtHideTime;

	/// <summary>
	/// Hides the pause button, finds the scene managers and sets spin button state 0. It then wires
	/// the bet tabs and the lock buttons and loads two result popups from the bundle under
	/// popCameraTran, at local depths 120 and 115.
	/// </summary>
	void Awake()
	{
        pauseBt.SetActive(false);
        slotManager = FindObjectOfType<AliceSlotManager>();
        slotRillManager = FindObjectOfType<AliceSlotRillmanager>();
        charCon = FindObjectOfType<AliceSlotCharCon>();

        setSpinBt(0);

        initToggleBts();
        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));

        if (N_Utils.is4x3Resolution())
        {
        }

        freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
        freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        freeSpinResult.parent = popCameraTran;
        freeSpinResult.localPosition = Vector3.forward * 120;

        bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResultOnlyChip").transform;
        bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        bonusResult.parent = popCameraTran;
        bonusResult.localPosition = Vector3.forward * 115;
    }

	void Start()
    {
        // Removes the dummy object one second after Start.
        Destroy(dummyForLoadObj, 1);
    }

    void Update()
    {

    }

    /// <summary>
    /// Each of the four tabs' RadioBtn sends onSelectBetTap to the slot manager's GameObject, not
    /// to this one, and its chip label is cached for setBetChips.
    /// </summary>
    void initToggleBts()
    {
        for (int i = 0; i < 4; ++i)
        {
            var button = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            button.sendMessageTarget = slotManager.gameObject;
            button.SendMessageOnClickMethodName = "onSelectBetTap";
            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    /// <summary>
    /// The tab opens squashed to a Y scale of 0.1 and grows to full size over 0.2 seconds.
    /// </summary>
    public void onClickBets()
    {
        AliceSlotManager.sndPlayer.playSound(1);
        
        betBt.SetActive(false);
        betTabObjs.gameObject.SetActive(true);
        betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, EaseType.AnimationCurve);  

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// Saves the chosen chip as the default bet, truncated to uint. It then refreshes the labels
    /// and sets the gauge count from bGaugeArr at the selected tab index.
    /// </summary>
    public void onSelectBetTap()
    {
        AliceSlotManager.sndPlayer.playSound(1);
        N_GData.instance.defaultBetMoney = (uint)getBetChip();
        betBt.SetActive(true);
        closeBetTab();

        setLineBetLabels();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
        
        slotManager.bGaugeCount = slotManager.bGaugeArr[betTabObjs.SelectedIndex];
    }

    void initVipLockBt(Transform p_LockParent)
    {
        // Passing true also collects inactive buttons, so lock buttons still get wired while they
        // are hidden.
        tk2dUIItem[] btns = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);

        foreach (var item in btns)
        {
            item.sendMessageTarget = gameObject;
            item.SendMessageOnClickMethodName = "openVipPop";
        }
    }


    public void closeBetTab()
    {
        betTabObjs.gameObject.SetActive(false);
        betBt.SetActive(true);
    }

    public void closeTabs()
    {
        betTabObjs.gameObject.SetActive(false);
        autoSpinList.SetActive(false);
    }

    /// <summary>
    /// The loop runs upward, so maxBetIndex ends on the highest tab whose limit is at or below the
    /// level. With limits {0,10,20,30} and level 15, tabs 0 and 1 show and maxBetIndex is 1. If no
    /// tab unlocks, maxBetIndex keeps its previous value.
    /// </summary>
    public void setBetListLock()
    {
        for (int i = 0; i < 4; ++i)
        {
            if (slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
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


    //이전 로비에서 베팅했던 것을 맞추기 위해
    public void setBetChipCurrent(uint p_betChip)
    {
        // A nonzero saved default overrides the argument; otherwise the argument becomes the saved
        // default.
        if (N_GData.instance.defaultBetMoney > 0)
        {
            p_betChip = N_GData.instance.defaultBetMoney;
        }
        else
        {
            N_GData.instance.defaultBetMoney = p_betChip;
        }
        
        // If no chip matches, SelectedIndex keeps whatever it already held.
        for (int i = 0; i < 4; ++i)
        {
            if (n64BetChip[i] == p_betChip)
            {
                betTabObjs.SelectedIndex = i;
                break;
            }
        }

        //유저 레벨 배팅 체크
        int maxCnt = 1;
        for(; maxCnt < 4; maxCnt ++)
        {
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[maxCnt])
            {
                break;
            }
        }
        maxCnt --;
        if (betTabObjs.SelectedIndex > maxCnt)
        {
            betTabObjs.SelectedIndex = maxCnt;
        }
        
        lastBetIndex = betTabObjs.SelectedIndex;

        setLineBetLabels();
    }
    
    //배팅선택 탭의 Chip 라벨들에게 내용을 입혀줌
    public void setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; ++i)
        {
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        n64BetChip = p_n64BetChip;
        setLineBetLabels();

    }

    //라인배팅 라벨과 토탈 배팅 라벨의 내용을 입히는 함수
    public void setLineBetLabels(long p_betChip = -1)
    {
        if (p_betChip == -1)
        {
            p_betChip = getBetChip();
        }

        betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        totalbet.text = GameManager.Instance.ToStringMoney((p_betChip * getSelectedLine()), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        tTotalbet = ((p_betChip * getSelectedLine() ));

    }
    //총 배팅 금액 가져오는 함수
    public long getTotalBet()
    {
        return tTotalbet;
    }
    //배팅 라인수 가져오는 함수
    public byte getSelectedLine()
    {
        // The line count is fixed at 50 and feeds every total-bet calculation.
        return 50;
    }
    //배팅 라인 보상 가져오는 함수.
    public long getBetChip()
    {
        return n64BetChip[betTabObjs.SelectedIndex];
    }

    public long getMaxBetChip()
    {
        return n64BetChip[maxBetIndex];
    }

    /// <summary>
    /// Returns 0 when the chip is absent, which looks the same as a match at index 0.
    /// </summary>
    public int findBetIndex(long p_betChip)
    {
        for(int i=0;i<n64BetChip.Length;++i)
        {
            if(n64BetChip[i] == p_betChip)
            {
                return i;
            }
        }
        return 0;
    }

    //프리스핀 카운트 셋터 게터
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
    //스핀버튼 킴
    public void setSpinBt(int p_index)
    {
        Debug.Log("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(spinBts, p_index);
    }
    
    public void showPayTable()
    {
        AliceSlotManager.sndPlayer.playSound(1);
        payTable.SetActive(true);
    }

    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    /// <summary>
    /// Rebuilds the counts from dwSpinCount on every call. Any item whose dwSpinLimit is above the
    /// player level is hidden and its dim overlay shown.
    /// </summary>
    public void setAutoSpinListLabel()
    {
        autoSpinCnts = new int[4];
        
        for (int i = 0; i < 4; ++i)
        {
            autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
            
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i])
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

    public void showVipPop(GameObject p_obj=null)
    {        
        N_MyAccountPop accountPopup = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        accountPopup.showType = 2;
        // p_obj may stay null when the caller needs no callback.
        accountPopup.callbackObj = p_obj;
    }

    /// <summary>
    /// A button whose grandparent is named "betList" reports the bet limit; every other button
    /// reports the auto-spin limit. Only digits 1 to 3 are tested in the name, lowest first, so a
    /// name with no such digit shows no toast.
    /// </summary>
    public void openVipPop(tk2dUIItem item)
    {
        if (item.transform.parent.parent.name == "betList")
        {
            for(int i=1; i<4; ++i)
            {
                if(item.name.Contains("" + i) == true)
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1, 1000);
                    break;
                }
            }
        }
        else
        {
            for (int i = 1; i < 4; ++i)
            {
                if (item.name.Contains("" + i) == true)
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1, 1000);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Also closes both tabs and hides the bet button. The popup is destroyed after 3 seconds,
    /// while changeToUIModeInterval waits 2.5 seconds.
    /// </summary>
    public void showYouHaveFreeSpin(int p_cnt)
    {
        AliceSlotManager.sndPlayer.playSound(21);
        Transform youHaveFreeSpin = Instantiate(youHaveFreeSpinObj);
        youHaveFreeSpin.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.SetActive(false);
        Destroy(youHaveFreeSpin.gameObject, 3f);
        
    }

    /// <summary>
    /// The callback goes to the popup's N_ObjAutoHide, which holds it for that popup.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {  
        AliceSlotManager.sndPlayer.stopBGMContinue();
        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        AliceSlotManager.sndPlayer.stopBGMContinue();
        reSpinResult.gameObject.SetActive(true);
        reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    public void showBonusResult(long p_totalGain, ObjectCallBack p_callback)
    {
        bonusResult.gameObject.SetActive(true);
        bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Captures positions on every call, so AllUIShow returns the objects to where they were at the
    /// latest hide. The bottom UI moves down by 1350 and the slot UI moves right by 1350, either at
    /// once or over one second.
    /// </summary>
    public void AllUIHide(bool p_isNoAni)
    {
        firstBottomUIPos = bottomUIObj.localPosition;
        firstSlotUIPos = slotUIObj.localPosition;

        float xPlus = 1350;


        if (p_isNoAni)
        {
            bottomUIObj.localPosition = new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - xPlus, bottomUIObj.localPosition.z);
            slotUIObj.localPosition = new Vector3(slotUIObj.localPosition.x + xPlus, slotUIObj.localPosition.y, slotUIObj.localPosition.z);
        }
        else
        {
            HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - xPlus, bottomUIObj.localPosition.z), 0, 1, EaseType.AnimationCurve);
            HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + xPlus, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0, 1, EaseType.AnimationCurve);
        }
    }

    public void AllUIShow()
    {
        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0, 1, EaseType.AnimationCurve);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0, 1, EaseType.AnimationCurve);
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
    /// Switches the reels to respin mode and shows banner 0 for one second. It sets spin button
    /// state 6 after two seconds and spins one second later.
    /// </summary>
    IEnumerator showRespinModeInterval()
    {
		slotManager.rillManager.changeRespinMode();

        showGameTxt(0, 1f);
        yield return new WaitForSeconds(2f);
        setSpinBt(6);
        yield return new WaitForSeconds(1f);
        
        slotManager.spin();
    }

    /// <summary>
    /// isUIChanging and tkuiBlock stay raised for the whole sequence and drop only at its end. On
    /// the free spin path the coroutine waits frame by frame until charCon clears isAliceChanging,
    /// then shows the popup, waits 2.5 seconds and spins directly. Otherwise it stops the music,
    /// zeroes the win label, checks auto-spin and moves the character back.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        isUIChanging = true;
        tkuiBlock.SetActive(true);

        if (p_isFreeSpin)
        {
            charCon.aliceStop();
            // 100 is the full value, which plays the potion's disappear animation.
            setPotionGage(100);
            
            Transform tPaticle = Instantiate(potionPaticlePre);
            tPaticle.localPosition = new Vector3(462.9f, 0, 498);
			// Raised before the particle shot starts, so the wait loop below does not exit on its
			// first pass.
			charCon.isAliceChanging = true;
            tPaticle.GetComponent<N_PaticleShot>().shotPaticle(charCon.aniTrans[0],charCon.disAppearAll);

			Debug.Log("charCon.isAliceChanging " + charCon.isAliceChanging);
			while(charCon.isAliceChanging)
			{
				yield return 0;
			}
			Debug.Log("charCon.isAliceChanging " + charCon.isAliceChanging);
        }
        else
        {
            AliceSlotManager.sndPlayer.stopBGM();
        }

        if (p_isFreeSpin)
        {
            showYouHaveFreeSpin(p_freeSpinGet);
            yield return new WaitForSeconds(2.5f);
        }

        if (p_isFreeSpin)
        {
            setSpinBt(5);
            slotManager.spinDirect();
        }
        else
        {
            slotManager.winchipUpdater.setLabelLongWithOrigin(0);
            slotManager.checkAutoSpin();
            charCon.moveLeft();
            charCon.potionTableBack();
        }


        tkuiBlock.SetActive(false);
        isUIChanging = false;

    }

    public void childrenMoveDone()
    {
    }

    public void resetVipLock()
	{
        setBetListLock();
        setAutoSpinListLabel();
	}

    /// <summary>
    /// Any time scale other than 0 goes to 0. While it is 0, WaitForSeconds in these coroutines
    /// stalls.
    /// </summary>
    public void setPause()
    {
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

    public void showGameTxt(int p_index,float p_hideTime =1f)
    {
        StartCoroutine(showGameTxtInterval(p_index, p_hideTime));
    }

    //HOTween Lib
    Tweener[] tweeners = new Tweener[3];

    IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1f)
    {
        gameTxtHideTime = p_hideTime;
		// Kills the previous banner's tweens so a new call restarts the animation from scratch.
		for (int i=0; i< tweeners.Length; ++i)
		{
			if(tweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(tweeners[i]);
			}
			tweeners[i] = null;
		}
		yield return 0;

        gameTxtObj.SetActive(true);
        gameTxtObj.transform.localPosition = Vector3.back * 150;
        N_Utils.setObjActiveInArr(gameTxts, p_index);
        // The banner scales from 3.5 to 0.95 over 0.15 seconds, then settles to 1 after 0.16
        // seconds.
        tweeners[0] = HotweenAnimation.ScaleFromTo(gameTxtObj.transform,Vector3.one * 3.5f, Vector3.one * 0.95f, 0f, 0.15f, EaseType.Linear,null,0,LoopType.Yoyo);
        tweeners[1] = HotweenAnimation.ScaleTo(gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, EaseType.Linear);
        // Counts down by frame time and then slides the banner out to x 1200.
        while (gameTxtHideTime > 0)
        {
            yield return 0;
            gameTxtHideTime -= Time.deltaTime;
        }
        tweeners[2] = HotweenAnimation.MoveTo(gameTxtObj.transform, Vector3.right * 1200 + Vector3.back* 150 , 0f,0.2f,EaseType.Linear);
    }

    public long getMaxBet()
    {
        // Always the fourth chip, regardless of level, unlike getMaxBetChip.
        return n64BetChip[3];
    }

    public Transform potionEffPre;

    public Spine.Unity.SkeletonAnimation potionAni;

    public tk2dTextMesh potionPointTxt;

    /// <summary>
    /// The step animation last played; -1 after the disappear animation, so the next value restarts
    /// a step.
    /// </summary>
    int potionAniPoint;

    public void showPotionEff()
    {
        Transform potioneff =  Instantiate(potionEffPre);

        potioneff.parent = potionAni.transform;
        potioneff.localPosition = Vector3.back * 0.001f;
    }

    /// <summary>
    /// For any value other than 100, the text shows p_point out of 50 and the step is p_point / 5.
    /// For example, 23 shows "23/50" and loops animation "4". The step animation restarts only when
    /// the step changes.
    /// </summary>
    public void setPotionGage(byte p_point)
    {
        if(p_point == 100)
        {
            potionPointTxt.text = "0/50";
            potionAniPoint = -1;
            potionAni.state.SetAnimation(0,"disappear",false);
        }
        else
        {
            potionPointTxt.text = p_point + "/50";

            int aniPoint = p_point / 5;

            if(potionAniPoint != aniPoint)
            {
                potionAniPoint = aniPoint;
                
                potionAni.state.SetAnimation(0,potionAniPoint.ToString(),true);
            }
        }
    }
}
