/*
 * Drives the roulette table's on-screen bet widgets. RouletteBetBtData keeps each bet spot's chip
 * totals and highlight flags, and redraws its sprites and text whenever a property is set.
 * RouletteObjManager builds and gates the five chip-select buttons, the rebet and double-bet
 * controls, the social point display and the board slide animations. initBetChipObjs wires each
 * chip button to setCurrentChipBtAni by message. setBetChipAble then names each button "limited"
 * or "chip"+i, and setCurrentChipBtAni reads that name back to set
 * rouletteManager.selectedChipIndex.
 */
using UnityEngine;

public class RouletteBetBtData
{
    bool _isHotPlayerBetted = false;
    /// <summary>
    /// MVP takes priority over hot: white if MVP is set, red if only hot is set, hidden otherwise.
    /// Both setters apply the same rule, so either flag can change in any order. Example: hot=true
    /// then mvp=true gives white, and a later mvp=false falls back to red.
    /// </summary>
    public bool isHotPlayerBetted
    {
        get { return _isHotPlayerBetted; }
        set
        {
            _isHotPlayerBetted = value;
            if (_isMvpPlayerBetted)
            {
                chipSprBg.gameObject.SetActive(true);
                chipSprBg.color = Color.white;
            }
            else if (_isHotPlayerBetted)
            {
                chipSprBg.gameObject.SetActive(true);
                chipSprBg.color = Color.red;
            }
            else
            {
                chipSprBg.gameObject.SetActive(false);
            }
        }
    }
    bool _isMvpPlayerBetted = false;
    public bool isMvpPlayerBetted
    {
        get { return _isMvpPlayerBetted; }
        set
        {
            _isMvpPlayerBetted = value;
            if (_isMvpPlayerBetted)
            {
                chipSprBg.gameObject.SetActive(true);
                chipSprBg.color = Color.white;
            }
            else if (_isHotPlayerBetted)
            {
                chipSprBg.gameObject.SetActive(true);
                chipSprBg.color = Color.red;
            }
            else
            {
                chipSprBg.gameObject.SetActive(false);
            }
        }
    }

    public tk2dUIItem uiItem;
    public tk2dTextMesh topChip;
    public tk2dTextMesh bottomChip;
    public tk2dSprite chipSpr;
    public tk2dSprite chipSprBg;
	public SicboBtLight btLight;
    public ME_BetPlace btId = ME_BetPlace.Start;
    /// <summary>
    /// Zero or less hides the stacked chip and its total text (see the totalBetChip setter).
    /// </summary>
    public long _totalBetChip = 0;

    /// <summary>
    /// Starts at -1, which the betChip setter treats like zero and hides the label.
    /// </summary>
    public long _betChip = -1;

    /// <summary>
    /// Shared by every instance and read at indices 1 to 4, so it must hold at least five values
    /// before any totalBetChip is set above zero.
    /// </summary>
    public static long[] betValues;

    /// <summary>
    /// Picks the chip sprite by bracket against betValues; index 0 is never compared. Example with
    /// betValues {10,50,100,500,1000}: a total of 75 is not below 50 but is below 100, so it shows
    /// chip_11; 5000 shows chip_6.
    /// </summary>
    public long totalBetChip
    {
        get { return _totalBetChip; }
        set
        {
            _totalBetChip = value;

            if (_totalBetChip > 0)
            {
                chipSpr.gameObject.SetActive(true);
                topChip.gameObject.SetActive(true);
                topChip.text = N_Utils.makeMoneyString(_totalBetChip, 3, 0);

                if (_totalBetChip < betValues[1])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_8");
                }
                else if (_totalBetChip < betValues[2])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_9");
                }
                else if (_totalBetChip < betValues[3])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_11");
                }
                else if (_totalBetChip < betValues[4])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_10");
                }
                else
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_6");
                }
            }
            else
            {
                chipSpr.gameObject.SetActive(false);
                topChip.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The bottom label shows this spot's own bet amount; zero or a negative value hides it.
    /// </summary>
    public long betChip
    {
        get { return _betChip; }
        set
        {
            _betChip = value;

            if (_betChip > 0)
            {
                bottomChip.gameObject.SetActive(true);
                bottomChip.text = N_Utils.makeMoneyString(_betChip, 3, 0);
            }
            else
            {
                bottomChip.gameObject.SetActive(false);
            }
        }
    }
}

public class RouletteObjManager : MonoBehaviour
{
    private Transform myTransform;
    private RouletteManager rouletteManager;

    public Transform betChipBts;
    public GameObject rebetObj;
    public GameObject doubleBetObj;
    public GameObject rebetBt;
    public GameObject doubleBetBt;
    public GameObject emoticonBt;
    public GameObject[] chipPointers;
    public tk2dTextMesh[] chipPointerChipTxt;


    /// <summary>
    /// These arrays are fixed at five entries, matching the loops that are hard-coded to five.
    /// </summary>
    private GameObject[] betChipBtObjs = new GameObject[5];
    private GameObject[] betChipAnis = new GameObject[5];

    string chipDisableName = "baccarat_chip_disable";
    string chipBaseName = "baccarat_chip";
    private tk2dSprite[] betChipBtnSprArr = new tk2dSprite[5];
    public long n64TargetSocialPoint = 100;
    /// <summary>
    /// Starts true, so setBoardPlace(true) or setBonusPlace(true) does nothing until a false call
    /// has moved the board away.
    /// </summary>
    private bool isBetState = true;

    private long _n64TotialSocialPoint = 0L;
    /// <summary>
    /// The setter also refreshes totalSocialPoint, so assign through the property, not the field.
    /// </summary>
    public long n64TotialSocialPoint
    {
        get { return _n64TotialSocialPoint; }
        set
        {
            _n64TotialSocialPoint = value;
            totalSocialPoint.text = GameManager.Instance.ToStringMoney(_n64TotialSocialPoint, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
    }
    public tk2dTextMesh totalSocialPoint;
    public tk2dTextMesh persentSocialPoint;
	public N_SocialTimer n_socialTimer;
	public tk2dClippedSprite socialPointBar;
    public SysFontText[] socialGuideSysfonts;
    public GameObject socialGuidePop;

    public Transform gameBoardTran;
    public Spine.Unity.SkeletonAnimation bgAni;
    public GameObject paytableObj;

    /// <summary>
    /// initBetChipObjs must run before setBetChipAble, hideBetChips or setBetBtLimit, because they
    /// index the arrays it fills.
    /// </summary>
    void Start()
    {
        myTransform = this.transform;
        rouletteManager = GetComponent<RouletteManager>();

        initBetChipObjs();
        initSocialBoard();
        initSocialGuideTxt();
    }

    void Update()
    {
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children can still be walked while each
    /// is queued for removal.
    /// </summary>
    public void initSicbo()
    {
        myTransform = this.transform;
        foreach (Transform t in myTransform)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Looks up the scene object "labels" on every call, so it needs that object with "min" and
    /// "max" children carrying tk2dTextMesh.
    /// </summary>
    public void setLabels(long p_minBet, long p_maxBet)
    {
        tk2dTextMesh t2d = GameObject.Find("labels").transform.Find("min").GetComponent<tk2dTextMesh>();
        t2d.text = GameManager.Instance.ToStringMoney(p_minBet, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        t2d = GameObject.Find("labels").transform.Find("max").GetComponent<tk2dTextMesh>();
        t2d.text = GameManager.Instance.ToStringMoney(p_maxBet, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
    }

    /// <summary>
    /// Expects children chip0 to chip4, each with "effectAni" and "bg" children. Each effect is
    /// moved up to betChipBts, so hiding its button no longer hides the effect.
    /// </summary>
    public void initBetChipObjs()
    {
        for (int i = 0; i < 5; i++)
        {
            betChipBtObjs[i] = betChipBts.Find("chip" + i).gameObject;
            betChipAnis[i] = betChipBts.Find("chip" + i).Find("effectAni").gameObject;
            betChipAnis[i].transform.parent = betChipBts;
            tk2dUIItem tempUIItem = betChipBts.Find("chip" + i).GetComponent<tk2dUIItem>();
            tempUIItem.sendMessageTarget = this.gameObject;
            // Clicks reach setCurrentChipBtAni by method name through SendMessage, so renaming
            // that method breaks the wiring without a compile error.
            tempUIItem.SendMessageOnClickMethodName = "setCurrentChipBtAni";
            betChipBtObjs[i].gameObject.SetActive(false);
            betChipAnis[i].gameObject.SetActive(false);
            betChipBtnSprArr[i] = betChipBtObjs[i].transform.Find("bg").GetComponent<tk2dSprite>();
        }

        emoticonBt.SetActive(false);
    }

    /// <summary>
    /// Loops over p_chipValues.Length, so chipPointerChipTxt and a "chip{i}Diable" child must exist
    /// for every index.
    /// </summary>
    public void setChiplabels(long[] p_chipValues)
    {
        for (int i = 0; i < p_chipValues.Length; i++)
        {
            tk2dTextMesh t2d = betChipBts.Find("chip" + i + "Diable").Find("label").GetComponent<tk2dTextMesh>();
            t2d.text = GameManager.Instance.ToStringMoney(p_chipValues[i], GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
            chipPointerChipTxt[i].text = N_Utils.makeMoneyString(p_chipValues[i], 4, 0);
        }
    }

    /// <summary>
    /// Hides all five chips and shows the rebet group with its button off.
    /// </summary>
    public void hideBetChips()
    {
        for (int i = 0; i < 5; i++)
        {
            betChipBtObjs[i].gameObject.SetActive(false);
        }

        setChipAble(-1);

            rebetObj.SetActive(true);
            doubleBetObj.SetActive(false);
            rebetBt.SetActive(false);
    }

    /// <summary>
    /// Checks for each chip, in order: not seated, balance below the chip's value, current total
    /// plus chip above maxBet, level below 3 for all chips but the first, level below 5 for the
    /// fourth and fifth. Example: balance 1000, myTotalBet 900, maxBet 1000, chip 200 gives
    /// 900+200&gt;1000, so that chip is "limited".
    /// </summary>
    public void setBetChipAble(long p_account, long maxBet)
    {
        //만약 베팅칩이 없는 상태라면 아무것도 켜지 않는다.
        if (rouletteManager.betChipValues == null)
        {
            return;
        }

        long nowBaseBet = rouletteManager.myTotalBet;
        for (int i = 0; i < 5; i++)
        {
            betChipBtObjs[i].SetActive(true);
            long tempChipValue = rouletteManager.betChipValues[i];
            if (GlobalData.g_bMySeat == -1)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipDisableName);
                chipPointers[i].SetActive(false);
            }
            else if (p_account < tempChipValue || nowBaseBet + tempChipValue > maxBet)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipDisableName);
                chipPointers[i].SetActive(false);
            }
            else if(GlobalData.g_bLevel < 3 && i > 0)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipDisableName);
                chipPointers[i].SetActive(false);
            }
            else if (GlobalData.g_bLevel < 5 && i > 2)
            {
                betChipBtObjs[i].gameObject.name = "limited";
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipDisableName);
                chipPointers[i].SetActive(false);
            }
            else
            {
                betChipBtObjs[i].gameObject.name = "chip" + i;
                // Enabled sprites are named baccarat_chip1 to baccarat_chip5, hence i+1.
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipBaseName + (i + 1));
                chipPointers[i].SetActive(true);
            }
        }

        if (GlobalData.g_bMySeat == -1)
        {
            setChipAble(-1);
            //자리에 앉지 않는 상황이면 채팅 못하도록 꺼버림.
            emoticonBt.SetActive(false);
        }
        else
        {
            emoticonBt.SetActive(true);
            setChipAble(rouletteManager.selectedChipIndex);
        }

        bool isDoubleBetBtnActive = rouletteManager.IsDoublebetBtnActive();
        bool isRebetBtnActive = rouletteManager.IsRebetBtnActive();
        // With a bet already placed, the double-bet group replaces the rebet group; otherwise the
        // rebet group shows.
        if (nowBaseBet > 0)
        {
            rebetObj.SetActive(false);
            doubleBetObj.SetActive(true);
            doubleBetBt.SetActive(isDoubleBetBtnActive);
        }
        else
        {
            rebetObj.SetActive(true);
            doubleBetObj.SetActive(false);
            rebetBt.SetActive(isRebetBtnActive);
        }
    }

    /// <summary>
    /// Sets level-based sprites first, but setBetChipAble overwrites them unless betChipValues is
    /// null. Since it passes a balance of 0, every chip worth more than 0 fails the balance check
    /// and is marked "limited".
    /// </summary>
    public void setBetBtLimit()
    {
        for (int i = 0; i < betChipBtObjs.Length; i++)
        {
            if (GlobalData.g_bLevel < 3 && i > 0)
            {
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipDisableName);
            }
            else if (GlobalData.g_bLevel < 5 && i > 2)
            {
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipDisableName);
            }
            else
            {
                betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(chipBaseName + (i + 1));
            }
        }

        // Refreshes n64MaxBet before it is read on the next line.
        rouletteManager.setMaxBetLimit();
        setBetChipAble(0, rouletteManager.n64MaxBet);
    }

    public void setChipAble(int p_index)
    {
    }

    /// <summary>
    /// Level locks are checked before the "limited" name, so a level-locked chip shows a toast
    /// naming the needed level instead of silently ignoring the click. Chips at index 3 or above
    /// report level 5; chips 1 and 2 report level 3.
    /// </summary>
    public void setCurrentChipBtAni(tk2dUIItem uiItem)
    {
        if (GlobalData.g_bLevel < 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (uiItem.gameObject == betChipBtObjs[i])
                {
                    if (i >= 3 && GlobalData.g_bLevel < 5)
                    {
                        PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED,5) , 1.0f, 1000);
                        return;
                    }
                    else if (i >= 1 && GlobalData.g_bLevel < 3)
                    {
                        PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED,3), 1.0f, 1000);
                        return;
                    }
                }
            }
        }

        if (uiItem.gameObject.name == "limited")
        {
            return;
        }
        // By now the name can only be "chip0" to "chip4", so removing "chip" leaves the index
        // digit.
        int tempIndex = System.Convert.ToInt32(uiItem.name.Replace("chip", string.Empty));
        rouletteManager.selectedChipIndex = tempIndex;
    }

    private void initSocialBoard()
    {
        n64TotialSocialPoint = 0L;
        // A clip width of 0 shows the social point bar as empty.
        socialPointBar.ClipRect = new Rect(0, 0, 0, 1f);
        totalSocialPoint.color = new Color(0.935254f, 0.8352941f, 0.545098f);
    }


    public void setUserSicialBoard(MS_SOCIALBOARD[] rSocialBoard)
    {
    }

    public void socialRankHideAll()
    {
        n64TotialSocialPoint = 0;
    }

    /// <summary>
    /// STRING_ROULETTE_BIGWHEELGUIDE must have at least as many entries as socialGuideSysfonts.
    /// </summary>
    private void initSocialGuideTxt()
    {
        for (int i = 0; i < socialGuideSysfonts.Length; i++)
        {
            socialGuideSysfonts[i].Text = StringPack.STRING_ROULETTE_BIGWHEELGUIDE[i];
        }
    }

    public void showSocialGuide()
    {
        socialGuidePop.SetActive(true);
    }

    public void closeSocialGuide()
    {
        socialGuidePop.SetActive(false);
    }

    /// <summary>
    /// Opens the account popup and passes p_obj, which may be null, as its callback object.
    /// </summary>
    public void showVipPop(GameObject p_obj = null)
    {
        N_MyAccountPop myAccountPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        myAccountPop.showType = 2;
        myAccountPop.callbackObj = p_obj;
    }

    /// <summary>
    /// false plays "roulette_start" and slides the board to x 280.33. true plays "roulette_return"
    /// and slides it back to -210.4. Each slide takes 0.833 s. Only the return is guarded, so
    /// repeated false calls replay the start animation.
    /// </summary>
    public void setBoardPlace(bool p_isBet)
    {
        if (p_isBet)
        {
            if(isBetState)
            {
                return;
            }
            bgAni.AnimationName = "roulette_return";
            bgAni.Reset();
            isBetState = true;
            HotweenAnimation.MoveTo(gameBoardTran, new Vector3(-210.4f, 0, 0), 0.0f, 0.833f, Holoville.HOTween.EaseType.Linear);
        }
        else
        {
			bgAni.AnimationName = "roulette_start";
			bgAni.Reset();
            isBetState = false;
            HotweenAnimation.MoveTo(gameBoardTran, new Vector3(280.33f, 0, 0), 0f, 0.833f, Holoville.HOTween.EaseType.Linear);
        }
    }

    /// <summary>
    /// Same pattern over 1 s, sliding to x 510.66. It shares isBetState with setBoardPlace, so a
    /// return from either method makes the other's return a no-op.
    /// </summary>
    public void setBonusPlace(bool p_isBet)
    {
        if (p_isBet)
        {
            if (isBetState)
            {
                return;
            }
            bgAni.AnimationName = "bonus_return";
            bgAni.Reset();
            isBetState = true;
            HotweenAnimation.MoveTo(gameBoardTran, new Vector3(-210.4f, 0, 0), 0.0f, 1f, Holoville.HOTween.EaseType.Linear);
        }
        else
        {
            bgAni.AnimationName = "bonus_start";
            bgAni.Reset();
            isBetState = false;
            HotweenAnimation.MoveTo(gameBoardTran, new Vector3(510.66f, 0, 0), 0f, 1f, Holoville.HOTween.EaseType.Linear);
        }
    }

    public void showPaytable()
    {
        paytableObj.SetActive(true);
    }
}
