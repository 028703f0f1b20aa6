/*
 * Runs the UI layer of a slot screen: bet tabs locked by player level, saved money and bean
 * counters, auto-spin choices, free-spin and bonus result popups, and the moves into and out of
 * bonus and free-spin modes. Awake finds the scene's JBSlotManager and JBRillManager and wires the
 * bet radio buttons to send "onSelectBetTap" to the slot manager's GameObject, while lock buttons
 * send "openVipPop" here. The current bet is n64BetChip at betTabObjs.SelectedIndex, and
 * setLineBetLabels caches it times the fixed 50 lines in tTotalbet. AllUIHide saves the positions
 * that UIShowAni tweens back to, so hide must run before show.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using JsonFx.Json;
using System.Net.Security;
using System;

public class JBSlotObjManager : MonoBehaviour {
    JBSlotManager slotManager;
    JBRillManager slotRillManager;

    [SerializeField]
    public Transform popCameraTran;
    [SerializeField]
    public GameObject nguiBlockObj;

    [SerializeField]
    public GameObject dummyForLoadObj;

    [SerializeField]
    public tk2dTextMesh spinSavedMoney;
    private long _savedMoney;

    [SerializeField]
    public tk2dTextMesh beansCountMesh;
    private int _beansCount;

    public GameObject[] treePoint;

    [SerializeField]
    public GameObject betBt;
    public byte[] bGauge;

    /// <summary>
    /// Four chip values, one per bet tab "bet0" to "bet3". Index i here must match tab i, because
    /// getBetChip reads this array by the tab's SelectedIndex.
    /// </summary>
    [SerializeField]
    public long[] n64BetChip;
    public MS_SL78_MS_PAYTALBE paytableInfo;
    [SerializeField]
    public tk2dTextMesh betChipLabel;
    [SerializeField]
    public tk2dTextMesh totalbet;
    private long tTotalbet;
    /// <summary>
    /// Index of the highest unlocked bet tab, written by setBetListLock. It stays 0 until that
    /// method runs.
    /// </summary>
    private int maxBetIndex;

	[SerializeField]
	public tk2dTextMesh freeSpinCntTxt;

    [SerializeField]
	public GameObject[] spinBts;

    [SerializeField]
    public tk2dUIToggleButtonGroup betTabObjs;
    /// <summary>
    /// Chip text meshes of the four bet tabs, filled by initToggleBts during Awake. setBetChips
    /// writes to them.
    /// </summary>
    private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

    [SerializeField]
    public GameObject payTable;

    [SerializeField]
    public GameObject socialGuide;

    [SerializeField]
    public GameObject[] autoSpinBts;
    [SerializeField]
    public int[] autoSpinCnts;
    [SerializeField]
    public Transform[] autoSpinListItems;

    [SerializeField]
    public GameObject autoSpinList;

    [SerializeField]
    public Transform youHaveFreeSpinObj;
    [SerializeField]
    public Transform freeSpinResult;
    [SerializeField]
    public Transform bonusResult;

    [SerializeField]
    public Transform bottomUIObj;
    [SerializeField]
    public Transform slotUIObj;
    public GameObject treeObject;

    /// <summary>
    /// Set by AllUIHide just before the UI slides away; UIShowAni tweens back to these saved
    /// positions.
    /// </summary>
    [SerializeField]
    Vector3 firstBottomUIPos;
    Vector3 firstSlotUIPos;
    Vector3 firstCharPos;
    Vector3 treePos;

    [SerializeField]
    public GameObject tkuiBlock;
    [SerializeField]
    public GameObject freeSpinOverBg;
    [SerializeField]
    public GameObject[] mainBg;
    [SerializeField]
    public tk2dClippedSprite socialGageBar;

    public bool isUIChanging = false;
    public GameObject pauseBt;

    int _lastBetIndex;

    /// <summary>
    /// Cap for bonusSpinPoint. setBonusSpinGage clamps the stored point to this value before it
    /// moves the jack.
    /// </summary>
    public byte bBonusspinMaxGauge = 50;
    public byte bonusSpinPoint = 0;

    public Transform jack;
    /// <summary>
    /// slotManager must be found before initToggleBts, because that method targets
    /// slotManager.gameObject. Finding it later would throw a NullReferenceException.
    /// </summary>
    void Awake(){
        pauseBt.SetActive(false);
        slotManager = FindObjectOfType<JBSlotManager>();
        slotRillManager = FindObjectOfType<JBRillManager>();


        setSpinBt(1);
        initToggleBts();
        initVipLockBt(betTabObjs.transform.Find("bg"));
        initVipLockBt(autoSpinList.transform.Find("bg"));

		if(N_Utils.is4x3Resolution()){

        }


		// Both result popups are parented under the popup camera with local z of 120 and 110. The
		// bonus popup starts hidden.
		freeSpinResult.parent = popCameraTran;
		freeSpinResult.localPosition = Vector3.forward*120;
		bonusResult.parent = popCameraTran;
		bonusResult.localPosition = Vector3.forward*110;
		bonusResult.gameObject.SetActive(false);
	}

	void Start () {
		// The placeholder object is destroyed one second after Start.
		Destroy (dummyForLoadObj, 1f);
    }

	void Update () {

	}

    /// <summary>
    /// Walks bet{i}/RadioBtn for i = 0 to 3. A missing child makes Find return null, and the
    /// chained call then throws.
    /// </summary>
    void initToggleBts(){
        for(int i=0;i<4;i++){
            tk2dUIItem uiItem = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            uiItem.sendMessageTarget = slotManager.gameObject;
            uiItem.SendMessageOnClickMethodName = "onSelectBetTap";
            chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
        }
    }


    /// <summary>
    /// Each write also reformats the on-screen label as MONEY_TYPE_MONEY, so the text stays in step
    /// with the stored value.
    /// </summary>
    private long savedMoney{
        get { return _savedMoney; }
        set {
            _savedMoney = value;
            spinSavedMoney.text = GameManager.Instance.ToStringMoney(_savedMoney, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}
	
	public long getSavedMoney(){
		return _savedMoney;
	}
	
	public void setSavedMoney(long p_reservedMoney){
		savedMoney = p_reservedMoney;
	}

    private int beansCount
    {
        get { return _beansCount; }
        set {
            _beansCount = value;
            beansCountMesh.text = _beansCount.ToString();
        }
    }

    public void setBeansCount(int p_beansCount){
        beansCount = p_beansCount;
    }

    /// <summary>
    /// Returns the gap between a new count and the one shown, without storing it. With 12 shown and
    /// 20 passed, it returns 8.
    /// </summary>
    public int beansUpdateCount(int p_beansCount){
        return p_beansCount - beansCount;
    }

    public void treeDistance(){
        int pos = _beansCount/10;
    }

    
    
    /// <summary>
    /// Hides the bet button and opens the tab list, scaling it from 0.1 to full height in 0.2 s. It
    /// then points the jackpot guide at the current selection.
    /// </summary>
    public void onClickBets(){
        JBSlotManager.sndPlayer.playSound(0);
        betBt.SetActive(false);
        betTabObjs.gameObject.SetActive(true);
        betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
        HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.EaseInStrong);

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }
	
    /// <summary>
    /// Stores the selected chip as the default bet. Passing -1 to setLineBetLabels makes it read
    /// the new selection through getBetChip.
    /// </summary>
    public void onSelectBetTap()
    {
        JBSlotManager.sndPlayer.playSound(0);
        N_GData.instance.defaultBetMoney = (uint)getBetChip();
        
        Debug.LogWarning("!@#$@!$#@!$#@!$#@!$#@!$@!#");


        betBt.SetActive(true);
        closeBetTab();
        setLineBetLabels(-1);

        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
    }

    /// <summary>
    /// Passing true also collects inactive children, so dims hidden now still get wired to
    /// openVipPop.
    /// </summary>
    void initVipLockBt(Transform p_LockParent){
        tk2dUIItem[] uiItems = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);

        foreach(tk2dUIItem uiItem in uiItems){
            uiItem.sendMessageTarget = gameObject;
            uiItem.SendMessageOnClickMethodName = "openVipPop";
        }
    }

    public void closeBetTab(){
        betTabObjs.gameObject.SetActive(false);
        Debug.LogWarning("!@#$@!$#@!$#@!$#@!$#@!$@!#");
        betBt.SetActive(true);
    }

    public void closeTabs(){
        betTabObjs.gameObject.SetActive(false);
        autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Tab i is dimmed when its dwBetLimit is above the player level. Equal counts as unlocked.
    /// maxBetIndex ends at the last unlocked index: with limits {0,5,10,20} and level 7, tabs 0 and
    /// 1 open and maxBetIndex is 1.
    /// </summary>
    public void setBetListLock(){
        for(int i=0;i<4;i++){
            if(slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel){
                Transform lockObj = betTabObjs.transform.Find("bg").Find("betDim" + i);
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
                lockObj.gameObject.SetActive(true);
            }else{
                Transform lockObj = betTabObjs.transform.Find("bg").Find("betDim" + i);
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
                lockObj.gameObject.SetActive(false);
                maxBetIndex = i;
            }
        }
    }

	
	/// <summary>
	/// A stored default bet overrides the argument. The argument is used and saved only while the
	/// default is still 0.
	/// </summary>
	public void setBetChipCurrent(uint p_betChip){
        byte i = 0;
        if(N_GData.instance.defaultBetMoney > 0){
            p_betChip = N_GData.instance.defaultBetMoney;
        }else {
            N_GData.instance.defaultBetMoney = p_betChip;
        }

        // If no chip equals p_betChip, SelectedIndex keeps its previous value.
        for(i=0;i<4;i++){
            if(n64BetChip[i] == p_betChip){
                betTabObjs.SelectedIndex = i;
                break;
            }
        }
        
        // Finds the first tab from index 1 whose limit is above the level, then steps back one.
        // With limits {0,5,10,20} and level 12, j stops at 3 and becomes 2, so a selection of 3 is
        // clamped to 2. If no tab is locked, j ends at 4 and becomes 3.
        byte j=1;
        for(;j<4;j++){
            if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[j]){
                break;
            }
        }
        j--;

        if(betTabObjs.SelectedIndex > j){
            betTabObjs.SelectedIndex = j;
        }

        lastBetIndex = betTabObjs.SelectedIndex;

        setLineBetLabels();
	}

	/// <summary>
	/// Needs at least four entries. The labels are set from the argument before the array is
	/// replaced, and setLineBetLabels then reads the new array.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip){
        for(int i=0;i<4;i++){
            Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
            chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        n64BetChip = p_n64BetChip;
        setLineBetLabels();
	}

    /// <summary>
    /// -1 means "use the selected chip". Total bet is chip × 50 lines: a chip of 1000 gives a total
    /// of 50000.
    /// </summary>
    public void setLineBetLabels(long p_betChip = -1){
        if(p_betChip == -1){
            p_betChip = getBetChip();
        }

        betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        totalbet.text = GameManager.Instance.ToStringMoney(p_betChip*getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        tTotalbet = p_betChip*getSelectedLine();
    }

    public long getTotalBet()
    {
        return tTotalbet;
    }

    public byte getSelectedLine(){
        return 50;
    }

	public long getBetChip(){
        return n64BetChip[betTabObjs.SelectedIndex];
	}

    public long getMaxBetChip(){
        return n64BetChip[maxBetIndex];
    }

	/// <summary>
	/// Write-only: it updates the label and stores nothing.
	/// </summary>
	public byte freeSpinCnt{
		set{
			freeSpinCntTxt.text = value.ToString();
		}
	}

	public void setSpinBt(int p_index){
        Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void showPayTable(){
        JBSlotManager.sndPlayer.playSound(0);
		payTable.SetActive(true);
	}

	public void showSocialGuide(){
        JBSlotManager.sndPlayer.playSound(0);
		socialGuide.SetActive(true);
	}

	public void setAutoSpin(int p_onOff){
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	/// <summary>
	/// Rebuilds autoSpinCnts from the slot option info on every call, replacing any values set in
	/// the inspector. Item i is hidden and its dim shown while the level is below dwSpinLimit[i].
	/// </summary>
	public void setAutoSpinListLabel(){
        autoSpinCnts = new int[4];
        for(int i=0;i<4;i++){
            autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
            autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

            if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i]){
                autoSpinListItems[i].gameObject.SetActive(false);
                autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
            }else{
                autoSpinListItems[i].gameObject.SetActive(true);
                autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
            }
        }
	}

    public void showVipPop(GameObject p_obj = null){
        N_MyAccountPop p = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        p.showType = 2;
        p.callbackObj = p_obj;
        
    }

    /// <summary>
    /// Tells the two lists apart by the item's grandparent name "betList". Otherwise it uses the
    /// auto-spin limits. The first digit from 1 to 3 found in the item name picks the limit index,
    /// so "betDim2" shows dwBetLimit[2]. A name with no such digit shows no toast.
    /// </summary>
    public void openVipPop(tk2dUIItem item){
        if(item.transform.parent.parent.name == "betList"){
            for(byte i=1;i<4;i++){
                if(item.name.Contains("" + i)){
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1f, 1000);
                    break;
                }
            }
        }else{
            for(byte i=1;i<4;i++){
                if(item.name.Contains("" + i)){
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1f, 1000);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The copy is destroyed after 3 seconds. This method does not restore the bet button it hides.
    /// </summary>
    public void showYouHaveFreeSpin(int p_cnt){
        Transform obj = Instantiate(youHaveFreeSpinObj) as Transform;

        obj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
        closeTabs();
        betBt.SetActive(false);
        Destroy(obj.gameObject, 3f);
    }

    /// <summary>
    /// The callback goes to the popup's N_ObjAutoHide. The popup is reused in place, not
    /// instantiated.
    /// </summary>
    public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback){
        JBSlotManager.sndPlayer.stopBGMContinue();
        freeSpinResult.gameObject.SetActive(true);
        freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
        freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    public void showBonusResult(long p_totalGain, ObjectCallBack p_callback){
        JBSlotManager.sndPlayer.stopBGMContinue();
        bonusResult.gameObject.SetActive(true);
        bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
        bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Saves positions first, then slides both UI groups down 1700 units over 1 s. A y of 0 ends at
    /// -1700. cloud_bonus keeps mainBg[1]'s current loop flag.
    /// </summary>
    public void AllUIHide(){
		float dist = 1700f;
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;

		treePos = mainBg[2].transform.localPosition;

		mainBg[0].SetActive(true);
		mainBg[0].GetComponent<SkeletonAnimation>().Reset();
		mainBg[1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "cloud_bonus", mainBg[1].GetComponent<SkeletonAnimation>().loop);
		mainBg[2].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "tree_bonus", false);
		HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x,bottomUIObj.localPosition.y-(dist),bottomUIObj.localPosition.z), 0f, 1f, EaseType.EaseInStrong);
		HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x,slotUIObj.localPosition.y-(dist),slotUIObj.localPosition.z), 0f, 1f, EaseType.EaseInStrong);
	}

	public void AllUIShow(){
		// Started by name, so StopCoroutine("UIShowAni") can cancel it.
		StartCoroutine("UIShowAni");
	}

	/// <summary>
	/// Snaps the tree to x = -400 and waits 1.5 s while the clouds close. It then tweens the UI
	/// groups and the tree back to the positions AllUIHide saved.
	/// </summary>
	IEnumerator UIShowAni(){
		mainBg[2].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "tree_idle", true);
		mainBg[2].transform.localPosition = new Vector3(-400,0,0);
		mainBg[1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "cloud_close", false);
		yield return new WaitForSeconds(1.5f);
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f, EaseType.EaseInStrong);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f, EaseType.EaseInStrong);
		mainBg[0].SetActive(false);
		mainBg[1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "cloud_idle", false);
		HotweenAnimation.MoveTo(mainBg[2].transform, treePos, 0f, 1f, EaseType.EaseInStrong);
	}

	

    public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0){
        StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
    }

    /// <summary>
    /// Free spin: play BGM 2, show the popup, wait 3 s, switch reels to respin mode, set spin state
    /// 5, wait 1 s, then spinDirect. Otherwise: stop the BGM, wait 1.1 s, then checkAutoSpin.
    /// isUIChanging and tkuiBlock stay set until the last two lines run.
    /// </summary>
    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0){
        isUIChanging = true;
        tkuiBlock.SetActive(true);
		
        if(p_isFreeSpin){
            JBSlotManager.sndPlayer.playBGM(2);
        }else {
            JBSlotManager.sndPlayer.stopBGM();
        }

        if(p_isFreeSpin){
            showYouHaveFreeSpin(p_freeSpinGet);
            yield return new WaitForSeconds(3f);

            slotManager.rillManager.changeRespinMode();
        }

        if(p_isFreeSpin){
            setSpinBt(5);
            yield return new WaitForSeconds(1f);
            slotManager.spinDirect();
        }else {
            yield return new WaitForSeconds(1.1f);
            slotManager.checkAutoSpin();
        }
        
        
        tkuiBlock.SetActive(false);
        isUIChanging = false;
	}

    public void childrenMoveDone(){
    }

    public void resetVipLock(){
        setBetListLock();
        setAutoSpinListLabel();
    }

    /// <summary>
    /// Toggles between paused and normal speed. Any nonzero scale, such as 0.5, goes to 0.
    /// WaitForSeconds uses scaled time, so the coroutines here also pause.
    /// </summary>
    public void setPause(){
        if(Time.timeScale == 0f){
            Time.timeScale = 1f;
        }else {
            Time.timeScale = 0;
        }
    }


    public int lastBetIndex {
        get {
            return _lastBetIndex;
        }
        set {
            _lastBetIndex = value;
        }
    }



    
	/// <summary>
	/// Returns at once if the point is unchanged. Otherwise it clamps the stored old point, passes
	/// old and new to the jack mover, and then stores the new one. Stored 60, cap 50, new 30 gives
	/// the mover (50, 30).
	/// </summary>
	public void setBonusSpinGage(byte p_point){
        Debug.LogWarning(" setBonusSpinGage  " + p_point);

        if(bonusSpinPoint == p_point){
            return ;
        }

        if(bonusSpinPoint > bBonusspinMaxGauge){
            bonusSpinPoint = bBonusspinMaxGauge;
        }

        float ranDist = 450;
        float targetPos = (float)(p_point - bonusSpinPoint) / (float)bBonusspinMaxGauge;
        jack.GetComponent<JBSlotJackMover>().setTargetPos(bonusSpinPoint, p_point);
        
        bonusSpinPoint = p_point;
    }

    /// <summary>
    /// Places the jack without the unchanged-value check, starting from 0 and going to p_point.
    /// </summary>
    public void setBonusSpinInitGage(byte p_point){
        Debug.LogWarning(" setBonusSpinInitGage  " + p_point);
        
        float ranDist = 450;
        float targetPos = (float)(p_point - bonusSpinPoint) / (float)bBonusspinMaxGauge;
        if(p_point == 0){
            jack.GetComponent<JBSlotJackMover>().setFirstPos(0, 0);
        }else {
            jack.GetComponent<JBSlotJackMover>().setFirstPos(0, p_point);
        }
        bonusSpinPoint = p_point;
        

    }

	public void showFreespinMode(){
		StartCoroutine(showFreespinModeInterval());
	}

	/// <summary>
	/// Sets isSpined during the 7.8 s sequence (1 s, 2.8 s, 4 s) and clears it just before spin()
	/// is called.
	/// </summary>
	IEnumerator showFreespinModeInterval(){
		yield return new WaitForSeconds(1f);

        slotManager.isSpined = true;
		slotManager.rillManager.changeRespinMode();
		yield return new WaitForSeconds(2.8f);
        showYouHaveFreeSpin(slotManager.bFreeSpin_Count);
        JBSlotManager.sndPlayer.playSound(23);
		yield return new WaitForSeconds(4f);
        setSpinBt(5);
        slotManager.isSpined = false;
        slotManager.spin();
	}


}
