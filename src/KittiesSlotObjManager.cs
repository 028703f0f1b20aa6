/*
 * Runs the slot screen's UI: the bet tabs, the auto-spin list, the result popups, the text banners
 * and the free-spin and respin entry sequences. Awake finds the slot and reel managers and points
 * the four bet radio buttons at the slot manager's "onSelectBetTap". It points every item under
 * the bet and auto-spin "bg" nodes at openVipPop, then loads the result and five-of-a-kind popups
 * onto the popup camera. Bet state flows from setBetChips (tier values) and setBetChipCurrent
 * (selected tier, clamped by level) into setLineBetLabels, which caches the total that getTotalBet
 * returns. The mode-change coroutines play sounds, wait fixed times, then hand control back to the
 * slot manager's spin methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;

public class KittiesSlotObjManager : MonoBehaviour
{
    /// <summary>
    /// Found in Awake before initToggleBts runs, because that method uses this manager's game
    /// object as the radio buttons' message target.
    /// </summary>
    private KittiesSlotManager slotManager;
    private KittiesRillManager slotRillManager;
    public GameObject fiveOfAKindObj;

    public Transform popCameraTran;
    public GameObject nguiBlockObj;
    public GameObject dummyForLoadObj;

    public N_SocialTimer socialTimer;
    public tk2dTextMesh socialTablePointTxt;
    /// <summary>
    /// Backing field: the property setter also rewrites the on-screen label, so assign through
    /// socialTablePoint to keep them in step.
    /// </summary>
    private long _socialTablePoint;
    public GameObject betBt;
    public byte[] bGauge;
    /// <summary>
    /// Chip value per bet tier, indexed by betTabObjs.SelectedIndex. The code reads indices 0 to 3,
    /// so it needs at least four entries.
    /// </summary>
    public long[] n64BetChip;
    public MS_SL87_MS_PAYTALBE paytableInfo;
    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh totalbet;
    /// <summary>
    /// Cached chip times line count, refreshed only by setLineBetLabels.
    /// </summary>
    private long tTotalbet;
    /// <summary>
    /// Highest tier index unlocked by player level, set by setBetListLock. It stays 0 until that
    /// runs.
    /// </summary>
    private int maxBetIndex;
    public tk2dTextMesh freeSpinCntTxt;
    public tk2dTextMesh reSpinCntTxt;
    public GameObject[] spinBts;
    public tk2dUIToggleButtonGroup betTabObjs;
    public GameObject payTable;
    public GameObject socialGuide;

    public GameObject[] autoSpinBts;
    /// <summary>
    /// Rebuilt from dwSpinCount on each setAutoSpinListLabel call.
    /// </summary>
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

    /// <summary>
    /// The bottom, slot and user values are captured by AllUIHide and used as tween targets by
    /// AllUIShow.
    /// </summary>
    private Vector3 firstBottomUIPos;
    private Vector3 firstSlotUIPos;
    private Vector3 firstUserUIPos;
    private Vector3 firstMainBgPos;
    private Vector3 firstCharPos;

    public GameObject tkuiBlock;
    public GameObject freeSpinOverBg;

    public GameObject[] mainBg;

    public tk2dClippedSprite socialGageBar;
    /// <summary>
    /// Chip text of each of the four bet tabs, looked up once in initToggleBts.
    /// </summary>
    private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

    public Transform cheerDisplayTran;
    public Spine.Unity.SkeletonAnimation ledDisplayAni;
    public Spine.Unity.SkeletonAnimation cheerLeaderAni;

    /// <summary>
    /// True from the start to the end of changeToUIModeInterval.
    /// </summary>
    public bool isUIChanging = false;

    public GameObject congraturation;
    public GameObject pauseBt;
    private int _lastBetIndex;
    
    public GameObject gameTxtObj;
    public GameObject[] gameTxts;
    /// <summary>
    /// Seconds left before the banner slides away. showGameTxtInterval counts it down, so setting
    /// it again extends the current banner.
    /// </summary>
    public float gameTxtHideTime = 0;

    void Awake()
    {

        pauseBt.SetActive(false);
        // The slot manager must be found first, since initToggleBts reads slotManager.gameObject.
        slotManager = FindObjectOfType<KittiesSlotManager>();
        slotRillManager = FindObjectOfType<KittiesRillManager>();
        initToggleBts();
        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));

        if (N_Utils.is4x3Resolution())
        {
        }

        // Each result popup is parented to the popup camera at its own forward offset (120, 115,
        // 110), so they sit at separate depths. Only the bonus popup is hidden here.
        freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
        freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        freeSpinResult.parent = popCameraTran;
        freeSpinResult.localPosition = Vector3.forward * 120f;

        reSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
        reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        reSpinResult.parent = popCameraTran;
        reSpinResult.localPosition = Vector3.forward * 115f;

        bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
        bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        bonusResult.parent = popCameraTran;
        bonusResult.localPosition = Vector3.forward * 110f;
        bonusResult.gameObject.SetActive(false);

        // Placed 200 units back on the same camera, unlike the result popups, which sit forward.
        fiveOfAKindObj = AndroidManager.Instance.bundleManager.Load("slotgamepopup/5OfAKind");
        fiveOfAKindObj.transform.parent = popCameraTran;
        fiveOfAKindObj.transform.localPosition = Vector3.back * 200f;
    }

    void Start()
    {
        // The placeholder is removed one second after Start.
        Destroy(dummyForLoadObj, 1);
        // Overwrites the first sound slot of the five-of-a-kind popup with clip 17 of the shared
        // sound player.
        fiveOfAKindObj.transform.GetComponent<N_SoundPlayer>().soundClips[0] = KittiesSlotManager.sndPlayer.soundClips[17];
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Expects children "bet0".."bet3", each with a RadioBtn/Graphics/chip path. A missing node
    /// makes Find return null, and the chained call then throws.
    /// </summary>
    void initToggleBts()
    {
        for (int i = 0; i < 4; i++)
        {
            tk2dUIItem radioBtn = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            radioBtn.sendMessageTarget = slotManager.gameObject;
            radioBtn.SendMessageOnClickMethodName = "onSelectBetTap";

            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }

    }

    private long socialTablePoint
    {
        // Formatted as money type, unlike the bet labels, which use the normal type.
        set { _socialTablePoint = value; socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY); }
        get { return _socialTablePoint; }
    }

    public void setSocialPoint(long p_n64TablePoint)
    {
        socialTablePoint = p_n64TablePoint;
    }

    public void onClickBets()
    {
        KittiesSlotManager.sndPlayer.playSound(5);
        betBt.SetActive(false);

        betTabObjs.gameObject.SetActive(true);
        
        // The tab starts squashed to 0.1 vertical scale and grows to full size over 0.2 seconds.
        betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, EaseType.AnimationCurve, null);

        // 레벨당 잭팟안내 팝업
        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// Runs after the toggle group has taken the new selection, so getBetChip already returns the
    /// chosen tier.
    /// </summary>
    public void onSelectBetTap()
    {
		KittiesSlotManager.sndPlayer.playSound(5);
		// The cast to uint keeps the stored default bet in the type that setBetChipCurrent
		// compares against the tier values.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		betBt.SetActive(true);
        closeBetTab();
        lastBetIndex = betTabObjs.SelectedIndex;
        setLineBetLabels();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    void initVipLockBt(Transform p_LockParent)
    {
        tk2dUIItem[] items = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);

        foreach (tk2dUIItem item in items)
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
    /// Hides each tier whose required level exceeds the player's and shows its dim overlay.
    /// Otherwise it shows the tier and records its index. Because the loop ascends, maxBetIndex
    /// ends at the highest unlocked tier. If none is unlocked, maxBetIndex keeps its previous
    /// value.
    /// </summary>
    public void setBetListLock()
    {
        for (int i = 0; i < 4; i++)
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

    /// <summary>
    /// A nonzero stored default overrides the argument. Otherwise the argument becomes the default.
    /// If no tier matches the chip, the previous selection is kept.
    /// </summary>
    public void setBetChipCurrent(uint p_betChip)
    {
        if (N_GData.instance.defaultBetMoney > 0)
        {
            p_betChip = N_GData.instance.defaultBetMoney;
        }
        else
        {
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

        // Finds the last tier in the unbroken run of unlocked tiers from tier 0. For limits
        // {0,10,20,30} at level 15: index 1 passes (10 ≤ 15), index 2 breaks (15 < 20), and the
        // decrement gives 1. Tier 0 is never checked, so the result is at least 0.
        int limitIndex = 1;
        while(limitIndex < 4)
        {
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[limitIndex])
            {
                break;
            }
            limitIndex++;
        }
        limitIndex--;

        // A saved default above the player's level is pulled down to the highest allowed tier, for
        // example from 3 to 1 in the case above.
        if (betTabObjs.SelectedIndex > limitIndex)
        {
            betTabObjs.SelectedIndex = limitIndex;
        }
        
        lastBetIndex = betTabObjs.SelectedIndex;
        
        setLineBetLabels();
    }
  
    /// <summary>
    /// Tab labels show each chip times 50, the total per spin. n64BetChip is replaced only after
    /// the labels are written, so the input must hold at least four values.
    /// </summary>
    public void setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; i++)
        {
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i] * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }

        n64BetChip = p_n64BetChip;
        setLineBetLabels();
    }

    /// <summary>
    /// -1 means "use the selected tier". A chip of 100 gives a line bet of 100 and a total of 5000,
    /// which is also cached in tTotalbet.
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

    /// <summary>
    /// Fixed line count, used for every total shown or cached here.
    /// </summary>
    public byte getSelectedLine()
    {
        return 50;
    }

    /// <summary>
    /// Throws if n64BetChip has not been set yet.
    /// </summary>
    public long getBetChip()
    {
        return n64BetChip[betTabObjs.SelectedIndex];
    }

    public long getMaxBetChip()
    {
        return n64BetChip[maxBetIndex];
    }

    /// <summary>
    /// An unknown chip returns 0, which is the same result as a match on the first tier.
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
    /// Write-only: it changes only the label, and no count is stored.
    /// </summary>
    public byte freeSpinCnt
    {
        set { freeSpinCntTxt.text = value.ToString(); }
    }

    public byte reSpinCnt
    {
        set { reSpinCntTxt.text = value.ToString(); }
    }

    public void setSpinBt(int p_index)
    {
        Debug.Log("setSpinBt " + p_index);
        // This file passes 5 when entering free spins and 6 when entering respin mode.
        N_Utils.setObjActiveInArr(spinBts, p_index);
    }

    public void showPayTable()
    {
        KittiesSlotManager.sndPlayer.playSound(5);
        payTable.SetActive(true);
    }

    public void showSocialGuide()
    {
        KittiesSlotManager.sndPlayer.playSound(5);
        socialGuide.SetActive(true);
    }

    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    /// <summary>
    /// For each of the four entries, writes the spin count and shows either the item or its dim
    /// overlay. Entries whose dwSpinLimit exceeds the player's level are dimmed.
    /// </summary>
    public void setAutoSpinListLabel()
    {
        autoSpinCnts = new int[4];

        for (int i = 0; i < 4; i++)
        {
            autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].transform.Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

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

    public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop popup = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		popup.showType = 2;
        popup.callbackObj = p_obj;
    }

    /// <summary>
    /// A grandparent named "betList" marks a bet-tab lock. Anything else is treated as an auto-spin
    /// lock. The first of the digits 1 to 3 found in the item name picks the level shown in the
    /// toast. Index 0 is never tested, and a name with none of these digits shows nothing.
    /// </summary>
    public void openVipPop(tk2dUIItem item)
    {
		if (item.transform.parent.parent.name == "betList")
        {
            for (int i = 1; i < 4; i++)
            {
                if (item.name.Contains("" + i))
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1, 1000);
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
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1, 1000);
                    break;
                }
            }
        }

    }

    public void showYouHaveFreeSpin(int p_cnt)
    {
        KittiesSlotManager.sndPlayer.playSound((byte)KittiesSlotManager.SOUNDENUM.EFF_YOU_HAVE_FS);

        // A fresh copy is made on each call and destroyed after 3 seconds. The tabs and bet button
        // are hidden meanwhile.
        Transform hit = Instantiate(youHaveFreeSpinObj) as Transform;
        hit.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

        closeTabs();
        betBt.SetActive(false);

        Destroy(hit.gameObject, 3f);
    }

    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        
        // Stops the current BGM before starting the free-spin result music. The N_ObjAutoHide on
        // the popup receives the caller's callback.
        KittiesSlotManager.sndPlayer.stopBGM();
        KittiesSlotManager.sndPlayer.playBGM((byte)KittiesSlotManager.SOUNDENUM.BGM_REFREE_S);
        KittiesSlotManager.sndPlayer.stopBGMContinue();

        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text =  p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text =  GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }



    public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        // Unlike the free-spin result, this leaves the current BGM playing apart from stopping its
        // continuation.
        KittiesSlotManager.sndPlayer.stopBGMContinue();

        reSpinResult.gameObject.SetActive(true);
        reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
        reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        bonusResult.gameObject.SetActive(true);
        bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Saves the current positions as restore targets, then moves the bottom UI down and the slot
    /// and user UI right by 1350, either instantly or over 0.1 seconds. Positions are saved at call
    /// time, so a second call before AllUIShow makes the already-moved positions the targets.
    /// </summary>
    public void AllUIHide(bool p_isNoAni)
    {
        firstBottomUIPos = bottomUIObj.localPosition;
        firstSlotUIPos = slotUIObj.localPosition;
        firstUserUIPos = userUIObj.localPosition;

        float uiMoveRange = 1350;

        if (p_isNoAni)
        {
            bottomUIObj.localPosition = new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - uiMoveRange, bottomUIObj.localPosition.z);
            slotUIObj.localPosition = new Vector3(slotUIObj.localPosition.x + uiMoveRange, slotUIObj.localPosition.y, slotUIObj.localPosition.z);
            userUIObj.localPosition = new Vector3(userUIObj.localPosition.x + uiMoveRange, userUIObj.localPosition.y, userUIObj.localPosition.z);
        }
        else
        {
            HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - uiMoveRange, bottomUIObj.localPosition.z), 0, 0.1f, EaseType.AnimationCurve, null);
            HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + uiMoveRange, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0, 0.1f, EaseType.AnimationCurve, null);
            HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + uiMoveRange, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 0.1f, EaseType.AnimationCurve, null);

        }
    }

    public void AllUIShow()
    {
        // Restores the saved positions over one second and always animates.
        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0, 1f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0, 1f, EaseType.AnimationCurve, null);
        HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0, 1f, EaseType.AnimationCurve, null);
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
    /// Keeps isSpined true for the whole sequence. It switches the reels to respin mode, waits 2
    /// seconds, shows banner 0 for 1 second, waits 2 more, selects spin button 6, clears the flag
    /// and spins.
    /// </summary>
    IEnumerator showRespinModeInterval()
    {
        slotManager.isSpined = true;
        slotManager.rillManager.changeRespinMode();
        yield return new WaitForSeconds(2f);
        showGameTxt(0, 1f);
        yield return new WaitForSeconds(2f);
        setSpinBt(6);
        slotManager.isSpined = false;
        slotManager.spin();
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper one, so the result is 1 to 6 and rerolled
    /// until it differs. A previous value outside 1 to 6 is returned after the first roll.
    /// </summary>
    private int getRanNumNotSame(int p_preNum)
    {
        int result = Random.Range(1, 7);
        while (result == p_preNum)
        {
            result = Random.Range(1, 7);
        }
        return result;
    }

    /// <summary>
    /// The congratulation part runs only while bFreespinCheck is set and clears it, so later
    /// free-spin entries skip it. The first entry waits 2.5 + 3 + 2.5 = 8 seconds, and later ones
    /// wait 2.5.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        isUIChanging = true;

        if (p_isFreeSpin)
        {
            if (slotManager.rillManager.bFreespinCheck)
            {
                KittiesSlotManager.sndPlayer.stopBGM();
                KittiesSlotManager.sndPlayer.playSound((byte)KittiesSlotManager.SOUNDENUM.EFF_CONGRA);
                yield return new WaitForSeconds(2.5f);

                slotManager.rillManager.bFreespinCheck = false;

                congraturation.SetActive(true);
                congraturation.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
                KittiesSlotManager.sndPlayer.playSound((byte)KittiesSlotManager.SOUNDENUM.BGM_CONGRATURATION);
                yield return new WaitForSeconds(3f);

                congraturation.SetActive(false);
            }

            showYouHaveFreeSpin(p_freeSpinGet);
            yield return new WaitForSeconds(2.5f);
        }

        

        // Free spins reset the total-win counter and spin at once through spinDirect. Otherwise
        // the per-spin win counter is reset and auto-spin is checked.
        if (p_isFreeSpin)
        {
            setSpinBt(5);
            slotManager.totalWinchipUpdater.gameObject.SetActive(true);
            slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);
            slotManager.spinDirect();
        }
        else
        {
            slotManager.winchipUpdater.gameObject.SetActive(true);
            slotManager.winchipUpdater.setLabelLongWithOrigin(0);
            slotManager.checkAutoSpin();
        }

        // The touch blocker is lifted only at the end, after control has been handed back.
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
    /// Banner tweens: 0 is the punch scale, 1 the settle and 2 the exit slide. All three are killed
    /// at the start of each showGameTxtInterval.
    /// </summary>
    private Tweener[] tweeners = new Tweener[3];

    public void setPause()
    {
        // Any timeScale other than exactly 0 becomes 0, so a slowed time scale also pauses.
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
        get { return _lastBetIndex; }
        set { _lastBetIndex = value; }
    }

    public void showGameTxt(int p_index, float p_hideTime = 1)
    {
        StartCoroutine(showGameTxtInterval(p_index, p_hideTime));
    }

    /// <summary>
    /// Kills the previous banner tweens and waits one frame before showing the new text at z -150.
    /// It runs a 3.5 to 0.95 yoyo scale, then a scale to 1. The countdown uses Time.deltaTime,
    /// which is 0 while timeScale is 0, so a paused game holds the banner. The banner then slides
    /// to x 1200.
    /// </summary>
    IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1)
    {
        gameTxtHideTime = p_hideTime;
        for (int i = 0; i < tweeners.Length; i++)
        {
            if (tweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(tweeners[i]);
            }
            tweeners[i] = null;
        }

        yield return 0;

        gameTxtObj.SetActive(true);
        gameTxtObj.transform.localPosition = Vector3.back * 150;
        N_Utils.setObjActiveInArr(gameTxts, p_index);

        tweeners[0] = HotweenAnimation.ScaleFromTo(gameTxtObj.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0, 0.15f, EaseType.Linear, null, 0, LoopType.Yoyo);

        tweeners[1] = HotweenAnimation.ScaleTo(gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, EaseType.Linear, null);

        while (gameTxtHideTime > 0)
        {
            yield return 0;

            gameTxtHideTime -= Time.deltaTime;
        }

        tweeners[2] = HotweenAnimation.MoveTo(gameTxtObj.transform, Vector3.right * 1200 + Vector3.back * 150, 0, 0.2f, EaseType.Linear,null);
    }
}
