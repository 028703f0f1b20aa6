/*
 * Drives the slot game's on-screen controls: the bet chip picker, the auto-spin list, level locks,
 * the free-spin and re-spin popups, the jackpot labels and the tweens that slide the whole UI away
 * and back. Awake finds the SeaStoryManager and SeaStoryRillmanager, wires button clicks by
 * SendMessage and loads the two result popups, so it must run before the bet and lock methods that
 * read slotManager. The selected toggle index of betTabObjs is the shared state. getBetChip, the
 * line-bet labels, the cached total bet and the jackpot shares are all derived from it and from
 * n64BetChip. Mode changes run as coroutines that keep tkuiBlock active and isUIChanging true
 * until they finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
public class SeaStoryObjManager : MonoBehaviour {

	SeaStoryManager slotManager = null;
	SeaStoryRillmanager slotRillManager = null;

	public Transform popCameraTran = null;
	public GameObject nguiBlockObj = null;
	public GameObject dummyForLoadObj = null;
	public GameObject betBt = null;
	// Use this for initialization
	void Awake () {
		pauseBt.SetActive( false );
		// slotManager must be set here, before initToggleBts hands its GameObject to each radio
		// button as the click target.
		slotManager = FindObjectOfType<SeaStoryManager> ();
		slotRillManager = FindObjectOfType<SeaStoryRillmanager> ();
		setSpinBt (0);
		initToggleBts ();
		initVipLockBt (betTabObjs.transform.Find ("bg"));
		initVipLockBt (autoSpinList.transform.Find ("bg"));
		if( N_Utils.is4x3Resolution () ){
			
		}
		// Both result popups are loaded once and parented under the popup camera at different
		// forward depths, 120 and 115. Their blockers share nguiBlockObj.
		freeSpinResult = AndroidManager.Instance.bundleManager.Load( "slotgamepopup/freeSpinResult").transform;
		freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		freeSpinResult.parent = popCameraTran;
		freeSpinResult.localPosition = Vector3.forward * 120;
		
		reSpinResult = AndroidManager.Instance.bundleManager.Load( "slotgamepopup/reulstPop").transform;
		reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		reSpinResult.parent = popCameraTran;
		reSpinResult.localPosition = Vector3.forward * 115;
	}

	void Start(){
		// The loading placeholder is destroyed one second after Start.
		Destroy (dummyForLoadObj, 1);
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	private void initToggleBts(){
		// Four bet slots, "bet0" to "bet3", are expected. Each radio button's click is sent as
		// "onSelectBetTap" to the slot manager's object, and its chip label is cached for
		// setBetChips.
		for (int i = 0; i < 4; i++) {
			tk2dUIItem temp = betTabObjs.transform.Find ("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			temp.sendMessageTarget = slotManager.gameObject;
			temp.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find ("bet"+i).Find("RadioBtn").Find ("Graphics").Find ("chip").GetComponent<tk2dTextMesh>();
		}
	}
	public void onClickBets(){
		SeaStoryManager.sndPlayer.playSound(1);
		betBt.SetActive(false);
		betTabObjs.gameObject.SetActive (true);
		// The tab opens by growing from a tenth of its height to full size over 0.2 s, with an
		// overshooting ease.
		betTabObjs.transform.localScale = new Vector3 (1, 0.1f, 1);
		HotweenAnimation.ScaleTo (betTabObjs.transform, Vector3.one, 0.0f, 0.2f, EaseType.EaseOutBack,null);
		PopupManager.Instance.showJackpotReGuide ();
	}
	
	public void onSelectBetTap(){
		SeaStoryManager.sndPlayer.playSound(1);
		// The chosen chip is narrowed to uint and stored as the default bet, which
		// setBetChipCurrent prefers over its argument next time.
		N_GData.instance.defaultBetMoney = (uint)getBetChip ();
		betBt.SetActive(true);
		closeBetTab ();
		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels(-1);
		// The jackpot labels are redrawn at once, since each share scales with the selected chip.
		setJackpotTxt (jackPotPrice, true);
	}
	
	void initVipLockBt( Transform p_LockParent ){

		// The true argument includes inactive children, so lock buttons that are hidden at the
		// moment are wired too. Every click goes to openVipPop on this object.
		tk2dUIItem[] lockBts = p_LockParent.GetComponentsInChildren<tk2dUIItem> (true);
		foreach (var item in lockBts) {
			item.sendMessageTarget = gameObject;
			item.SendMessageOnClickMethodName = "openVipPop";
		}
	}
	public void closeBetTab(){
		betTabObjs.gameObject.SetActive (false);
		betBt.SetActive(true);
	}
	
	public void closeTabs () {
		betTabObjs.gameObject.SetActive (false);
		autoSpinList.SetActive (false);
	}

	public void setBetListLock(){
		for (int i = 0; i < 4; i++) {
			// A slot is locked when its required level exceeds the player's level: its chip is
			// hidden and its dim overlay shown.
			if( slotManager.slotOptionInfo.dwBetLimit[ i ] > GlobalData.g_bLevel ){
				betTabObjs.transform.Find ("bet"+i).gameObject.SetActive( false );
				betTabObjs.transform.Find ("bg").Find("betDim" + i ).gameObject.SetActive( true );
			}else{
				betTabObjs.transform.Find ("bet"+i).gameObject.SetActive( true );
				betTabObjs.transform.Find ("bg").Find("betDim" + i ).gameObject.SetActive( false );
				// The loop runs upward, so maxBetIndex ends as the highest unlocked slot. If no
				// slot is unlocked, it keeps its old value.
				maxBetIndex = i;
			}
		}
	}
	
	public tk2dUIToggleButtonGroup betTabObjs = null;
	public long[] n64BetChip = null;
	public MS_SL79_MS_PAYTALBE paytableInfo = null;
	public byte[] bGauge = null;
	public tk2dTextMesh betChipLabel = null;
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	public tk2dTextMesh totalbet = null;
	long tTotalbet = 0;
	int maxBetIndex = 0;
	
	public tk2dTextMesh freeSpinCntTxt = null;
	public tk2dTextMesh reSpinCntTxt = null;
	public GameObject[] spinBts = null;
	/// <summary>
	/// Write-only: setting the count just redraws the label.
	/// </summary>
	public byte freeSpinCnt{
		set{
			freeSpinCntTxt.text = value.ToString();
		}
	}
	
	public byte reSpinCnt{
		set{
			reSpinCntTxt.text = value.ToString();
		}
	}
	
	public void setBetChipCurrent( uint p_betChip ){
		// A stored default wins over the argument. Only when none is stored (zero) does the
		// argument become the default.
		if (N_GData.instance.defaultBetMoney > 0) {
			p_betChip = N_GData.instance.defaultBetMoney;
		} else {
			N_GData.instance.defaultBetMoney = p_betChip;
		}
		for (int i = 0; i < 4; i++) {
			// If no chip equals the bet, the current selection is left as it was.
			if ( n64BetChip[i] == p_betChip ){
				
				betTabObjs.SelectedIndex = i;
				break;
			}
		}
		// Finds the highest slot the level allows, starting at slot 1, so slot 0 is never treated
		// as locked here. Example: with limits 0, 5, 10, 20 and level 7, the loop stops at l = 2,
		// l-- gives 1, and a selection of 3 is clamped to 1. If no limit stops the loop, l ends at
		// 4 and becomes 3.
		int l = 1;
		for (; l < 4; l++) {
			if( GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[ l ] ){
				break;
			}
		}
		l--;
		if (betTabObjs.SelectedIndex > l) {
			betTabObjs.SelectedIndex = l;
		}
		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels (-1);
	}
	
	public void setBetChips( long[] p_n64BetChip ){
		for (int i = 0; i < 4; i++) {
			Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
			chipLabels[i].text = GameManager.Instance.ToStringMoney (p_n64BetChip [i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		// The array is stored before setLineBetLabels runs, so the bet labels use the new chips.
		n64BetChip = p_n64BetChip;
		setLineBetLabels (-1);
	}
	
	public void setLineBetLabels ( long p_betChip = -1 ) {
		// -1 is the marker for "use the selected chip". The total bet is the chip times the fixed
		// 50 lines; for example, a 200 chip gives 10,000. That total is cached in tTotalbet for
		// getTotalBet.
		if (p_betChip == -1) {
			p_betChip = getBetChip();
		}
		betChipLabel.text = GameManager.Instance.ToStringMoney (p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney (p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = p_betChip * getSelectedLine ();
	}

	public long getTotalBet(){
		return tTotalbet;
	}

	public byte getSelectedLine(){
		return 50;
	}

	public long getBetChip(){
		return n64BetChip [betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip(){
		// Unlike getMaxBet, this honours level locks through the index set by setBetListLock.
		return n64BetChip [maxBetIndex];
	}

	public int findBetIndex( long p_betChip ){
		for (int i = 0; i < n64BetChip.Length; i++) {
			if( n64BetChip[i] == p_betChip ){
				return i;
			}
		}
		// A chip that is not found also yields 0, the same result as a match in the first slot.
		return 0;
	}

	public void setSpinBt( int p_index ){
		Debug.Log ("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr (spinBts, p_index);
	}
	public GameObject payTable = null;
	public void showPayTable(){
		SeaStoryManager.sndPlayer.playSound(1);
		payTable.SetActive (true);
	}

	public GameObject[] autoSpinBts = null;
	public int[] autoSpinCnts = null;
	public Transform[] autoSpinListItems = null;

	public void setAutoSpin( int p_onOff ){
		N_Utils.setObjActiveInArr (autoSpinBts, p_onOff);
	}

	public GameObject autoSpinList = null;

	public void setAutoSpinListLabel(){
		// Counts are rebuilt from the slot option info on each call. An entry whose spin level
		// limit is above the player's level is hidden and its dim shown, mirroring setBetListLock.
		autoSpinCnts = new int[4];
		for (int i = 0; i < 4; i++) {
			autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			if( GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[ i ] ){
				autoSpinListItems[i].gameObject.SetActive( false );
				autoSpinList.transform.Find ("bg").Find("betDim" + i ).gameObject.SetActive( true );
			}else{
				autoSpinListItems[i].gameObject.SetActive( true );
				autoSpinList.transform.Find ("bg").Find("betDim" + i ).gameObject.SetActive( false );
			}
		}
	}
	
	public Transform youHaveFreeSpinObj = null;

	public void showVipPop( GameObject p_obj = null ){
		N_MyAccountPop pop = PopupManager.Instance.showAccount ().GetComponent<N_MyAccountPop> ();
		pop.showType = 2;
		pop.callbackObj = p_obj;
	}

	public void openVipPop( tk2dUIItem item ){
		// The grandparent's name tells a bet-list lock from an auto-spin lock and so picks which
		// limit table fills the toast. The button name is searched for the digits 1 to 3, and the
		// first one found picks the limit; a name with none of them shows no toast.
		if (item.transform.parent.parent.name == "betList") {
			for (int i = 1; i < 4; i++) {
				if( item.name.Contains( "" + i )){
					PopupManager.Instance.showToastMsg( string.Format( StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[ i ] ), 1, 1000);
					break;
				}
			}
		} else {
			for (int i = 1; i < 4; i++) {
				if( item.name.Contains( "" + i )){
					PopupManager.Instance.showToastMsg( string.Format( StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[ i ] ), 1, 1000);
					break;
				}
			}
		}
	}

	public void showYouHaveFreeSpin( int p_cnt ){
		SeaStoryManager.sndPlayer.playSound(18);
		// A fresh copy is shown on each call and destroys itself after 3 s. Open tabs and the bet
		// button are hidden meanwhile.
		Transform obj = Instantiate (youHaveFreeSpinObj) as Transform;
		obj.Find ("txt").Find ("cnt").GetComponent<tk2dTextMesh> ().text = p_cnt + "";
		closeTabs ();
		betBt.SetActive (false);
		Destroy (obj.gameObject, 3);
	}
	
	public Transform freeSpinResult = null;
	public Transform reSpinResult = null;
	
	public void showFreeSpinResult ( byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback ) {
		SeaStoryManager.sndPlayer.stopBGMContinue();
		freeSpinResult.gameObject.SetActive(true);
		// The caller's callback is handed to the popup's N_ObjAutoHide.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find ("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find ("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney( p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
	}

	public void showReSpinResult ( byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback ) {
		SeaStoryManager.sndPlayer.stopBGMContinue();
		reSpinResult.gameObject.SetActive(true);
		reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		reSpinResult.Find ("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney( p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
	}
	
#region UI Intervals
	public Transform bottomUIObj = null;
	public Transform slotUIObj = null;
	public Transform userUIObj = null;
	public Transform mainBgObj = null;
	public Transform charConTran = null;
	private Vector3 firstBottomUIPos = Vector3.zero;
	private Vector3 firstSlotUIPos = Vector3.zero;
	private Vector3 firstUserUIPos = Vector3.zero;
	private Vector3 firstMainBgPos = Vector3.zero;
	private Vector3 firstCharPos = Vector3.zero;
	
	public void AllUIHide(bool p_isNoAni){
		// Current positions are saved first so AllUIShow can tween back to them. A second call
		// before AllUIShow would save the already moved positions instead.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
		firstCharPos = charConTran.localPosition;
		// timeInter is used as a distance of 1350 local units: the bottom bar moves down by it,
		// the slot and user panels move right, and the character moves left.
		float timeInter = 1350;
		if (p_isNoAni) {
			bottomUIObj.localPosition = new Vector3( bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - timeInter, bottomUIObj.localPosition.z );
			slotUIObj.localPosition = new Vector3( slotUIObj.localPosition.x + timeInter , slotUIObj.localPosition.y, slotUIObj.localPosition.z );
			userUIObj.localPosition = new Vector3( userUIObj.localPosition.x+ timeInter, userUIObj.localPosition.y, userUIObj.localPosition.z);
			// The character target is built from userUIObj's saved position, not charConTran's, as in the animated branch.
			charConTran.localPosition = new Vector3( firstUserUIPos.x - timeInter, firstUserUIPos.y, firstUserUIPos.z);
		} else {
			HotweenAnimation.MoveTo (bottomUIObj, new Vector3( bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - timeInter, bottomUIObj.localPosition.z), 0, 1, EaseType.EaseOutCubic);
			HotweenAnimation.MoveTo (slotUIObj, new Vector3( slotUIObj.localPosition.x + timeInter , slotUIObj.localPosition.y, slotUIObj.localPosition.z ), 0, 1, EaseType.EaseOutCubic);
			HotweenAnimation.MoveTo (userUIObj, new Vector3( userUIObj.localPosition.x+ timeInter, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 1, EaseType.EaseOutCubic);
			HotweenAnimation.MoveTo (charConTran, new Vector3( userUIObj.localPosition.x - timeInter, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 1, EaseType.EaseOutCubic);
		}
	}
	
	public void AllUIShow(){
		HotweenAnimation.MoveTo (bottomUIObj, firstBottomUIPos, 0, 1, EaseType.EaseOutCubic);
		HotweenAnimation.MoveTo (slotUIObj, firstSlotUIPos, 0, 1, EaseType.EaseOutCubic);
		HotweenAnimation.MoveTo (userUIObj, firstUserUIPos, 0, 1, EaseType.EaseOutCubic);
		HotweenAnimation.MoveTo (charConTran, firstCharPos, 0, 1, EaseType.EaseOutCubic);

	}
#endregion

	public void changeToUIMode( bool p_isFreeSpin, int p_freeSpinGet = 0){
		StartCoroutine (changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}
	public GameObject tkuiBlock = null;
	public GameObject freeSpinOverBg = null;
	public GameObject[] mainBg = null;
	public Spine.Unity.SkeletonAnimation[] rillBubbles = null;
	public bool isUIChanging = false;
	public GameObject pauseBt = null;
	public void showRespinMode(){
		StartCoroutine (showRespinModeInterval());
	}
	private IEnumerator showRespinModeInterval(){
		// Sequence: switch the reels to respin mode, show game text 0 for one second, show spin
		// button 6 after 2 s, then start the spin 1 s later.
		slotManager.rillManager.changeRespinMode ();
		showGameTxt (0, 1);
		yield return new WaitForSeconds (2);
		setSpinBt (6);
		yield return new WaitForSeconds (1f);
		slotManager.spin ();
	}
	private IEnumerator initBubbles(){
		// The entries of ranArr are used as indices, so the bubbles start in that order, each
		// after a random wait of 0.1 to 0.5 s.
		int[] ranArr = N_Utils.getRandomNumsArr (rillBubbles.Length);
	
		for (int i = 0; i < rillBubbles.Length; i++) {
			rillBubbles [ranArr [i]].gameObject.SetActive(true);
			rillBubbles [ranArr [i]].Reset();
			yield return new WaitForSeconds( Random.Range( 0.1f, 0.5f ) );
 
		}
	}

	public void setBubbleSpd( float p_spd ){
		for (int i = 0; i < rillBubbles.Length; i++) {
			// timeScale scales the animation speed of every bubble; 1 is normal speed.
			rillBubbles [i].timeScale = p_spd;
		}
	}
	private IEnumerator changeToUIModeInterval( bool p_isFreeSpin, int p_freeSpinGet = 0){
		// While this runs, tkuiBlock stays active and isUIChanging stays true; both are cleared
		// only at the end.
		isUIChanging = true;
		tkuiBlock.SetActive (true);
		if (p_isFreeSpin) {
			// The free-spin path waits 1.5 s for a pending scatter display, 5 s for the whale,
			// then 2.5 s for the message. The spin therefore starts about 7.5 to 9 s after the
			// call.
			if( slotRillManager.isShowScatter ){
				slotRillManager.isShowScatter = false;
				slotRillManager.showScatter(true);
				yield return new WaitForSeconds(1.5f);
			}
			slotRillManager.whaleAni.gameObject.SetActive(true);
			slotRillManager.whaleAni.Reset();
			SeaStoryManager.sndPlayer.playSound(11);
			yield return new WaitForSeconds(5f);
			slotRillManager.whaleAni.gameObject.SetActive(false);	
		} else {
			// Leaving free spins stops the music and hands control back to the auto-spin check.
			SeaStoryManager.sndPlayer.stopBGM();
		}
		if (p_isFreeSpin) {
			showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds(2.5f);
		}
		if (p_isFreeSpin) {
			// Free spins show spin button 5, zero the total-win counter and spin at once.
			setSpinBt(5);
			slotManager.totalWinchipUpdater.gameObject.SetActive(true);
			slotManager.totalWinchipUpdater.setLabelLongWithOrigin (0);
			slotManager.spinDirect ();
		} else {
			slotManager.winchipUpdater.gameObject.SetActive(true);
			slotManager.winchipUpdater.setLabelLongWithOrigin(0);
			slotManager.checkAutoSpin();
		}
		tkuiBlock.SetActive (false);
		isUIChanging = false;
	}
	
	public void childrenMoveDone(){
		return;
	}


	public void resetVipLock(){
		setBetListLock ();
		setAutoSpinListLabel ();
	}
	
	
	public void setPause(){
		// Toggles between stopped and normal time; any timeScale other than 0 becomes 0. While it
		// is 0, WaitForSeconds waits in this class stall as well.
		if( Time.timeScale == 0 ){
			Time.timeScale = 1;
		}else{
			Time.timeScale = 0;
		}
	}
	
	private int _lastBetIndex = 0;
	public int lastBetIndex{
		get{ 
			return _lastBetIndex;
		}
		set{
			_lastBetIndex = value;
		}
	}
	
	public GameObject gameTxtObj = null;
	public GameObject[] gameTxts = null;
	public float gameTxtHideTime = 0;
	private Tweener[] tweeners = new Tweener[3];
	public void showGameTxt( int p_index, float p_hideTime = 1){
		StartCoroutine (showGameTxtInterval (p_index, p_hideTime));
	}
	
	private IEnumerator showGameTxtInterval( int p_index, float p_hideTime = 1 ){
		gameTxtHideTime = p_hideTime;
		// Earlier tweens are killed first so a new message does not run alongside an old one; the
		// one-frame wait follows before the new tweens start.
		for (int i = 0; i < tweeners.Length; i++) {
			if(tweeners[i] != null ){
				HotweenAnimation.DestoryAnimation( tweeners[ i ] );
			}
			tweeners[i] = null;
		}
		yield return 0;
		SeaStoryManager.sndPlayer.playSound(10);
		gameTxtObj.SetActive (true);
		gameTxtObj.transform.localPosition = Vector3.back * 150;
		N_Utils.setObjActiveInArr (gameTxts, p_index);
		// The text pops in from 3.5x scale to 0.95x over 0.15 s, then settles at 1.
		tweeners [0] = HotweenAnimation.ScaleFromTo (gameTxtObj.transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0, 0.15f, EaseType.Linear, null, 0, LoopType.Yoyo);
		tweeners [1] = HotweenAnimation.ScaleTo (gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, EaseType.Linear );
		
		// gameTxtHideTime is a shared public countdown. A new call resets it, and any earlier
		// coroutine still running decrements it too. When it reaches zero, the text slides out to
		// x = 1200.
		while (gameTxtHideTime > 0) {
			yield return 0;
			gameTxtHideTime -= Time.deltaTime;
		}
		tweeners [2] = HotweenAnimation.MoveTo (gameTxtObj.transform, Vector3.right * 1200 + Vector3.back * 150, 0, 0.2f, EaseType.Linear);
	}
	public long getMaxBet(){
		// Always the fourth chip, whatever the player's level.
		return n64BetChip [3];
	}
	public N_UITKTextNumUpdater[] jackPotTxts = null;
	public byte[] bJackpotPercent = {30, 15, 10, 5 };
	private long jackPotPrice;
	public void setJackpotTxt( long p_jackPotPrice, bool p_isDirect = false ){
		jackPotPrice = p_jackPotPrice;
		Debug.Log ("p_jackPotPrice " + p_jackPotPrice + " p_isDirect " + p_isDirect);
		for (int i = 0; i < jackPotTxts.Length; i++) {
			// Each label shows a share of the pool, scaled by the chip over the max chip. Example:
			// pool 1,000,000, chip 100, max 400, first share 30 gives 1,000,000 × 0.25 × 0.30 =
			// 75,000.
			long tJackpot = (long)(p_jackPotPrice * ((float)getBetChip () / (float)getMaxBet ())*(bJackpotPercent [i] / 100f));
			Debug.Log ("tJackpot " + tJackpot);
			if (p_isDirect) {

				jackPotTxts[i].setLabelLongWithOrigin (tJackpot);
			} else {
				// Without p_isDirect, a label counts up only when the new value is not below a
				// positive current value. Otherwise it jumps straight to the new value.
				if (jackPotTxts [i].originalValue <= tJackpot && jackPotTxts [i].originalValue >0) {
					jackPotTxts [i].setLabelLongTextTween (tJackpot);
				} else {
					jackPotTxts [i].longValue = tJackpot;
					jackPotTxts [i].originalValue = tJackpot;
				}
			}
		}
	}
	
}
