/*
 * Drives the slot screen's bet and pay-line controls. It wires the tab buttons so their clicks go
 * to the HeroSlotManager object, keeps the selected chip and line count in the two toggle groups,
 * and derives the labels and the cached total bet from them. Chip values, the current selection
 * and the table point arrive through setBetChips, setBetChipCurrent and setSocialPoint. Level
 * limits from hsManager.slotOptionInfo hide bet and auto-spin entries, and taps on locked buttons
 * go to openVipPop. It also shows the free-spin, pay-table and hero-friend effects.
 */
using UnityEngine;
using Holoville.HOTween;

public class HeroObjManager : MonoBehaviour {
	HeroSlotManager hsManager;
	HeroRillManager rillManager;

	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	private long _socialTablePoint;
	/// <summary>
	/// Setting the point also reformats socialTablePointTxt as money, so assign through this
	/// property rather than the backing field.
	/// </summary>
	private long socialTablePoint {
		get {
			return _socialTablePoint;
		}
		
		set {
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

		public GameObject betBt;
		public GameObject payLineBt;

		public long[] n64BetChip;
		public tk2dTextMesh betChipLabel;
		/// <summary>
		/// Filled in initToggleBts from each bet tab's chip label; setBetChips writes to them, so
		/// it needs Awake to have run first.
		/// </summary>
		private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

		/// <summary>
		/// Line counts offered by the pay-line tab; getSelectedLine indexes this with the tab's
		/// SelectedIndex, so its five buttons map to these five values.
		/// </summary>
		byte[] nSelectLine = { 1, 5, 10, 15, 20};
		public tk2dTextMesh lineLabel;
		public tk2dTextMesh totalbet;
		/// <summary>
		/// Cached chip times lines, refreshed only by setLineBetLabels; getTotalBet returns this
		/// cache.
		/// </summary>
		long tTotalbet;
		public tk2dTextMesh freeSpinCntTxt;

		public GameObject[] spinBts;
		public tk2dUIToggleButtonGroup payLineTabObjs;
		public tk2dUIToggleButtonGroup betTabObjs;
		public GameObject payTable;
		public GameObject[] autoSpinBts;
		public int[] autoSpinCnts;
		public Transform[] autoSpinListItems;
		public GameObject autoSpinList;
		public Transform youHaveFreeSpinObj;

	void Awake () {
		hsManager = FindObjectOfType<HeroSlotManager> ();
		rillManager = FindObjectOfType<HeroRillManager> ();
		// Runs after the lookups because setSpinBt reads hsManager.bFreeSpin_Count.
		setSpinBt (1);

		initToggleBts ();
	}        
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void initToggleBts () {
		
		for (int i=0; i<4; i++){
			// Clicks are sent by method name to the HeroSlotManager object, not to this component.
			tk2dUIItem item = betTabObjs.transform.Find ("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = hsManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find ("bet"+i).Find ("RadioBtn").Find ("Graphics").Find ("chip").GetComponent<tk2dTextMesh>();
		}
		
		for (int i=0; i<5; i++){
			tk2dUIItem item = payLineTabObjs.transform.Find ("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = hsManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectLineTap";
		}
	}

	public void setSocialPoint (long p_n64TablePoint) {

		socialTablePoint = p_n64TablePoint;
	}
	// 배팅 버튼
	public void onClickBets(){

		HeroSlotManager.sndPlayer.playSound(sound_list.BUTTON);
		betBt.gameObject.SetActive(false);
		betTabObjs.gameObject.SetActive (true);
		
		betTabObjs.transform.localScale = new Vector3 (1f, 0.1f, 1f);
		// The tab starts squashed to a tenth of its height and is tweened back to full scale.
		HotweenAnimation.ScaleTo (betTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve, null);

		PopupManager.Instance.showJackpotReGuide ();  
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	// 라인 버튼
	public void onClickLines(){
		
		HeroSlotManager.sndPlayer.playSound(sound_list.BUTTON);
		payLineBt.SetActive(false);
		payLineTabObjs.gameObject.SetActive (true);
		
		payLineTabObjs.transform.localScale = new Vector3 (1f, 0.1f, 1f);
		HotweenAnimation.ScaleTo (payLineTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve, null);
	}
	

	public void closeLineTab () {
		payLineTabObjs.gameObject.SetActive(false);
		payLineBt.SetActive (true);
	}

	public void onSelectBetTap () {
		HeroSlotManager.sndPlayer.playSound(sound_list.BUTTON);
		// Remembers the chosen chip so later setBetChipCurrent calls prefer it over the value they
		// receive.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		closeBetTab ();
		setLineBetLabels ();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}
	public void onSelectLineTap () {
		HeroSlotManager.sndPlayer.playSound(sound_list.BUTTON);
		closeLineTab ();
		setLineBetLabels ();
	}

	public void closeBetTab () {
		betTabObjs.gameObject.SetActive (false);
		betBt.gameObject.SetActive (true);
	}

	public void closeTabs () {
		betTabObjs.gameObject.SetActive (false);
		autoSpinList.SetActive(false);
	}

	public void setBetListLock () {
		//betchip list Locked
		for (int i=0; i<4; i++){
			// Entries whose level requirement is above the player's level are hidden; the others
			// are shown again.
			if (hsManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel){
				betTabObjs.transform.Find ("bet"+i).gameObject.SetActive(false);
			}
			else{
				betTabObjs.transform.Find ("bet"+i).gameObject.SetActive(true);
			}
		}

		// Buttons under each list's "bg" are routed to openVipPop on this object.
		initVipLockBt (betTabObjs.transform.Find ("bg"));
		initVipLockBt (payLineTabObjs.transform.Find ("bg"));
		initVipLockBt (autoSpinList.transform.Find ("bg"));
	}
	public void setBetChipCurrent (uint p_betChip, byte p_payLine) {

		Debug.Log ("p_payLine "+p_payLine);
		// A nonzero stored default wins over the argument; otherwise the argument becomes the
		// default. If no chip in n64BetChip matches, SelectedIndex keeps its previous value.
		if (N_GData.instance.defaultBetMoney > 0) {
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else {
			N_GData.instance.defaultBetMoney = p_betChip;
		}
		
		for (int i=0; i<4; i++){
			if (n64BetChip[i] == p_betChip){
				betTabObjs.SelectedIndex = i;
				break;
			}
		}
			
		//레벨에 따라 최대배팅 금액 제약 둠.
		int i2 = 1;
		// Stops at the first index from 1 whose limit exceeds the level, then steps back, so i2
		// ends between 0 and 3. Example: level 10 with limits {0, 5, 20, 50} breaks at 2 and gives
		// 1, so a selected index of 3 is lowered to 1.
		for (i2=1; i2<4; i2++){
			//레벨이 벳팅리밋보다 적으면
			if (GlobalData.g_bLevel < hsManager.slotOptionInfo.dwBetLimit[i2]){
				break;
			}
		}
		i2--;

		if (betTabObjs.SelectedIndex > i2) {
			betTabObjs.SelectedIndex = i2;
		}

		//현재 페이라인.
		int tIndex = 0;
		// Keeps the last index whose line count does not exceed p_payLine: 12 selects index 2 (10
		// lines), and a value below 1 leaves index 0.
		for (int i=0; i<nSelectLine.Length; i++){
			if (nSelectLine[i] <= p_payLine){
				tIndex = i;
			}
		}
		payLineTabObjs.SelectedIndex = tIndex;
		setLineBetLabels ();
	}
	public void setBetChips (long[] p_n64BetChip) {
		for (int i=0; i<4; i++){
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		// Stored before setLineBetLabels, which reads the chip through getBetChip.
		n64BetChip = p_n64BetChip;
		setLineBetLabels ();
	}
	private void setLineBetLabels () {
		
		lineLabel.text = getSelectedLine ().ToString();
		betChipLabel.text = GameManager.Instance.ToStringMoney(getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// For example, a 100 chip on 20 lines shows and caches 2000.
		totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = getBetChip() * getSelectedLine ();
	}

	public long getTotalBet () {
		return tTotalbet;
	}

	public byte getSelectedLine () {
		return nSelectLine [payLineTabObjs.SelectedIndex];
	}

	public long getBetChip () {
		return n64BetChip [betTabObjs.SelectedIndex];
	}

	public byte freeSpinCnt {
		set {

			freeSpinCntTxt.text = value.ToString ();
		} 
	}



	public void setSpinBt (int p_index) {

		Debug.Log ("setSpinBt "+p_index);

		// For indexes 0 and 1 the pay-line button comes back only when no free spins remain.
		if (p_index == 0 || p_index == 1) {
			if (hsManager.bFreeSpin_Count <= 0) {
				payLineBt.gameObject.SetActive (true);
			}
		}

		N_Utils.setObjActiveInArr (spinBts, p_index);
	}
	
	public void setActiveGameTypeBts (bool p_isActive) {

		// Only the first three pay-line toggles have their colliders switched; any from index 3 on
		// are left unchanged.
		for (int i=0; i<3; i++){
			payLineTabObjs.ToggleBtns[i].uiItem.GetComponent<Collider>().enabled = p_isActive;
		}
	}
	
	public void showPayTable () {

		HeroSlotManager.sndPlayer.playSound(sound_list.BUTTON);
		payTable.GetComponent<SLPopupPayTable>().ShowPopupPayTable (getBetChip(), getSelectedLine());
		payTable.SetActive (true);
	}

	public void setAutoSpin(int p_onOff) {
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	public void setAutoSpinListLabel () {
		// A new array replaces the old counts on each call, taken from dwSpinCount; an item is
		// shown only when the level meets its dwSpinLimit.
		autoSpinCnts = new int[4];

		for (int i = 0; i<4; i++) {
			autoSpinCnts[i] = (int)hsManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			//레벨에 따라 오픈
			if (GlobalData.g_bLevel < hsManager.slotOptionInfo.dwSpinLimit[i]){
				autoSpinListItems[i].gameObject.SetActive (false);
			}
			else{
				autoSpinListItems[i].gameObject.SetActive (true);
			}
		}		
	}
	
	private void initVipLockBt (Transform p_LockParent) {
		
		tk2dUIItem[] lockBts = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);
		
		foreach (tk2dUIItem item in lockBts){
			item.sendMessageTarget = this.gameObject;
			item.SendMessageOnClickMethodName = "openVipPop";
		}
		
	}

	public void showVipPop (GameObject p_obj = null) {
		N_MyAccountPop popup = PopupManager.Instance.showAccount ().GetComponent<N_MyAccountPop>();
		popup.showType = 2;
		popup.callbackObj = p_obj;
	}

	//레벨이 낮아서 못 하는 경우.
	public void openVipPop (tk2dUIItem item) {

		int start = 39;
		int gab = 73;
		// Integer division maps the item's local y to a limit index, e.g. y 185 gives (185 - 39) /
		// 73 = 2. The grandparent's name picks the bet limits for "betList" and the spin limits
		// otherwise.
		int idx = ((int)item.transform.localPosition.y - start) / gab;

		if (item.transform.parent.parent.name == "betList") {
			PopupManager.Instance.showToastMsg (string.Format(StringPack.STRING_USERPLEVEL_LIMITED, hsManager.slotOptionInfo.dwBetLimit[idx]), 1f, 1000);
		}
		else {
			PopupManager.Instance.showToastMsg (string.Format(StringPack.STRING_USERPLEVEL_LIMITED, hsManager.slotOptionInfo.dwSpinLimit[idx]), 1f, 1000);
		}		
	}
	
	public void showYouHaveFreeSpin (int p_cnt) {
		HeroSlotManager.sndPlayer.playSound(sound_list.FREE_SPIN_START);
		// The clone shows the count, the tabs and the bet and line buttons are hidden, and the
		// clone is destroyed after 1.5 seconds.
		Transform tObj = GameObject.Instantiate (youHaveFreeSpinObj) as Transform;
		tObj.Find ("txt").Find ("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs ();
		betBt.gameObject.SetActive (false);
		payLineBt.SetActive (false);
		Destroy (tObj.gameObject, 1.5f);
	}
	
	public Transform freeSpinResult;
	public void showFreeSpinResult (byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
		HeroSlotManager.sndPlayer.playSound(sound_list.FREE_SPIN_START);
		freeSpinResult.gameObject.SetActive (true);
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find ("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find ("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public tk2dTextMesh heroFriendCnt;
	public Spine.Unity.SkeletonAnimation heroFriendAni;
	public Transform[] heroFriendTxtTrans;
	public void showHeroFriends () {
		HeroSlotManager.sndPlayer.playSound(sound_list.HERO_FRIENDS2);
		heroFriendAni.gameObject.SetActive (true);
		heroFriendAni.Reset ();

		// Both texts start 1000 units off to either side and are tweened to the centre.
		heroFriendTxtTrans [0].localPosition = Vector3.left * 1000f;
		heroFriendTxtTrans [1].localPosition = Vector3.right * 1000f;

		HotweenAnimation.MoveTo (heroFriendTxtTrans[0], Vector3.zero, 1.3f, 0.5f, EaseType.Linear, null);
		HotweenAnimation.MoveTo (heroFriendTxtTrans[1], Vector3.zero, 1.3f, 0.5f, EaseType.Linear, null);
	}

}
