/*
 * Drives a slot screen's UI: bet selection, the auto-spin list, popups, free-spin and bonus result
 * panels, and moving the whole UI off and back on screen. Awake finds the PandaSlotManager, sends
 * bet-tab clicks to it and level-locked buttons to openVipPop, and loads three popups under the
 * popup camera. The server's per-line chip values arrive through setBetChips. The selected tab
 * then indexes n64BetChip to feed getBetChip, the total-bet label and getRetryMoney, so
 * setBetChips must run before any of them. Free-spin entry is a timed coroutine that keeps
 * tkuiBlock up until it hands control back to the slot manager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class PandaSlotObjManager : MonoBehaviour {
	PandaSlotManager slotManager;
	public Transform popCameraTran;		//팝업카메라 모양 회전하기 위한 Transform
	public GameObject nguiBlockObj;

    public GameObject dummyForLoadObj;

	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	/// <summary>
	/// Backing value for the social table point. Assign through socialTablePoint so the label is
	/// reformatted as money on every change.
	/// </summary>
	long _socialTablePoint;
	long socialTablePoint {
		get {
			return _socialTablePoint;
		}

		set {
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

	public GameObject betBt;

	public byte[] bGauge;
	public long[] n64BetChip;					//서버로 부터 받은 라인당 베팅 금액
	public MS_SL81_MS_PAYTALBE paytableInfo;

	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;
	long tTotalbet;
	/// <summary>
	/// Chip labels of the four bet tabs, cached by initToggleBts in Awake and written by
	/// setBetChips.
	/// </summary>
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	/// <summary>
	/// Highest bet tab index the player's level unlocks, set by setBetListLock. getMaxBetChip reads
	/// it, so it stays 0 until setBetListLock has run.
	/// </summary>
	int maxBetIndex;
	/// <summary>
	/// Paylines are fixed: getSelectedLine always returns this, so every total is chip × 30.
	/// </summary>
	private const byte LINECOUNT = 30;
	private const int MAXRETRYCNT = 3;
	public tk2dTextMesh freeSpinCntTxt;
	/// <summary>
	/// 프리스핀의 남은 횟수.프리스핀이 끝나는 시점엔 0의 값으로 바뀐다
	/// </summary>
	public byte freeSpinCnt {
		set {
			freeSpinCntTxt.text = value.ToString();
		}
	}
	public tk2dTextMesh reSpinCntTxt;
	public byte reSpinCnt {
		set {
			reSpinCntTxt.text = value.ToString();
		}
	}
	public GameObject[] spinBts;
	public tk2dUIToggleButtonGroup betTabObjs;		//베팅 라인을 고르기 위해 있는 4개의 버튼
	public GameObject payTable;

	public GameObject socialGuide;
	public GameObject[] autoSpinBts;
	public int[] autoSpinCnts;							//계산 편의상 int로.
	public Transform[] autoSpinListItems;			//오토 스핀할 수 있는 리스트 번호 목록들. 카운팅도 한다
	public GameObject autoSpinList;
	public Transform youHaveFreeSpinObj;			//프리스핀 하게 되었음을 알려주는 연출 오브젝트
	public Transform freeSpinResult;
	public Transform bonusResult;

	public Transform bottomUIObj;
	public Transform slotUIObj;
	public Transform userUIObj;
	public Transform mainBgObj;
	public Transform charConTran;
	/// <summary>
	/// Positions recorded by AllUIHide and restored by AllUIShow.
	/// </summary>
	Vector3 firstBottomUIPos;
	Vector3 firstSlotUIPos;
	Vector3 firstUserUIPos;
	Vector3 firstMainBgPos;
	Vector3 firstCharPos;
	public GameObject tkuiBlock;
	public GameObject freeSpinOverBg;
	public GameObject[] mainBg;		//메인 / 프리스핀 메일 배경

	public tk2dClippedSprite socialGageBar;
	
	public bool isUIChanging;
	public GameObject pauseBt;
	/// <summary>
	/// slotManager must be found before initToggleBts points the bet tabs at it. Each popup gets
	/// the shared NGUI blocker and is parented to the popup camera at its own z depth (10.5, 120,
	/// 110).
	/// </summary>
	void Awake () {
		slotManager = FindObjectOfType<PandaSlotManager>();
		setSpinBt((int)eSpinOnOff.SPIN_GENERAL_ON);
		initToggleBts();
		initVipLockBt(betTabObjs.transform.Find("bg"));
		initVipLockBt(autoSpinList.transform.Find("bg"));
		socialGuide =AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialGuide");
		socialGuide.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		socialGuide.transform.parent = popCameraTran;
		socialGuide.transform.localPosition = Vector3.forward * 10.5f;

		freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		freeSpinResult.parent = popCameraTran;
		freeSpinResult.localPosition = Vector3.forward * 120.0f;

		bonusResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/bonusGameResult").transform;
		bonusResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		bonusResult.parent = popCameraTran;
		bonusResult.localPosition = Vector3.forward * 110.0f;
		bonusResult.gameObject.SetActive(false);
	}

	void Start () {
        Destroy(dummyForLoadObj,1.0f);
	}
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Wires the tabs "bet0" to "bet3". A click on a RadioBtn sends onSelectBetTap to the slot
	/// manager's object, not to this component, and each tab's chip label is cached for
	/// setBetChips.
	/// </summary>
	void initToggleBts(){
		for(int i=0; i<4; i++){
			tk2dUIItem tItem = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			tItem.sendMessageTarget = slotManager.gameObject;
			tItem.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	public void setSocialPoint(long p_n64TablePoint){
		socialTablePoint = p_n64TablePoint;
	}

	public void onClickBets(){
		PandaSlotManager.sndPlayer.playSound(SND.LINE_CNT);
		betBt.SetActive(false);
		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale = new Vector3(1, 0.1f,1);
		HotweenAnimation.ScaleTo(betTabObjs.transform,Vector3.one,0,0.2f ,EaseType.EaseOutQuart);
		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex); 
	}

	public void onSelectBetTap(){ //버튼 누르고 나면 버튼이 이동해 오고 나서야 이 함수를 호출해줌.
		PandaSlotManager.sndPlayer.playSound(SND.LINE_CNT);
		// Stored as defaultBetMoney so setBetChipCurrent picks the same chip at the next game
		// start.
		N_GData.instance.defaultBetMoney = (uint) getBetChip();
		betBt.SetActive(true);
		closeBetTab();

		setLineBetLabels();

		//jackpot info position update
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex); 
	}

	/// <summary>
	/// Every tk2dUIItem under the lock parent, inactive ones included, sends openVipPop to this
	/// object when clicked.
	/// </summary>
	void initVipLockBt(Transform p_LockParent){
		tk2dUIItem[] lockBts = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		foreach (tk2dUIItem iItem in lockBts) {
			iItem.sendMessageTarget= gameObject;
			iItem.SendMessageOnClickMethodName = "openVipPop";		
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
	/// A tab is hidden and its dim overlay shown when its level limit exceeds GlobalData.g_bLevel.
	/// maxBetIndex ends as the last unlocked index: with limits 0, 10, 20, 30 and level 15 it is 1.
	/// </summary>
	public void setBetListLock(){
		for(int i =0; i<4; i++){
			if(slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel){
				betTabObjs.transform.Find("bet"+ i).gameObject.SetActive(false);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			} else {
				betTabObjs.transform.Find("bet"+ i).gameObject.SetActive(true);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
				maxBetIndex = i;
			}
		}
	}

	public void setBetChipCurrent(uint p_betChip){
		//게임 시작할 때 선택한 베팅칩이 기본으로 되게.
		if(N_GData.instance.defaultBetMoney > 0){
			p_betChip = N_GData.instance.defaultBetMoney;
		} else {
			N_GData.instance.defaultBetMoney = p_betChip;
		}

		for(int i=0; i<4 ; i++){
			if(n64BetChip[i] == p_betChip){
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		// Finds the highest index whose limit the level reaches, scanning from 1 so index 0 is
		// always allowed. With limits 0, 10, 20, 30 and level 15 the loop breaks at 2 and the
		// decrement gives 1. With every limit met the loop leaves at 4 and gives 3. A selection
		// above that index is pulled down to it.
		int p_maxIndex = 1;
		for(; p_maxIndex<4 ; p_maxIndex++){
			if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[p_maxIndex]){
				break;
			}
		}
		p_maxIndex--;
		if (betTabObjs.SelectedIndex > p_maxIndex)
            betTabObjs.SelectedIndex = p_maxIndex;

		setLineBetLabels();
	}

	public void setBetChips(long[] p_n64BetChip){
		// Expects at least four values. The labels are written before the array is stored, and the
		// totals are refreshed after.
		for(int i=0; i< 4; i++){
			Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}

	public void setLineBetLabels(long p_betChip = -1){
    	// -1 means use the selected tab's chip.
    	if (p_betChip == -1) p_betChip = getBetChip();
		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// Cached for getTotalBet; a chip of 100 gives 100 × 30 = 3000.
		tTotalbet = p_betChip * getSelectedLine();
    }

	public long getTotalBet(){
		return tTotalbet;
	}

	public long getRetryMoney(){
		// Four times the total bet for each retry left plus one. With chip 100 and retryCnt 1 this
		// is 100 × 30 × 4 × (3 − 1 + 1) = 36000.
		return (getBetChip() * getSelectedLine() * 4) * (MAXRETRYCNT - slotManager.retryCnt + 1);
	}

	public byte getSelectedLine(){
		return LINECOUNT;
	}

	public long getBetChip(){
		// Needs n64BetChip stored by setBetChips and SelectedIndex within its range.
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip(){
		return n64BetChip[maxBetIndex];
	}

	public int findBetIndex(long p_betChip){
		for(int i=0;i<n64BetChip.Length;i++){
			if(n64BetChip[i] == p_betChip)
				return i;
		}
		// Returns 0 both for a chip at index 0 and for a chip that isn't listed.
		return 0;
	}

	public void setSpinBt(int p_index){
		Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void showPayTable(){
		PandaSlotManager.sndPlayer.playSound(SND.LINE_CNT);
		payTable.SetActive(true);
	}

	public void showSocialGuide(){
		PandaSlotManager.sndPlayer.playSound(SND.LINE_CNT);
		socialGuide.SetActive(true);
	}

	//===============<<Auto Spin>>===============
	public void setAutoSpin(int p_onOff){
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	/// <summary>
	/// Fills the four auto-spin entries from dwSpinCount. It uses the same level rule as the bet
	/// tabs: an entry whose dwSpinLimit is above the player's level is hidden and its dim overlay
	/// shown.
	/// </summary>
	public void setAutoSpinListLabel(){
		autoSpinCnts = new int[4];
		for(int i=0; i<4; i++){
			autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i]){
				autoSpinListItems[i].gameObject.SetActive(false);
				autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			} else {
				autoSpinListItems[i].gameObject.SetActive(true);
				autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
			}
		}
	}

	public void showVipPop(GameObject p_obj = null){
		N_MyAccountPop pop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		pop.showType = 2; // 승급 필요팝업
		pop.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item){
		// The grandparent's name tells a bet-list lock from an auto-spin lock. The first digit
		// from 1 to 3 found in the button's name picks which limit the toast shows. Index 0 is
		// never checked, so a name with none of those digits shows no toast.
		if(item.transform.parent.parent.name == "betList"){
			for(int i=1; i<4; i++){
				if(item.name.Contains("" + i)){
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1.0f, 1000);
					break;
				}
			}
		}else{
			for(int i=1; i<4; i++){
				if(item.name.Contains("" + i)){
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1.0f, 1000);
					break;
				}
			}
		}
		
	}
	//===============<</Auto Spin>>===============

	//===============<<FreeSpin과 Bonus 관련>>===============
	//게임 진행 도중 프리스핀한번더 이벤트가 오면.
	public void showYouHaveFreeSpin(int p_cnt){
		PandaSlotManager.sndPlayer.playSound(SND.YOU_HAVE_FREESPIN);
		// A fresh copy of the banner shows the count and is destroyed after three seconds. The bet
		// tabs and bet button are hidden when it appears.
		Transform objTran = Instantiate(youHaveFreeSpinObj) as Transform;
		objTran.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs();
		betBt.SetActive(false);
		Destroy(objTran.gameObject, 3.0f);
	}

	public void showFreeSpinResult( byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
		freeSpinResult.gameObject.SetActive(true);
		// The callback is handed to the panel's N_ObjAutoHide.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBonusResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
		bonusResult.gameObject.SetActive(true);
		bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		// The bonus panel hides the free-spin count and sprite and moves the total-win sprite and
		// text to the centre column.
		bonusResult.Find("freespinCnt").gameObject.SetActive(false);
		bonusResult.Find("sprFreeSpins").gameObject.SetActive(false);
		bonusResult.Find("sprTotalWin").localPosition = new Vector3(0, 70f, -0.001f);
		bonusResult.Find("totalWinTxt").localPosition = new Vector3(0, 0, -0.001f);
		bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}
	//===============<</FreeSpin과 Bonus 관련>>===============

	//===============<<전체 UI================
	public void AllUIHide(bool p_isNoAni){
		// Positions are saved before anything moves so AllUIShow has a target; if AllUIShow runs
		// first, these are still zero vectors. The bottom UI drops by 1500, the slot and user UI
		// shift right by 1500, and the character goes to 1500 left of the user UI.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
		firstCharPos = charConTran.localPosition;
		float moveVal = 1500.0f;
		// Jumps straight there when p_isNoAni is set; otherwise the moves are tweened over one
		// second.
		if(p_isNoAni){
			bottomUIObj.localPosition = new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - moveVal, bottomUIObj.localPosition.z);
			slotUIObj.localPosition = new Vector3(slotUIObj.localPosition.x + moveVal, slotUIObj.localPosition.y, slotUIObj.localPosition.z);
			userUIObj.localPosition = new Vector3(userUIObj.localPosition.x + moveVal, userUIObj.localPosition.y, userUIObj.localPosition.z);
			// The character's target is worked out from userUIObj's saved position, as in the animated branch.
			charConTran.localPosition = new Vector3(firstUserUIPos.x-moveVal, firstUserUIPos.y, firstUserUIPos.z);
		} else {
			HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - moveVal, bottomUIObj.localPosition.z), 0, 1.0f, EaseType.EaseOutQuart);
			HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + moveVal, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0, 1.0f, EaseType.EaseOutQuart);
			HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + moveVal, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 1.0f, EaseType.EaseOutQuart);
			HotweenAnimation.MoveTo(charConTran, new Vector3(userUIObj.localPosition.x-moveVal, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 1.0f, EaseType.EaseOutQuart);
		}
	}

	/// <summary>
	/// Tweens all four back over one second to the positions saved by the last AllUIHide.
	/// </summary>
	public void AllUIShow(){
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0, 1.0f, EaseType.EaseOutQuart);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0, 1.0f, EaseType.EaseOutQuart);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0, 1.0f, EaseType.EaseOutQuart);
		HotweenAnimation.MoveTo(charConTran,firstCharPos,0,1.0f,EaseType.EaseOutQuart);
	}
	//===============<</메인 UI>>===============

	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0){
		StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	public void showRespinMode(){
		StartCoroutine(showRespinModeInterval());
	}

	IEnumerator showRespinModeInterval(){
		// isSpined is held true through the two-second wait. It is cleared just before spin() is
		// called, after the spin button is set to its disabled state.
		slotManager.isSpined = true;
		yield return new WaitForSeconds(2.0f);
		setSpinBt((int)eSpinOnOff.SPINNING_DISABLE);
		slotManager.isSpined = false;
		slotManager.spin();
	}

	int getRanNumNotSame(int p_preNum){
		// Random.Range with ints excludes the upper bound, so results run from 1 to 6 and never
		// equal p_preNum. A p_preNum outside that range is accepted on the first draw.
		int ranNum = Random.Range(1,7);
		while(ranNum == p_preNum){
			ranNum = Random.Range(1,7);
		}
		return ranNum;
	}

	IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0){
		// tkuiBlock stays active for the whole sequence and is turned off only after either branch
		// ends.
		tkuiBlock.SetActive(true);

		if(p_isFreeSpin){
			PandaSlotManager.sndPlayer.playSound(SND.FREESPIN_OPENING);
		} else {
			PandaSlotManager.sndPlayer.stopBGM();
		}

		// Three panda animations are queued. The voice plays at 2.3 seconds, the free-spin banner
		// appears at 10 seconds and the free-spin button at 12.5 seconds. Total win is reset to 0,
		// and spinDirect follows half a second later.
		if(p_isFreeSpin) {
			yield return new WaitForSeconds(1.2f);
			slotManager.pandaAni.state.SetAnimation(0,"freespin_1",false);
			slotManager.pandaAni.state.AddAnimation(0,"freespin_2",false, 0);
			slotManager.pandaAni.state.AddAnimation(0,"freespin_3loop",true, 0);
			yield return new WaitForSeconds(1.1f);
			PandaSlotManager.sndPlayer.playSound(SND.FREESPIN_VOICE);
			yield return new WaitForSeconds(7.7f);
			showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds(2.5f);
		}
		
		if(p_isFreeSpin){
			setSpinBt((int)eSpinOnOff.SPIN_FREESPIN_ON);
			slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);
			yield return new WaitForSeconds(0.5f);
			slotManager.spinDirect();
		}
		else{
			// Without free spins the BGM has already been stopped and control goes straight to
			// checkAutoSpin.
			slotManager.checkAutoSpin();
		}	
		tkuiBlock.SetActive(false);
	}

	public void childrenMoveDone(){
	}

	//VIP 기능 달리 나온 거 UI.
	public void resetVipLock(){
		// Re-applies both level checks against the current GlobalData.g_bLevel.
		setBetListLock();
		setAutoSpinListLabel();
	}

	public void setPause(){
		// Toggles between paused and normal speed. Any time scale other than 0, such as 0.5, goes
		// to 0.
		if(Time.timeScale == 0.0f){
			Time.timeScale = 1.0f;
		} else {
			Time.timeScale = 0.0f;
		}
	}
}
