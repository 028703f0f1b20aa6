/*
 * Runs the bet and pay-line selection UI of the classic slot, along with its spin, auto-spin and
 * free-spin display objects. Awake finds the slot and reel managers, picks the starting spin
 * button and wires the bet and line radio buttons to send onSelectBetTap and onSelectLineTap
 * messages to the slot manager's GameObject. The selected indices of the two toggle groups are the
 * shared state: getBetChip reads n64BetChip at the bet index, getSelectedLine reads nSelectLine at
 * the line index, and setLineBetLabels rebuilds the labels and cached total from both. setBetChips
 * must supply n64BetChip before any of these reads. Level limits from the slot manager's option
 * info hide bet and auto-spin entries the player has not reached.
 */
using UnityEngine;

public class ClassicObjManager : MonoBehaviour
{
    ClassicSlotManager csManager;
    ClassicRillManager rillManager;
    public N_SocialTimer socialTimer;
    public tk2dTextMesh socialTablePointTxt;
    long _socialTablePoint;

    public GameObject betBt;
    public GameObject payLineBt;

    /// <summary>
    /// Four chip values indexed by betTabObjs.SelectedIndex; setBetChips replaces the whole array.
    /// </summary>
    public long[] n64BetChip;

    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh lineLabel;
    public tk2dTextMesh totalbet;
    /// <summary>
    /// Cached chip × lines product, refreshed only by setLineBetLabels and returned by getTotalBet.
    /// </summary>
    long tTotalbet;

    public tk2dTextMesh freeSpinCntTxt;
    public GameObject[] spinBts;

    public tk2dUIToggleButtonGroup payLineTabObjs;
    public tk2dUIToggleButtonGroup betTabObjs;
    public GameObject payTable;

    public GameObject[] autoSpinBts;
    public int[] autoSpinCnts;
    public Transform[] autoSpinListItems;
    public GameObject autoSpinList;
    public Transform youHaveFreeSpinObj;
    public Transform freeSpinResult;

    tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

    /// <summary>
    /// Line counts offered by the line tab, in the same order as payLineTabObjs.SelectedIndex;
    /// index 2 means 10 lines.
    /// </summary>
    byte[] nSelectLine = new byte[] { 1, 5, 10, 15, 20 };

    void Awake()
    {
        csManager = FindObjectOfType<ClassicSlotManager>();
        rillManager = FindObjectOfType<ClassicRillManager>();

        setSpinBt(0);

        // Must run after the FindObjectOfType calls because the buttons are pointed at csManager's
        // GameObject.
        initToggleBts();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Expects children bet0..bet3 under the bet group and bet0..bet4 under the line group, each
    /// holding a RadioBtn; a missing child makes Find return null and the chain throws.
    /// </summary>
    void initToggleBts()
    {
        for (int i = 0; i < 4; i++)
        {
            tk2dUIItem btn = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            btn.sendMessageTarget = csManager.gameObject;
            btn.SendMessageOnClickMethodName = "onSelectBetTap";
            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }

        for (int i = 0; i < 5; i++)
        {
            tk2dUIItem btn = payLineTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            btn.sendMessageTarget = csManager.gameObject;
            btn.SendMessageOnClickMethodName = "onSelectLineTap";
        }
    }

    long socialTablePoint
    {
        get {
            return _socialTablePoint;
        }

        set {
            _socialTablePoint = value;
            socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        }
    }

    public void setSocialPoint(long p_n64TablePoint)
    {
        socialTablePoint = p_n64TablePoint;
    }

    /// <summary>
    /// The tab starts squashed to 0.1 on Y and scales to full size over 0.2 s with an
    /// ease-out-back, then the jackpot guide is placed at the current bet index.
    /// </summary>
    public void onClickBets()
    {
        ClassicSlotManager.sndPlayer.playSound(0);
        betBt.gameObject.SetActive(false);

        betTabObjs.gameObject.SetActive(true);

        betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);

		PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    public void onClickLines()
    {
        ClassicSlotManager.sndPlayer.playSound(0);
        payLineBt.gameObject.SetActive(false);

        payLineTabObjs.gameObject.SetActive(true);

        payLineTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(payLineTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);
    }

    /// <summary>
    /// Forces the up-state graphic on and the down-state graphic off so the restored button shows
    /// as unpressed.
    /// </summary>
    public void closeLineTab()
    {
        payLineTabObjs.gameObject.SetActive(false);
        payLineBt.gameObject.SetActive(true);

        payLineBt.GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive(false);
        payLineBt.GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive(true);
    }

    /// <summary>
    /// The chosen chip is saved as the default bet (cast to uint), so a later setBetChipCurrent
    /// prefers it over the value it is passed.
    /// </summary>
    public void onSelectBetTap()
    {
        ClassicSlotManager.sndPlayer.playSound(0);
        N_GData.instance.defaultBetMoney = (uint)getBetChip();
        closeBetTab();
        setLineBetLabels();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    public void onSelectLineTap()
    {
        ClassicSlotManager.sndPlayer.playSound(0);
        closeLineTab();
        setLineBetLabels();
    }

    public void closeBetTab()
    {
        betTabObjs.gameObject.SetActive(false);
        betBt.gameObject.SetActive(true);

        betBt.GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive(false);
        betBt.GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive(true);
    }

    public void closeTabs()
    {
        betTabObjs.gameObject.SetActive(false);
        autoSpinList.SetActive(false);
    }

    /// <summary>
    /// An entry is hidden only when its level limit is strictly above the player level; an equal
    /// level unlocks it.
    /// </summary>
    public void setBetListLock()
    {
        for (int i = 0; i < 4; i++)
        {
            if (csManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
            {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
            }
            else
            {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A nonzero saved default bet overrides p_betChip; otherwise p_betChip becomes the default.
    /// The bet index whose chip equals it is selected, and if none matches the previous selection
    /// stays. The selection is then clamped to the highest unlocked index.
    /// </summary>
    public void setBetChipCurrent(int p_betChip, int p_payLine)
    {
        if (N_GData.instance.defaultBetMoney > 0)
        {
            p_betChip = (int)N_GData.instance.defaultBetMoney;
        }
        else
        {
            N_GData.instance.defaultBetMoney = (uint)p_betChip;
        }

        for (int i = 0; i < 4; i++)
        {
            if (n64BetChip[i] == p_betChip)
            {
                betTabObjs.SelectedIndex = i;
                break;
            }
        }

        // Scanning starts at 1, so index 0 always counts as unlocked. Example: limits {0,5,10,20}
        // and level 7 break at index 2, minus one gives 1; with every entry unlocked the loop ends
        // at 4 and gives 3.
        int nUnLimitIndex = 1;
        for (; nUnLimitIndex < 4; nUnLimitIndex++)
        {
            if (GlobalData.g_bLevel < csManager.slotOptionInfo.dwBetLimit[nUnLimitIndex])
            {
                break;
            }
        }
        nUnLimitIndex -= 1;

        if (betTabObjs.SelectedIndex > nUnLimitIndex)
        {
            betTabObjs.SelectedIndex = nUnLimitIndex;
        }

        // Because nSelectLine ascends, this keeps the largest entry not above p_payLine: 12 gives
        // index 2 (10 lines), and anything below 1 keeps index 0.
        int lineIndex = 0;

        for (int i = 0; i < nSelectLine.Length; i++)
        {
            if (nSelectLine[i] <= p_payLine)
            {
                lineIndex = i;
            }
        }

        payLineTabObjs.SelectedIndex = lineIndex;

        nUnLimitIndex = 1;

        for (; nUnLimitIndex < 4; nUnLimitIndex++)
        {
            if (GlobalData.g_bLevel < csManager.slotOptionInfo.dwBetLimit[nUnLimitIndex])
            {
                break;
            }
        }

        nUnLimitIndex -= 1;

        if (betTabObjs.SelectedIndex > nUnLimitIndex)
        {
            betTabObjs.SelectedIndex = nUnLimitIndex;
        }


        setLineBetLabels();

    }

    /// <summary>
    /// Needs at least four values and chipLabels already filled by initToggleBts; the labels are
    /// refreshed using whatever bet index is currently selected.
    /// </summary>
    public void setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; i++)
        {
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }

        this.n64BetChip = p_n64BetChip;

        setLineBetLabels();
    }

    /// <summary>
    /// Example: a chip of 1000 with 20 lines shows 1000, 20 and a total of 20000; the byte line
    /// count widens to long before multiplying.
    /// </summary>
    void setLineBetLabels()
    {
        lineLabel.text = getSelectedLine().ToString();
        betChipLabel.text = GameManager.Instance.ToStringMoney(getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * (getSelectedLine()), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        tTotalbet = getBetChip() * (getSelectedLine());
    }

    public long getTotalBet()
    {
        return tTotalbet;
    }

    public byte getSelectedLine()
    {
        return nSelectLine[payLineTabObjs.SelectedIndex];
    }

    public long getBetChip()
    {
        return n64BetChip[betTabObjs.SelectedIndex];
    }

    /// <summary>
    /// Write-only: assigning it changes only the displayed count.
    /// </summary>
    public byte freeSpinCnt
    {
        set
        {
            freeSpinCntTxt.text = value.ToString();
        }
    }

    public void setSpinBt(int p_index)
    {
        Debug.Log("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(spinBts, p_index);
    }

    /// <summary>
    /// Only the first three line toggle buttons are affected; turning their colliders off stops
    /// them from receiving taps.
    /// </summary>
    public void setActiveGameTypeBts(bool p_isActive)
    {
        for (int i = 0; i < 3; i++)
        {
            payLineTabObjs.ToggleBtns[i].uiItem.GetComponent<Collider>().enabled = p_isActive;
        }
    }

    public void showPayTable()
    {
        ClassicSlotManager.sndPlayer.playSound(0);
        // The total is recomputed here from chip and lines rather than read from tTotalbet.
        payTable.GetComponent<CSLPayTable>().ShowPopupPayTable(getBetChip(),getBetChip() * (getSelectedLine()));
        payTable.SetActive(true);
    }

    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    /// <summary>
    /// Rebuilds autoSpinCnts from the four option counts and hides every item whose spin level
    /// limit is above the player level.
    /// </summary>
    public void setAutoSpinListLabel()
    {
        autoSpinCnts = new int[4];
        for (int i = 0; i < 4; i++)
        {
            autoSpinCnts[i] = (int)csManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

            if (GlobalData.g_bLevel < csManager.slotOptionInfo.dwSpinLimit[i])
            {
                autoSpinListItems[i].gameObject.SetActive(false);
            }
            else
            {
                autoSpinListItems[i].gameObject.SetActive(true);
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
        // Maps the tapped row's local Y to a limit index: rows start at -122 and are 79 apart, so
        // y = 36 gives (36 + 122) / 79 = 2 with integer truncation.
        int intY_Start = -122;
        int intH = 79;
        int intY = ((int)item.transform.localPosition.y - intY_Start) / intH;

        // A grandparent named "betList" selects bet limits; any other list reads the auto-spin
        // limits.
        if(item.transform.parent.parent.name == "betList")
        {
            PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, csManager.slotOptionInfo.dwBetLimit[intY]), 1.0f);
        }
        else
        {
            PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, csManager.slotOptionInfo.dwSpinLimit[intY]), 1.0f);

        }
    }

    /// <summary>
    /// Shows a temporary copy of the notice with the free-spin count, closes open tabs, hides the
    /// bet button and destroys the copy after 1.5 s; the bet button is not re-shown here.
    /// </summary>
    public void showYouHaveFreeSpin(int p_cnt)
    {
        ClassicSlotManager.sndPlayer.playSound(2);

        Transform trans = Instantiate(youHaveFreeSpinObj) as Transform;
        trans.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

        closeTabs();

        betBt.gameObject.SetActive(false);

        Destroy(trans.gameObject, 1.5f);
    }

    /// <summary>
    /// Activates the result panel, hands the callback to its N_ObjAutoHide component and fills the
    /// spin count and formatted total win.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }
}
