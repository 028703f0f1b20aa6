/*
 * Drives the slot screen's UI: bet tab selection, line bet and total bet labels, the auto-spin
 * list, level locks, free spin, respin and bonus announcements with their result panels, and
 * tweened UI slide-outs with an earthquake camera animation. Awake finds the DFSlotManager and
 * DFRillManager in the scene, wires the bet tab radio buttons to send onSelectBetTap to the slot
 * manager's GameObject, and wires lock overlays to openVipPop. The current bet comes from
 * n64BetChip indexed by betTabObjs.SelectedIndex, so setBetChips must supply the chip values
 * before getBetChip or setLineBetLabels run. The hide coroutines record the UI positions that
 * AllUIShow and ShowUIEarthQuake later tween back to, so a hide has to come before a show.
 * changeToUIModeInterval and RespinDirection block input with tkuiBlock while they time a
 * transition, then start the next spin or hand back to auto-spin.
 */
using UnityEngine;
using System;
using System.Collections;
using Spine.Unity;

public class DFSlotObjManager : MonoBehaviour
{
	public Animation mainCameraAni;

	public DFSlotManager slotManager = null;
    /// <summary>
    /// Found in Awake and read every frame by Update, so a DFRillManager must exist in the scene.
    /// </summary>
    private DFRillManager slotRillManager = null;

	/// <summary>
	/// Destroyed one second after Start.
	/// </summary>
	public GameObject dummyForLoadObj;

	// 금고포인트 누적값
    public N_SocialTimer socialTimer = null;
    public tk2dTextMesh socialTablePointTxt = null;
    /// <summary>
    /// Backing field; write it only through socialTablePoint so the label stays in step with the
    /// value.
    /// </summary>
    private long _socialTablePoint = 0;
    public GameObject betBt = null;
    /// <summary>
    /// Four chip values, one per bet tab index; the code reads indices 0 to 3, so the array needs
    /// at least four entries.
    /// </summary>
    public long[] n64BetChip;
	public tk2dTextMesh 	betChipLabel	= null;
	public tk2dTextMesh 	totalbet	= null;
    /// <summary>
    /// Cached selected chip times the line count, recomputed by setLineBetLabels and returned by
    /// getTotalBet.
    /// </summary>
    private long tTotalbet = 0;
	[HideInInspector]
	public int maxBetIndex = 0;
	[HideInInspector]
	public bool isClickMaxBet = true;
	
	// 프리스핀 횟수
    public tk2dTextMesh freeSpinCntTxt = null;
	
	// ReSpin 횟수
    public tk2dTextMesh reSpinCntTxt = null;
    public GameObject[] spinBts = null;
    
    public tk2dUIToggleButtonGroup betTabObjs;
    public GameObject payTable;
    public GameObject socialGuide;

    public GameObject[] autoSpinBts = null;
    public int[] autoSpinCnts;
    public Transform[] autoSpinListItems = null;
    public GameObject autoSpinList;

    public Transform youHaveReSpinObj;
    public Transform reSpinResult;
    public Transform youHaveFreeSpinObj;
    public Transform freeSpinResult;
    public Transform bonusResult;

    /// <summary>
    /// Filled by initToggleBts from the bet0 to bet3 tabs, in tab order.
    /// </summary>
    private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

    public Transform bottomUIObj;
    public Transform slotUIObj;
    public Transform userUIObj;
    
    /// <summary>
    /// Captured when a hide coroutine starts; before any hide these hold Vector3.zero, so a show
    /// would tween the UI to the origin.
    /// </summary>
    private Vector3 firstBottomUIPos;
    private Vector3 firstSlotUIPos;
    private Vector3 firstUserUIPos;
    private Vector3 firstBGPos;

    public GameObject tkuiBlock;
    public GameObject freeSpinOverBg;
    public SkeletonAnimation curtainAni;
    public GameObject[] mainBg;
    public tk2dClippedSprite socialGageBar;
    public Transform childrenTran;

    public GameObject freeSpinLeftSide;

    public bool isFreeSpin = false;
    public bool isUIChanging = false;

    public GameObject pauseBt;


    enum eBGANISTEP
    {
        CENTER,
        LEFT,
        RIGHT,
        TOPSTOP,
        BOTTOMSTOP
    };



    private eBGANISTEP curBGAniStep = eBGANISTEP.CENTER;
    private Transform mainBgQuake;
    private float bgMoveSpeed = 320f;

    private bool isTurnLeft = false;

    private void Awake()
    {
		// The pause button starts hidden.
		if(pauseBt != null)
		{
			pauseBt.SetActive(false);
		}

        // Overwrites any inspector assignment with the scene instance; it must be set before
        // setSpinBt and initToggleBts, which both use it.
        slotManager = FindObjectOfType<DFSlotManager>();
        slotRillManager = FindObjectOfType<DFRillManager>();
        setSpinBt(0);
        initToggleBts();
        
        // Both lists' "bg" overlays route clicks to openVipPop.
        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));

		mainBgQuake = mainBg[0].gameObject.transform.FindChild("bg0").transform;
		
        if (N_Utils.is4x3Resolution())
        {
        }
    }

    void Start()
    {
        Destroy(dummyForLoadObj, 1f);
    }

    void Update()
    {
        // Hides the bet button while spinning and shows it again only when no free spins, respins
        // or bonus game remain; in any other state it is left as set elsewhere, for example hidden
        // by the announcement methods.
        if (slotManager.gameStatus == eSLGameStatus.Spin)
        {
            betBt.SetActive(false);
        }
        else if (slotManager.bFreeSpin_Count <= 0 && slotManager.bReSpin_Count <= 0 && !slotRillManager.isBonusGame)
        {
            betBt.SetActive(true);
        }
    }

    void OnEnalbe()
    {

    }

    private void initToggleBts()
    {
        // Transform.Find returns null for a missing child, so each tab needs the path
        // betN/RadioBtn/Graphics/chip or this throws.
        for (int i = 0; i < 4; i++)
        {
            tk2dUIItem item = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            item.sendMessageTarget = slotManager.gameObject;
            // The click is delivered by method name to the slot manager's GameObject, so a
            // component there must define onSelectBetTap.
            item.SendMessageOnClickMethodName = "onSelectBetTap";
            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }

    private long socialTablePoint
    {
        get
        {
            return _socialTablePoint;
        }
        set
        {
            _socialTablePoint = value;
            // Every assignment reformats the label as money.
            socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        }
    }

    // 사회상장금 바 설정
    public void setSocialPoint(long p_n64TablePoint)
    {
        socialTablePoint = p_n64TablePoint;
    }

    public void onClickBets()
    {
        // The click sound plays even when the tap is ignored during a spin.
        DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.uiClick);

        if (slotManager.gameStatus == eSLGameStatus.Spin)
        {
            return;
        }

        betBt.SetActive(false);
        betTabObjs.gameObject.SetActive(true);
        // The tab opens squashed to a tenth of its height and springs to full scale over 0.2
        // seconds.
        betTabObjs.transform.localScale = new Vector3(1.0f, 0.1f, 1.0f);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);

		PopupManager.Instance.showJackpotReGuide();
		
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);

    }

    public void onSelectBetTap()
    {
        DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.uiClick);
        // closeBetTab re-shows the bet button; the labels are then rebuilt from the newly selected
        // tab.
        closeBetTab();
        setLineBetLabels();

        // Both gauges take the entry for the selected tab before the freeze level and animation
        // are refreshed.
        slotManager.bGauge_Count = slotManager.bGaugeCountArr[betTabObjs.SelectedIndex];
        slotManager.FreeSpin_Gauge = slotManager.bGaugeCountArr[betTabObjs.SelectedIndex];

        slotManager.SetFreezyLevel();
        slotManager.initFCAnimation(true);

		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    private void initVipLockBt(Transform p_LockParent)
    {
        // Passing true includes inactive children, so overlays that are hidden at this point still
        // get wired.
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

    public void setBetListLock()
    {
        // For each tab whose required level is above the player's, hide the tab and show its dim
        // overlay. Example: limits {0,10,20,30} at level 15 show tabs 0 and 1, dim 2 and 3, and
        // leave maxBetIndex at 1. If no tab is unlocked, maxBetIndex keeps its previous value.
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

    public void setBetChipCurrent(uint p_betChip)
    {
        // Selects the tab whose chip equals the given value; if none match, the selection is
        // unchanged.
        for (int i = 0; i < 4; i++)
        {
            if (n64BetChip[i] == p_betChip)
            {
                betTabObjs.SelectedIndex = i;
                break;
            }
        }

        // Tab 0 is always allowed; the scan stops at the first tab whose limit is above the player
        // level, and the decrement gives the last allowed tab. Example: limits {0,10,20,30} at
        // level 15 break at max 2 and end at 1; with every tab allowed the loop ends at 4 and
        // yields 3.
        int max = 1;

        for (; max < 4; max++)
        {
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[max])
            {
                break;
            }
        }

        max--;

        // Clamps a chip the player's level does not allow down to the highest allowed tab.
        if (betTabObjs.SelectedIndex > max)
        {
            betTabObjs.SelectedIndex = max;
        }

        setLineBetLabels();
    }

    public void setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; i++)
        {
            // Needs at least four entries; the caller's array is stored as given and read later by
            // getBetChip.
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i]);
        }
        n64BetChip = p_n64BetChip;
        setLineBetLabels();
    }
	
    public void setLineBetLabels(long p_betChip = -1)
    {
        // -1 means "use the selected tab's chip".
        if (p_betChip == -1)
        {
            p_betChip = getBetChip();
        }

        betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip);
        // The label uses the passed chip, but tTotalbet always uses the selected chip, so an
        // explicit argument changes only the labels. Example: chip 100 over 20 lines shows and
        // stores 2000.
        totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine());
        tTotalbet = getBetChip() * getSelectedLine();
    }

    public long getTotalBet()
    {
        return tTotalbet;
    }

    public byte getSelectedLine()
    {
        // The line count is fixed at 20 and multiplies every total bet.
        return 20;
    }

    public long getBetChip()
    {
        // Valid only once n64BetChip is set and SelectedIndex is within 0 to 3.
        return n64BetChip[betTabObjs.SelectedIndex];
    }

    public long getMaxBetChip()
    {
        return n64BetChip[maxBetIndex];
    }
	
	// 프리스핀 횟수 설정 
    public byte freeSpinCnt
    {
        set
        {
            // Write-only: the count is kept only as label text.
            freeSpinCntTxt.text = value.ToString();
        }
    }
	
	// Respin 횟수 설정 
    public byte reSpinCnt
    {
        set
        {
            reSpinCntTxt.text = value.ToString();
        }
    }
	
    public void setSpinBt(int p_index)
    {
        Debug.Log("setSpinBt " + p_index);

        // Spin button indices 0 and 1 bring the bet button back unless free spins remain; the
        // coroutines below pass 5 for free spins and 6 for respins.
        if (p_index == 0 || p_index == 1)
        {
            if (slotManager.bFreeSpin_Count <= 0)
            {
                betBt.SetActive(true);
            }
        }

        N_Utils.setObjActiveInArr(spinBts, p_index);
    }

    public void showPayTable()
    {
        DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.uiClick);
        payTable.SetActive(true);
    }

    public void showSocialGuide()
    {
        DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.uiClick);
        socialGuide.SetActive(true);
    }


    public void setAutoSpin(int p_onOff)
    {
        N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
    }

    public void setAutoSpinListLabel()
    {
        // Rebuilt on every call from the option info's four spin counts.
        autoSpinCnts = new int[4];

        for (int i = 0; i < 4; i++)
        {
            autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
            // Same rule as the bet tabs: entries whose dwSpinLimit is above the player level are
            // hidden and their dim overlay shown.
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
        N_MyAccountPop obj = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        obj.showType = 2;
        obj.callbackObj = p_obj;
    }

    public void openVipPop(tk2dUIItem item)
    {
        // The grandparent name tells the bet list from the auto-spin list; the bet list reads the
        // index from the item's own name, the auto-spin list from its parent's name.
        if (item.transform.parent.parent.name == "betList")
        {
            // Starts at 1 and takes the first digit found, for example "betDim2" gives i = 2 and a
            // toast with dwBetLimit[2]; tab 0 never produces a toast.
            for (int i = 1; i < 4; i++)
            {
                if (item.name.Contains(i + ""))
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1.0f, 1000);
                    break;
                }
            }
        }
        else
        {
            for (int i = 1; i < 4; i++)
            {
                if (item.transform.parent.name.Contains(i + ""))
                {
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1.0f, 1000);
                    break;
                }
            }
        }

    }

    // 리스핀발생
    public void showYouHaveReSpin(int p_cnt)
    {

        DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.freespinGet);
        
        // A fresh copy removes itself after three seconds; the tabs and bet button are closed so
        // the bet cannot change while the respin is pending.
        Transform tf = Instantiate(youHaveReSpinObj) as Transform;
        tf.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.SetActive(false);
        Destroy(tf.gameObject, 3f);
    }

    public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        // Background music stops before the panel appears.
        DFSlotManager.sndPlayer.stopBGMContinue();
        reSpinResult.gameObject.SetActive(true);
        // The callback is handed to the panel's N_ObjAutoHide component.
        reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        reSpinResult.Find("respinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
        reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
    }

	// 프리스핀 발생 
    public void showYouHaveFreeSpin(int p_cnt)
    {

        DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.freespinGet); 

        Transform tf = Instantiate(youHaveFreeSpinObj) as Transform;
        tf.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.SetActive(false);
        Destroy(tf.gameObject, 3f);
    }

    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
    {
        // Same sequence as the respin result, with the free spin count.
        DFSlotManager.sndPlayer.stopBGMContinue();
        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
    }

    public void showBonusResult(long p_totalGain, ObjectCallBack p_callback)
    {
        // Unlike the other result panels, the background music keeps playing.
        bonusResult.gameObject.SetActive(true);
        bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain);
    }
	
	// 프리스핀 시작 전 UI 다 사라지고 다시 나타나는 연출
	public void AllUIHide()
	{
		StartCoroutine(HideUIEarthQuakeForFreeSpin());
	}
	
	/// <summary>
	/// Records the UI positions, slides the three UI groups 1350 units right over one second, then
	/// after two seconds shakes the camera and moves bg0 590 units up for free spins or down
	/// otherwise. isFreeSpin is read after the wait, so the value set by changeToUIModeInterval at
	/// that moment decides the direction.
	/// </summary>
	IEnumerator HideUIEarthQuakeForFreeSpin()
	{
		Transform tf = mainBg[0].gameObject.transform.FindChild("bg0").transform;

        firstBottomUIPos = bottomUIObj.localPosition;
        firstSlotUIPos = slotUIObj.localPosition;
        firstUserUIPos = userUIObj.localPosition;
        firstBGPos = mainBg[0].gameObject.transform.FindChild("bg0").transform.localPosition;
        float moveDis = 1350f;

        HotweenAnimation.MoveTo(bottomUIObj, new Vector3(
            bottomUIObj.localPosition.x + moveDis,
            bottomUIObj.localPosition.y,
            bottomUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutBack);

        HotweenAnimation.MoveTo(slotUIObj, new Vector3(
            slotUIObj.localPosition.x + moveDis,
            slotUIObj.localPosition.y,
            slotUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutBack);

        HotweenAnimation.MoveTo(userUIObj, new Vector3(
            userUIObj.localPosition.x + moveDis,
            userUIObj.localPosition.y,
            userUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutBack);

        yield return new WaitForSeconds(2);

		if(isFreeSpin)
		{
			mainCameraAni.Play("EarthQuake");
			DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.earthQuake);
        	HotweenAnimation.MoveTo(tf, new Vector3(
				tf.localPosition.x,
            	tf.localPosition.y+590f,
            	tf.localPosition.z), 0, 2f, Holoville.HOTween.EaseType.EaseOutBack);
		}
		else
		{
			mainCameraAni.Play("EarthQuake");
			DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.earthQuake);
        	HotweenAnimation.MoveTo(tf, new Vector3(
				tf.localPosition.x,
            	tf.localPosition.y-590f,
            	tf.localPosition.z), 0, 2f, Holoville.HOTween.EaseType.EaseOutBack);
		}
	}

	// 보너스게임 시작 전 UI 내보내는 연출
	public void AllUIHideForBonusGame()
	{
		StartCoroutine(HideUIEarthQuake());
	}

    /// <summary>
    /// Like the free spin hide, but waits one second and always moves bg0 up by 590.
    /// </summary>
    IEnumerator HideUIEarthQuake()
    {
		Transform tf = mainBg[0].gameObject.transform.FindChild("bg0").transform;

        firstBottomUIPos = bottomUIObj.localPosition;
        firstSlotUIPos = slotUIObj.localPosition;
        firstUserUIPos = userUIObj.localPosition;
        firstBGPos = mainBg[0].gameObject.transform.FindChild("bg0").transform.localPosition;
        float moveDis = 1350f;

        HotweenAnimation.MoveTo(bottomUIObj, new Vector3(
            bottomUIObj.localPosition.x + moveDis,
            bottomUIObj.localPosition.y,
            bottomUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutBack);

        HotweenAnimation.MoveTo(slotUIObj, new Vector3(
            slotUIObj.localPosition.x + moveDis,
            slotUIObj.localPosition.y,
            slotUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutBack);

        HotweenAnimation.MoveTo(userUIObj, new Vector3(
            userUIObj.localPosition.x + moveDis,
            userUIObj.localPosition.y,
            userUIObj.localPosition.z), 0, 1f, Holoville.HOTween.EaseType.EaseOutBack);

        yield return new WaitForSeconds(1);
		DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.earthQuake);
        HotweenAnimation.MoveTo(tf, new Vector3(
			tf.localPosition.x,
            tf.localPosition.y+590f,
            tf.localPosition.z), 0, 2f, Holoville.HOTween.EaseType.EaseOutBack);
		
		mainCameraAni.Play("EarthQuake");
    }
	public void AllUIShowForBonusGame()
	{
		StartCoroutine(ShowUIEarthQuake());
	}
	/// <summary>
	/// Moves bg0 down 590 from wherever it is now rather than to a stored position, so it restores
	/// the layout only after HideUIEarthQuake's upward move has finished; after two seconds the UI
	/// returns to the recorded positions.
	/// </summary>
	IEnumerator ShowUIEarthQuake()
    {
 		DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.earthQuake);
		Transform tf = mainBg[0].gameObject.transform.FindChild("bg0").transform;
        HotweenAnimation.MoveTo(tf, new Vector3(
			tf.localPosition.x,
            tf.localPosition.y-590f,
           tf.localPosition.z), 0, 2f, Holoville.HOTween.EaseType.EaseOutBack);
		
		mainCameraAni.Play("EarthQuake");

        yield return new WaitForSeconds(2f);

        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseOutBack);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseOutBack);
        HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1f, Holoville.HOTween.EaseType.EaseOutBack);
    }

    /// <summary>
    /// Returns only the three UI groups, over 1.6 seconds, and leaves bg0 where it is.
    /// </summary>
    public void AllUIShow()
	{
        HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1.6f, Holoville.HOTween.EaseType.EaseOutBack);
        HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1.6f, Holoville.HOTween.EaseType.EaseOutBack);
        HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1.6f, Holoville.HOTween.EaseType.EaseOutBack);

    }

    public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
    }

    /// <summary>
    /// Blocks input for the whole transition. Example timeline for a free spin with scatters shown
    /// and exactly five free spins: 3 + 4 + 1.5 + 0.7 + 2.3 seconds gives 11.5 seconds before
    /// spinDirect. Without scatters and without free spins, checkAutoSpin runs after 0.7 + 2.4 =
    /// 3.1 seconds.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        isUIChanging = true;
        tkuiBlock.SetActive(true);
        // Also read later by HideUIEarthQuakeForFreeSpin to choose bg0's direction.
        isFreeSpin = p_isFreeSpin;


        if (slotRillManager.isShowScatter)
        {
            slotRillManager.hidePayLinePer();
            slotRillManager.showAllScatters();
            yield return new WaitForSeconds(3f);
        }

        if (p_isFreeSpin)
        {
            yield return new WaitForSeconds(4f);
            showYouHaveFreeSpin(p_freeSpinGet);
            // The extra pause applies only when the count is exactly 5.
            if (slotManager.bFreeSpin_Count == 5)
            {
                yield return new WaitForSeconds(1.5f);
            }
        }

        yield return new WaitForSeconds(.7f);
		if(p_isFreeSpin)
		{
			setSpinBt(5);
			yield return new WaitForSeconds(2.3f);
			// Free spins clear only the snow, cold, move and freezy-mark sticky events; the normal
			// path clears all sticky symbols.
			slotManager.spinDirect();
            slotRillManager.m_SlotStickyParent.ClearStickyForSnow();
            slotRillManager.m_SlotStickyParent.ClearStickyEventsForCold();
            slotRillManager.m_SlotStickyParent.ClearStickyEventsForMove();
            slotRillManager.m_SlotStickyParent.ClearStickyEventsForFreezyMark();
		}
		else
		{
			yield return new WaitForSeconds(2.4f);
			slotManager.checkAutoSpin();
            slotRillManager.m_SlotStickyParent.ClearAllSticky();
		}
		
		tkuiBlock.SetActive(false);
		isUIChanging = false;
    }
	
    public void childrenMoveDone()
    {
    }

    public void StartRespinDirection(bool p_isReSpin, int p_reSpinGet = 0)
    {
        StartCoroutine(RespinDirection(p_isReSpin, p_reSpinGet));
    }
    /// <summary>
    /// Unlike changeToUIModeInterval, this leaves isUIChanging untouched. Example for a respin with
    /// isShowReSpin set: 3 + 5 + 2 + 0.6 + 1 + 2.3 gives 13.9 seconds before spinDirect.
    /// </summary>
    IEnumerator RespinDirection(bool p_isReSpin, int p_reSpinGet = 0)
    {
        tkuiBlock.SetActive(true);
        if (slotRillManager.isShowReSpin)
        {
            slotRillManager.hidePayLinePer();
            yield return new WaitForSeconds(3f);
        }
        if (p_isReSpin)
        {
            // The colliders on the first two auto-spin buttons are disabled so they cannot be
            // pressed during the respin.
            autoSpinBts[0].GetComponent<BoxCollider>().enabled = false;
            autoSpinBts[1].GetComponent<BoxCollider>().enabled = false;
        }

        yield return new WaitForSeconds(5f);

        slotManager.rillManager.m_SlotStickyParent.ClearStickyEventsForFreezyMark();

        slotRillManager.rillLines[2].freezyCenterEvent.SetActive(true);
        DFSlotManager.sndPlayer.playSound((int)eSLSndIdx.freezyStart);
        slotRillManager.startRollCenter();

        yield return new WaitForSeconds(2f);
        slotRillManager.rillLines[2].stopRillCenterFreezy();

        yield return new WaitForSeconds(0.6f);

        if (p_isReSpin)
        {
            showYouHaveReSpin(p_reSpinGet);
            yield return new WaitForSeconds(1f);
        }
		if(p_isReSpin)
		{
			setSpinBt(6);
			yield return new WaitForSeconds(2.3f);
			slotManager.spinDirect();
		}
		else
		{
			yield return new WaitForSeconds(2.4f);
			slotManager.checkAutoSpin();
		}
		
		// The dark overlay is hidden before input is unblocked.
		slotRillManager.m_SlotStickyParent.darkTwoObj.SetActive(false);
		tkuiBlock.SetActive(false);
	}
 
    /// <summary>
    /// Reapplies both lock layouts, for example after the player's level changes.
    /// </summary>
    public void resetVipLock()
    {
        setBetListLock();
        setAutoSpinListLabel();
    }

    public void setPause()
    {

        // Toggles between paused and normal speed; any nonzero scale other than 1 also becomes 0.
        // WaitForSeconds uses scaled time, so the coroutines above stall while paused.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
    }
}
