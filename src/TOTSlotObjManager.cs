/*
 * Drives the slot screen's UI: choosing among four bet tiers, the bet and total-bet labels, the
 * spin and auto-spin buttons, level-based locks on bet and auto-spin options, result popups, and
 * the animated switch into and out of free-spin mode. Awake finds the slot manager and reel
 * manager, sends bet-tab clicks to the slot manager's GameObject as onSelectBetTap, and routes
 * lock-button clicks to openVipPop here. The bet amount is n64BetChip at the toggle group's
 * SelectedIndex; setLineBetLabels multiplies it by a fixed 20 lines and caches the result for
 * getTotalBet. setBetChips must supply the amounts before any bet getter or label refresh runs.
 * changeToUIMode runs a timed coroutine that blocks input and raises isUIChanging until the mode
 * switch ends with either a direct spin or an auto-spin check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween.Core;

public class TOTSlotObjManager : MonoBehaviour
{
    TOTSlotManager		totManager;
    TOTRillManager		totRillManager;

    public GameObject   dummyForLoadObj;

    public N_SocialTimer socialTimer;
    public tk2dTextMesh socialTablePointTxt;
    /// <summary>
    /// Backing value for socialTablePoint; write through the property so the label stays in step.
    /// </summary>
    long _socialTablePoint;

    public GameObject			betBt;

    /// <summary>
    /// Four bet amounts, indexed by the bet toggle group's SelectedIndex; setBetChips replaces the
    /// whole array.
    /// </summary>
    public long[]               n64BetChip;
    /// <summary>
    /// Filled once by initToggleBts with the chip label under each bet button; the size of 4
    /// matches every bet loop here.
    /// </summary>
    tk2dTextMesh[]		chipLabels = new tk2dTextMesh[4];
    public tk2dTextMesh			betChipLabel;
    public tk2dTextMesh			totalbet;
    /// <summary>
    /// Total bet from the last setLineBetLabels call; stays 0 until the first call.
    /// </summary>
    long tTotalbet;
    /// <summary>
    /// Set by setBetListLock to the last unlocked tier index. Each unlocked tier overwrites it, so
    /// a locked tier before an unlocked one does not stop it. It stays 0 if no tier is unlocked.
    /// </summary>
    int maxBetIndex = 0;

    public tk2dTextMesh			freeSpinCntTxt;

    public GameObject[] spinBts;

    public tk2dUIToggleButtonGroup		betTabObjs;
    public GameObject			payTable;
    public GameObject   socialGuide;
    public GameObject[] autoSpinBts;
    public int[]                autoSpinCnts;
    public Transform[]          autoSpinListItems;
    public GameObject			autoSpinList;

    public Transform youHaveFreeSpinObj;
    public Transform freeSpinResult;
    public Transform bonusResult;

    public Transform            bottomUIObj;
    public Transform            slotUIObj;
    public Transform            userUIObj;
    /// <summary>
    /// Panel positions recorded by AllUIHide and restored by AllUIShow. Until AllUIHide has run
    /// they hold Vector3.zero, so AllUIShow must come after it.
    /// </summary>
    Vector3                     firstBottomUIPos;
    Vector3                     firstSlotUIPos;
    Vector3                     firstUserUIPos;

    public GameObject           tkuiBlock;

    public GameObject           freeSpinOverBg;
    public Spine.Unity.SkeletonAnimation freeSpinBg;

    public Transform            mainBg;


    public tk2dClippedSprite    socialGageBar;

    public TOTJackController    jackCon;
    public Transform            childrenTran;

    /// <summary>
    /// True for the whole changeToUIModeInterval coroutine, from the first step to the last.
    /// </summary>
    public bool isUIChanging;

    void Awake()
    {
        totManager = FindObjectOfType<TOTSlotManager>();
        totRillManager = FindObjectOfType<TOTRillManager>();

        BoxCollider tCol = socialTimer.transform.Find("socialGuideBt").GetComponent<BoxCollider>();
        tCol.center = new Vector3 (tCol.center.x, tCol.center.y, -100.0f);		//to click

        setSpinBt(1);

        initToggleBts();
        // Wires the lock buttons under each tab's bg. They sit apart from the bet0..bet3 buttons
        // wired just above, so each click goes to one handler only.
        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));

        if(N_Utils.is4x3Resolution())
        {

        }
    }

    // Use this for initialization
    void Start()
    {
        // The placeholder object lives one second after the scene starts.
        Destroy(dummyForLoadObj, 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Expects children bet0..bet3, each holding RadioBtn/Graphics/chip. Transform.Find returns
    /// null for a missing child, so a missing node throws here during Awake.
    /// </summary>
    void initToggleBts()
    {
        for (int i = 0; i < 4; i++)
        {
		    tk2dUIItem btn = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
		    btn.sendMessageTarget = totManager.gameObject;
            btn.SendMessageOnClickMethodName = "onSelectBetTap";

            chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    #region //////////////////////////////////// 소셜 게이지 //////////////////////////////////////
    /// <summary>
    /// The setter also formats the value as money into socialTablePointTxt, so setting the field
    /// alone would leave the label stale.
    /// </summary>
    long socialTablePoint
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
    #endregion //////////////////////////////////// 소셜 게이지 //////////////////////////////////////

    #region //////////////////////////////////// 배팅 //////////////////////////////////////
    /// <summary>
    /// Hides the bet button and opens the tab squashed to 0.1 height, then grows it to full scale
    /// over 0.2 s. The jackpot guide is placed at the current tier.
    /// </summary>
    public void onClickBets()
    {
        TOTSlotManager.sndPlayer.playSound(001);
        betBt.SetActive(false);
        betTabObjs.gameObject.SetActive(true);
        betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);

        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.EaseOutExpo);

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// Saves the chosen amount as the uint default that setBetChipCurrent prefers later. The tab
    /// then closes and the labels refresh.
    /// </summary>
    public void onSelectBetTap() {
        TOTSlotManager.sndPlayer.playSound(1);

		N_GData.instance.defaultBetMoney = (uint)getBetChip();

        closeBetTab();
        setLineBetLabels();

        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    void initVipLockBt(Transform p_LockParent)
    {
        tk2dUIItem[] tBtnArr = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
        foreach(tk2dUIItem tBtn in tBtnArr)
        {
		    tBtn.sendMessageTarget = gameObject;
            tBtn.SendMessageOnClickMethodName = "openVipPop";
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
    /// A tier is locked when its required level dwBetLimit[i] is above GlobalData.g_bLevel. A
    /// locked tier hides its button and shows the matching betDim overlay; an unlocked tier does
    /// the reverse.
    /// </summary>
    public void setBetListLock()
    {
        for ( int i = 0; i < 4; i++ ){

            if(totManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
            {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);                
                betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
            }
            else
            {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
                betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
                maxBetIndex = i;
            }
        }
    }

    /// <summary>
    /// A saved nonzero default wins over the argument. When no default is saved yet, the argument
    /// becomes the default. If no tier amount matches, SelectedIndex stays as it was.
    /// </summary>
    public void setBetChipCurrent(uint p_betChip)
    {
		if (N_GData.instance.defaultBetMoney > 0) {
			p_betChip = N_GData.instance.defaultBetMoney;
		} else {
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

        // Counts unlocked tiers in order from 1 and stops at the first locked one, with tier 0
        // taken as always allowed. Example: limits {0,5,10,20} at level 12 gives 1, then 2, then
        // stops at 3, so a selection of 3 drops to 2.
        int tEnableIndex = 0;
        for ( int i = 1; i < 4; i++ ) {
            if ( GlobalData.g_bLevel >= totManager.slotOptionInfo.dwBetLimit[i] ) {
                tEnableIndex = i;
                continue;
            }
            break;
        }

        if(betTabObjs.SelectedIndex > tEnableIndex )
            betTabObjs.SelectedIndex = tEnableIndex;

        setLineBetLabels();
    }

    /// <summary>
    /// Labels come from the argument, which needs at least four entries. The field then holds the
    /// caller's array reference itself, so later edits by the caller change getBetChip.
    /// </summary>
    public void    setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; i++)
        {
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i],GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }

        n64BetChip = p_n64BetChip;
        setLineBetLabels();
    }

	/// <summary>
	/// -1 means use the current tier. Example: a chip of 500 shows 500 as the line bet and 500 × 20
	/// = 10000 as the total, which is also cached in tTotalbet.
	/// </summary>
	public void setLineBetLabels(long p_betChip=-1)
    {
		if (p_betChip == -1) {
			p_betChip = getBetChip ();
		}

        betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(),GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        tTotalbet = p_betChip * getSelectedLine();
	}

    public long getTotalBet()
    {
        return tTotalbet;
    }

    /// <summary>
    /// The line count is fixed at 20, so the total bet is always 20 times the chip.
    /// </summary>
    public byte    getSelectedLine()
    {
        return 20;
    }

    public long    getBetChip()
    {
        return n64BetChip[betTabObjs.SelectedIndex];
    }

    public long getMaxBetChip() {
        return n64BetChip[maxBetIndex];
    }

    #endregion //////////////////////////////////// 배팅 //////////////////////////////////////

    #region //////////////////////////////////// 스핀버튼 영역 //////////////////////////////////////
    /// <summary>
    /// Write-only; it updates the free-spin label and keeps no count.
    /// </summary>
    public byte    freeSpinCnt
    {
        set
        {
            freeSpinCntTxt.text = value.ToString();
        }
    }

    public void    setSpinBt(int p_index)
    {
        Debug.Log( "setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(spinBts, p_index);
    }
    #endregion //////////////////////////////////// 스핀버튼 영역 //////////////////////////////////////

    #region //////////////////////////////////// 서브버튼 영역 //////////////////////////////////////
    public void showPayTable()
    {
        TOTSlotManager.sndPlayer.playSound(1);
        payTable.SetActive(true);
    }

    public void showSocialGuide()
    {
        TOTSlotManager.sndPlayer.playSound(1);
        socialGuide.SetActive(true);
    }
    #endregion //////////////////////////////////// 서브버튼 영역 //////////////////////////////////////

    #region //////////////////////////////////// 오토스핀 //////////////////////////////////////
    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    /// <summary>
    /// Reallocates autoSpinCnts on each call and fills it from dwSpinCount. An option is hidden and
    /// dimmed while the player's level is below its dwSpinLimit entry.
    /// </summary>
    public void setAutoSpinListLabel()
    {
        autoSpinCnts = new int[4];
        for ( int i = 0; i < 4; i++ )
        {
            autoSpinCnts[i] = (int)totManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

            if ( GlobalData.g_bLevel < totManager.slotOptionInfo.dwSpinLimit[i]){
                autoSpinListItems[i].gameObject.SetActive(false);                
                autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
            }
            else
            {
                autoSpinListItems[i].gameObject.SetActive(true);
                autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
            }

        }
    }
    #endregion //////////////////////////////////// 오토스핀 //////////////////////////////////////

    #region //////////////////////////////////// vip //////////////////////////////////////
    /// <summary>
    /// Opens the account popup with showType 2 and passes the optional object on as its
    /// callbackObj.
    /// </summary>
    public void showVipPop(GameObject p_obj = null)
    {
        N_MyAccountPop tPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>(); 
        tPop.showType = 2;
        tPop.callbackObj = p_obj;
    }

    /// <summary>
    /// The clicked lock button's grandparent name picks the limit table: "betList" uses bet limits,
    /// anything else uses spin limits. The tier is the first of 1 to 3 found in the button's name,
    /// so a name with "2" shows the limit for index 2. A name holding none of these shows no toast.
    /// </summary>
    public void openVipPop(tk2dUIItem item)
    {
        if(item.transform.parent.parent.name == "betList")
        {
            for(int i = 1; i < 4; i++)
            {
                if ( item.name.Contains(""+i))
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, totManager.slotOptionInfo.dwBetLimit[i]),1.0f, 1000);
                    break;
                }
            }
        }
        else
        {
            for (int i = 1; i < 4; i++)
            {
                if (item.name.Contains("" + i))
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, totManager.slotOptionInfo.dwSpinLimit[i]), 1.0f, 1000);
                    break;
                }
            }
        }
    }
    #endregion //////////////////////////////////// vip //////////////////////////////////////

    #region //////////////////////////////////// show Result //////////////////////////////////////
    /// <summary>
    /// The popup is a fresh copy destroyed after 3 s. Tabs close and the bet button is hidden so no
    /// bet change can start while it shows.
    /// </summary>
    public void showYouHaveFreeSpin(int p_cnt)
    {
        TOTSlotManager.sndPlayer.playSound(22);
        Transform tObj = Instantiate(youHaveFreeSpinObj);
        tObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.SetActive(false);
        Destroy(tObj.gameObject, 3f);
    }

    /// <summary>
    /// The callback goes to the panel's N_ObjAutoHide component; the free-spin count and the
    /// money-formatted total win fill its labels.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        TOTSlotManager.sndPlayer.stopBGMContinue();
        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    public void showBonusResult(long p_totalGain, ObjectCallBack p_callback)
    {
        bonusResult.gameObject.SetActive(true);
        bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }
    #endregion //////////////////////////////////// show Result //////////////////////////////////////

    #region //////////////////////////////////// change Free Mode //////////////////////////////////////
    /// <summary>
    /// Records positions first, then slides the three panels 1350 units right over 1 s. Calling it
    /// twice without AllUIShow would record the shifted positions as the ones to return to.
    /// </summary>
    public void AllUIHide()
    {
        firstBottomUIPos    = bottomUIObj.localPosition;
        firstSlotUIPos      = slotUIObj.localPosition;
        firstUserUIPos      = userUIObj.localPosition;

        float moveAmount = 1350;

        HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x + moveAmount, bottomUIObj.localPosition.y, bottomUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
        HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + moveAmount, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
        HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + moveAmount, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
    }

    public void AllUIShow()
    {
        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
        HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
    }

	public void	changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet=0)
	{
		StartCoroutine (changeToUIModeInterval (p_isFreeSpin, p_freeSpinGet));
	}

    /// <summary>
    /// tkuiBlock blocks input for the whole sequence. When scatters are flagged they are shown for
    /// 3 s before the panels leave.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet=0)
    {
        isUIChanging = true;

        tkuiBlock.SetActive(true);
        if (totRillManager.isShowScatter)
        {
            totRillManager.hidePayLinePer();
            totRillManager.showAllScatter();
            yield return new WaitForSeconds(3f);
        }

        AllUIHide();
        // 1.1 s outlasts the 1 s hide tween, so the background switches only once the panels are
        // off screen.
        yield return new WaitForSeconds(1.1f);
		freeSpinOverBg.SetActive(p_isFreeSpin);
        
        float   tJackSpd = 0f;
        if ( p_isFreeSpin == true ){
            TOTSlotManager.sndPlayer.playBGM(12);
            TOTSlotManager.sndPlayer.playSound(021, 0.1f);
            TOTSlotManager.sndPlayer.playSound(017, 1.0f);
            tJackSpd = 2f;
            childrenTran.gameObject.SetActive(true);
            // The children start at x -771.3 and move 1800 units right over 8.5/2 = 4.25 s, ending
            // near x 1028.7. childrenMoveDone then hides them.
            childrenTran.localPosition = new Vector3(-771.3f, childrenTran.localPosition.y, childrenTran.localPosition.z);
            HotweenAnimation.MoveTo(childrenTran, childrenTran.localPosition + Vector3.right * 1800f, 0, 8.5f / tJackSpd, Holoville.HOTween.EaseType.Linear, childrenMoveDone);
            jackCon.moveOut(2f);
            // With speed 2 this waits 2.255 s, then the free-spin gauge sprite and background zoom
            // in; the later wait is 1.05 s.
            yield return new WaitForSeconds(4.51f / tJackSpd);

            socialGageBar.spriteId = socialGageBar.GetSpriteIdByName("tort_freesp_gauge");
            freeSpinBg.gameObject.SetActive(true);
			freeSpinBg.state.SetAnimation(0, "zoom_in", false);
			// Queued on track 0 with no delay to loop after zoom_in finishes.
			freeSpinBg.state.AddAnimation(0, "loof", true, 0f);			
			HotweenAnimation.ScaleTo(mainBg, Vector3.one * 2f, 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
			yield return new WaitForSeconds(2.10f / tJackSpd);

        }else {

            TOTSlotManager.sndPlayer.playSound(021, 0.1f);
            tJackSpd = 2f;
            jackCon.moveOut(tJackSpd);
            // 5.5/2 = 2.75 s for the jack to move out before the normal gauge and zoom_out are
            // set.
            yield return new WaitForSeconds(5.5f / tJackSpd);

            socialGageBar.spriteId = socialGageBar.GetSpriteIdByName("tort_sp_gauge");
            freeSpinBg.AnimationName = "zoom_out";
            freeSpinBg.Reset();
            HotweenAnimation.ScaleTo(mainBg, Vector3.one, 0, 1f, Holoville.HOTween.EaseType.EaseOutExpo);
            // The background stays active 1.1 s while the main background scales back, then it is
            // hidden.
            yield return new WaitForSeconds(1.10f);
            freeSpinBg.gameObject.SetActive(false);
        }

        AllUIShow();
        jackCon.moveIn();

        // Free-spin mode shows the award popup and spins on its own after 4 s. Normal mode waits
        // 1.1 s and then lets the slot manager decide whether auto-spin continues.
        if (p_isFreeSpin)
		{
			showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds(4.0f);
			totManager.spinDirect();
		}
		else{
            yield return new WaitForSeconds(1.10f);
            totManager.checkAutoSpin();
        }

        // Input is unblocked and the flag cleared only after the follow-up spin or auto-spin check
        // has been triggered.
        tkuiBlock.SetActive(false);

        isUIChanging = false;
    }

    public void childrenMoveDone()
    {
        childrenTran.gameObject.SetActive(false);
    }
    #endregion //////////////////////////////////// change Free Mode //////////////////////////////////////

    /// <summary>
    /// Reapplies both the bet and auto-spin level locks, for example after the player's level
    /// changes.
    /// </summary>
    public void resetVipLock()
    {
        setBetListLock();
        setAutoSpinListLabel();
    }
}
