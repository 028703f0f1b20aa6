/*
 * Runs the slot screen's UI: the bet tab, the auto-spin list, the spin buttons, the result popups
 * and the curtain transition between normal and free-spin play. Awake finds the scene's
 * BABSlotManager and BABRillManager. It wires the bet radio buttons to send "onSelectBetTap" to
 * the slot manager's object, and wires every lock item to call openVipPop here. The chosen bet is
 * betTabObjs.SelectedIndex into n64BetChip, and the total bet is that chip times a fixed 40 lines,
 * cached in tTotalbet. changeToUIMode runs a timed coroutine that hides the UI, plays the curtain,
 * swaps the backgrounds, then starts a free spin or resumes auto spin.
 */
using UnityEngine;
using System.Collections;

public class BABSlotObjManager : MonoBehaviour {
	// spinBts index of the idle spin button (BABSlotManager sets 0 when a spin may start)
	public enum eBtn
	{
		Spin = 0,
	}
	
	private BABSlotManager slotManager;
	private BABRillManager slotRillManager;
	public GameObject dummyForLoadObj;
	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	/// <summary>
	/// Backing field for socialTablePoint; the property's setter also refreshes
	/// socialTablePointTxt.
	/// </summary>
	long _socialTablePoint;
	
    public GameObject betBt;
	public long[] n64BetChip;
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;
	private long tTotalbet = 0;
	/// <summary>
	/// Filled by initToggleBts from the chip labels under bet0..bet3, then rewritten by
	/// setBetChips.
	/// </summary>
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	/// <summary>
	/// Set by setBetListLock to the last unlocked bet index; it holds 0 until that runs.
	/// </summary>
	private int maxBetIndex;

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
	/// <summary>
	/// Saved by AllUIHide and restored by AllUIShow; before any AllUIHide call they are
	/// Vector3.zero.
	/// </summary>
	private Vector3 firstBottomUIPos;
	private Vector3 firstSlotUIPos;
	private Vector3 firstUserUIPos;
	public GameObject tkuiBlock;
	public GameObject freeSpinOverBg;
	public Spine.Unity.SkeletonAnimation curtainAni;
	public GameObject[] mainBg;
    public tk2dClippedSprite socialGageBar;
    public Transform childrenTran;
    /// <summary>
    /// True for the whole of changeToUIModeInterval and cleared at its end.
    /// </summary>
    public bool isUIChanging = false;

    public GameObject pauseBt;

	void Awake()
	{
        pauseBt.SetActive(false);

		slotManager = FindObjectOfType<BABSlotManager>();
		slotRillManager = FindObjectOfType<BABRillManager>();

		// slotManager must already be found here, because initToggleBts reads
		// slotManager.gameObject.
		setSpinBt(0);
		initToggleBts();
		initVipLockBt(betTabObjs.transform.Find("bg"));
		initVipLockBt(autoSpinList.transform.Find("bg"));

		if (N_Utils.is4x3Resolution()){
		}
	}
	
	// Use this for initialization
	void Start () {
		Destroy(dummyForLoadObj, 1);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void initToggleBts(){
		for(int i=0; i<4; i++){
			tk2dUIItem uiItem;
			// Each bet tab is expected at betN/RadioBtn; a click sends onSelectBetTap to the slot
			// manager's object rather than to this one.
			uiItem = betTabObjs.transform.Find("bet"+i).Find ("RadioBtn").GetComponent<tk2dUIItem>();
			uiItem.sendMessageTarget = slotManager.gameObject;
			uiItem.SendMessageOnClickMethodName = "onSelectBetTap";

			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}


	long socialTablePoint{
		get{
			return _socialTablePoint;
		}
		set{
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}
	public void setSocialPoint(long p_n64TablePoint){
		socialTablePoint = p_n64TablePoint;
	}

	public void onClickBets(){
		BABSlotManager.sndPlayer.playSound(1);
		
		betBt.SetActive(false);
		betTabObjs.gameObject.SetActive(true);
		
		// Starts squashed to 0.1 on y and tweens to full scale in 0.2 seconds, so the tab unfolds
		// vertically.
		betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.EaseInStrong);

        PopupManager.Instance.showJackpotReGuide();
        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	public void onSelectBetTap(){
		BABSlotManager.sndPlayer.playSound(1);
		// Stores the picked chip as the default bet, which setBetChipCurrent then prefers over its
		// argument.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();

		closeBetTab();
		setLineBetLabels();

        PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	void initVipLockBt(Transform p_LockParent){
		
		// Passing true includes inactive children, so dimmed items are wired too.
		tk2dUIItem[] uiItems = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		
		foreach(tk2dUIItem uiItem in uiItems){
			uiItem.sendMessageTarget = this.gameObject;
			uiItem.SendMessageOnClickMethodName = "openVipPop";
		}
	}
	
	public void closeBetTab(){
		betTabObjs.gameObject.SetActive(false);
		betBt.SetActive(true);
	}
	public void closeTabs(){
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	public void setBetListLock(){
		for(int i=0; i<4; i++){
			// dwBetLimit[i] is the level a bet needs. For example, with limits {1,10,20,30} and
			// level 15, bet0 and bet1 show, bet2 and bet3 are dimmed, and maxBetIndex ends at 1.
			if(slotManager.slotOptionInfo.dwBetLimit[i]>GlobalData.g_bLevel){
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
                betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
            }else{
                betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
                betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);

				maxBetIndex = i;
			}
		}
	}

	public void setBetChipCurrent(uint p_betChip){
        // A saved default bet wins over the argument; with none saved, the argument becomes the
        // default.
        if(N_GData.instance.defaultBetMoney > 0){
            p_betChip = N_GData.instance.defaultBetMoney;
        }else{
            N_GData.instance.defaultBetMoney = p_betChip;
        }

		// If no chip equals the bet, SelectedIndex keeps its previous value.
		for(int i=0; i<4;i++){
			if(n64BetChip[i] == p_betChip){
				betTabObjs.SelectedIndex = i;
				break;
			}
		}
		
		//레벨 제한에 의한 베팅 보정 동그라미 부분
        int som = 1;
        // Finds the first index from 1 to 3 whose limit is above the level and steps back one.
        // With limits {0,5,10,20} and level 7, the loop breaks at 2 and som becomes 1, so a
        // selection of 3 is clamped to 1. If every limit is met, som ends at 3, and index 0's
        // limit is never checked.
        for (; som < 4; som++)
        {
            if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[som])
                break;
        }
        som--;

        if (betTabObjs.SelectedIndex > som)
            betTabObjs.SelectedIndex = som;

		setLineBetLabels();
	}

	public void setBetChips(long[] p_n64BetChip){
		for(int i=0; i<4;i++){
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		n64BetChip = p_n64BetChip;
		setLineBetLabels ();
	}

	/// <summary>
	/// -1 means the current selection's chip is used.
	/// </summary>
	public void setLineBetLabels(long p_betChip = -1){
        if(p_betChip == -1){
            p_betChip = getBetChip();
        }
		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// Total bet is chip × 40; for example, a 500 chip shows 20000.
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// getTotalBet returns only this cached value, so it changes only when this method runs.
		tTotalbet = p_betChip * getSelectedLine();
	}

	public long getTotalBet(){
		return tTotalbet;
	}

	public byte getSelectedLine(){
        //40개인 라인
		return 40;
	}
	
	public long getBetChip(){
		// SelectedIndex must lie within n64BetChip, which is four entries here.
		return n64BetChip[betTabObjs.SelectedIndex];
	}
	public long getMaxBetChip(){
		return n64BetChip[maxBetIndex];
	}

	/// <summary>
	/// Write-only; the byte is shown as a plain number.
	/// </summary>
	public byte freeSpinCnt{
		set{
			freeSpinCntTxt.text = value.ToString();
		}
	}

	public void setSpinBt(int p_index){
		Debug.Log ("setSpinBt " + p_index);
		// The index picks which spinBts entry is active: 0 is the idle spin button, and 5 is used
		// when entering free spins.
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void showPayTable(){
		BABSlotManager.sndPlayer.playSound(1);
		
		payTable.SetActive(true);
	}
	public void showSocialGuide(){
		BABSlotManager.sndPlayer.playSound(1);
		
		socialGuide.SetActive(true);
	}

	public void setAutoSpin(int p_onOff){
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	public void setAutoSpinListLabel(){
		// Rebuilt on each call from dwSpinCount, narrowing each value to int.
		autoSpinCnts = new int[4];

		for(int i=0; i<4; i++){
			autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			// Same rule as the bet locks: below dwSpinLimit[i], the item hides and its dim shows.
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
		N_MyAccountPop myAccountPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		// The account popup is opened with showType 2, and p_obj is handed over as its callback
		// object.
		myAccountPop.showType = 2;
		myAccountPop.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item){
		// A grandparent named "betList" means a bet lock, so dwBetLimit is read; any other parent
		// reads dwSpinLimit. The first digit from 1 to 3 found in the item name picks the limit,
		// so "betDim2" shows the level for index 2. Names with only 0 show nothing.
		if(item.transform.parent.parent.name == "betList"){
			for(int i=1; i<4; i++){
				if(item.name.Contains(""+i)){
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]),1);
					break;
				}
			}
		}else{
			for(int i=1; i<4; i++){
				if(item.name.Contains(""+i)){
                    PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1);
					break;
				}
			}
		}
	}

	public void showYouHaveFreeSpin(int p_cnt){
		BABSlotManager.sndPlayer.playSound(26);
		// A copy of the template shows the count and is destroyed after 3 seconds; the open tabs
		// and the bet button are hidden meanwhile.
		Transform newTran = (Transform)Instantiate(youHaveFreeSpinObj);
		newTran.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs();
		betBt.SetActive(false);
		
		Destroy(newTran.gameObject, 3);
	}

	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback){
		// Stops the background music before the result appears.
		BABSlotManager.sndPlayer.stopBGMContinue();

		freeSpinResult.gameObject.SetActive(true);
		// N_ObjAutoHide on the result object receives the callback.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBonusResult( long p_totalGain, ObjectCallBack p_callback){
		bonusResult.gameObject.SetActive(true);
		bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void AllUIHide(){
		// Calling this twice before AllUIShow would save positions that are already shifted.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;

		// Each panel slides 1350 units to the right over 1 second.
		float movePos = 1350;

		HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x+movePos, bottomUIObj.localPosition.y, bottomUIObj.localPosition.z)
		                        , 0, 1, Holoville.HOTween.EaseType.EaseInStrong);

		HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x+movePos, slotUIObj.localPosition.y, slotUIObj.localPosition.z)
		                        , 0, 1, Holoville.HOTween.EaseType.EaseInStrong);

		HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x+movePos, userUIObj.localPosition.y, userUIObj.localPosition.z)
		                        , 0, 1, Holoville.HOTween.EaseType.EaseInStrong);
	}
	public void AllUIShow(){
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0, 1, Holoville.HOTween.EaseType.EaseInStrong);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0, 1, Holoville.HOTween.EaseType.EaseInStrong);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0, 1, Holoville.HOTween.EaseType.EaseInStrong);
	}

	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0){
        // The caller returns at once; isUIChanging reports whether the sequence is still running.
        StartCoroutine(changeToUIModeInterval(p_isFreeSpin,p_freeSpinGet));
	}

    IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
    {
        isUIChanging = true;
        tkuiBlock.SetActive(true);
        // Scatters get 3 seconds on screen, with the paylines hidden, before the transition goes
        // on.
        if (slotRillManager.isShowScatter)
        {
            slotRillManager.hidePayLinePer();
            BABSlotManager.sndPlayer.playSound(17, 0);
            slotRillManager.showAllScatters();
            yield return new WaitForSeconds(3);
        }
        if (p_isFreeSpin)
        {
            showYouHaveFreeSpin(p_freeSpinGet);
            yield return new WaitForSeconds(2.5f);
        }
        // Timeline: UI slides out (1 s), curtain closes (2.2 s), the scene is swapped, curtain
        // opens (0.7 s). A free-spin entry with scatters waits 3 + 2.5 + 1 + 2.2 + 0.7 + 1 = 10.4
        // s before spinDirect.
        AllUIHide();
        yield return new WaitForSeconds(1);
        curtainAni.gameObject.SetActive(true);
        curtainAni.state.SetAnimation(0, "close", false);
        yield return new WaitForSeconds(2.2f);
        // freeSpinOverBg is shown only in free-spin mode; mainBg uses index 1 for free spin and 0
        // otherwise.
        freeSpinOverBg.SetActive(p_isFreeSpin);
        if (p_isFreeSpin)
        {
            slotRillManager.charCon.coupleMoveIn();

            //맥스빵과 카메오 셋팅
            BABSlotManager.sndPlayer.playBGM(12);
            BABSlotManager.sndPlayer.playSound(24, 0.1f);

            N_Utils.setObjActiveInArr(mainBg, 1);
        }
        else
        {
            slotRillManager.charCon.ranMoveIn();
            N_Utils.setObjActiveInArr(mainBg, 0);
        }
        curtainAni.state.SetAnimation(0, "open", false);
        yield return new WaitForSeconds(0.7f);
        curtainAni.gameObject.SetActive(false);
        AllUIShow();
        if (p_isFreeSpin)
        {
            // Shows spin button 5 and then starts the free spin directly after 1 second.
            setSpinBt(5);
            yield return new WaitForSeconds(1f);
            slotManager.spinDirect();
        }
        else
        {
            yield return new WaitForSeconds(1.1f);
            // Normal mode instead waits 1.1 seconds and lets checkAutoSpin decide whether to keep
            // spinning.
            slotManager.checkAutoSpin();
        }
        // The input block is lifted only after the last step.
        tkuiBlock.SetActive(false);
        isUIChanging = false;
    }

    public void childrenMoveDone()
    {
    }

	/// <summary>
	/// Reapplies both the bet locks and the auto-spin locks against the current
	/// GlobalData.g_bLevel.
	/// </summary>
	public void resetVipLock(){
		setBetListLock ();
		setAutoSpinListLabel ();
	}

    public void setPause()
    {
        // Toggles the global time scale: 0 becomes 1, and any other value becomes 0. Because
        // WaitForSeconds uses scaled time, pausing also freezes changeToUIModeInterval.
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
