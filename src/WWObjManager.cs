/*
 * Runs the slot screen's bottom UI: the bet tab and its labels, the Spine animations and colliders
 * of the bet, spin and auto-spin buttons, the free-spin and bonus result panels, sliding the UI
 * groups off screen and back, and the revolver reload effect. Awake finds WWManager before
 * initToggleBts, because each bet tab's radio button is set to send "onSelectBetTap" to that
 * manager's object. betTabObjs.SelectedIndex is the state most methods share: getBetChip, the
 * labels, the cached total bet and the revolver bullet count all read it. Start records the
 * positions that AllUIShow later tweens back to.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class WWObjManager : MonoBehaviour {

	private WWManager wwManager;

	public SkeletonAnimation doubleUpBt;

	private WWRillManager wwRillManager;

	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;

	/// <summary>
	/// Setting the property also rewrites socialTablePointTxt in money format, so the label never
	/// lags the value; setSocialPoint is the public way in.
	/// </summary>
	private long _socialTablePoint;
	private long socialTablePoint{
		get{
			return _socialTablePoint;
		}
		set{
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney( _socialTablePoint,GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

	public void setSocialPoint(long p_n64TablePoint){
		socialTablePoint = p_n64TablePoint;
	}



	public SkeletonAnimation betBtAni;
	

	public long[] n64BetChip;

	
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh lineLabel;
	public tk2dTextMesh totalbet;
	/// <summary>
	/// Total bet cached by setLineBetLabels only, so getTotalBet returns the value from the last
	/// label refresh.
	/// </summary>
	private long tTotalbet;

	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	private tk2dTextMesh[] lineLabels = new tk2dTextMesh[4];

	public tk2dTextMesh freeSpinCntTxt;

	public BoxCollider colliderBtnAutoSpin;

	public SkeletonAnimation spinBtn;

	public tk2dUIToggleButtonGroup betTabObjs;
	public GameObject payTable;
	public GameObject socialGuide;

	/// <summary>
	/// wwManager must be assigned before initToggleBts, which reads wwManager.gameObject; the spin
	/// button starts in its disabled state (index 1).
	/// </summary>
	void Awake(){
		wwManager 		= FindObjectOfType<WWManager>();
		wwRillManager 	= FindObjectOfType<WWRillManager>();
		doubleUpBt.AnimationName = "doubleup_disable";
		doubleUpBt.loop = false;
		doubleUpBt.Reset();
		setSpinBt(1);

		initToggleBts();
	}

	// Use this for initialization
	void Start () {
		directionalLight.gameObject.SetActive(false);
		// These start positions are what AllUIShow returns to, so they must be captured before any
		// AllUIHide call moves the objects.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
		firstCharacterUIPos = characterUIObj.localPosition;
		if (N_Utils.is4x3Resolution()){
			characterUIObj.Find("cha").localScale = new Vector3(0.83f,0.83f,0.83f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void initToggleBts(){
		
		// Expects children named "bet0" to "bet3", each with RadioBtn/Graphics/chip; a missing
		// child makes Find return null and the chain throws.
		for (int i = 0; i < 4; i++){
			tk2dUIItem item = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = wwManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	/// 베팅창 연다 
	public void onClickBets(){

		WWManager.sndPlayer.playSound(1);

		// The bet button stays disabled while the tab is open; closeBetTab turns it back on.
		EnableBetBt(false);


		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale = new Vector3(1,0.1f,1);
		
		// The tab opens by scaling from y 0.1 to full height over 0.2 seconds with no delay.
		HotweenAnimation.ScaleTo(betTabObjs.transform,Vector3.one,0.0f,0.2f,Holoville.HOTween.EaseType.Linear);
		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	//베팅버튼 살린다
	public void EnableBetBt(bool isEnable){

		// The clickable collider sits on the parent of the animation object, so input and visuals
		// are switched together.
		betBtAni.transform.parent.GetComponent<BoxCollider>().enabled = isEnable;

		if(isEnable)
			betBtAni.AnimationName = "bet";
		else
			betBtAni.AnimationName = "bet_disable";

		betBtAni.loop = true;
		betBtAni.Reset();

	}
	
	public void onSelectBetTap(){

		// The chosen chip is kept as defaultBetMoney, which setBetChipCurrent later prefers over
		// the chip it is given.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		closeBetTab();
		setLineBetLabels();

		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);

	}

	public void closeBetTab(){

		WWManager.sndPlayer.playSound(1);

		betTabObjs.gameObject.SetActive(false);
		EnableBetBt(true);
	}

	/// <summary>
	/// Unlike closeBetTab, this plays no sound and leaves the bet button as it is.
	/// </summary>
	public void closeTabs(){
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	

	/* 베팅 칩 종류중 사용자 레벨에 따라 제한이 걸린것처리 */
	public void setBetListLock(){
		for (int i = 0 ; i < 4 ; i++){
			// A tab is hidden when its level requirement is above the user's level;
			// setBetChipCurrent caps the selection by the same rule.
			if (wwManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel){
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);				
			}else{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
			}	
		}
	}

	/// <summary>
	/// Uses the stored default chip when it is above zero, otherwise stores the given chip; if no
	/// entry of n64BetChip matches, the selected tab is left unchanged.
	/// </summary>
	public void setBetChipCurrent(uint p_betChip,int p_payLine){


		if (N_GData.instance.defaultBetMoney > 0)
			p_betChip = N_GData.instance.defaultBetMoney;
		else
			N_GData.instance.defaultBetMoney = p_betChip;

		for (int i = 0 ; i < 4;i++ ){
			if (n64BetChip[i] == p_betChip)
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}
		//유저레벨에 따라 베팅 칩중 해당베팅 칩으로 이동
		int found = 1;
		// Stops at the first tab from index 1 whose limit exceeds the level. With limits
		// {0,5,10,20} and level 7 it stops at 2, so found becomes 1 and a higher selection drops
		// to tab 1; at level 25 the loop ends at 4 and found is 3. Tab 0 is never checked.
		for (; found < 4 ; found++ ){
			if  (GlobalData.g_bLevel < wwManager.slotOptionInfo.dwBetLimit[found]){
				break;
			}
		}
		found = found - 1;
		if (betTabObjs.SelectedIndex > found)
			betTabObjs.SelectedIndex = found;
		
		//payLine 현재 선택한 %d 라인 베팅
		setLineBetLabels();
	}

	/// <summary>
	/// Needs at least four chips and four chip labels; the array reference itself is stored, so
	/// later changes to the caller's array show through getBetChip.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip){
		for (int i = 0 ; i < 4 ; i++ ){
			chipLabels[i].text = GameManager.Instance.ToStringMoney( p_n64BetChip[i],GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}


		n64BetChip = p_n64BetChip;
		setLineBetLabels();
		
	}

	void setLineBetLabels(){

		// The line count is fixed at 25, so the total is chip times 25; a chip of 100 shows a
		// total of 2,500.
		lineLabel.text = getSelectedLine().ToString();

		betChipLabel.text = GameManager.Instance.ToStringMoney( getBetChip(),GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		
		totalbet.text = GameManager.Instance.ToStringMoney( getBetChip() * getSelectedLine(),GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

		// The revolver is set to the bullet count of the selected tab; an out-of-range index or a
		// bad entry is logged and swallowed, so tTotalbet is still updated below.
		if (wwManager.bulletCollectedCount != null )
		try{
			Reload( (int)wwManager.bulletCollectedCount[betTabObjs.SelectedIndex]);	
		}catch(System.Exception es){
			Debug.Log(es.ToString());
		}
		tTotalbet = getBetChip() * getSelectedLine();
		

	}


	public long getTotalBet(){
		return tTotalbet;
	}

	public byte getSelectedLine(){
		return 25;
	}

	/// <summary>
	/// Throws when n64BetChip is null or has no entry at the selected index.
	/// </summary>
	public long getBetChip(){
		return n64BetChip[betTabObjs.SelectedIndex];
		
	}

	/// <summary>
	/// Only sets the text; the counter becomes visible only through setSpinBt(3).
	/// </summary>
	public byte freeSpinCnt{
		set{
			freeSpinCntTxt.text = value+"";
		}
	}

	public void DisableBtnsForBonusGame()
	{
		setSpinBt(1);
		EnableBetBt(false);
		colliderBtnAutoSpin.enabled = false;
	}

	public void EnableBtnsForBonusGame()
	{
		setSpinBt(0);
		EnableBetBt(true);
		colliderBtnAutoSpin.enabled = true;
	}

	/// <summary>
	/// 0 spin, 1 disabled spin, 2 skip, 3 free spin with the counter shown, 4 disabled skip; any
	/// other index keeps the current animation but still restarts it. The counter is hidden on
	/// every call except index 3.
	/// </summary>
	public void setSpinBt(int p_index){

		Debug.Log("setSpinBt " + p_index);

		freeSpinCntTxt.gameObject.SetActive(false);

		switch(p_index){
			case 0:
				spinBtn.AnimationName = "spin";
				break;
			case 1:
				spinBtn.AnimationName = "spin_disable";
				break;
			case 2:
				spinBtn.AnimationName = "skip";
				break;
			case 3:
				spinBtn.AnimationName = "freespin";
				freeSpinCntTxt.gameObject.SetActive(true);
				break;	
			case 4:
				spinBtn.AnimationName = "skip_disable";
				break;			
		}
		spinBtn.loop = true;
		spinBtn.Reset();

	}

	public	void gameTypeChanged(){

		setLineBetLabels();
		wwRillManager.showPayLineGameType();
	}

	public void showPayTable(){
		WWManager.sndPlayer.playSound(1);
		payTable.SetActive(true);
	}

	public void showSocialGuide(){
		socialGuide.SetActive(true);
	}

	public int[] autoSpinCnts;

	public Transform[] autoSpinListItems;
	public GameObject autoSpinList;

	/// <summary>
	/// Rebuilds autoSpinCnts from the option info on each call, and hides entries whose level limit
	/// is above the user's level.
	/// </summary>
	public void setAutoSpinListLabel(){
		autoSpinCnts = new int[4];
		for (int i=0;i<4;i++){
			autoSpinCnts[i] = (int)wwManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i]+"";

			if (GlobalData.g_bLevel < wwManager.slotOptionInfo.dwSpinLimit[i]){
				autoSpinListItems[i].gameObject.SetActive(false);		
			}else{
				autoSpinListItems[i].gameObject.SetActive(true);
			}	

		}
	}

	public void showVipPop(GameObject p_obj = null){
		N_MyAccountPop pop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		pop.showType = 0x02;
		pop.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item){


		//베팅버튼 교체
		if (item.transform.parent.parent.name == "betList"){
			//오픈된 버튼이 클릭됬을수 있으니 3~1 까지 체크
			for (int i = 1 ; i < 4 ; i ++){
				if (item.name.Contains(""+i)){
					
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED,wwManager.slotOptionInfo.dwBetLimit[i]),1);
					
					break;
				}
			}
		//라인버튼 교체
		}else{

			for (int i = 1 ; i < 4 ; i ++){
				if (item.name.Contains(""+i)){
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED,wwManager.slotOptionInfo.dwSpinLimit[i]),1);
					break;
				}
			}
		}

	}


	/*FREE SPIN 진입시 나오는 팝업  */
	public void showYouHaveFreeSpin(int p_cnt){

		WWManager.sndPlayer.playSound(22);

		// A fresh copy of the popup is created each time and destroyed after 3 seconds; open tabs
		// are closed and betting is blocked.
		Transform obj = Instantiate(youHaveFreeSpinObj) as Transform;
		obj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt+"";
		closeTabs();
		EnableBetBt(false);
		Destroy(obj.gameObject,3);
	}

	/*FREE SPIN UI */
	public Transform youHaveFreeSpinObj;
	public Transform freeSpinResult;
	public Transform bonugGameResult;

	/*FREE SPIN 종료시 결과  */
	public void showFreeSpinResult(byte p_freeSpinCnt,long p_totalGain,ObjectCallBack p_callback){
		
		// The panel is reused, not instantiated; the callback is handed to its N_ObjAutoHide
		// component.
		freeSpinResult.gameObject.SetActive(true);
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt+"";
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}


	/*BDONUSGAME 종료시 결과  */
	public void showBonusGameResult(byte p_freeSpinCnt ,long p_totalGain ,ObjectCallBack p_callback){

		Debug.LogWarning("showBonusGameResult!!!! " + p_freeSpinCnt + " " + p_totalGain);

		
		bonugGameResult.gameObject.SetActive(true);
		bonugGameResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

		bonugGameResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt+"";
		bonugGameResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}



	/* UI FLOW */
	public Transform bottomUIObj;
	public Transform slotUIObj;
	public Transform userUIObj;
	public Transform characterUIObj;
	public Vector3 firstBottomUIPos;
	private Vector3 firstSlotUIPos;
	private Vector3 firstUserUIPos;
	private Vector3 firstCharacterUIPos;

	public void AllUIHide(){
		// The three groups slide to x 1920 over one second with y and z kept; the character object
		// is not tweened but walks off through WWHeroAni.
		HotweenAnimation.MoveTo(bottomUIObj, new Vector3(1920,bottomUIObj.localPosition.y,bottomUIObj.localPosition.z), 0f, 1f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo(slotUIObj, new Vector3(1920,slotUIObj.localPosition.y,slotUIObj.localPosition.z), 0f, 1f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo(userUIObj, new Vector3(1920,userUIObj.localPosition.y,userUIObj.localPosition.z), 0f, 1f, Holoville.HOTween.EaseType.Linear);
		characterUIObj.Find("cha").GetComponent<WWHeroAni>().WalkingToOutOfScreen();
	}
	public void AllUIShow(){
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1f, Holoville.HOTween.EaseType.Linear);
		characterUIObj.Find("cha").GetComponent<WWHeroAni>().WalkingIntoScreen();
	}
	
	//Ghost Slot mode 만 적용 
	public void Reload(int bulletCnt = -1){
		
		// Returns early only when the matching "re_n" animation is already set, so 0 and -1
		// restart their animation on each call. A positive count plays at double speed with a
		// sound; values below -1 keep the current name but still restart it.
		if (revolver.AnimationName == "re_" + bulletCnt)
			return;
		if (bulletCnt > 0){
			revolver.AnimationName = "re_" + bulletCnt;
			revolver.timeScale = 2f;
			WWManager.sndPlayer.playSound(7,0.4f);
		}else 	if (bulletCnt == 0 ){
			revolver.AnimationName = "idle";
			revolver.timeScale = 1f;
		}else 	if (bulletCnt == -1 ){
			revolver.AnimationName = "ready";
			revolver.timeScale = 1f;
		}
		
		
		revolver.loop = false;
		revolver.Reset();
	}

	public SkeletonAnimation revolver;
	public Transform bulletEff;
	public Light directionalLight;
	/// <summary>
	/// The bullet effect is parented to startTrs to take its position, then reparented to the reel
	/// manager; Unity keeps the world position when the parent changes, so its local position there
	/// becomes the start of the arc.
	/// </summary>
	public IEnumerator Reload(Transform startTrs){

		EnableBetBt(false);

		if(!directionalLight.gameObject.activeSelf)
			directionalLight.gameObject.SetActive(true);

		Transform trs = Instantiate(bulletEff) as Transform;
		trs.parent = startTrs;
		trs.localPosition = new Vector3(0,0,-1);
		trs.localScale = Vector3.one;
		trs.parent = wwRillManager.transform;
		trs.localPosition = new Vector3(trs.localPosition.x,trs.localPosition.y, -50);

		Vector3 startPos = trs.localPosition;
        float cTime = 0.0f;
        float trajectoryHeight = 100;

		// cTime grows by twice deltaTime, so the Lerp ends after about half a second; the sine
		// adds up to 100 units of height, peaking mid-flight: at cTime 0.25 it adds about 70.7.
		// Once cTime reaches 1, Lerp clamps and the sine is near zero, so the loop ends at the
		// target.
		while(Vector3.Distance(trs.localPosition, new Vector3(0, 0, trs.localPosition.z)) > 0.01f){
		     yield return 0;
		     cTime += Time.deltaTime*2;
		     Vector3 currentPos = Vector3.Lerp(startPos, new Vector3(0, 0, trs.localPosition.z), cTime);
		     currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
		     Vector3 direction = trs.localPosition  - currentPos;

		    trs.LookAt(direction.normalized);
		    trs.localRotation = Quaternion.Euler(new Vector3(trs.localRotation.x,trs.localRotation.y,0));
		    trs.localPosition = currentPos;
		}
		// Snaps exactly onto the reel manager's origin before the second leg.
		trs.localPosition = new Vector3(0,0,0);

		// Second arc, from the revolver's origin to 30 units above it, timed the same way.
		trs.parent = revolver.transform;
		trs.localPosition = new Vector3(trs.localPosition.x,trs.localPosition.y, -50 );

		startPos = trs.localPosition;
        cTime = 0.0f;
		while(Vector3.Distance(trs.localPosition, new Vector3(0, 30, trs.localPosition.z)) > 0.01f){
		     yield return 0;
		     cTime += Time.deltaTime*2;
		     Vector3 currentPos = Vector3.Lerp(startPos, new Vector3(0, 30, trs.localPosition.z), cTime);
		     currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
		     Vector3 direction = trs.localPosition  - currentPos;

		    trs.LookAt(direction.normalized);
		    trs.localPosition = currentPos;
		    trs.localRotation = Quaternion.Euler(new Vector3(trs.localRotation.x,trs.localRotation.y,0));
		}
		if (wwManager._espin == WWManager.eSpin.FreeSpin){
			Debug.LogWarning("reload while freespin ... ("+wwManager.SentBetIndex+") " + wwManager.bulletCollectedCount[wwManager.SentBetIndex]);
		}else{
			Debug.LogWarning("reload while normal spin ... ("+wwManager.SentBetIndex+") " + wwManager.bulletCollectedCount[wwManager.SentBetIndex]);
		}

		// The revolver shows the bullet count for the bet index sent to the server, not the tab
		// selected now; after 1.333 seconds the light goes off and the effect is destroyed, while
		// the bet button is left disabled.
		Reload((int)wwManager.bulletCollectedCount[wwManager.SentBetIndex]);
		yield return new WaitForSeconds(1.333f);


		directionalLight.gameObject.SetActive(false);
		Destroy(trs.gameObject);
	}
}
