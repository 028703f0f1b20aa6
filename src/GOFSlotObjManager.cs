/*
 * Runs the slot screen's UI: the bet chip tab, the bet and total-bet labels, spin and auto-spin
 * button states, level-based locks, result popups, and animated switches between base, free-spin
 * and re-spin layouts. Awake finds the scene's GOFSlotManager and GOFRillManager, routes the bet
 * toggles and lock overlays to handlers, and loads the popups from the bundle manager under the
 * popup camera. The bet state is the chip array, chosen by the toggle group's SelectedIndex and
 * multiplied by a fixed 40 lines into a cached total. Mode switches run as coroutines that hold
 * tkuiBlock and isUIChanging on, then return control to the slot manager so it can spin or check
 * auto-spin. AllUIHide and the free-spin switch record the start positions that AllUIShow and
 * FreespinEndUIShow later tween back to, so one of them must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GOFSlotObjManager : MonoBehaviour {

	/// <summary>
	/// Found in Awake. Its slotOptionInfo supplies the bet and auto-spin level limits, and it is
	/// the object that receives control back after each UI change.
	/// </summary>
	GOFSlotManager slotManager;
	GOFRillManager slotRillManager;

	public GameObject fiveOfAKindObj;

	#region Base UI Objs
	public Transform popCameraTran;

	// for lobby icon setting
	public GameObject nguiBlockObj;
	public GameObject dummyForLoadObj;

	// social info
	public N_SocialTimer socialTimer;

	public tk2dTextMesh socialTablePointTxt;
	/// <summary>
	/// Every assignment through the setter also reformats socialTablePointTxt, so the label always
	/// matches the stored value.
	/// </summary>
	long _socialTablePoint;
	long socialTablePoint{
		get { return _socialTablePoint;}
		set{
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

	public void setSocialPoint(long p_n64TablePoint){
		socialTablePoint = p_n64TablePoint;
	}

	// bets
	public GameObject betBt;				
	public byte[] bGauge;
	/// <summary>
	/// Holds one chip value per bet tab, with index i matching child "bet"+i. getBetChip,
	/// getMaxBetChip and findBetIndex all index into it, so it needs at least four entries.
	/// </summary>
	public long[] n64BetChip;
	
	public MS_SL90_MS_PAYTABLE paytableInfo;

	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;
	/// <summary>
	/// Cached by setLineBetLabels, and getTotalBet returns it unchanged. The value is stale until
	/// setLineBetLabels runs after a change of chip or selection.
	/// </summary>
	long tTotalbet;

	/// <summary>
	/// Set to the highest unlocked tab index by setBetListLock. It stays 0 until that method runs.
	/// </summary>
	int maxBetIndex
		= 0;

	

	public tk2dTextMesh freeSpinCntTxt;
	public tk2dTextMesh freeSpinCntFSTxt;
	public tk2dTextMesh reSpinCntTxt;
	public tk2dTextMesh reSpinCntFSTxt;
	
	public GameObject[] spinBts;
	public GameObject[] spinFSBts;

	/// <summary>
	/// Write-only property that sends the same count to the base-UI label and the free-spin-UI
	/// label.
	/// </summary>
	public byte freeSpinCnt
    {
        set
        {
            freeSpinCntTxt.text = value.ToString();
            freeSpinCntFSTxt.text = value.ToString();
        }
    }

    public byte reSpinCnt
    {
        set
        {
            reSpinCntTxt.text = value.ToString();
            reSpinCntFSTxt.text = value.ToString();
        }
    }


	public tk2dUIToggleButtonGroup betTabObjs;
	/// <summary>
	/// Filled by initToggleBts with one label per tab, bet0 to bet3. setBetChips writes the per-tab
	/// total bet into these labels.
	/// </summary>
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

	public GameObject payTable;
	public GameObject socialGuide;			// socialGuide
	public GameObject[] autoSpinBts;
	int _lastBetIndex;
	public int lastBetIndex {
		get {
			return _lastBetIndex;
		}
		set {
			_lastBetIndex = value;
		}
	}

	/// <summary>
	/// Rebuilt from slotOptionInfo.dwSpinCount each time setAutoSpinListLabel runs.
	/// </summary>
	public int[] autoSpinCnts;				// 5,10,15,20
	public Transform[] autoSpinListItems;
	public GameObject autoSpinList;

	public Transform youHaveFreeSpinObj;
	public Transform freeSpinResult;
	public Transform reSpinResult;
	public Transform bonusResult;
	public Transform youHaveReSpinObj;
	#endregion

	#region   Changeable UI Objs
	public Transform bottomUIObj;
	public Transform bottomFSUIObj;
	public Transform userLeftUIObj;
	public Transform userRightUIObj;
	/// <summary>
	/// Captured by AllUIHide and by changeToUIModeInterval. firstBottomFSUIPos is read from
	/// bottomUIObj, so the free-spin bar is later moved to where the base bar stood.
	/// </summary>
	private Vector3 firstBottomUIPos;
	private Vector3 firstBottomFSUIPos;
	private Vector3 firstUserLeftUIPos;
	private Vector3 firstUserRightUIPos;

	public Transform slotUIObj;
	private Vector3 firstSlotUIScale;

	public GameObject tkuiBlock;

	public GameObject freeSpinOverBg;

	public GameObject[] mainBg;

    public tk2dClippedSprite socialGageBar;

	#endregion

	/// <summary>
	/// True only while changeToUIModeInterval is running, from its first step to its last.
	/// </summary>
	public bool isUIChanging = false;

	public GameObject pauseBt;

	void Awake () {

		pauseBt.SetActive(false);
        slotManager = GameObject.FindObjectOfType<GOFSlotManager>();
        slotRillManager = GameObject.FindObjectOfType<GOFRillManager>();
		

		// Picks spin-button state 1 in both the base and the free-spin button arrays.
		// initToggleBts below needs slotManager to be found first.
		setSpinBt(1);
		initToggleBts();

		// Every tk2dUIItem under the bet tab's and the auto-spin list's bg, inactive ones
		// included, is routed to openVipPop.
		initVipLockBt(betTabObjs.transform.Find("bg"));
		initVipLockBt(autoSpinList.transform.Find("bg"));

		// Each loaded popup is parented to popCameraTran with its own local z offset: 10.5, 120,
		// 115, 110 and back 200. The NGUI blocker on each popup is given nguiBlockObj.
		socialGuide = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialGuide");
		socialGuide.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		socialGuide.transform.parent = popCameraTran;
		socialGuide.transform.localPosition = Vector3.forward * 10.5f;
		
		freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		freeSpinResult.parent = popCameraTran;
		freeSpinResult.localPosition = Vector3.forward*120;

		reSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/reSpinResult").transform;
		reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		reSpinResult.parent = popCameraTran;
		reSpinResult.localPosition = Vector3.forward*115;

		bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
		bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		bonusResult.parent = popCameraTran;
		bonusResult.localPosition = Vector3.forward*110;
		// The bonus popup starts hidden, and showBonusResult reactivates it.
		bonusResult.gameObject.SetActive(false);


		fiveOfAKindObj = AndroidManager.Instance.bundleManager.Load("slotgamepopup/5OfAKind");
		fiveOfAKindObj.transform.parent = popCameraTran;
		fiveOfAKindObj.transform.localPosition = Vector3.back*200;
	}

	void Start(){
		// Destroys the object after a one-second delay.
		Destroy(dummyForLoadObj, 1);

		// 5 of a kind
		fiveOfAKindObj.transform.GetComponent<N_SoundPlayer>().soundClips[0] = GOFSlotManager.sndPlayer.soundClips[29];
	}

	void Update () {
    }
		
	

	/// <summary>
	/// Opens the bet tab squashed to 0.1 height and tweens it to full scale, timing arguments 0 and
	/// 0.2. The jackpot guide is then pointed at the selected tab.
	/// </summary>
	public void onClickBets(){
		GOFSlotManager.sndPlayer.playSound(2);
		betBt.SetActive(false);
		betTabObjs.gameObject.SetActive(true);

		betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.AnimationCurve);
		
		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	/// <summary>
	/// Stores the chosen chip as the default bet, cast to uint. setBetChipCurrent prefers that
	/// stored value over its argument the next time it runs.
	/// </summary>
	public void onSelectBetTap() {

		GOFSlotManager.sndPlayer.playSound(2);

		N_GData.instance.defaultBetMoney = (uint) getBetChip();

		betBt.SetActive(true);
		closeBetTab();

		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels();

		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	/// <summary>
	/// Expects children bet0 to bet3, each with RadioBtn/Graphics/chip. If any of them is missing,
	/// a Find returns null and the following call throws.
	/// </summary>
	void initToggleBts(){

		for (int i = 0; i < 4; i++) {
			tk2dUIItem item = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = slotManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	void initVipLockBt(Transform p_LockParent){
		tk2dUIItem[] items =  p_LockParent.GetComponentsInChildren<tk2dUIItem> (true);
		foreach (var item in items) {
			item.sendMessageTarget = gameObject;
			item.SendMessageOnClickMethodName = "openVipPop";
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

	/// <summary>
	/// Tab i is hidden and its dim overlay shown when dwBetLimit[i] exceeds the player level.
	/// Example: limits {0,5,10,20} with level 12 show tabs 0 to 2 and leave maxBetIndex at 2. If no
	/// tab is unlocked, maxBetIndex keeps its previous value.
	/// </summary>
	public void setBetListLock(){
		for (int i = 0; i < 4; i++) {
			if(slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel){
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			}else{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
				maxBetIndex = i;
			}
		}
	}

	/// <summary>
	/// A saved default bet wins over the argument, and otherwise the argument becomes the saved
	/// default. If no chip matches, SelectedIndex stays unchanged.
	/// </summary>
	public void setBetChipCurrent(uint p_betChip){
		
		if( N_GData.instance.defaultBetMoney > 0){
			p_betChip = N_GData.instance.defaultBetMoney;
		}else{
			N_GData.instance.defaultBetMoney = p_betChip;
		}
		
		for (int i = 0; i < 4; i++) {
			if(n64BetChip[i] == p_betChip){
				betTabObjs.SelectedIndex = i;
				break;
			}
		}


		// Scans from index 1 and stops at the first locked tab, treating index 0 as always open.
		// Example: limits {0,5,10,20} with level 7 give maxEnableBet 1, so a selection of 3 is
		// clamped to 1.
		int maxEnableBet = 0;
		for(var i=1; i<4; i++){
			if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[i]){
				break;
			}else{
				maxEnableBet = i;
			}
		}

		if(betTabObjs.SelectedIndex > maxEnableBet){
			betTabObjs.SelectedIndex = maxEnableBet;
		}

		lastBetIndex = betTabObjs.SelectedIndex;
		
		setLineBetLabels();
	}

	/// <summary>
	/// Each tab label shows chip × 40, the total bet for that tab. The array reference itself is
	/// kept, so later changes to the caller's array show up here.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip){

		for (int i = 0; i < 4; i++) {
			Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i] * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}

		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}

	/// <summary>
	/// -1 means use the currently selected chip. Example: chip 500 gives 500 on the chip label and
	/// 20000 on the total label, which is also cached in tTotalbet.
	/// </summary>
	public void setLineBetLabels(long p_betChip = -1){
		if(p_betChip == -1){
			p_betChip = getBetChip();
		}
		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = p_betChip * getSelectedLine();
	}

	public long getTotalBet(){
		return tTotalbet;
	}

	/// <summary>
	/// The line count is fixed at 40 and feeds every total-bet calculation.
	/// </summary>
	public byte getSelectedLine(){
		return 40;
	}

	public long getBetChip(){
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip(){
		return n64BetChip[maxBetIndex];
	}

	/// <summary>
	/// Returns 0 when nothing matches, which cannot be told apart from a match at index 0.
	/// </summary>
	public int findBetIndex(long p_betChip){
		for(int i=0; i < n64BetChip.Length ; i++){
			if(n64BetChip[i] == p_betChip){
				return i;
			}
		}
		return 0 ;
	}

	public void setSpinBt(int p_index){
		Debug.Log("setSpinBt " + p_index);
        N_Utils.setObjActiveInArr(spinBts, p_index);
        N_Utils.setObjActiveInArr(spinFSBts, p_index);
	}

	public void showPayTable(){

		GOFSlotManager.sndPlayer.playSound(2);
		
		payTable.SetActive(true);
	}
	
	public void showSocialGuide(){

		GOFSlotManager.sndPlayer.playSound(2);

		socialGuide.SetActive(true);
	}

	public void setAutoSpin(int p_onOff){
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	/// <summary>
	/// Uses the same pattern as setBetListLock, but for auto-spin counts and dwSpinLimit. Item i is
	/// hidden and betDim i shown when the level is below the limit.
	/// </summary>
	public void setAutoSpinListLabel(){
		// autolist label set.
		autoSpinCnts = new int[4]; 

		for (int i =0; i< 4; i++) {
			autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i]){
				autoSpinListItems[i].gameObject.SetActive(false);
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			}else{
				autoSpinListItems[i].gameObject.SetActive(true);
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// showType 2 and the optional callback object are handed to the account popup.
	/// </summary>
	public void showVipPop(GameObject p_obj = null){
		N_MyAccountPop pop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		pop.showType = 2;
		pop.callbackObj = p_obj;
	}

	/// <summary>
	/// The grandparent's name "betList" selects bet limits, and anything else selects spin limits.
	/// The first of 1 to 3 found in the item's name picks the index, so "betDim2" toasts limit[2].
	/// Names that contain none of these show nothing.
	/// </summary>
	public void openVipPop(tk2dUIItem item){
		
		if(item.transform.parent.parent.name == "betList"){
			for (int i = 1; i < 4; i++) {
				if(item.name.Contains(""+i)){
					PopupManager.Instance.showToastMsg(
						string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]),1.0f, 1000);
					break;
				}
			}
		}else{
			for (int i = 1; i < 4; i++) {
				if(item.name.Contains(""+i)){
					PopupManager.Instance.showToastMsg(
						string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]),1.0f, 1000);
					break;
				}
			}
		}
	}


	/// <summary>
	/// The popup copy is destroyed after 3 seconds. Open tabs are closed and the bet button stays
	/// hidden.
	/// </summary>
	public void showYouHaveFreeSpin(int p_cnt){

		GOFSlotManager.sndPlayer.playSound(0);
		Transform o = (Transform) Instantiate(youHaveFreeSpinObj);
		o.Find("txt").Find ("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs();
		betBt.SetActive(false);


		Destroy(o.gameObject, 3);
	}

	/// <summary>
	/// The callback goes to the popup's N_ObjAutoHide component.
	/// </summary>
	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback){
		GOFSlotManager.sndPlayer.playSound(6);

		freeSpinResult.gameObject.SetActive(true);
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showReSpinResult(byte p_reSpinCnt , long p_totalGain, ObjectCallBack p_callback){
		
		GOFSlotManager.sndPlayer.stopBGM();
		
		reSpinResult.gameObject.SetActive(true);
		
		reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}
	
	/// <summary>
	/// A free-spin count above 0 takes priority over the total win, and each is moved to the top
	/// slot when shown. When both are 0, the popup shows with whatever child visibility the
	/// previous call left.
	/// </summary>
	public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback){
		bonusResult.gameObject.SetActive(true);

		bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		
		
		if(p_freeSpinCnt > 0){
			bonusResult.Find("sprFreeSpins").localPosition = new Vector3(0, 97.2f, -0.001f);
			bonusResult.Find("freespinCnt").localPosition = new Vector3(0, -3.1f, -0.001f);
			
			bonusResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
			bonusResult.Find("sprFreeSpins").gameObject.SetActive(true);
			bonusResult.Find("freespinCnt").gameObject.SetActive(true);
			bonusResult.Find("sprTotalWin").gameObject.SetActive(false);
			bonusResult.Find("totalWinTxt").gameObject.SetActive(false);
		}else if(p_totalGain > 0){
			bonusResult.Find("sprTotalWin").localPosition = new Vector3(0, 97.2f, -0.001f);
			bonusResult.Find("totalWinTxt").localPosition = new Vector3(0, -3.1f, -0.001f);
			
			bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			
			bonusResult.Find("sprFreeSpins").gameObject.SetActive(false);
			bonusResult.Find("freespinCnt").gameObject.SetActive(false);
			bonusResult.Find("sprTotalWin").gameObject.SetActive(true);
			bonusResult.Find("totalWinTxt").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Records the start positions and scale before any tween moves them. Both side bars slide 350
	/// outward, the bottom bar drops 350, and the reels scale to 1.1, all with timing arguments 1.8
	/// and 0.6.
	/// </summary>
	public void AllUIHide() {
		firstBottomUIPos = bottomUIObj.localPosition;
		firstBottomFSUIPos = bottomUIObj.localPosition;
		firstUserLeftUIPos = userLeftUIObj.localPosition;
		firstUserRightUIPos = userRightUIObj.localPosition;
		firstSlotUIScale = slotUIObj.localScale;
		float moveDis = 350;
		
		slotManager.BonusGameRewardInfo();

		HotweenAnimation.MoveTo (bottomUIObj, new Vector3 (bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - (moveDis), bottomUIObj.localPosition.z), 1.8f, 0.6f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo (userLeftUIObj, new Vector3 (userLeftUIObj.localPosition.x - moveDis, userLeftUIObj.localPosition.y, userLeftUIObj.localPosition.z), 1.8f, 0.6f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo (userRightUIObj, new Vector3 (userRightUIObj.localPosition.x + moveDis, userRightUIObj.localPosition.y, userRightUIObj.localPosition.z), 1.8f, 0.6f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.ScaleTo (slotUIObj, new Vector3 (1.1f, 1.1f, 1), 1.8f, 0.6f, Holoville.HOTween.EaseType.Linear);

		StartCoroutine("HideTopUI");
	}

	/// <summary>
	/// Tweens back to the saved values. If no save has happened yet, those Vector3 fields are still
	/// zero, and the objects would move to the origin.
	/// </summary>
	public void AllUIShow(bool bfreespinCheck) {
		HotweenAnimation.ScaleTo (slotUIObj, firstSlotUIScale, 1f, 0.6f, Holoville.HOTween.EaseType.Linear);

		HotweenAnimation.MoveTo (userLeftUIObj, firstUserLeftUIPos, 1f, 0.6f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo (userRightUIObj, firstUserRightUIPos, 1f, 0.6f, Holoville.HOTween.EaseType.Linear);
		if(bfreespinCheck)
			HotweenAnimation.MoveTo (bottomFSUIObj, firstBottomFSUIPos, 1f, 0.6f, Holoville.HOTween.EaseType.Linear);
		else
			HotweenAnimation.MoveTo (bottomUIObj, firstBottomUIPos, 1f, 0.6f, Holoville.HOTween.EaseType.Linear);
	}
	
	/// <summary>
	/// Drops the free-spin bar 350 and returns the base bar to its saved position.
	/// </summary>
	public void FreespinEndUIShow() {
		HotweenAnimation.MoveTo (bottomFSUIObj, new Vector3 (bottomFSUIObj.localPosition.x, bottomFSUIObj.localPosition.y  - 350, bottomFSUIObj.localPosition.z), 0, 0.6f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo (bottomUIObj, firstBottomUIPos, 1f, 0.6f, Holoville.HOTween.EaseType.Linear);

	}

	#region Change To Base/Freespin UI Objs
	/// <summary>
	/// Calls onHideTopUI after 1 second, then starts BGM 5 after another 1.8 seconds.
	/// </summary>
	IEnumerator HideTopUI(){
		yield return new WaitForSeconds(1.0f);
		slotManager.onHideTopUI();
		yield return new WaitForSeconds(1.8f);
		GOFSlotManager.sndPlayer.playBGM(5);
	}


	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0) {
		StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	public void showRespinMode(byte bReSpin_Count)
	{
		StartCoroutine(showRespinModeInterval(bReSpin_Count));
	}

	/// <summary>
	/// isSpined stays true across the 5-second and 3.1-second waits and is cleared just before
	/// spin() is called. Spin-button state 6 is set after the re-spin popup.
	/// </summary>
	IEnumerator showRespinModeInterval(byte bReSpin_Count)
	{
		slotManager.isSpined = true;
		GOFSlotManager.sndPlayer.stopBGM();
		slotManager.rillManager.changeRespinMode();
		yield return new WaitForSeconds(5.0f);

		showYouHaveReSpin(bReSpin_Count);
		yield return new WaitForSeconds(3.1f);
		setSpinBt(6);
		slotManager.isSpined = false;
		slotManager.spin();
	}

	/// <summary>
	/// On the free-spin path with no bonus game, the base bar slides 350 down and the free-spin bar
	/// moves to the base bar's old spot. Before spinDirect runs there are waits of 2, 2.5 and 0.5
	/// seconds, 5 seconds in total. The base path resets the counters and calls checkAutoSpin
	/// without waiting.
	/// </summary>
	IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0) {
		isUIChanging = true;

		tkuiBlock.SetActive(true);


		if(p_isFreeSpin ){

			if(!slotManager.bPlayBonusGame)
			{

				float moveDis = 350;

				firstBottomUIPos = bottomUIObj.localPosition;
				firstBottomFSUIPos = bottomUIObj.localPosition;
				
				// The saved positions are captured before this tween, so AllUIShow and
				// FreespinEndUIShow can restore them.
				HotweenAnimation.MoveTo (bottomUIObj, new Vector3 (bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - (moveDis), bottomUIObj.localPosition.z), 0.0f, 1f, Holoville.HOTween.EaseType.Linear);
				
				HotweenAnimation.MoveTo (bottomFSUIObj, firstBottomFSUIPos, 1f, 1f, Holoville.HOTween.EaseType.Linear);

				yield return new WaitForSeconds(2.0f);
			}
			showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds( 2.5f );
		}
		

		if( p_isFreeSpin ){//freespin ui
			setSpinBt(5);

			slotManager.totalWinchipUpdater.gameObject.SetActive(true); 
			slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);
			slotManager.FStotalWinchipUpdater.setLabelLongWithOrigin(0);
			slotManager.FSwinchipUpdater.setLabelLongWithOrigin(0);

			yield return new WaitForSeconds(0.5f);

			slotManager.spinDirect();


		}else{ // base ui
			slotManager.winchipUpdater.gameObject.SetActive(true); 
			slotManager.winchipUpdater.setLabelLongWithOrigin(0);
			slotManager.FStotalWinchipUpdater.setLabelLongWithOrigin(0);
			slotManager.FSwinchipUpdater.setLabelLongWithOrigin(0);

			slotManager.checkAutoSpin();
		}

		// The input block and isUIChanging are cleared only after every wait on either path has
		// finished.
		tkuiBlock.SetActive(false);

		isUIChanging = false;
	}
	#endregion

	public void childrenMoveDone(){

	}

	/// <summary>
	/// Reapplies both the bet and the auto-spin locks against the current GlobalData.g_bLevel.
	/// </summary>
	public void resetVipLock(){
		setBetListLock();
		setAutoSpinListLabel();
	}

	public void showYouHaveReSpin(int p_cnt){
		GOFSlotManager.sndPlayer.playSound(0);
		Transform o = (Transform) Instantiate(youHaveReSpinObj);
		o.Find("txt").Find ("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs();
		betBt.SetActive(false);

		Destroy(o.gameObject, 3);
	}

	/// <summary>
	/// Random.Range with int bounds excludes its max, so results lie in 1 to 6 and differ from
	/// p_preNum. A p_preNum outside 1 to 6 returns the first draw.
	/// </summary>
	int getRanNumNotSame(int p_preNum){
		int ranResult = UnityEngine.Random.Range(1,7);
		while(ranResult == p_preNum){
			ranResult = UnityEngine.Random.Range(1,7);
		}
		return ranResult;
	}

	/// <summary>
	/// Toggles between 0 and 1, and any other scale goes to 0. At scale 0, WaitForSeconds in the
	/// coroutines above also stalls.
	/// </summary>
	public void setPause(){
		if(Time.timeScale == 0.0f){
			Time.timeScale = 1.0f;
		}else{
			Time.timeScale = 0.0f;
		}
	}

}
