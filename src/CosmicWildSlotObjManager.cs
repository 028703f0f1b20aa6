/*
 * Drives the slot screen's user interface. Awake wires the bet tab and lock buttons and loads the
 * result popups. The class keeps the four bet chip values and the selected tab index, and turns
 * them into the bet and total bet labels that getBetChip and getTotalBet read back. Bet and
 * auto-spin entries are shown or dimmed by comparing the player level with per-index limits in
 * slotManager.slotOptionInfo, and maxBetIndex records the highest unlocked bet. It also shows free
 * spin and bonus results, slides the main UI off and back on screen, and blocks input briefly
 * during mode changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CosmicWildSlotObjManager : MonoBehaviour
{
    #region Variables

    CosmicWildSlotManager slotManager;
    CosmicWildRillManager slotRillManager;
    
    public Transform popCameraTran;

    public GameObject nguiBlockObj;
    
    //로딩창 끄기용 오브젝트
    public GameObject dummyForLoadObj;

    public N_SocialTimer socialTimer;

    public tk2dTextMesh socialTablePointTxt;
    /// <summary>
    /// Backing value for socialTablePoint; assign through the property so the label stays in step
    /// with it.
    /// </summary>
    private long _socialTablePoint = 0;

    public GameObject betBt;
    /// <summary>
    /// Ball counts per bet index; setMaxbetBall reads the entry at maxBetIndex.
    /// </summary>
    public byte[] bGauge;
    /// <summary>
    /// Chip amount for each of the four bet tabs, indexed by the tab's SelectedIndex; it must be
    /// filled by setBetChips before getBetChip or setLineBetLabels is used.
    /// </summary>
    public long[] n64BetChip;
    public MS_SL84_PAYTABLE paytableInfo;

    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh totalbet;

    //------ 탭 폰트용 -------
    [SerializeField]
    private tk2dTextMesh betOffChipLabel;
    /// <summary>
    /// Chip text meshes of the four bet tabs, found by path in initToggleBts; setBetChips writes
    /// into them.
    /// </summary>
    private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

    /// <summary>
    /// Last total bet computed by setLineBetLabels, returned by getTotalBet without recomputing.
    /// </summary>
    private long tTotalbet;

    /// <summary>
    /// Highest bet index the player's level unlocks, set by setBetListLock; it stays 0 until that
    /// runs.
    /// </summary>
    private int maxBetIndex = 0;

	public tk2dTextMesh freeSpinCntTxt;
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
    public Transform bonusResult;

    public Transform bottomUIObj;
    public Transform slotUIObj;
    public Transform userUIObj;
    public Transform mainBgObj;
    public Transform charConTran;

    /// <summary>
    /// Positions captured by AllUIHide so AllUIShow can tween each object back.
    /// </summary>
    Vector3 firstBottomUIPos;
    Vector3 firstSlotUIPos;
    Vector3 firstUserUIPos;
    Vector3 firstMainBgPos;
    Vector3 firstCharPos;
    public GameObject tkuiBlock;
    public GameObject freeSpinOverBg;

    public GameObject[] mainBg;

    //social
    public tk2dClippedSprite socialGageBar;
    public bool isUIChanging = false;

    public GameObject pauseBt;

    #endregion 

    #region System

    /// <summary>
    /// slotManager must be found before initToggleBts, because the tab buttons are pointed at
    /// slotManager's game object.
    /// </summary>
    void Awake()
    {
        pauseBt.SetActive(false);
        slotManager = FindObjectOfType<CosmicWildSlotManager> ();
        slotRillManager = FindObjectOfType<CosmicWildRillManager>();
        setSpinBt(0);

        initToggleBts();
        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));

        if(N_Utils.is4x3Resolution())
        {
        }

        // Both result popups are loaded from the bundle and parented under the popup camera at
        // different depths (120 and 110) so they sort apart; only the bonus popup starts hidden.
        freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
        freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        freeSpinResult.parent = popCameraTran;
        freeSpinResult.localPosition = Vector3.forward * 120;
        bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
        bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
        bonusResult.parent = popCameraTran;
        bonusResult.localPosition = Vector3.forward * 110;
        bonusResult.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start ()
    {
        // Removes the loading cover one second after the scene starts.
        Destroy(dummyForLoadObj, 1.0f);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Each of the four tab buttons sends its click as an onSelectBetTap message to the slot
    /// manager, and its chip label is cached in chipLabels at the same index.
    /// </summary>
    void initToggleBts()
    {
        for (int i = 0; i < 4; i++)
        {
            tk2dUIItem item = betTabObjs.transform.Find("bet" + i)
                .Find("RadioBtn").GetComponent<tk2dUIItem>();
            item.sendMessageTarget = slotManager.gameObject;
            item.SendMessageOnClickMethodName = "onSelectBetTap";

            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    /// <summary>
    /// Setting this both stores the point and reformats the on-screen text in money style.
    /// </summary>
    private long socialTablePoint
    {
        get
        {
            return _socialTablePoint;
        }
        set
        {
            _socialTablePoint = value;
            Debug.Log("SocialTablePoint- value = " + value);
            socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        }
    }

    public void setSocialPoint(long p_n64TablePoint)
    {
        socialTablePoint = p_n64TablePoint;
    }

    /// <summary>
    /// Opens the bet tab by stretching it from 10% height to full over 0.2 s, hides the bet button
    /// meanwhile, and moves the jackpot guide to the current selection.
    /// </summary>
    public void onClickBets()
    {
        CosmicWildSlotManager.sndPlayer.playSound(0);
        betBt.SetActive(false);
        betTabObjs.gameObject.SetActive(true);
        betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0.0f, 0.2f, Holoville.HOTween.EaseType.EaseInStrong);
        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// Saves the newly selected chip as the default bet, closes the tab and refreshes the bet
    /// labels; the cast to uint assumes chip values fit that range.
    /// </summary>
    public void onSelectBetTap()
    {
        CosmicWildSlotManager.sndPlayer.playSound(0);
        N_GData.instance.defaultBetMoney = (uint)getBetChip();

        betBt.SetActive(true);
        closeBetTab();

        setLineBetLabels();

        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// Every tk2dUIItem under the given lock parent, inactive ones included, routes clicks to
    /// openVipPop on this object.
    /// </summary>
    void initVipLockBt(Transform p_LockParent)
    {
        tk2dUIItem[] items = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
        foreach (var item in items)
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
    /// For each index, a bet limit above the player's level hides that tab and shows its dim
    /// overlay; otherwise the tab is shown. Since indices are visited in order, maxBetIndex ends at
    /// the highest unlocked one, or keeps its earlier value if none is unlocked.
    /// </summary>
    public void setBetListLock()
    {
        for (int i = 0; i < 4; i++)
        {
            if (slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
            {
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
                betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
                continue;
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
    /// A stored default bet wins over the argument; only when no default exists yet (0) is the
    /// argument saved as the default.
    /// </summary>
    public void setBetChipCurrent(uint p_betChip)
    {
        if (N_GData.instance.defaultBetMoney > 0)
            p_betChip = N_GData.instance.defaultBetMoney;
        else
            N_GData.instance.defaultBetMoney = p_betChip;

        // If no chip equals the bet, SelectedIndex is left as it was.
        for (int i = 0; i < 4; i++)
        {
            if (n64BetChip[i] == p_betChip)
            {
                betTabObjs.SelectedIndex = i;
                break;
            }
        }

        // Finds the last index whose limit the level reaches, starting at 1 so index 0 is always
        // allowed. Example: level 10 with limits 0, 5, 20, 50 breaks at 2, giving 1; if no limit
        // blocks, the loop ends at 4, giving 3.
        int maxLevelBetIndex = 1;
        for (; maxLevelBetIndex < 4; maxLevelBetIndex++)
        {
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[maxLevelBetIndex])
                break;
        }
        maxLevelBetIndex -= 1;

        if (betTabObjs.SelectedIndex > maxLevelBetIndex)
            betTabObjs.SelectedIndex = maxLevelBetIndex;


        setLineBetLabels();
    }

    /// <summary>
    /// Expects four chips; labels are written first, then the array is kept and the bet labels
    /// refreshed from the current selection.
    /// </summary>
    public void setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; i++)
        {
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
            chipLabels[i].text =
            GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        n64BetChip = p_n64BetChip;
        setLineBetLabels();
    }

    /// <summary>
    /// A value of -1 means use the chip of the selected tab. Total bet is chip times
    /// getSelectedLine(), which is 1, so a 500 chip shows a 500 total.
    /// </summary>
    public void setLineBetLabels(long p_betChip = -1)
    {
        if (p_betChip == -1)
            p_betChip = getBetChip();

        betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        betOffChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        tTotalbet = p_betChip * getSelectedLine();
    }

    

    public long getTotalBet()
    {
        return tTotalbet;
    }

    public byte getSelectedLine()
    {
        return 1;
    }

    /// <summary>
    /// Reads n64BetChip at the tab's SelectedIndex, so the selection must lie within the four
    /// entries.
    /// </summary>
    public long getBetChip()
    {
        return n64BetChip[(int)betTabObjs.SelectedIndex];
    }

    public long getMaxBetChip()
    {
        return n64BetChip[maxBetIndex];
    }

    public int getMaxBetIndex()
    {
        return maxBetIndex;
    }

    public void setMaxbetBall()
    {
        slotRillManager.charCon.ballCnt = bGauge[maxBetIndex];
    }
    #endregion

    public byte freeSpinCnt
    {
        set
        {
            freeSpinCntTxt.text = value.ToString();
        }
    }

    /// <summary>
    /// Shows the spin button at p_index through N_Utils.setObjActiveInArr.
    /// </summary>
    public void setSpinBt(int p_index)
    {
        Debug.Log("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(spinBts, p_index);
    }

    public void showPayTable()
    {
        CosmicWildSlotManager.sndPlayer.playSound(0);
        payTable.SetActive(true);
    }

    public void showSocialGuide()
    {
        CosmicWildSlotManager.sndPlayer.playSound(0);
        socialGuide.SetActive(true);
    }

    public void setAutoSpin(int p_onOff)
    { 
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    /// <summary>
    /// Rebuilds the four auto-spin counts from the option info and labels each list item; an entry
    /// whose spin limit exceeds the player's level is hidden and its dim overlay shown.
    /// </summary>
    public void setAutoSpinListLabel()
    {
        autoSpinCnts = new int[4];
        for (int i = 0; i < 4; i++)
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

    /// <summary>
    /// Opens the account popup in showType 2 and hands it p_obj as its callback object.
    /// </summary>
    public void showVipPop(GameObject p_obj = null)
    {
        var popObj = PopupManager.Instance.showAccount();
        var accountPop = popObj.GetComponent<N_MyAccountPop>();
        accountPop.showType = 2;
        accountPop.callbackObj = p_obj;
    }

    /// <summary>
    /// Lock buttons under an object named betList report the bet limit, others the auto-spin limit.
    /// The index is the first of 1 to 3 that appears in the button's name; index 0 is never
    /// checked, and a name with none of these shows no message.
    /// </summary>
    public void openVipPop(tk2dUIItem item)
    {
        if (item.transform.parent.parent.name == "betList")
        {
            for (int i = 1; i < 4; i++)
            {
                if (item.name.Contains("" + i))
                {
                    PopupManager.Instance.showToastMsg(
                        string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1.0f, 1000);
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
                    PopupManager.Instance.showToastMsg(
                        string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1.0f, 1000);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Spawns a copy of the free spin notice with the count, closes the open lists and hides the
    /// bet button; the copy destroys itself after 3 seconds.
    /// </summary>
    public void showYouHaveFreeSpin(int p_cnt)
    {
        Transform effTran = Instantiate(youHaveFreeSpinObj);
        effTran.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.SetActive(false);
        Destroy(effTran.gameObject, 3.0f);
    }

    /// <summary>
    /// Stops the background music, then fills and shows the free spin result; p_callback is handed
    /// to the popup's N_ObjAutoHide.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        CosmicWildSlotManager.sndPlayer.stopBGM();
        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Same as showFreeSpinResult but for the bonus popup, and the music keeps playing.
    /// </summary>
    public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        bonusResult.gameObject.SetActive(true);
        bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Records current positions first, then slides the UI objects 1350 units over one second.
    /// AllUIShow returns to whatever the latest call recorded, so calling this again before
    /// AllUIShow records already moved positions.
    /// </summary>
    public void AllUIHide()
    {
        firstBottomUIPos = bottomUIObj.localPosition;
        firstSlotUIPos = slotUIObj.localPosition;
        firstUserUIPos = userUIObj.localPosition;
        firstMainBgPos = mainBgObj.localPosition;
        firstCharPos = charConTran.localPosition;
        float xPos = 1350;

        HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x + xPos, bottomUIObj.localPosition.y, bottomUIObj.localPosition.z), 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + xPos, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + xPos, userUIObj.localPosition.y, userUIObj.localPosition.z), 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(mainBgObj, new Vector3(userUIObj.localPosition.x + xPos, userUIObj.localPosition.y, userUIObj.localPosition.z), 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(charConTran, new Vector3(userUIObj.localPosition.x - xPos, userUIObj.localPosition.y, userUIObj.localPosition.z), 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
    }

    /// <summary>
    /// Tweens each object back to the position AllUIHide stored; without a prior AllUIHide these
    /// are zero vectors.
    /// </summary>
    public void AllUIShow()
    {
        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(mainBgObj, firstMainBgPos, 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
        HotweenAnimation.MoveTo(charConTran, firstCharPos, 0.0f, 1.0f, Holoville.HOTween.EaseType.EaseInStrong);
    }

    public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
    }

    /// <summary>
    /// Blocks touch input and raises isUIChanging for 1.1 s, then lets the slot manager resume auto
    /// spin before unblocking.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        isUIChanging = true;
        tkuiBlock.SetActive(true);

        yield return new WaitForSeconds(1.1f);
        slotManager.checkAutoSpin();
        tkuiBlock.SetActive(false);
        isUIChanging = false;
    }

    public void childrenMoveDone()
    {
    }

    /// <summary>
    /// Reapplies level locks to both the bet list and the auto-spin list, for when the player's
    /// level changes.
    /// </summary>
    public void resetVipLock()
    {
        setBetListLock();
        setAutoSpinListLabel();
    }

	/// <summary>
	/// Toggles the game between paused (time scale 0) and normal speed; any nonzero scale counts as
	/// running and is set to 0.
	/// </summary>
	public void setPause()
	{
		if(Time.timeScale == 0)
			Time.timeScale = 1.0f;
		else
			Time.timeScale = 0.0f;
	}
}
