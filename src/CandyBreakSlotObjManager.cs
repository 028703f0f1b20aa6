/*
 * Drives the slot's on-screen controls and its animated mode changes: the bet tab, spin button
 * states, auto-spin list, social point labels, special-symbol markers, and the switches into and
 * out of free spin and bonus game. Bet amounts are kept per line in n64BetChip (server values
 * divided by 25). Totals multiply them by the fixed line count 25, using the selected tab of
 * betTabObjs as the index. Each mode switch is a coroutine that covers the screen with a milk
 * animation and slides normalModeObj and freespinModeObj past each other. It then hands control
 * back to CandyBreakSlotManager or to a callback stored by showFreeSpinResult or
 * showBonusGameResult. The Direction flags are true while a transition plays, and the Entered
 * flags mark the active mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Spine;
using Spine.Unity;

public class CandyBreakSlotObjManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake before any other call. Most methods here read its slotOptionInfo, free
    /// spin count or special collection data.
    /// </summary>
    private CandyBreakSlotManager cbManager;

    // social bar
    public CandyBreakSlotSocialTimerExt socialTimerNormal;
    public CandyBreakSlotSocialTimerExt socialTimerFreespin;

    public tk2dTextMesh socialTablePointTxtNormal;
    public tk2dTextMesh socialTablePointTxtFreespin;
    /// <summary>
    /// Backing value for socialTablePoint. Write through the property so both labels update.
    /// </summary>
    private long _socialTablePoint;

    // bet area
    public SkeletonAnimation betBtAni;

    /// <summary>
    /// Per-line chip amount for each of the four bet tabs, filled by setBetChips after dividing by
    /// 25 and indexed by betTabObjs.SelectedIndex.
    /// </summary>
    public long[] n64BetChip;

    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh totalbet;
    /// <summary>
    /// Total bet cached by setLineBetLabels (chip times 25) and returned by getTotalBet. It changes
    /// only when the shown chip text changes.
    /// </summary>
    private long tTotalBet = 0L;

    // spin area
    public tk2dTextMesh freeSpinCntTxt;

    public BoxCollider colliderBtnAutoSpin;

    public GameObject spinGuide;
    public SkeletonAnimation spinBtn;

    public tk2dUIToggleButtonGroup betTabObjs;

    public GameObject payTable;
    public GameObject socialGuide;

    /// <summary>
    /// Auto-spin counts per list item, rebuilt from dwSpinCount by setAutoSpinListLabel.
    /// </summary>
    public int[] autoSpinCnts;

    public Transform[] autoSpinListItems;
    public GameObject autoSpinList;

    /// <summary>
    /// freespin 관련
    /// </summary>

    public Transform youHaveFreeSpinObj;

    [HideInInspector]
    public bool isEnteredFreeSpinMode = false;
    [HideInInspector]
    public bool isFreeSpinDirection = false;
    
    public Transform usersObj;
    public Transform slotObj;

    public Transform houseWallObj;
    public SkeletonAnimation conveyorBelt;

    public Transform freeSpinResult;
    /// <summary>
    /// Set by showFreeSpinResult and invoked at the end of ExitFreeSpin, so the result must be
    /// shown before the exit runs.
    /// </summary>
    private ObjectCallBack onExitFreeSpinMode;

    /// <summary>
    /// bonus game 관련
    /// </summary>
    [HideInInspector]
    public bool isBonusGameDirection = false;
    /// <summary>
    /// Unlike the free spin flag, this is set at the very start of EnterBonusGame and cleared only
    /// when ExitBonusGame ends.
    /// </summary>
    [HideInInspector]
    public bool isEnteredBonusGameMode = false;
    
    public Transform bonugGameResult;
    /// <summary>
    /// Set by showBonusGameResult and invoked at the end of ExitBonusGame.
    /// </summary>
    private ObjectCallBack onExitBonusGameMode;

    public Transform normalModeObj;
    public SkeletonAnimation normalModeMilkObj;
    public Transform freespinModeObj;
    public SkeletonAnimation freespinModeMilkObj;

    /// <summary>
    /// Start positions of the two mode layers, captured in Start before any transition tween moves
    /// them.
    /// </summary>
    public Vector3 firstNormalModeObjPos;
    public Vector3 firstFreespinModeObjPos;

    //스페셜 심볼
    public Transform[] specialSymbols;
    public Transform particleObj;
    /// <summary>
    /// Chip price labels of the four bet tabs, found by path in initToggleBts.
    /// </summary>
    private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
    private tk2dTextMesh[] lineLabels = new tk2dTextMesh[4];

    public Transform jackpotEffObj;

    public Transform nowayObj;
    public Transform perfectObj;

    void Awake() {
        // cbManager must be assigned first because setSpinBt(0) reads GetFirstView and
        // bFreeSpin_Count from it.
        cbManager = FindObjectOfType<CandyBreakSlotManager>();
        setSpinBt(0);
        initToggleBts();

        // The spin button starts unclickable.
        GameObject.Find("spinBt").GetComponent<BoxCollider>().enabled = false;
    }

    void Start() {
        firstNormalModeObjPos = normalModeObj.localPosition;
        firstFreespinModeObjPos = freespinModeObj.localPosition;
    }

    /// <summary>
    /// Wires each of the four bet tab radio buttons to send onSelectBetTap to the manager object on
    /// click, and caches each tab's chip label. The tabs must exist as bet0 to bet3 with a
    /// RadioBtn/Graphics/chip path below them.
    /// </summary>
    private void initToggleBts() {
        for (int i = 0; i < 4; i++) {
            tk2dUIItem radioBt = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            radioBt.sendMessageTarget = cbManager.gameObject;
            radioBt.SendMessageOnClickMethodName = "onSelectBetTap";

            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    //소셜바 관련

    long socialTablePoint {
        get { return _socialTablePoint; }
        set {
            _socialTablePoint = value;
            // Both the normal and free spin labels get the same text, so the value matches in
            // either mode.
            socialTablePointTxtNormal.text = socialTablePointTxtFreespin.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
    }

    public void setSocialPoint(long p_n64TablePoint) {
        socialTablePoint = p_n64TablePoint;
    }


    //betBt탭 관련
    public void onClickBets() {
        CandyBreakSlotManager.sndPlayer.playSound((int)CandyBreakSlotManager.ebSND.UI);
        // The bet button stays disabled until closeBetTab re-enables it.
        EnableBetBt(false);

        betTabObjs.gameObject.SetActive(true);

        // Vertical scale starts at 0.1 and the tween grows it to 1 over 0.2 s, so the tab unfolds
        // downward into view.
        betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve);

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// Toggles the click collider on the bet button's parent and swaps its looping animation
    /// between bet and bet_disable. Reset restarts the skeleton so the new animation shows at once.
    /// </summary>
    private void EnableBetBt(bool isEnable) {
        betBtAni.transform.parent.GetComponent<BoxCollider>().enabled = isEnable;
        betBtAni.AnimationName = isEnable ? "bet" : "bet_disable";
        betBtAni.loop = true;
        betBtAni.Reset();
    }

    /// <summary>
    /// Same steps as EnableBetBt, exposed publicly.
    /// </summary>
    public void EnableBetBtInit(bool isEnable) {
        betBtAni.transform.parent.GetComponent<BoxCollider>().enabled = isEnable;
        betBtAni.AnimationName = isEnable ? "bet" : "bet_disable";
        betBtAni.loop = true;
        betBtAni.Reset();
    }



    //베팅 리스트 선택시
    public void onSelectBetTap() {
        // Stores the new total bet (per-line chip times 25) as the default, which
        // setBetChipCurrent later prefers over its own argument. A 100 chip stores 2500.
        N_GData.instance.defaultBetMoney = (uint)(getBetChip() * getSelectedLine());
        closeBetTab();
        // Passing true marks this as a bet change, so setCollectedSpecial redraws the markers
        // without the collection sound or quest report.
        setLineBetLabels(true);
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    public void closeBetTab() {
        CandyBreakSlotManager.sndPlayer.playSound((int)CandyBreakSlotManager.ebSND.UI);
        betTabObjs.gameObject.SetActive(false);
        EnableBetBt(true);
    }

    /// <summary>
    /// Hides both lists without sound and without re-enabling the bet button, unlike closeBetTab.
    /// </summary>
    public void closeTabs() {
        betTabObjs.gameObject.SetActive(false);
        autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Shows only the bet tabs whose dwBetLimit is at most the player's level g_bLevel.
    /// </summary>
    public void setBetListLock() {
        for (int i = 0; i < 4; i++) {
            if (cbManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel) {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
            } else {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Selects the tab matching the bet and clamps it to the highest tab the player's level allows.
    /// A nonzero stored defaultBetMoney wins over p_betChip; only when it is zero is p_betChip
    /// stored instead.
    /// </summary>
    public void setBetChipCurrent(uint p_betChip, int p_payLine) {
        if (N_GData.instance.defaultBetMoney > 0) {
            p_betChip = N_GData.instance.defaultBetMoney;
        } else {
            N_GData.instance.defaultBetMoney = p_betChip;
        }

        for (int i = 0; i < 4; i++) {
            // The total bet divided by the line count gives the per-line chip: for 2500 over 25
            // lines, the tab whose chip is 100 is selected. If no tab matches, the previous
            // selection stays.
            if (n64BetChip[i] == p_betChip / p_payLine) {
                betTabObjs.SelectedIndex = i;
                break;
            }
        }

        // Finds the first tab from 1 upward whose limit exceeds the player's level, then steps
        // back one to get the highest allowed index. With limits 0,5,10,20 and level 7 the loop
        // stops at 2 and limitLevel becomes 1; if no limit exceeds the level it reaches 4 and
        // becomes 3.
        int limitLevel = 1;
        for (; limitLevel < 4; limitLevel++) {
            if (GlobalData.g_bLevel < cbManager.slotOptionInfo.dwBetLimit[limitLevel])
                break;
        }
        limitLevel--;
        if (betTabObjs.SelectedIndex > limitLevel) {
            betTabObjs.SelectedIndex = limitLevel;
        }

        setLineBetLabels(true);
    }

    /// <summary>
    /// Divides each server chip value by 25 in place, so the caller's array is changed too and then
    /// kept as n64BetChip; 2500 becomes 100 per line. The labels show the per-line amounts.
    /// </summary>
    public void setBetChips(long[] p_n64BetChip) {
        for (int i = 0; i < 4; i++) {
            p_n64BetChip[i] = p_n64BetChip[i] / 25;
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        n64BetChip = p_n64BetChip;

        setLineBetLabels();

        return;
    }

    /// <summary>
    /// Refreshes the chip and total labels and the cached total only when the formatted chip text
    /// differs from what is shown, so a second call with the same selection does nothing. When
    /// special collection data exists, the collected markers for the selected tab are redrawn and
    /// any exception there is only logged.
    /// </summary>
    public void setLineBetLabels(bool changeBettings = false) {
        string toPrint = GameManager.Instance.ToStringMoney(getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        if (toPrint != betChipLabel.text) {
            betChipLabel.text = toPrint;
            totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

            tTotalBet = (getBetChip() * getSelectedLine());

            if (cbManager.specialCollectedCount != null) {
                try {
                    setCollectedSpecial(betTabObjs.SelectedIndex, changeBettings);
                }
                catch (Exception e) {
                    Debug.Log(e.ToString());
                }        
            }
        }
    }

    public long getTotalBet() {
        return tTotalBet;
    }

    /// <summary>
    /// Reads bit i of specialCollectedCount[betIndex] for each of the seven special symbols: a set
    /// bit marks the symbol collected, a clear bit resets it. A value of 5 (binary 101) lights
    /// symbols 0 and 2 and resets the rest. Each lit symbol plays the bonus sound and reports quest
    /// 136 unless changeBettings is true.
    /// </summary>
    public void setCollectedSpecial(int betIndex, bool changeBettings = false) {

        int checker = 0x1;

        for (int i = 0; i < 7; i++) {
            try {
                if ((checker & cbManager.specialCollectedCount[betIndex]) == checker) {
                    specialSymbols[i].GetComponent<CandyBreakSpecialSymbolAnimator>().SetLife(changeBettings);

                    if (changeBettings == false) {     //직전 베팅이 아닐때만 사운드
                        Debug.Log("AAAAAAAAAA  " + betIndex + " / " + i);
                        CandyBreakSlotManager.sndPlayer.playSound((int)CandyBreakSlotManager.ebSND.BONUS_START);

                        QuestManager.Instance.CheckCompleteQuest(136, 1);
                    }

                }
                else {
                    specialSymbols[i].GetComponent<CandyBreakSpecialSymbolAnimator>().Reset();
                }
                checker <<= 1;
            }
            catch(Exception) {
                
            }
        }
    }

    /// <summary>
    /// Marks all seven special symbols collected through SetLife(true), ignoring the collection
    /// bits.
    /// </summary>
    public void setCollectedSpecialForce() {
        int checker = 0x1;
        for (int i = 0; i < 7; i++) {
            specialSymbols[i].GetComponent<CandyBreakSpecialSymbolAnimator>().SetLife(true);
            checker <<= 1;
        }
    }

    /// <summary>
    /// The line count is fixed at 25, matching the divisor in setBetChips.
    /// </summary>
    public byte getSelectedLine() {
        return 25;

    }

    /// <summary>
    /// Per-line chip of the selected tab; meaningful only after setBetChips has filled n64BetChip.
    /// </summary>
    public long getBetChip() {
        return n64BetChip[betTabObjs.SelectedIndex];
    }


    /// <summary>
    /// spin bt 설정
    /// 5가지 상태
    /// 
    /// </summary>

    public byte freeSpinCnt {
        // Reads the count back from the label text, so the label must hold a whole number from 0
        // to 255 or Convert.ToByte throws.
        get { return Convert.ToByte(freeSpinCntTxt.text); }
        set { freeSpinCntTxt.text = value.ToString(); }
    }

    /// <summary>
    /// Locks spin, bet and auto-spin input for the bonus game; EnableBtnsForBonusGame restores all
    /// three.
    /// </summary>
    public void DisableBtnsForBonusGame() {
        setSpinBt(1);
        EnableBetBt(false);
        colliderBtnAutoSpin.enabled = false;
    }

    public void EnableBtnsForBonusGame() {
        setSpinBt(0);
        EnableBetBt(true);
        colliderBtnAutoSpin.enabled = true;
    }

    /// <summary>
    /// 0. 스핀
    /// 1. 스핀 disable
    /// 2. 스킵
    /// 3. 프리스핀
    /// 4. 스킵 disable
    /// </summary>
    /// <param name="p_index"></param>
    public void setSpinBt(int p_index) {
        Debug.Log("setSpinBt " + p_index);
        
        // The free spin count label is hidden first, and only case 3 shows it again.
        freeSpinCntTxt.gameObject.SetActive(false);

        switch (p_index) {
            case 0:
                spinBtn.AnimationName = "spin_idle";
                // In the idle state the bet button is usable only when the manager reports its
                // first view.
                if (cbManager.GetFirstView()) {
                    EnableBetBt(true);
                } else {
                    EnableBetBt(false);
                }
                break;
            case 1:
                spinBtn.AnimationName = "spin_disable";
                EnableBetBt(false);
                break;
            // Skip leaves the bet button as it was.
            case 2:
                spinBtn.AnimationName = "skip_idle";
                break;
            case 3:
                spinBtn.AnimationName = "freespin_idle";
                EnableBetBt(false);
                freeSpinCntTxt.gameObject.SetActive(true);
                break;
            case 4:
                EnableBetBt(false);
                spinBtn.AnimationName = "skip_disable";
                break;
        }
        // Any remaining free spins override the chosen state and keep the bet button disabled.
        if (cbManager.bFreeSpin_Count > 0) {
            EnableBetBt(false);
        }
        // Reset restarts the spin button so the new looping animation plays. An index outside 0 to
        // 4 keeps the previous animation name.
        spinBtn.loop = true;
        spinBtn.Reset();
    }

    public void gameTypeChanged() {
        setLineBetLabels(false);
    }

    public void showPayTable() {
        CandyBreakSlotManager.sndPlayer.playSound((int)CandyBreakSlotManager.ebSND.UI);
        payTable.SetActive(true);
    }

    public void showSocialGuide() {
        socialGuide.SetActive(true);
    }

    /// <summary>
    /// 오토스핀 관련
    /// </summary>
    public void setAutoSpinListLabel() {
        // Rebuilds the auto-spin counts from the option data and hides list items whose
        // dwSpinLimit exceeds the player's level.
        autoSpinCnts = new int[4];
        for(int i = 0; i < 4; i++) {
            autoSpinCnts[i] = (int)cbManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

            if(GlobalData.g_bLevel < cbManager.slotOptionInfo.dwSpinLimit[i]) {
                autoSpinListItems[i].gameObject.SetActive(false);
            }
            else {
                autoSpinListItems[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Opens the account popup in show type 2 and passes p_obj as its callback object.
    /// </summary>
    public void showVipPop(GameObject p_obj = null) {  
        N_MyAccountPop myAccountPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        myAccountPop.showType = 2;
        myAccountPop.callbackObj = p_obj;
    }

    /// <summary>
    /// Shows the level requirement toast for a locked entry. An item two levels under betList uses
    /// bet limits, and any other item uses auto-spin limits. The index is the first digit from 1 to
    /// 3 found in the item name, so a name containing 2 shows limit [2]; index 0 is never checked
    /// and never toasts.
    /// </summary>
    public void openVipPop(tk2dUIItem item) {
        if(item.transform.parent.parent.name == "betList") {
            for(int i = 1; i < 4; i++) {
                if(item.name.Contains("" + i)) {
                    PopupManager.Instance.showToastMsg(
                        string.Format(StringPack.STRING_USERPLEVEL_LIMITED, cbManager.slotOptionInfo.dwBetLimit[i]), 1f, 1000
                    );
                    break;
                }
            }
        }
        else {
            for(int i = 1; i < 4; i++) {
                if(item.name.Contains("" + i)) {
                    PopupManager.Instance.showToastMsg(
                        string.Format(StringPack.STRING_USERPLEVEL_LIMITED, cbManager.slotOptionInfo.dwSpinLimit[i]), 1f, 1000
                    );
                    break;
                }
            }
        }
    }

    /// <summary>
    /// free spin 관련
    /// </summary>
    /// <param name="p_cnt"></param>
    public void showYouHaveFreeSpin(int p_cnt) {
        // Shows the free spin count popup and sets its callback so that hiding it runs
        // StartFreeSpin. Open tabs close and betting is locked.
        youHaveFreeSpinObj.gameObject.SetActive(true);
        youHaveFreeSpinObj.Find("txt/cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        youHaveFreeSpinObj.GetComponent<CandyBreakSlotYouHaveFreeSpin>().callBackObj = new ObjectCallBack(onHideShowYouHaveFreeSpin);
        youHaveFreeSpinObj.Find("sysfont0").GetComponent<SysFontText>().Text = StringPack.STRING_CANDYBREAKSLOT_FREESPIN_SIMPLE_GUIDE;
        closeTabs();
        EnableBetBt(false);
    }

    /// <summary>
    /// Entry runs as a coroutine and ends by showing the count popup rather than starting spins
    /// directly.
    /// </summary>
    public void EnterFreeSpinMode() {
        StartCoroutine(EnterFreeSpin());
    }

    private IEnumerator EnterFreeSpin() {
        // Marks a transition in progress; isEnteredFreeSpinMode is not set until StartFreeSpin.
        isFreeSpinDirection = true;
        normalModeMilkObj.gameObject.SetActive(true);

        normalModeMilkObj.AnimationName = "up";
        normalModeMilkObj.Reset();

        // Waits 0.667 s while the milk rises, before the scene is swapped beneath it.
        yield return new WaitForSeconds(0.667f);

        // Users move off to x 2000 and the slot hides, so only the free spin layer shows during
        // the slide.
        usersObj.localPosition = new Vector3(2000, 0, usersObj.localPosition.z);
        slotObj.gameObject.SetActive(false);
        freespinModeObj.gameObject.SetActive(true);
        freespinModeMilkObj.gameObject.SetActive(true);

        freespinModeMilkObj.AnimationName = "fill";
        freespinModeMilkObj.Reset();

        // Copies the normal social timer value into the free spin timer so the countdown carries
        // over.
        socialTimerFreespin.setTimeText(socialTimerNormal.p_timeValue, true);

        for (int i = 0; i < specialSymbols.Length; i++) {
            specialSymbols[i].GetComponent<CandyBreakSpecialSymbolAnimator>().SetJumpAndRun(i);
        }
        
        yield return new WaitForSeconds(2f);

        conveyorBelt.AnimationName = "animation";
        conveyorBelt.loop = true;
        conveyorBelt.Reset();

        // Over 3 s the normal layer slides to the negative of the free spin layer's x while the
        // free spin layer slides to the origin, so they swap places: if freespinModeObj sits at x
        // 1000, normalModeObj ends at -1000.
        HotweenAnimation.MoveTo(normalModeObj, new Vector3(freespinModeObj.localPosition.x * -1f, normalModeObj.localPosition.y, normalModeObj.localPosition.z),
            0, 3f, EaseType.AnimationCurve);

        HotweenAnimation.MoveTo(freespinModeObj, Vector3.zero, 0, 3f, EaseType.AnimationCurve);

        yield return new WaitForSeconds(3f);

        // Vector3.back is (0,0,-1), so this lowers the wall's z by 100; ExitFreeSpin adds the 100
        // back.
        houseWallObj.localPosition = houseWallObj.localPosition + Vector3.back * 100;

        yield return new WaitForSeconds(3f);

        // Users and slot return now that the free spin layer is in place.
        usersObj.localPosition = new Vector3(0, 0, usersObj.localPosition.z);
        slotObj.gameObject.SetActive(true);

        conveyorBelt.AnimationName = "animation2";
        conveyorBelt.loop = false;
        conveyorBelt.Reset();

        for (int i = 0; i < specialSymbols.Length; i++) {
            specialSymbols[i].GetComponent<CandyBreakSpecialSymbolAnimator>().Reset();
        }

        // Control continues in onHideShowYouHaveFreeSpin once the popup is hidden.
        showYouHaveFreeSpin(cbManager.bFreeSpin_Count);
    }

    void onHideShowYouHaveFreeSpin() {
        StartCoroutine(StartFreeSpin());
    }

    /// <summary>
    /// Drains the milk over 1.5 s, then flags the mode as entered before asking the manager to
    /// begin free spins.
    /// </summary>
    private IEnumerator StartFreeSpin() {
        freespinModeMilkObj.AnimationName = "down";
        freespinModeMilkObj.Reset();

        yield return new WaitForSeconds(1.5f);

        freespinModeMilkObj.gameObject.SetActive(false);

        isFreeSpinDirection = false;
        isEnteredFreeSpinMode = true;

        cbManager.StartFreeSpin();
    }




    public void ExitFreeSpinMode() {
        StartCoroutine(ExitFreeSpin());
    }

    /// <summary>
    /// Reverse of EnterFreeSpin: the milk covers the screen, the layers slide back over 3 s, the
    /// free spin layer hides, the milk drains, and then the stored exit callback runs.
    /// </summary>
    private IEnumerator ExitFreeSpin() {
        isFreeSpinDirection = true;

        // Multiplying back by -100 raises z by 100, undoing the shift made in EnterFreeSpin.
        houseWallObj.localPosition = houseWallObj.localPosition + Vector3.back * -100;

        freespinModeMilkObj.gameObject.SetActive(true);

        freespinModeMilkObj.AnimationName = "up";
        freespinModeMilkObj.Reset();

        normalModeMilkObj.AnimationName = "fill";
        normalModeMilkObj.Reset();
        yield return new WaitForSeconds(0.667f);

        usersObj.gameObject.SetActive(false);
        slotObj.gameObject.SetActive(false);

        HotweenAnimation.MoveTo(freespinModeObj, new Vector3(normalModeObj.localPosition.x * -1f, freespinModeObj.localPosition.y, freespinModeObj.localPosition.z),
            0, 3f, EaseType.AnimationCurve);
        HotweenAnimation.MoveTo(normalModeObj, Vector3.zero, 0, 3f, EaseType.AnimationCurve);

        yield return new WaitForSeconds(3f);

        freespinModeObj.gameObject.SetActive(false);
        usersObj.gameObject.SetActive(true);
        slotObj.gameObject.SetActive(true);

        normalModeMilkObj.AnimationName = "down";
        normalModeMilkObj.Reset();

        yield return new WaitForSeconds(1.5f);


        normalModeMilkObj.gameObject.SetActive(false);

        isEnteredFreeSpinMode = false;
        isFreeSpinDirection = false;

        // Relies on showFreeSpinResult having set this callback.
        onExitFreeSpinMode();
    }

    /// <summary>
    /// Stores the exit callback and shows the result panel. When the panel auto-hides it calls
    /// ExitFreeSpinMode, which finishes by invoking p_callback.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
        onExitFreeSpinMode = p_callback;

        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = new ObjectCallBack(ExitFreeSpinMode);
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// bonus game 관련
    /// </summary>
    public void EnterBonusGameMode() {
        // Input is locked before the transition starts.
        DisableBtnsForBonusGame();
        StartCoroutine(EnterBonusGame());
    }

    private IEnumerator EnterBonusGame() {
        isBonusGameDirection = true;
        // Both flags are set together, so bonus mode counts as entered during the whole entry
        // animation.
        isEnteredBonusGameMode = true;

        yield return new WaitForSeconds(2f);

        normalModeMilkObj.gameObject.SetActive(true);
        normalModeMilkObj.AnimationName = "up";
        normalModeMilkObj.Reset();

        yield return new WaitForSeconds(0.667f);
        usersObj.localPosition = new Vector3(2000, 0, usersObj.localPosition.z);
        slotObj.gameObject.SetActive(false);
        freespinModeObj.gameObject.SetActive(true);
        socialTimerFreespin.setTimeText(socialTimerNormal.p_timeValue, true);
        
        freespinModeMilkObj.gameObject.SetActive(true);
        
        freespinModeMilkObj.AnimationName = "fill";
        freespinModeMilkObj.Reset();

        
        CandyBreakSlotManager.sndPlayer.playSound((int)CandyBreakSlotManager.ebSND.BONUS_GAME);
        CandyBreakSlotManager.sndPlayer.playBGM(19);

        HotweenAnimation.MoveTo(normalModeObj, new Vector3(freespinModeObj.localPosition.x * -1f, normalModeObj.localPosition.y, normalModeObj.localPosition.z),
            0, 3f, EaseType.AnimationCurve);

        HotweenAnimation.MoveTo(freespinModeObj, Vector3.zero, 0, 3f, EaseType.AnimationCurve);

        yield return new WaitForSeconds(3f);

        usersObj.localPosition = new Vector3(0, 0, usersObj.localPosition.z);
        slotObj.gameObject.SetActive(true);

        // This coroutine waits until the manager's bonus game routine completes.
        yield return StartCoroutine(cbManager.intoBonusGame());
    }

    /// <summary>
    /// Drains the milk over 1.5 s and ends the entry transition; isEnteredBonusGameMode stays set.
    /// </summary>
    public IEnumerator StartBonusGame() {
        freespinModeMilkObj.AnimationName = "down";
        freespinModeMilkObj.Reset();

        yield return new WaitForSeconds(1.5f);

        freespinModeMilkObj.gameObject.SetActive(false);
        isBonusGameDirection = false;
    }


    /// <summary>
    /// Stops the bonus music, stores the exit callback and shows the result panel, which calls
    /// ExitBonusGameMode when it auto-hides.
    /// </summary>
    public void showBonusGameResult(long p_totalGain, ObjectCallBack p_callback) {

        CandyBreakSlotManager.sndPlayer.stopBGMContinue();
        Debug.LogWarning("showBonusGameResult!!!! " + p_totalGain);

        onExitBonusGameMode = p_callback;
        bonugGameResult.gameObject.SetActive(true);
        bonugGameResult.GetComponent<N_ObjAutoHide>().callBackObj = new ObjectCallBack(ExitBonusGameMode);
        bonugGameResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }


    public void ExitBonusGameMode() {
        // StartCoroutine runs ExitBonusGame up to its first wait, so the earned money is shown
        // during the 1.8 s pause before the milk rises.
        StartCoroutine(ExitBonusGame());
        cbManager.ShowEarnMoney();
    }

    private IEnumerator ExitBonusGame() {
        isBonusGameDirection = true;

        yield return new WaitForSeconds(1.8f);

        freespinModeMilkObj.gameObject.SetActive(true);

        freespinModeMilkObj.AnimationName = "up";
        freespinModeMilkObj.Reset();

        normalModeMilkObj.AnimationName = "fill";
        normalModeMilkObj.Reset();
        yield return new WaitForSeconds(0.667f);

        usersObj.gameObject.SetActive(false);
        slotObj.gameObject.SetActive(false);

        HotweenAnimation.MoveTo(freespinModeObj, new Vector3(normalModeObj.localPosition.x * -1f, freespinModeObj.localPosition.y, freespinModeObj.localPosition.z),
            0, 3f, EaseType.AnimationCurve);

        HotweenAnimation.MoveTo(normalModeObj, Vector3.zero, 0, 3f, EaseType.AnimationCurve);

        yield return new WaitForSeconds(3f);

        freespinModeObj.gameObject.SetActive(false);
        usersObj.gameObject.SetActive(true);
        slotObj.gameObject.SetActive(true);

        normalModeMilkObj.AnimationName = "down";
        normalModeMilkObj.Reset();

        // New reel symbols are laid out while the milk still covers the slot.
        cbManager.symbolController.makeFirstSymbols(false);

        yield return new WaitForSeconds(1.5f);


        normalModeMilkObj.gameObject.SetActive(false);

        isBonusGameDirection = false;
        isEnteredBonusGameMode = false;

        // Relies on showBonusGameResult having stored this callback.
        onExitBonusGameMode();
    }


    /// <summary>
    /// 스페셜심볼 애니메이션
    /// </summary>
    /// <param name="trsStart"></param>
    /// <returns></returns>
    public IEnumerator EnableSpecialSymbol(Transform trsStart, byte symbol) {
        // Here symbol is 1-based, so symbol 1 maps to specialSymbols[0]. A particle flies from
        // trsStart to that marker only if it is not yet collected, and the coroutine then yields
        // one frame.
        if(!specialSymbols[symbol - 1].GetComponent<CandyBreakSpecialSymbolAnimator>().isCollected()) {
            Debug.Log("EnableSpecialSymbol :: " + symbol);
            Transform particle = Transform.Instantiate(particleObj);
            particle.GetComponent<CandyBreakSpecialSymbolParticle>().Set(trsStart, specialSymbols[symbol - 1]);
        }
        yield return 0;
    }

    public Transform CreateSpecialSymbolAni(byte symbol, Vector2 pos) {
        Debug.Log("Create Special Symbol for freespin :: " + (symbol + 1));
        // Unlike EnableSpecialSymbol, symbol is 0-based here, and values of 7 or more return null.
        if(symbol >= 7) {
            return null;
        }
        Transform specialSymbol = Transform.Instantiate(specialSymbols[symbol]);
        specialSymbol.GetComponent<CandyBreakSpecialSymbolAnimator>().SetAppearanceAndRun(pos);

        return specialSymbol;
    }

    public Transform CreateJackpotEffect(Vector2 pos) {
        Debug.Log("Create Jackpot Effect ");
        Transform jackpot = Transform.Instantiate(jackpotEffObj);
        // The effect keeps the given x and y but gets a fixed z of 700.
        jackpot.localPosition = new Vector3(pos.x, pos.y, 700f);
        return jackpot;
    }

    public void PlayNoWay() {
        nowayObj.gameObject.SetActive(true);
        CandyBreakSlotManager.sndPlayer.playSound((int)CandyBreakSlotManager.ebSND.NO_COMBINATION);
    }

    public void PlayPerfect() {
        perfectObj.gameObject.SetActive(true);
        CandyBreakSlotManager.sndPlayer.playSound((int)CandyBreakSlotManager.ebSND.PERFECT_COMBINATION);
    }
}
