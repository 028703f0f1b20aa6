/*
 * Runs the UI layer of a horse-derby slot game. It handles the bet tabs and their level locks, the
 * line-bet and total-bet labels, the horse-gauge progress bar, the result popups, and the animated
 * switches into free-spin, respin and big-chip modes. Awake finds the slot and reel managers,
 * wires tk2d buttons to send messages, and loads the result popups under the popup camera. Bet
 * data flows from setBetChips and setBetChipCurrent into setLineBetLabels. That method then
 * refreshes the horse counts, the gauge and the rank panel from the slot manager's per-bet arrays,
 * all indexed by betTabObjs.SelectedIndex. Mode switches run as coroutines that hold isUIChanging
 * and tkuiBlock until they hand control back to the slot manager.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DerbySlotObjManager : MonoBehaviour
{
    /// <summary>
    /// Found in Awake. It is the click target of the bet tabs and the source of slotOptionInfo,
    /// horseCount, gaugeCount and startRankCount.
    /// </summary>
    private DerbySlotManager slotManager;
    /// <summary>
    /// Used only by initHorseCount, to show txtPer and put the trophy back into its idle loop.
    /// </summary>
    private DerbyRillManager slotRillManager;


    /// <summary>
    /// Any value set in the inspector is replaced in Awake by the object loaded from the bundle.
    /// </summary>
    public GameObject fiveOfAKindObj;
    
    /// <summary>
    /// Parent for every popup loaded in Awake; each popup gets its own z offset under it.
    /// </summary>
    public Transform popCameraTran;
    public GameObject nguiBlockObj;

    //***********TK2D**********
    public GameObject dummyForLoadObj;

    public N_SocialTimer socialTimer;
    public tk2dTextMesh socialTablePointTxt;
    private long _socialTablePoint;

    public GameObject betBt;
    public byte[] bGauge;
    /// <summary>
    /// Filled by initToggleBts from bet0..bet3; setBetChips writes each tab's total bet here, which
    /// is chip times the 30 lines.
    /// </summary>
    tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
    /// <summary>
    /// Three rank values for the selected tab, copied from startRankCount in reversed column order
    /// by setBetClickRank.
    /// </summary>
    int[] betRank = new int[3];
   
    
    /// <summary>
    /// Chip value per bet tab, indexed by SelectedIndex. The loops here assume at least four
    /// entries, and getBetChip fails until setBetChips has stored a table.
    /// </summary>
    public long[] n64BetChip;
    public MS_SL85_MS_PAYTALBE paytableInfo;

    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh totalbet;
    /// <summary>
    /// Cached total bet from the last setLineBetLabels call; getTotalBet returns this and does not
    /// recompute it.
    /// </summary>
    private long tTotalbet;
    /// <summary>
    /// Highest unlocked tab found by the last setBetListLock. If no tab is unlocked, it keeps its
    /// old value, starting at 0.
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

    public GameObject middleBG;

    public GameObject horseGauge;
    public GameObject horseMoverGroup;
    public GameObject[] horseMover;

    public Transform youHaveFreeSpinObj;
    public Transform youHaveReSpinObj;
    public Transform freeSpinResult;
    public Transform reSpinResult;
    public Transform bonusResult;

    public Transform bottomUIObj;
    public Transform slotUIObj;

    /// <summary>
    /// Both positions are captured by AllUIHide and restored by AllUIShow, so AllUIShow depends on
    /// a prior AllUIHide.
    /// </summary>
    Vector3 firstBottomUIPos;
    Vector3 firstSlotUIPos;

    public GameObject tkuiBlock;


    public GameObject freeSpinOverBg;
    public GameObject[] mainBg;

    /// <summary>
    /// True while changeToUIModeInterval runs, from its first step until control goes back to the
    /// slot manager.
    /// </summary>
    public bool isUIChanging;
    /// <summary>
    /// Holds the horse group's position before it is tweened 1250 units to the right, so it can be
    /// snapped back once the run ends.
    /// </summary>
    Vector3 originHorseGroupPos;

    public GameObject wildTransAnim;

    public GameObject pauseBt;
    private int _lastBetIndex = 0;
    /// <summary>
    /// Full count of the horse gauge. Gauge points are clamped to it, and the bar fraction is
    /// points divided by 30.
    /// </summary>
    private byte bFreespinMaxGauge = 30;

    void Awake()
    {
        // The pause button starts hidden.
        pauseBt.SetActive(false);
        // The `as` casts give null if no such component exists in the scene; later calls would
        // then throw.
        this.slotManager = FindObjectOfType(typeof(DerbySlotManager)) as DerbySlotManager;
        this.slotRillManager = FindObjectOfType(typeof(DerbyRillManager)) as DerbyRillManager;

        // set button event
        initToggleBts();
        // Lock overlays under the "bg" nodes of the bet tab and the auto-spin list send their
        // clicks to openVipPop.
        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));

        if (N_Utils.is4x3Resolution())
        {
        }

        

        // Each result popup is loaded from the bundle, its blocker is bound to nguiBlockObj, and
        // it is stacked under the popup camera at z 120 (free spin), 115 (respin) or 110 (bonus).
        // Only the bonus popup is switched off here.
        freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
        freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
        freeSpinResult.parent = this.popCameraTran;
        freeSpinResult.localPosition = Vector3.forward * 120;

        reSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
        reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
        reSpinResult.parent = this.popCameraTran;
        reSpinResult.localPosition = Vector3.forward * 115;

        bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
        bonusResult.GetComponent<N_NGUIBlocker>().blockObj = this.nguiBlockObj;
        bonusResult.parent = this.popCameraTran;
        bonusResult.localPosition = Vector3.forward * 110;
        bonusResult.gameObject.SetActive(false);

        // The five-of-a-kind object sits at z -200, on the opposite side of the popups stacked
        // along +z.
        fiveOfAKindObj = AndroidManager.Instance.bundleManager.Load("slotgamepopup/5OfAKind");
        fiveOfAKindObj.transform.parent = this.popCameraTran;
        fiveOfAKindObj.transform.localPosition = Vector3.back * 200;
    }


    // Use this for initialization
    void Start()
    {
        // The delay lets the dummy object last one second after the scene starts.
        Destroy(dummyForLoadObj, 1F);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Wires the four bet radio buttons so a click sends "onSelectBetTap" to the slot manager's
    /// GameObject, not this one, and caches their chip labels. Each bet0..bet3 child needs the
    /// RadioBtn/Graphics/chip path, or Find returns null and the lookup throws.
    /// </summary>
    void initToggleBts()
    {
        for (int i = 0; i < 4; i++)
        {
            tk2dUIItem btItem = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            btItem.sendMessageTarget = slotManager.gameObject;
            btItem.SendMessageOnClickMethodName = "onSelectBetTap";

            this.chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    // social table money
    private long socialTablePoint
    {
        get
        {
            return this._socialTablePoint;
        }
        set
        {
            this._socialTablePoint = value;
            // Every write to the point value also rewrites the label in the money print format, so
            // the two cannot drift apart.
            this.socialTablePointTxt.text = GameManager.Instance.ToStringMoney(this._socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        }
    }

    public void setSocialPoint(long p_n64TablePoint)
    {
        this.socialTablePoint = p_n64TablePoint;
    }
    
    /// <summary>
    /// Hides the bet button and opens the bet tab. The tab is squashed to 0.1 height and tweened
    /// back to full scale, then the jackpot guide is moved to the currently selected tab.
    /// </summary>
    public void onClickBets()
    {
        DerbySlotManager.sndPlayer.playSound(3);

        this.betBt.SetActive(false);
        this.betTabObjs.gameObject.SetActive(true);
        this.betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2F, Holoville.HOTween.EaseType.EaseInStrong, null);

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
    }
    /// <summary>
    /// Handles a chosen tab. The toggle group has already updated SelectedIndex, so getBetChip
    /// reads the new chip, which is stored as the default bet. The tab then closes, lastBetIndex is
    /// recorded and the labels refresh.
    /// </summary>
    public void onSelectBetTap()
    {
        DerbySlotManager.sndPlayer.playSound(3);

        N_GData.instance.defaultBetMoney = (uint)this.getBetChip();
        this.betBt.SetActive(true);
        this.closeBetTab();
        this.lastBetIndex = this.betTabObjs.SelectedIndex;

        this.setLineBetLabels();
        PopupManager.Instance.setJackPotGuideMyPos(this.betTabObjs.SelectedIndex);
    }

    void initVipLockBt(Transform p_LockParent)
    {
        // Passing true includes inactive children, so overlays that are hidden now are still wired
        // for later.
        tk2dUIItem[] items = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
        foreach (tk2dUIItem item in items)
        {
            item.sendMessageTarget = this.gameObject;
            item.SendMessageOnClickMethodName = "openVipPop";
        }
    }

    public void closeBetTab()
    {
        this.betTabObjs.gameObject.SetActive(false);
        this.betBt.SetActive(true);
    }

    /// <summary>
    /// Unlike closeBetTab, this leaves betBt as it is. The "you have" popups hide it on their own.
    /// </summary>
    public void closeTabs()
    {
        this.betTabObjs.gameObject.SetActive(false);
        this.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Locks each of the four tabs whose dwBetLimit is above the player's level, hiding the tab and
    /// showing its dim overlay. For example, with limits {0,5,10,20} and level 12, tabs 0 to 2
    /// open, tab 3 is dimmed, and maxBetIndex becomes 2.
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

    public void setBetChipCurrent(uint p_betChip)
    {
        // A stored default bet overrides the argument; only when none is stored (zero) does the
        // argument become the default.
        if (N_GData.instance.defaultBetMoney > 0)
        {
            p_betChip = N_GData.instance.defaultBetMoney;
        }
        else
        {
            N_GData.instance.defaultBetMoney = p_betChip;
        }

        // bet index
        for (int i = 0; i < 4; i++)
        {
            // If no chip equals the bet, SelectedIndex stays where it was.
            if (this.n64BetChip[i] == p_betChip)
            {
                this.betTabObjs.SelectedIndex = i;
                break;
            }
        }

        // Finds the first tab from index 1 whose limit is above the level. Tab 0's limit is never
        // checked.
        int _min = 1;
        for (; _min < 4; _min++)
        {
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[_min])
            {
                break;
            }
        }

        // Stepping back one gives the highest tab before the first lock. For example, with limits
        // {0,5,10,20} and level 7, the loop stops at 2 and _min becomes 1, so a selection of 3 is
        // pulled down to 1. If no tab is locked, the loop ends at 4 and _min is 3.
        _min = _min - 1;
        if (this.betTabObjs.SelectedIndex > _min)
        {
            this.betTabObjs.SelectedIndex = _min;
        }

        this.lastBetIndex = this.betTabObjs.SelectedIndex;

        // line bet label
        this.setLineBetLabels();
    }

    public void setBetChips(long[] p_n64BetChip)
    {
        // chip bet label
        for (int i = 0; i < 4; i++)
        {
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
            // The labels come from the argument before n64BetChip is replaced. The call to
            // setLineBetLabels after the assignment then reads the new table.
            this.chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i] * (this.getSelectedLine()), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }

        this.n64BetChip = p_n64BetChip;

        // line bet label
        this.setLineBetLabels();
    }

    /// <summary>
    /// The default of -1 means "use the selected tab's chip". For example, a chip of 100 shows 100
    /// as the line bet and 3000 as the total bet, and 3000 is cached in tTotalbet. The horse counts
    /// and the rank panel are then refreshed for the same tab.
    /// </summary>
    public void setLineBetLabels(long p_betChip = -1)
    {
        if (p_betChip == -1)
        {
            p_betChip = this.getBetChip();
        }

        this.betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        this.totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * (this.getSelectedLine()), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        this.tTotalbet = p_betChip * (this.getSelectedLine());

        this.setHorseCount();
        this.setBetClickRank();
    }

    public void setHorseCount()
    {
        // Resets the gauge value first; setFreeSpinGage below writes the selected tab's stored
        // count back into it.
        this.freeSpinPoint = 0;

        // horseCount rows map as 2 to red (free spin), 1 to blue (respin) and 0 to yellow (big
        // chip); columns are bet tabs. Each property setter also updates its percentage label.
        this.redHorseCnt = slotManager.horseCount[2, this.betTabObjs.SelectedIndex];
        this.blueHorseCnt = slotManager.horseCount[1, this.betTabObjs.SelectedIndex];
        this.yellowHorseCnt = slotManager.horseCount[0, this.betTabObjs.SelectedIndex];

        this.maxGaugeCount = slotManager.gaugeCount[this.betTabObjs.SelectedIndex];
        // A non-zero stored count only animates in Normal spin mode; see setFreeSpinGage.
        this.setFreeSpinGage(slotManager.gaugeCount[this.betTabObjs.SelectedIndex]);
    }
    public void setBetClickRank()
    {
        for (int i = 0; i < betRank.Length; i++)
            betRank[i] = slotManager.startRankCount[this.betTabObjs.SelectedIndex, (i * -1) + 2];

        // A zero first rank leaves the rank panel showing whatever it had before.
        if (betRank[0] == 0)
        {
            return;
        }

        slotManager.RankPanelImg(betRank);
    }

    public void initHorseCount()
    {
        redHorseCnt = 0;
        blueHorseCnt = 0;
        yellowHorseCnt = 0;

        // Resets the gauge horse's target, shows the percentage text, and puts the trophy back
        // into its looping idle animation.
        gaugeHorse.GetComponent<DerbySlotHorseMover>().initTargetPos();
        slotRillManager.txtPer.SetActive(true);
        slotRillManager.thropy.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "idle", true);
    }


    public long getTotalBet()
    {
        return this.tTotalbet;
    }

    public byte getSelectedLine()
    {
        // The line count is fixed at 30, and every total-bet value here is chip times this.
        return 30;
    }

    public long getBetChip()
    {
        return this.n64BetChip[this.betTabObjs.SelectedIndex];
    }

    public long getMaxBetChip()
    {
        // Uses the highest tab unlocked by the last setBetListLock.
        return this.n64BetChip[this.maxBetIndex];
    }
    public int findBetIndex(long p_betChip)
    {
        for (int i = 0; i < n64BetChip.Length; i++)
        {
            if (n64BetChip[i] == p_betChip)
            {
                return i;
            }
        }

        // Returns 0 both when the chip is in the first tab and when no chip matches, so callers
        // cannot tell the two apart.
        return 0;
    }



    /// <summary>
    /// Write-only; setting it just prints the count.
    /// </summary>
    public byte freeSpinCnt
    {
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
    /// In this file, index 5 is used for free spins and 6 for respins.
    /// </summary>
    public void setSpinBt(int p_index)
    {
		Debug.Log ("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(this.spinBts, p_index);
    }

    public void showPayTable()
    {
        DerbySlotManager.sndPlayer.playSound(3);

        this.payTable.SetActive(true);
    }

    public void showSocialGuide()
    {
        DerbySlotManager.sndPlayer.playSound(3);
        this.socialGuide.SetActive(true);
    }


    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(this.autoSpinBts, p_onOff);
    }

    public void setAutoSpinListLabel()
    {
        // Rebuilt on each call from dwSpinCount. Entries whose dwSpinLimit is above the player's
        // level are hidden and dimmed, the same rule the bet tabs follow.
        autoSpinCnts = new int[4];
        for (int i = 0; i < 4; i++)
        {
            autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
            this.autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			if ( GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i])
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

    public void showVipPop(GameObject p_obj = null){

        // Opens the account popup in showType 2 and passes along the object to call back.
        N_MyAccountPop p_MyAccountPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        p_MyAccountPop.showType = 2;
        p_MyAccountPop.callbackObj = p_obj;

        return;
        
    }

    /// <summary>
    /// A grandparent named "betList" marks a bet-tab lock; anything else is read as an auto-spin
    /// lock. The first digit from 1 to 3 found in the item name picks the limit shown, so an item
    /// named "betDim2" reports limit index 2. A name with no such digit shows no toast.
    /// </summary>
    public void openVipPop(tk2dUIItem item)
    {
        if (item.transform.parent.parent.name == "betList")
        {
            for (int i = 1; i < 4; i++)
            {
                if (item.name.Contains("" + i))
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwBetLimit[i]), 1f, 1000);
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
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, this.slotManager.slotOptionInfo.dwSpinLimit[i]), 1f, 1000);
                    break;
                }
            }
        }
        return;
    }

    public void showYouHaveFreeSpin(int p_cnt)
    {
        // The clone is made without a parent, gets the count, and is destroyed after 3 seconds.
        // The bet tab and auto-spin list close while it shows.
        Transform t = Instantiate(this.youHaveFreeSpinObj);
        t.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        this.closeTabs();
        this.betBt.SetActive(false);
        Destroy(t.gameObject, 3);
    }
    public void showYouHaveReSpin(int p_cnt)
    {
        Transform t = Instantiate(this.youHaveReSpinObj);
        t.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        this.closeTabs();
        this.betBt.SetActive(false);
        Destroy(t.gameObject, 3);
    }

    /// <summary>
    /// Stops the background music and shows the popup. N_ObjAutoHide holds the callback to run when
    /// the popup finishes.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        DerbySlotManager.sndPlayer.stopBGMContinue();
        this.freeSpinResult.gameObject.SetActive(true);
        this.freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        this.freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        this.freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text =
            GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        DerbySlotManager.sndPlayer.stopBGMContinue();
        this.reSpinResult.gameObject.SetActive(true);
        this.reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        // The respin popup reuses the "freespinCnt" node name for its count.
        this.reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
        this.reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text =
            GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Unlike the free-spin and respin popups, this one leaves the background music playing.
    /// </summary>
    public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        this.bonusResult.gameObject.SetActive(true);
        this.bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        this.bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        this.bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text =
            GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Slides the bottom bar 1350 units down and the slot UI 1350 units right, either instantly or
    /// with a one-second tween. Positions are recorded on every call, so a second call before
    /// AllUIShow would record the hidden positions.
    /// </summary>
    public void AllUIHide(bool p_isNoAni)
    {
        this.firstBottomUIPos = this.bottomUIObj.localPosition;
        this.firstSlotUIPos = this.slotUIObj.localPosition;
        float moveX = 1350;
        if (p_isNoAni)
        {
            this.bottomUIObj.localPosition = new Vector3(this.bottomUIObj.localPosition.x, this.bottomUIObj.localPosition.y - moveX, this.bottomUIObj.localPosition.z);
            this.slotUIObj.localPosition = new Vector3(this.slotUIObj.localPosition.x + moveX, this.slotUIObj.localPosition.y, this.slotUIObj.localPosition.z);
        }
        else
        {
            HotweenAnimation.MoveTo(this.bottomUIObj, new Vector3(this.bottomUIObj.localPosition.x, this.bottomUIObj.localPosition.y - moveX, this.bottomUIObj.localPosition.z), 0, 1.0f, Holoville.HOTween.EaseType.EaseInStrong, null);
            HotweenAnimation.MoveTo(this.slotUIObj, new Vector3(this.slotUIObj.localPosition.x + moveX, this.slotUIObj.localPosition.y, this.slotUIObj.localPosition.z), 0, 1.0f, Holoville.HOTween.EaseType.EaseInStrong, null);
        }
    }
    public void AllUIShow()
    {
        HotweenAnimation.MoveTo(this.bottomUIObj, this.firstBottomUIPos, 0, 1, Holoville.HOTween.EaseType.EaseInStrong, null);
        HotweenAnimation.MoveTo(this.slotUIObj, this.firstSlotUIPos, 0, 1, Holoville.HOTween.EaseType.EaseInStrong, null);
    }

    public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
    }

    public void showRespinMode(byte bReSpin_Count)
    {
        StartCoroutine(showRespinModeInterval(bReSpin_Count));
    }

    /// <summary>
    /// Respin intro. The blue horse runs for 2 seconds, then the respin popup shows for 2 seconds.
    /// isSpined stays true while the reels switch to respin mode, followed by a 4-second wait. Then
    /// the total-win counter is zeroed, spin button 6 is chosen, and a spin starts, about 8 seconds
    /// in all.
    /// </summary>
    IEnumerator showRespinModeInterval(byte bReSpin_Count)
    {
        //	초기화
        this.originHorseGroupPos = horseMoverGroup.transform.localPosition;

        this.horseGauge.SetActive(false);

        middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "respin_start", false);
        middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "respin_loop", true, 0.0f);


        // horseMover index 1 is the respin horse; 0 is used for free spins and 2 for the big chip.
        horseMover[1].SetActive(true);
        HotweenAnimation.MoveTo(horseMoverGroup.transform, Vector3.right * 1250, 0f, 2f, Holoville.HOTween.EaseType.Linear, null);
        DerbySlotManager.sndPlayer.playSoundInTime(12, 2.0f);
        yield return new WaitForSeconds(2f);

        horseMover[1].SetActive(false);

        // Snaps the group back at once, because the 2-second wait matches the length of the tween.
        this.horseMoverGroup.transform.localPosition = originHorseGroupPos;

        DerbySlotManager.sndPlayer.playSound(25);
        showYouHaveReSpin(bReSpin_Count);
        yield return new WaitForSeconds(2f);

        this.slotManager.isSpined = true;

        this.slotManager.rillManager.changeRespinMode();

        yield return new WaitForSeconds(2f);

        yield return new WaitForSeconds(2f);
        
        this.slotManager.totalWinchipUpdater.gameObject.SetActive(true);
        this.slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);
        setSpinBt(6);

        this.slotManager.isSpined = false;
        this.slotManager.spin();
    }

    /// <summary>
    /// Random.Range with ints excludes its maximum, so this returns 1 to 6, redrawing until the
    /// result differs from p_preNum. A p_preNum outside 1 to 6 is returned on the first draw.
    /// </summary>
    int getRanNumNotSame(int p_preNum)
    {
        var l_ret = UnityEngine.Random.Range(1, 7);
        while (l_ret == p_preNum)
        {
            l_ret = UnityEngine.Random.Range(1, 7);
        }
        return l_ret;
    }

    /// <summary>
    /// The two scale tweens on wildTransAnim, kept so a later run can kill them before starting new
    /// ones.
    /// </summary>
    Holoville.HOTween.Tweener[] tweeners = new Holoville.HOTween.Tweener[2];
    /// <summary>
    /// Free-spin path: plays the wild multiplier and horse run, about 4.1 seconds, then the
    /// free-spin popup, then a direct spin. Other path: plays the big-chip run only if a bonus is
    /// pending, then resumes auto-spin. Either way the UI block is lifted at the end.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        this.isUIChanging = true;
        this.tkuiBlock.SetActive(true);
           
        if (p_isFreeSpin)
        {
            this.wildTransAnim.SetActive(true);

            // Kills any earlier tweens so repeated free-spin entries do not stack scale
            // animations.
            for (int i = 0; i < this.tweeners.Length; i++)
            {
                if (this.tweeners[i] != null)
                {
                    HotweenAnimation.DestoryAnimation(this.tweeners[i]);
                }
                this.tweeners[i] = null;
            }

            this.wildTransAnim.transform.localPosition = Vector3.back * 450f;
            // One tween bounces the scale between 5.5 and 2 in a yoyo loop; the second settles it
            // at 2.
            this.tweeners[0] = HotweenAnimation.ScaleFromTo(this.wildTransAnim.transform, Vector3.one * 5.5f, Vector3.one * 2f, 0f, 0.1f, Holoville.HOTween.EaseType.Linear, null, 0, Holoville.HOTween.LoopType.Yoyo);
            this.tweeners[1] = HotweenAnimation.ScaleTo(this.wildTransAnim.transform, Vector3.one * 2f, 0.16f, 0.05f, Holoville.HOTween.EaseType.Linear, null);
            this.wildTransAnim.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "x1_loop", true);

            yield return new WaitForSeconds(0.3f - 0f);

            //	원점 돌리기
            this.originHorseGroupPos = horseMoverGroup.transform.localPosition;

            this.horseGauge.SetActive(false);

            middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "freespin_start", false);
            middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "freespin_loop", true, 0.0f);


            horseMover[0].SetActive(true);

            HotweenAnimation.MoveTo(horseMoverGroup.transform, Vector3.right * 1250, 0f, 2f, Holoville.HOTween.EaseType.Linear, null);
            DerbySlotManager.sndPlayer.playSoundInTime(12, 2.0f);

            // The x1-to-x2 animation starts 1 second into the horse run, then holds x2 for 1.5
            // seconds before looping it.
            yield return new WaitForSeconds(1f - 0f);
            wildTransAnim.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "x1_x2", false);

            yield return new WaitForSeconds(1.5f);

            wildTransAnim.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "x2_loop", false);

            yield return new WaitForSeconds(1.3f);

            horseMover[0].SetActive(false);

            this.wildTransAnim.SetActive(false);

            this.horseMoverGroup.transform.localPosition = originHorseGroupPos;
        }
        else
        {
            // The pending bonus is cleared right after its effect starts, so a later call will not
            // replay the big-chip run.
            if (slotManager.getBigChipBonusMoney != 0)
            {
                slotManager.showCointEffect(slotManager.getBigChipBonusMoney);
                slotManager.getBigChipBonusMoney = 0;
                CPopupManager.Instance.makeMoneyAni();

                yield return new WaitForSeconds(0.5f);

                //	원점 돌리기
                this.originHorseGroupPos = horseMoverGroup.transform.localPosition;

                this.horseGauge.SetActive(false);

                middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "bigchip_start", false);

                horseMover[2].SetActive(true);
                HotweenAnimation.MoveTo(horseMoverGroup.transform, Vector3.right * 1250, 0f, 2f, Holoville.HOTween.EaseType.Linear, null);
                DerbySlotManager.sndPlayer.playSoundInTime(12, 2.0f);
                yield return new WaitForSeconds(2.25f);

                horseMover[2].SetActive(false);

                this.horseMoverGroup.transform.localPosition = originHorseGroupPos;

                // After the run, the horse counts and the gauge are reset to zero and the gauge is
                // shown again.
                middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "disable", true);
                this.initHorseCount();
                this.setFreeSpinGage(0);
                this.horseGauge.SetActive(true);

                yield return new WaitForSeconds(0.5f);
            }
        }

        // The rank panel shows the slot manager's startRank before the free-spin popup appears.
        if (p_isFreeSpin)
        {
            this.slotManager.RankPanelImg(this.slotManager.startRank);
            slotManager.RankPanelShow(true);
            DerbySlotManager.sndPlayer.playSound(25);
            this.showYouHaveFreeSpin(p_freeSpinGet);
            yield return new WaitForSeconds(2.5f);
        }
        if (p_isFreeSpin)
        {
            this.setSpinBt(5);

            this.slotManager.totalWinchipUpdater.gameObject.SetActive(true);
            this.slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);

            yield return new WaitForSeconds(0.5f);
            // Free spins start with spinDirect. The other path shows the normal win counter and
            // lets checkAutoSpin decide whether to continue.
            this.slotManager.spinDirect();
        }
        else
        {
            this.slotManager.winchipUpdater.gameObject.SetActive(true);
            this.slotManager.checkAutoSpin();
        }
        this.tkuiBlock.SetActive(false);
        this.isUIChanging = false;
    }

    public void childrenMoveDone() { }

    public void resetVipLock()
    {
        setBetListLock();
        setAutoSpinListLabel();
    }

    /// <summary>
    /// Toggles between paused and normal speed; any other scale, such as 0.5, goes to 0.
    /// WaitForSeconds uses scaled time, so the coroutines here also pause.
    /// </summary>
    public void setPause()
    {
        if (Time.timeScale == 0)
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
            this._lastBetIndex = value;
        }
    }

	/// <summary>
	/// Percentage labels for the red, blue and yellow horse counts, written by the setters below.
	/// </summary>
	public tk2dTextMesh freespinHorseCnt;
	public tk2dTextMesh respinHorseCnt;
	public tk2dTextMesh bigchipHorseCnt;

	int _maxGaugeCnt = 0;
	public int maxGaugeCount
	{
		get
		{
			return this._maxGaugeCnt;
		}
		set
		{
			this._maxGaugeCnt = value;
		}
	}

	int _redHorseCnt;
	public int redHorseCnt
	{
		get {
			return _redHorseCnt;
		}
		set {
			this._redHorseCnt = value;
			// Appends "%" to the red count; the blue and yellow setters do the same.
			this.freespinHorseCnt.text = this._redHorseCnt.ToString() + "%";
		}
	}

	int _blueHorseCnt;
	public int blueHorseCnt
	{
		get {
			return _blueHorseCnt;
		}
		set {
			this._blueHorseCnt = value;
			this.respinHorseCnt.text = this._blueHorseCnt.ToString() + "%";
		}
	}

	int _yellowHorseCnt;
	public int yellowHorseCnt
	{
		get {
			return _yellowHorseCnt;
		}
		set {
			this._yellowHorseCnt = value;
			this.bigchipHorseCnt.text = this._yellowHorseCnt.ToString() + "%";
		}
	}


	public GameObject gameTxt;
	public Spine.Unity.SkeletonAnimation gameTxtAni;
	public Spine.Unity.SkeletonAnimation bgAnim;
	string[] txtAniName = new string[]{

		"goal",
		"ready",
		"world"
	};
	// txtAniName indexes the bonus race calls: "ready" at the start, "goal" at the finish
	public static class GAME_TEXT_TYPE
	{
		/// <summary>
		/// Index 2, "world", has no named constant.
		/// </summary>
		public const int FINISH_ANIMATION = 0;
		public const int START_ANIMATION = 1;
	}
	public void GameTextAnimation(int p_index)
	{
		this.gameTxt.SetActive (true);
		// Reset restarts the skeleton with the new animation name. An index outside 0 to 2 throws.
		this.gameTxtAni.AnimationName = txtAniName [p_index];
		this.gameTxtAni.Reset ();
	}
	public void GameTextClose()
	{
		this.gameTxt.SetActive (false);
	}




	/// <summary>
	/// Current gauge value, clamped to bFreespinMaxGauge in bonusGauge.
	/// </summary>
	public byte freeSpinPoint;
	public Transform gaugeHorse;
    public tk2dTextMesh freeSpinGageTxt;
    /// <summary>
    /// p_point is a byte, so the first test only matches zero, which always resets the gauge
    /// through initBonusGauge. A positive value animates only during a Normal spin and is otherwise
    /// ignored. Both coroutines are started by name, so they can be stopped by name.
    /// </summary>
    public void setFreeSpinGage(byte p_point)
	{
        Debug.Log("setFreeSpinGage    dddd  ");
        if (p_point <= 0)
        {
            StartCoroutine("initBonusGauge" , p_point);
        }
        else if (slotManager._espin == DerbySlotManager.eSpin.Normal)
        {
            StartCoroutine("bonusGauge" , p_point);
        }
    }

    /// <summary>
    /// Moves the gauge horse to x = -405.5 + 787.5 times the filled fraction. For example, 15
    /// points gives 0.5 and x = -11.75, while 30 or more gives 382. The clamped value is written
    /// back to gaugeCount for the selected tab, so switching tabs restores it. The middle
    /// background loops "move" and returns to "disable" after 2.6 seconds.
    /// </summary>
    System.Collections.IEnumerator bonusGauge(byte p_point)
    {
        freeSpinPoint = p_point;

        if (freeSpinPoint > bFreespinMaxGauge)
            freeSpinPoint = bFreespinMaxGauge;

        var maxDis = 787.5f;

        float persent = ((float)freeSpinPoint / (float)bFreespinMaxGauge);

        Debug.LogWarning("1 bFreespinMaxGauge : " + bFreespinMaxGauge + " / 2 freeSpinPoint : " + freeSpinPoint + " / 3 persent : " + persent + " / 4 -405.5f + (maxDis * persent) : " + (-405.5f + (maxDis * persent)));

        this.freeSpinGageTxt.text = freeSpinPoint.ToString();

        slotManager.gaugeCount[this.betTabObjs.SelectedIndex] = freeSpinPoint;
        middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "move", true);

        gaugeHorse.GetComponent<DerbySlotHorseMover>().setTargetPos(new Vector3(-405.5f + (maxDis * persent), gaugeHorse.localPosition.y, gaugeHorse.localPosition.z));

        yield return new WaitForSeconds(1f);
        DerbySlotManager.sndPlayer.playSound(12);

        yield return new WaitForSeconds(1.6f);
        middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "disable", true);
    }

    /// <summary>
    /// Sets the count, the stored gauge and the horse target without clamping or background
    /// animation. Called with 0, it sends the horse to x = -405.5.
    /// </summary>
    System.Collections.IEnumerator initBonusGauge(byte p_point)
    {
        Debug.Log(" setFreeSpinGage  " + p_point);
        var maxDis = 787.5f;
        float persent = ((float)p_point / (float)bFreespinMaxGauge);
        this.freeSpinGageTxt.text = p_point.ToString();
        slotManager.gaugeCount[this.betTabObjs.SelectedIndex] = p_point;

        gaugeHorse.GetComponent<DerbySlotHorseMover>().setTargetPos(new Vector3(-405.5f + (maxDis * persent), gaugeHorse.localPosition.y, gaugeHorse.localPosition.z));
        yield return 0;
    }
}
