/*
 * Drives the slot game's on-screen controls and popups: bet selection and its level locks,
 * auto-spin choices, free-spin, re-spin and bonus result popups, the big banner text, sliding the
 * main UI panels away and back, and pause. Awake finds the scene's ZeusSlotManager before wiring
 * the bet tab buttons, because their clicks are sent to that manager's object, and it loads the
 * result popups under the popup camera. The selected tab of betTabObjs indexes n64BetChip, and
 * from that chip the line-bet and total-bet labels are rebuilt. Level limits come from
 * slotManager.slotOptionInfo and are compared with GlobalData.g_bLevel.
 */
using UnityEngine;
using System.Collections;

public class ZeusSlotObjManager : MonoBehaviour {
    private ZeusSlotManager slotManager;
    private ZeusRillManager slotRillManager;

    public GameObject	fiveOfAKindObj;
    public Transform 	popCameraTran;
    public GameObject	nguiBlockObj;
    public GameObject dummyForLoadObj;

    public SysFontText 		sysfToTalWin;
    public N_SocialTimer	socialTimer;
    public tk2dTextMesh		socialTablePointTxt;

    long _socialTablePoint = 0;
    /// <summary>
    /// Setting this also rewrites socialTablePointTxt, so the label always shows the last stored
    /// value.
    /// </summary>
    private long socialTablePoint {
        get { return _socialTablePoint;  }
        set { _socialTablePoint = value; socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);  }
    }
    public void setSocialPoint(long p_n64TablePoint)
    {
        socialTablePoint = p_n64TablePoint;
    }

    #region Bet
    public GameObject       betBt;
    public byte[]           bGauge;
    public long[]           n64BetChip;
    public tk2dTextMesh     betChipLabel;
    public tk2dTextMesh     totalbet;
    /// <summary>
    /// Cached total bet, recomputed only by setLineBetLabels as the chip times 25.
    /// </summary>
    private long            tTotalbet;
    /// <summary>
    /// Highest bet index whose level limit is met, written by setBetListLock and read by
    /// getMaxBetChip.
    /// </summary>
    private int             maxBetIndex;
    /// <summary>
    /// Chip text meshes of the four bet tabs, cached by initToggleBts and filled by setBetChips.
    /// </summary>
    private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
    public MS_SL86_MS_PAYTALBE paytableInfo;
    #endregion
    #region R/S
    public tk2dTextMesh freeSpinCntTxt;
    public tk2dTextMesh reSpinCntTxt;

    public long getTotalBet() { return tTotalbet; }
    /// <summary>
    /// Depends on the tab group's SelectedIndex being a valid index into n64BetChip, so n64BetChip
    /// must be set before this is called.
    /// </summary>
    public long getBetChip()    { return n64BetChip[betTabObjs.SelectedIndex];
    }
    public long getMaxBetChip()    { return n64BetChip[maxBetIndex];
    }
    /// <summary>
    /// A chip that is not in the list returns 0, the same as a match at the first slot, so callers
    /// cannot tell a miss from the lowest bet.
    /// </summary>
    public int findBetIndex(long p_betChip)
    {
        for (int i = 0; i < n64BetChip.Length; i++)
        {
            if( n64BetChip[i] == p_betChip )
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Write-only: setting it only updates the displayed count, nothing is stored.
    /// </summary>
    public byte freeSpinCnt
    {
        set { 
            freeSpinCntTxt.text = value.ToString(); 
        }
    }
    public byte reSpinCnt
    {
        set { reSpinCntTxt.text = value.ToString(); }
    }

    #endregion
    #region Spin

    public GameObject[] spinBts;
    public tk2dUIToggleButtonGroup betTabObjs;

    public GameObject payTable;
    public GameObject socialGuide;

    /** The auto spin bts. */
	public GameObject[] autoSpinBts;
    /// <summary>
    /// Spin counts of the four auto-spin choices, rebuilt by setAutoSpinListLabel.
    /// </summary>
    public int[] autoSpinCnts;
    public Transform[] autoSpinListItems;
    public GameObject autoSpinList;

    public void setSpinBt(int p_index)
    {
        Debug.Log("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(spinBts, p_index);
    }

    public void showPayTable()
    {
        ZeusSlotManager.sndPlayer.playSound(18);
        payTable.SetActive(true);
    }

    public void showSocialGuide()
    {
        socialGuide.SetActive(true);
    }

    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    /// <summary>
    /// Reads the four spin counts from the slot options into the list labels, then for each entry
    /// shows the normal graphic when the player's level reaches dwSpinLimit[i], or the dimmed
    /// "betDim" overlay when the level is below it.
    /// </summary>
    public void setAutoSpinListLabel()
    {
        autoSpinCnts = new int[4];
        for (int i = 0; i < 4; i++)
        {
            autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("graph/txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
            #region Vip Spin Gage
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i])
            {
                autoSpinListItems[i].Find("graph").gameObject.SetActive(false);
                autoSpinListItems[i].Find("betDim" + i).gameObject.SetActive(true);
            }
            else
            {
                autoSpinListItems[i].Find("graph").gameObject.SetActive(true);
                autoSpinListItems[i].Find("betDim" + i).gameObject.SetActive(false);
            }
            #endregion
        }
    }
    #endregion

    #region ANi
    public Transform youHaveFreeSpinObj;
    public Transform freeSpinResult;
    public Transform reSpinResult;
    public Transform bonusResult;
    #endregion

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
    /// <summary>
    /// Three slots for the banner text tweens: scale-in, settle, and slide-out, killed together
    /// when a new banner starts.
    /// </summary>
    Holoville.HOTween.Tweener[] tweeners = new Holoville.HOTween.Tweener[3];

    public GameObject tkuiBlock;
    public GameObject freeSpinOverBg;
    public GameObject[] mainBg;


    public tk2dClippedSprite socialGageBar;
    public Transform cheerDisplayTran;
    public Spine.Unity.SkeletonAnimation ledDisplayAni;
    public Spine.Unity.SkeletonAnimation cheerLeaderAni;

    /// <summary>
    /// True while changeToUIModeInterval runs, from its start until the mode switch has finished.
    /// </summary>
    public bool isUIChanging = false;

    public GameObject pauseBt;

    void Awake()
    {
        pauseBt.SetActive(false);
        // Both managers must be found here before initToggleBts, which uses slotManager.gameObject
        // as the click target.
        slotManager = FindObjectOfType<ZeusSlotManager>();
        slotRillManager = FindObjectOfType<ZeusRillManager>();
        initToggleBts();
        

        // Every item under the bet tab and auto-spin list backgrounds routes its click to
        // openVipPop.
        initVipLockBt(this.betTabObjs.transform.Find("bg"));
        initVipLockBt(this.autoSpinList.transform.Find("bg"));

        if (N_Utils.is4x3Resolution())
        {
        }
        
        // Each loaded popup is re-parented under the popup camera at its own depth (120, 115, 110
        // here, and -200 for the five-of-a-kind object), which fixes their draw order relative to
        // each other.
        freeSpinResult = (Transform)AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
        freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        freeSpinResult.parent = popCameraTran;
        freeSpinResult.localPosition = Vector3.forward * 120f;

        reSpinResult = (Transform)AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
        reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        reSpinResult.parent = popCameraTran;
        reSpinResult.localPosition = Vector3.forward * 115f;

        bonusResult = (Transform)AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
        bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        bonusResult.parent = popCameraTran;
        bonusResult.localPosition = Vector3.forward * 110f;
        // Unlike the other two result popups, the bonus popup is explicitly hidden right after
        // loading.
        bonusResult.gameObject.SetActive(false);

        fiveOfAKindObj = AndroidManager.Instance.bundleManager.Load("slotgamepopup/5OfAKind");
        fiveOfAKindObj.transform.parent = popCameraTran;
        fiveOfAKindObj.transform.localPosition = Vector3.back * 200f;

        // The auto-spin "on" button starts with its collider off, so it takes no touches until
        // something enables it.
        GameObject.Find("autospinOnBt").GetComponent<BoxCollider>().enabled = false;
    }

    void Start ()
    {
        // The dummy object is destroyed one second after Start.
        Destroy(dummyForLoadObj, 1);
        // Picks the total-win label text by the client language setting; any unlisted value falls
        // back to "Total Win".
        if (ClientInfo.Instance._nLangType == 2 || ClientInfo.Instance._nLangType == 4)
        {
            sysfToTalWin.Text = " 總贏取";
        }
        else if (ClientInfo.Instance._nLangType == 7)
        {
            sysfToTalWin.Text = "賞金合計";
        }
        else
        {
            sysfToTalWin.Text = "Total Win";
        }
    }

    void Update ()
	{
	}

    /// <summary>
    /// For each of the four bet tabs, clicks are sent by message to onSelectBetTap on the slot
    /// manager's object, and the tab's chip label is cached for setBetChips.
    /// </summary>
    void initToggleBts()
    {
        for (int i = 0; i < 4; i++)
        {
            tk2dUIItem t = this.betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            t.sendMessageTarget = slotManager.gameObject;
            t.SendMessageOnClickMethodName = "onSelectBetTap";
            chipLabels[i] = this.betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    #region UI Interaction
    /// <summary>
    /// Hides the bet button and opens the bet tab at a tenth of its height, then scales it to full
    /// size in 0.2 seconds so it unfolds vertically; the jackpot guide is shown at the currently
    /// selected bet.
    /// </summary>
    public void onClickBets()
    {
        ZeusSlotManager.sndPlayer.playSound(18);
        this.betBt.SetActive(false);
        this.betTabObjs.gameObject.SetActive(true);
        this.betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1);
        //SetJackPotGuideMyPos
        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
        HotweenAnimation.ScaleTo(this.betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.Linear);
    }

    /// <summary>
    /// Saves the newly selected chip as the default bet money, which setBetChipCurrent then prefers
    /// over its argument, and refreshes the bet labels and guide position.
    /// </summary>
    public void onSelectBetTap()
    {
        ZeusSlotManager.sndPlayer.playSound(18);
        // The long chip is cast to uint here, so a chip above uint range would not round-trip.
        N_GData.instance.defaultBetMoney = (uint) getBetChip();       
        this.betBt.SetActive(true);
        closeBetTab();
        lastBetIndex = this.betTabObjs.SelectedIndex;
        setLineBetLabels();
		PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex); 
    }

    void initVipLockBt(Transform p_LockParent)
    {
        // The true argument also collects items on inactive children, so dims that are hidden now
        // still get wired.
        tk2dUIItem[] items = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
        foreach (var item in items)
        {
            item.sendMessageTarget = gameObject;
            item.SendMessageOnClickMethodName = "openVipPop";
        }
    }

    #endregion
    #region Setted By Bet
#region BetList Setting
    public void closeBetTab()
    {
		this.betTabObjs.gameObject.SetActive(false);
        this.betBt.SetActive(true);
    }

    public void closeTabs()
    {
        ZeusSlotManager.sndPlayer.playSound(18);
        this.betTabObjs.gameObject.SetActive(false);
        this.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Each of the four tabs is shown or hidden by its dwBetLimit against the player's level, with
    /// the matching dim overlay toggled the other way. maxBetIndex ends at the last unlocked index;
    /// if none is unlocked it keeps its previous value.
    /// </summary>
    public void setBetListLock()
    {
        for (int i = 0; i < 4; i++)
        {
            if( this.slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel )
            {
                this.betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
                this.betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
            }
            else
            {
                this.betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
                this.betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
                maxBetIndex = i;
            }
        }
    }

    /// <summary>
    /// A stored default bet wins over the argument; otherwise the argument becomes the default. The
    /// matching tab is selected, and when nothing matches the previous selection stays.
    /// </summary>
    public void setBetChipCurrent(uint p_betChip)
    {
        if( N_GData.instance.defaultBetMoney > 0 )
            p_betChip = N_GData.instance.defaultBetMoney;
        else
            N_GData.instance.defaultBetMoney = p_betChip;

        for (int i = 0; i < 4; i++)
        {
            if( n64BetChip[i] == p_betChip )
            {
                this.betTabObjs.SelectedIndex = i;
                break;
            }
        }

        // This local hides the field of the same name. Counting starts at 1, so tab 0 is never
        // checked. Example: limits of 0, 10, 20, 30 with level 15 stop the loop at 2, the
        // decrement gives 1, and a selection above 1 is clamped to 1. If every limit is met the
        // loop ends at 4 and the result is 3.
        int maxBetIndex = 1;
        for (; maxBetIndex < 4; maxBetIndex++)
        {
            if( GlobalData.g_bLevel < this.slotManager.slotOptionInfo.dwBetLimit[maxBetIndex] )
                break;
        }
        maxBetIndex--;
        if( this.betTabObjs.SelectedIndex > maxBetIndex )
            this.betTabObjs.SelectedIndex = maxBetIndex;

        lastBetIndex = this.betTabObjs.SelectedIndex;
        setLineBetLabels();
    }

    /// <summary>
    /// Writes the four chip labels first and then keeps the caller's array itself, so later changes
    /// to that array change the bets too. The labels are rebuilt for the current selection.
    /// </summary>
    public void setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; i++)
        {
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
            if (chipLabels[i] == null) { Debug.LogError("ChipLabels == null"); }
            else chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        this.n64BetChip = p_n64BetChip;

        setLineBetLabels();
    }

    /// <summary>
    /// -1 marks "use the selected chip". The total bet is the line bet times 25; for example a chip
    /// of 100 gives a total of 2500.
    /// </summary>
    public void setLineBetLabels(long p_betChip = -1)
    {
        if (p_betChip == -1)
            p_betChip = getBetChip();
        this.betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        tTotalbet = p_betChip * 25;
        this.totalbet.text = GameManager.Instance.ToStringMoney(getTotalBet(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

#endregion

    #endregion
        
    #region AutoSpin
    /// <summary>
    /// Items whose grandparent is named "betList" report a bet level limit; all others report an
    /// auto-spin level limit. The limit index is the first digit from 1 to 3 found in the item
    /// name, so a name like "betDim2" shows limit 2. Index 0 is never matched, and a name without
    /// those digits shows nothing.
    /// </summary>
    public void openVipPop(tk2dUIItem item)
    {
        if (item.transform.parent.parent.name == "betList")
        {
            for (int i = 1; i < 4; i++)
            {
                if (item.name.Contains("" + i))
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwBetLimit[i]), 1);
                    break;
                }
            }
        }
        else
        {
            for (int i = 1; i < 4; i++)
            {
                if( item.name.Contains("" + i) )
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwSpinLimit[i]), 1);
                    break;
                }
            }
        }
    }
    #endregion

    #region R/F		
    /// <summary>
    /// Spawns a copy of the free-spin notice showing the count, closes both lists, hides the bet
    /// button, and destroys the copy after 3 seconds.
    /// </summary>
    public void showYouHaveFreeSpin(int p_cnt)
	{
        Transform ob = GameObject.Instantiate(youHaveFreeSpinObj) as Transform;
        ob.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.SetActive(false);
        Destroy(ob.gameObject, 3);
    }
    public void showVipPop(GameObject p_obj = null)
    {
		var popVip = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        popVip.showType		= 2;
        popVip.callbackObj	= p_obj;
    }
    /// <summary>
    /// The callback is handed to the popup's auto-hide component, so the caller continues when the
    /// popup hides itself, not when this method returns.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        ZeusSlotManager.sndPlayer.stopBGMContinue();

        ZeusSlotManager.sndPlayer.playSound(2);

        this.freeSpinResult.gameObject.SetActive(true);
        this.freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

        this.freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        this.freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }
    public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        ZeusSlotManager.sndPlayer.stopBGMContinue();

        this.reSpinResult.gameObject.SetActive(true);
        this.reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        this.reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
        this.reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Unlike the free-spin and re-spin results, this plays no sound and leaves the background
    /// music alone.
    /// </summary>
    public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        this.bonusResult.gameObject.SetActive(true);
        this.bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        this.bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        this.bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }
    #endregion

    #region UIAni
    /// <summary>
    /// The current positions are recorded before moving, and AllUIShow returns to them. Hide and
    /// show calls must therefore alternate: a second hide would record the already moved positions.
    /// The bottom bar drops 1350 units and the slot and user panels slide 1350 to the right, either
    /// at once or over 0.1 seconds.
    /// </summary>
    public void AllUIHide( bool p_isNoAni)
    {
        firstBottomUIPos    = bottomUIObj.localPosition;
        firstSlotUIPos      = slotUIObj.localPosition;
        firstUserUIPos      = userUIObj.localPosition;

        float Move = 1350;
        if (p_isNoAni)
        {
            bottomUIObj.localPosition = new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - Move, bottomUIObj.localPosition.z);
            slotUIObj.localPosition = new Vector3(slotUIObj.localPosition.x + Move, slotUIObj.localPosition.y, slotUIObj.localPosition.z);
            userUIObj.localPosition = new Vector3(userUIObj.localPosition.x + Move, userUIObj.localPosition.y, userUIObj.localPosition.z);
        }
        else
        {
            HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - Move, bottomUIObj.localPosition.z), 0f, 0.1f, Holoville.HOTween.EaseType.Linear);
            HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + Move, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0f, 0.1f, Holoville.HOTween.EaseType.Linear);
            HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + Move, userUIObj.localPosition.y, userUIObj.localPosition.z), 0f, 0.1f, Holoville.HOTween.EaseType.Linear);
        }
    }

    /// <summary>
    /// Returns the three panels to the positions saved by the last AllUIHide over one second.
    /// </summary>
    public void AllUIShow()
    {
        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f, Holoville.HOTween.EaseType.Linear);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f, Holoville.HOTween.EaseType.Linear);
        HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1f, Holoville.HOTween.EaseType.Linear);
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
    /// Marks the manager as spun while the reels switch to re-spin mode, waits 2 seconds, shows
    /// banner 0 for 1 second, waits 2 more, switches to spin button 6, then clears the flag and
    /// starts a spin.
    /// </summary>
    IEnumerator showRespinModeInterval()
    {
        slotManager.isSpined = true;
        slotManager.rillManager.changeRespinMode();
        yield return new WaitForSeconds(2.0f);
        showGameTxt(0, 1.0f);
        yield return new WaitForSeconds(2.0f);
        setSpinBt(6);
        slotManager.isSpined = false;
        slotManager.spin();
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so this gives 1 to 6 and re-rolls until
    /// the value differs from p_preNum.
    /// </summary>
    int getRanNumNotSame(int p_preNum)
    {
        int ranNum = Random.Range(1, 7);
        while (ranNum == p_preNum)
            ranNum = Random.Range(1, 7);
        return ranNum;
    }

    /// <summary>
    /// The block object is active for the whole switch, so UI input is held back until each branch
    /// turns it off.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        isUIChanging = true;

        tkuiBlock.SetActive(true);

        if (p_isFreeSpin)
        {
        }
        else
        {
            ZeusSlotManager.sndPlayer.stopBGM();
        }

        // Free-spin entry: plays the sound, shows the count notice, waits 2.5 seconds, swaps to
        // spin button 5, resets the total-win counter to 0 and shows it, then spins directly.
        // Otherwise the normal win counter returns and auto-spin is checked.
        if (p_isFreeSpin)
        {
            ZeusSlotManager.sndPlayer.playSound(3);
            showYouHaveFreeSpin(p_freeSpinGet);

            yield return new WaitForSeconds(2.5f);

            setSpinBt(5);

            this.slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);
            this.slotManager.totalWinchipUpdater.gameObject.SetActive(true);
            slotManager.spinDirect();

            tkuiBlock.SetActive(false);
        }
        else
        {
            this.slotManager.winchipUpdater.gameObject.SetActive(true);

            this.slotManager.checkAutoSpin();


            tkuiBlock.SetActive(false);

        }
        isUIChanging = false;
    }
    #endregion

    public void childrenMoveDone()
    {

    }

    /// <summary>
    /// Re-applies both level locks; call it after the player's level changes.
    /// </summary>
    public void resetVipLock()
    {
        setBetListLock();
        setAutoSpinListLabel();
    }

    public GameObject freeGaugeImg;
    public GameObject superGaugeImg;

    public GameObject[] mainUIBts;

    #region GameText
    public GameObject gameTxtObj;
    public GameObject[] gameTxts;
    public float gameTxtHideTime = 1.0f;

    /// <summary>
    /// Starts the banner coroutine; p_index chooses which of gameTxts is the only one shown.
    /// </summary>
    public void showGameTxt(int p_index, float p_hideTime = 1.0f)
    {
        StartCoroutine(showGameTxtInterval(p_index, p_hideTime));
    }

    /// <summary>
    /// Existing banner tweens are killed first, so a new banner does not fight an old one.
    /// </summary>
    IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1.0f)
    {
        // The countdown is a shared field, so a newer call also resets the time left for an older
        // coroutine that is still waiting.
        this.gameTxtHideTime = p_hideTime;
        for (int i = 0; i < tweeners.Length; i++)
        {
            if (tweeners[i] != null)
                HotweenAnimation.DestoryAnimation(tweeners[i]);
            tweeners[i] = null;
        }
        // One frame passes after the old tweens are killed, before the new banner is shown.
        yield return 0;
        gameTxtObj.SetActive(true);
        gameTxtObj.transform.localPosition = Vector3.back * 150;
        N_Utils.setObjActiveInArr(gameTxts, p_index);
        // The banner shrinks from 3.5 times size to 0.95 in 0.15 seconds, then settles to full
        // size after a 0.16 second delay.
        tweeners[0] = HotweenAnimation.ScaleFromTo(gameTxtObj.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0, 0.15f, Holoville.HOTween.EaseType.Linear, loopType: Holoville.HOTween.LoopType.Restart);
        tweeners[1] = HotweenAnimation.ScaleTo(gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, Holoville.HOTween.EaseType.Linear);
        while( gameTxtHideTime > 0 )
        {
            yield return 0;
            // Counts down with scaled time, so while setPause has timeScale at zero the banner
            // stays on screen.
            gameTxtHideTime -= Time.deltaTime;
        }

        // After the hold time the banner slides 1200 units to the right while keeping its depth of
        // -150.
        tweeners[2] = HotweenAnimation.MoveTo(this.gameTxtObj.transform, Vector3.right * 1200 + Vector3.back * 150, 0, 0.2f, Holoville.HOTween.EaseType.Linear);
    } 
    #endregion

    #region Pause
    /// <summary>
    /// Toggles between stopped and normal speed; any non-zero time scale, not only 1, is treated as
    /// running and set to 0.
    /// </summary>
    public void setPause()
    {
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1.0f;
        }
        else
        {
            Time.timeScale = 0.0f;
        }
    }
    #endregion

    #region SetVariables

    int _lastBetIndex = 0;
    /// <summary>
    /// Index of the bet last chosen through onSelectBetTap or setBetChipCurrent.
    /// </summary>
    public int lastBetIndex
    {
        get{return _lastBetIndex;}
        set{_lastBetIndex = value;}
    }
    #endregion
}
