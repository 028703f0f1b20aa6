/*
 * Manages the slot screen's HUD: bet tabs, spin and auto-spin buttons, social point text, result
 * panels, and the sliding of the main UI panels. Bet state is n64BetChip, the four amounts from
 * setBetChips, together with betTabObjs.SelectedIndex. setLineBetLabels turns them into the
 * per-line and total bet labels and caches the total that getTotalBet returns. Level gates come
 * from gsManager.slotOptionInfo: bet tabs and auto-spin entries whose limit is above
 * GlobalData.g_bLevel are hidden behind dim overlays, and clicks on those overlays go to
 * openVipPop. The loops assume exactly four bet tabs and four auto-spin entries.
 */
using UnityEngine;

public class GalaxyObjManager : MonoBehaviour {

    private GalaxySlotManager gsManager;
    private GalaxyRillManager gsRillManager;
    //double up bt
    public tk2dUIItem doubleUpBt;
    //social chips
    public N_SocialTimer socialTimer;
    public tk2dTextMesh socialTablePointTxt;
    /// <summary>
    /// Backing field for socialTablePoint, whose setter also rewrites the on-screen text.
    /// </summary>
    long _socialTablePoint;
    //bottom bets
    public N_SpineButton betBt;
    public long[] n64BetChip;
    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh  totalbet;
    /// <summary>
    /// Total bet cached by setLineBetLabels and returned by getTotalBet.
    /// </summary>
    long tTotalbet;


    public byte freeSpinCnt;
    public GameObject[] spinBts;
    //bet tabs
    public tk2dUIToggleButtonGroup betTabObjs;
    /// <summary>
    /// Filled by initToggleBts with each tab's chip label.
    /// </summary>
    tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
    //popups
    public GameObject payTable;
    public GameObject socialGuide;
    //autoSpins
    public GameObject[] autoSpinBts;
    public int[] autoSpinCnts;
    public Transform[] autoSpinListItems;
    public GameObject autoSpinList;
    //msgs
    public Transform youHaveFreeSpinObj;
    public Transform freeSpinResult;
    public Transform bonusResult;

    public Transform bottomUIObj, slotUIObj, userUIObj;
    Vector3 firstBottomUIPos, firstSlotUIPos, firstUserUIPos;

    /// <summary>
    /// gsManager must be found before initToggleBts, which points the tab clicks at its GameObject.
    /// </summary>
    void Awake() {
        gsManager = FindObjectOfType<GalaxySlotManager>();
        gsRillManager = FindObjectOfType<GalaxyRillManager>();

        doubleUpBt.GetComponent<N_SpineButton>().setBtIndex(1);
        setSpinBt(0);

        initToggleBts();
    }

    void Start() {
        
    }

    void Update() {
        
    }

    void initToggleBts() {
        for(int i = 0; i < 4; i++) {
            // Each tab's radio button sends its click message, named onSelectBetTap, to the slot
            // manager's GameObject.
            var bt = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            bt.sendMessageTarget = gsManager.gameObject;
            bt.SendMessageOnClickMethodName = "onSelectBetTap";

            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    long socialTablePoint {
        get{
            return _socialTablePoint;
        }
        set {
            _socialTablePoint = value;
            socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        }
    }

    public void setSocialPoint(long p_n64TablePoint) {
        socialTablePoint = p_n64TablePoint;
    }

    public void onClickBets() {
        GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.CLICK);

        betBt.setBtIndex(1);

        betTabObjs.gameObject.SetActive(true);

        // The tab list starts squashed to 0.1 in height and grows to full size in 0.2 s.
        betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0f, 0.2f, Holoville.HOTween.EaseType.AnimationCurve);

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    public void onSelectBetTap() {
        GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.CLICK);

        // Stores the selected chip as the default bet, which setBetChipCurrent prefers over its
        // argument later.
        N_GData.instance.defaultBetMoney = (uint)getBetChip();
        closeBetTab();
        setLineBetLabels();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// The true argument also includes inactive items, so every item under the parent sends its
    /// click to openVipPop on this object.
    /// </summary>
    void initVipLockBt(Transform p_LockParent) {
        var objs = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);

        foreach (var each in objs) {
            each.sendMessageTarget = gameObject;
            each.SendMessageOnClickMethodName = "openVipPop";
        }
    }

    public void closeBetTab() {
        betTabObjs.gameObject.SetActive(false);
        betBt.setBtIndex(0);
    }

    public void closeTabs() {
        betTabObjs.gameObject.SetActive(false);
        autoSpinList.SetActive(false);
    }

    public void setBetListLock() {
        for(int i = 0; i < 4; i++) {
            // Example: with limits {0, 5, 10, 20} and level 10, tabs 0 to 2 are shown and tab 3 is
            // dimmed.
            if(gsManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel) {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
                betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
            }
            else {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
                betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
            }
        }

        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));
    }

    public void setBetChipCurrent(uint p_betChip) {
        // A stored default wins; zero counts as "not set", so the argument is stored instead.
        if (N_GData.instance.defaultBetMoney > 0) {
            p_betChip = N_GData.instance.defaultBetMoney;
        }
        else {
            N_GData.instance.defaultBetMoney = p_betChip;
        }

        // If no chip matches, the current SelectedIndex is kept.
        for (int i = 0; i < 4; i++) {
            if (n64BetChip[i] == p_betChip) {
                betTabObjs.SelectedIndex = i;
                break;
            }
        }

        // Tab 0 is always allowed. The loop stops at the first tab whose limit is above the level,
        // and subtracting 1 gives the highest allowed index. Example: limits {0, 5, 10, 20} and
        // level 7 break at 2, so the selection is clamped to at most 1.
        int selectAbleBet = 1;
        for (; selectAbleBet < 4; selectAbleBet++) {
            if (GlobalData.g_bLevel < gsManager.slotOptionInfo.dwBetLimit[selectAbleBet]) {
                break;
            }
        }

        selectAbleBet -= 1;
        if (betTabObjs.SelectedIndex > selectAbleBet)
            betTabObjs.SelectedIndex = selectAbleBet;

        setLineBetLabels();
    }


    /// <summary>
    /// The labels come from the argument; the array must be stored before setLineBetLabels reads it
    /// through getBetChip.
    /// </summary>
    public void setBetChips(long[] p_n64BetChip) {
        for (int i = 0; i < 4; i++) {
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i]);
        }

        n64BetChip = p_n64BetChip;

        setLineBetLabels();
    }

    void setLineBetLabels() {
        betChipLabel.text = GameManager.Instance.ToStringMoney(getBetChip());
        // Example: a chip of 1000 on 30 lines gives a total bet of 30000.
        totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * getSelectedLine());

        tTotalbet = getBetChip() * getSelectedLine();
    }
    //처음부터 계산해서 가져가지만 변경시에도 가져가기 위하여 변수에 넣는다.
    public long getTotalBet() {
        return tTotalbet;
    }

    public byte getSelectedLine() {
        // The line count is fixed at 30.
        return 30;
    }

    public long getBetChip() {
        return n64BetChip[betTabObjs.SelectedIndex];
    }

    public void setSpinBt(int p_index) {
        Debug.Log("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(spinBts, p_index);
    }

    public void showPayTable() {
        GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.CLICK);

        payTable.SetActive(true);
    }

    public void showSocialGuide() {
        GalaxySlotManager.sndPlayer.playSound((int)GalaxyConstVal.AUDIO_VALUE.CLICK);

        socialGuide.SetActive(true);
    }

    public void setAutoSpin(int p_onOff) {
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    public void setAutoSpinListLabel() {
        // A new array is built on each call, and visibility uses dwSpinLimit rather than the bet
        // limits.
        autoSpinCnts = new int[4];

        for(int i = 0; i < 4; i++) {
            autoSpinCnts[i] = (int)gsManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

            if (GlobalData.g_bLevel < gsManager.slotOptionInfo.dwSpinLimit[i]) {
                autoSpinListItems[i].gameObject.SetActive(false);
                autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
            }
            else {
                autoSpinListItems[i].gameObject.SetActive(true);
                autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
            }
        }
    }

    public void showVipPop(GameObject p_obj = null) {
        var account = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        account.showType = 2;

        account.callbackObj = p_obj;
    }

    /// <summary>
    /// The grandparent's name tells a bet-list item from an auto-spin item. The first digit from 1
    /// to 3 found in the item name picks the limit shown in the toast; for example, "betDim2" under
    /// betList shows dwBetLimit[2]. A name with none of those digits shows nothing.
    /// </summary>
    public void openVipPop(tk2dUIItem item) {
        if(item.transform.parent.parent.name == "betList") {
            for(int i = 1; i < 4; i++) {
                if (item.name.Contains("" + i)) {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, gsManager.slotOptionInfo.dwBetLimit[i]), 1f);

                    break;
                }
            }
        }
        else {
            for (int i = 1; i < 4; i++) {
                if (item.name.Contains("" + i)) {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, gsManager.slotOptionInfo.dwSpinLimit[i]), 1f);

                    break;
                }
            }
        }
        
    }

    public void showYouHaveFreeSpin(int p_cnt) {
        // The copy removes itself after 3 s; the tabs close and the bet button switches to index
        // 1.
        var msg = (Transform)Instantiate(youHaveFreeSpinObj);
        msg.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.setBtIndex(1);

        Destroy(msg.gameObject, 3f);
    }

    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback) {//freespin cnt totalWin
        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
    }

    public void showBonusResult(long p_totalGain, ObjectCallBack p_callback) {
        // A zero gain calls back at once without showing the panel; otherwise N_ObjAutoHide holds
        // the callback.
        if(p_totalGain == 0) {
            p_callback();
        }
        else {
            bonusResult.gameObject.SetActive(true);
            bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

            bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
        }
    }

    public void AllUIHide() {
        // Positions are recorded on each hide, so AllUIShow tweens back to where the panels stood
        // when the last hide began. Over 1 s, the bottom panel moves to y = -800 and the other two
        // move to y = 800.
        firstBottomUIPos = bottomUIObj.localPosition;
        firstSlotUIPos = slotUIObj.localPosition;
        firstUserUIPos = userUIObj.localPosition;

        HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, -800f, bottomUIObj.localPosition.z), 0f, 1, Holoville.HOTween.EaseType.AnimationCurve);
        HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x, 800f, slotUIObj.localPosition.z), 0f, 1, Holoville.HOTween.EaseType.AnimationCurve);
        HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x, 800f, userUIObj.localPosition.z), 0f, 1, Holoville.HOTween.EaseType.AnimationCurve);
    }

    public void AllUIShow() {
        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1, Holoville.HOTween.EaseType.AnimationCurve);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1, Holoville.HOTween.EaseType.AnimationCurve);
        HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1, Holoville.HOTween.EaseType.AnimationCurve);
    }
}
