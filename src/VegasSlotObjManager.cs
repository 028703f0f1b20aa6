/*
 * Drives the slot's bottom-bar UI: the bet and pay-line tab groups, the spin and auto-spin
 * buttons, the free-spin and re-spin counters and result panels, and the social point label. Awake
 * finds the VegasSlotManager and points every radio button in both tab groups at that manager's
 * GameObject, so a tab click sends it a message by method name. The selected indices of the two
 * toggle groups are the shared state. getBetChip and getSelectedLine read them, and
 * setLineBetLabels turns them into the line, chip and total-bet labels. setBetChips supplies the
 * chip values, and setBetChipCurrent picks the starting indices within the player's level limits.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class VegasSlotObjManager : MonoBehaviour {
	// spinBts indexes the reels set (passed uncast): 0 idle spin, 2 the stop button while the reels roll (clickStopBt then shows 4)
	public static class VS_SPIN_BT_STATE
	{
		public const int SLOT_IDLE = 0;
		public const int IS_STOP = 2;
	}
	VegasSlotManager vsManager;
	VegasSlotRillManager rillManager;
	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	long _socialTablePoint;
	public GameObject betBt;
	public GameObject payLineBt;
	public long[] n64BetChip;
	/// <summary>
	/// Filled in initToggleBts from each bet tab's "chip" text. setBetChips writes the four chip
	/// amounts into them.
	/// </summary>
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh lineLabel;
	public tk2dTextMesh totalbet;
	long tTotalbet;
	public tk2dTextMesh freeSpinCntTxt;
	public tk2dTextMesh reSpinCntTxt;
	public GameObject[] spinBts;
	public GameObject freeSpinCntObj;
	public GameObject reSpinObj;
	public tk2dUIToggleButtonGroup payLineTabObjs;
	public tk2dUIToggleButtonGroup betTabObjs;
	public GameObject payTable;
	public GameObject[] autoSpinBts;
	public int[] autoSpinCnts;
	public Transform[] autoSpinListItems;
	public GameObject autoSpinList;
	public Transform youHaveFreeSpinObj;
	public Transform youHaveReSpinObj;
	public Transform freeSpinResult;
	public Transform reSpinResult;
	public GameObject socialGuide;
	public Spine.Unity.SkeletonAnimation respinBoxEff;
    public Spine.Unity.SkeletonAnimation respinGroupAni;
	public Transform vsBonusGamePre;
	public Transform tkLayerCameraTra;
	/// <summary>
	/// Maps a pay-line tab index to a line count, for example index 3 to 15 lines. getSelectedLine
	/// and setBetChipCurrent rely on this order being ascending.
	/// </summary>
	byte[] nSelectLine = new byte[]{1,5,10,15,20,25};

	void Awake() {
		vsManager = FindObjectOfType<VegasSlotManager>();
		rillManager = FindObjectOfType<VegasSlotRillManager>();
		// setSpinBt reads vsManager, so the lookups above must run before it.
		setSpinBt(1);
		initToggleBts();
	}

	void Start () {



	}

	void Update () {
	
	}

	/// <summary>
	/// Expects children named "bet0".."bet3" under the bet group and "bet0".."bet5" under the line
	/// group, each with a "RadioBtn". Clicks are delivered as SendMessage calls with the given
	/// method name on vsManager's GameObject, not on this object.
	/// </summary>
	void initToggleBts() {
		for(int i=0; i<4; i++) {
			tk2dUIItem radio = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			radio.sendMessageTarget = vsManager.gameObject;
			radio.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();

		}
		for(int i=0; i<6; i++) {
			tk2dUIItem radio = payLineTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			radio.sendMessageTarget = vsManager.gameObject;
			radio.SendMessageOnClickMethodName = "onSelectLineTap";
		}
	}

	long socialTablePoint {
		get {
			return _socialTablePoint;
		}
		set {
			_socialTablePoint = value;
			// Every assignment reformats the on-screen label, so the field and the text stay in
			// step.
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint , GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

	public void setSocialPoint(long p_n64TablePoint) {
		socialTablePoint = p_n64TablePoint;
	}

	public void onClickBets() {
		VegasSlotManager.sndPlayer.playSound(16);
		betBt.gameObject.SetActive(false);
		betTabObjs.gameObject.SetActive(true);
		// Starts the tab squashed to 0.1 height and scales it to full size over 0.2 seconds.
		betTabObjs.transform.localScale = new Vector3(1,0.1f,1);
		HotweenAnimation.ScaleTo(betTabObjs.transform,Vector3.one,0,0.2f,EaseType.Linear);
		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}
	public void onClickLines() {
		VegasSlotManager.sndPlayer.playSound(16);
		payLineBt.SetActive(false);
		payLineTabObjs.gameObject.SetActive(true);
		payLineTabObjs.transform.localScale = new Vector3(1,0.1f,1);
		HotweenAnimation.ScaleTo(payLineTabObjs.transform,Vector3.one,0,0.2f,EaseType.Linear);
		// The char arithmetic '3'-'0' evaluates to 3, so this passes the fourth chip value.
		PopupManager.Instance.showJackpotGuide(0, null, vsManager.JackpotMoney, n64BetChip['3'-'0'], n64BetChip);
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}
	public void closeLineTab() {
		payLineTabObjs.gameObject.SetActive(false);
		payLineBt.SetActive(true);
	}

	public void onSelectBetTap() {
		VegasSlotManager.sndPlayer.playSound(16);
		// Remembers the chosen chip as a uint. setBetChipCurrent later prefers this saved value
		// over the one it is given.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		closeBetTab();
		setLineBetLabels();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}
	public void onSelectLineTap() {
		VegasSlotManager.sndPlayer.playSound(16);
		closeLineTab();
		setLineBetLabels();
	}

	public void closeBetTab() {
		betTabObjs.gameObject.SetActive(false);
		betBt.gameObject.SetActive(true);
	}

	public void closeTabs() {
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	/// <summary>
	/// Hides each bet option whose required level is above the player's level.
	/// </summary>
	public void setBetListLock() {
		for (int i = 0; i < 4; i++)
		{
			if(vsManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel) {
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
			} else {
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The saved default bet wins over p_betChip when it is non-zero. Otherwise p_betChip becomes
	/// the saved default. If no chip equals the value, the bet selection keeps its previous index.
	/// </summary>
	public void setBetChipCurrent(int p_betChip, int p_payLine) {

		if(N_GData.instance.defaultBetMoney > 0) {
			p_betChip = (int)N_GData.instance.defaultBetMoney;
		} else {
			N_GData.instance.defaultBetMoney = (uint)p_betChip;
		}

		for (int i = 0; i < 4; i++) {
			if(n64BetChip[i] == p_betChip) {
				betTabObjs.SelectedIndex = i;
				break;
			}
		}
		// Finds the highest bet index the player's level allows. Index 0 is never checked, so it
		// is always allowed. With limits {0,5,10,20} and level 7, the loop stops at 2 (7 < 10),
		// and the decrement gives 1. A level at or above every limit leaves 4, then 3.
		int maxBetChipLimit = 1;
		for(; maxBetChipLimit < 4; maxBetChipLimit++) {
			if(GlobalData.g_bLevel < vsManager.slotOptionInfo.dwBetLimit[maxBetChipLimit]) {
				break;
			}	
		}
		maxBetChipLimit--;
		if(betTabObjs.SelectedIndex > maxBetChipLimit) {
			betTabObjs.SelectedIndex = maxBetChipLimit;
		}
		// Picks the largest line count not above p_payLine. For example, 12 gives index 2 (10
		// lines). Any value below 1 stays at index 0.
		int payLineIndex = 0;
		for(int i=0; i<nSelectLine.Length; i++) {
			if(nSelectLine[i] <= p_payLine) {
				payLineIndex = i;
			}
		}
		payLineTabObjs.SelectedIndex = payLineIndex;
		maxBetChipLimit = 1;
		for(; maxBetChipLimit < 4; maxBetChipLimit++) {
			if(GlobalData.g_bLevel < vsManager.slotOptionInfo.dwBetLimit[maxBetChipLimit]) {
				break;
			}	
		}
		maxBetChipLimit--;
		if(betTabObjs.SelectedIndex > maxBetChipLimit) {
			betTabObjs.SelectedIndex = maxBetChipLimit;
		}
		setLineBetLabels();
	}

	/// <summary>
	/// Needs at least four entries. The labels are written from the argument before the array is
	/// stored, and the totals are refreshed afterwards.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip) {
		for (int i = 0; i < 4; i++) {
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}
	/// <summary>
	/// Total bet is chip times lines, for example 100 × 20 = 2000.
	/// </summary>
	void setLineBetLabels() {
		lineLabel.text = getSelectedLine().ToString();
		betChipLabel.text = GameManager.Instance.ToStringMoney(getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(getBetChip()*getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// Cached for getTotalBet, which returns the value from the last label refresh rather than
		// recomputing it.
		tTotalbet = getBetChip()*getSelectedLine();
	}
	public long getTotalBet() {
		return tTotalbet;
	}
	public byte getSelectedLine() {
		return nSelectLine[payLineTabObjs.SelectedIndex];
	}
	public long getBetChip() {
		return n64BetChip[betTabObjs.SelectedIndex];
	}
	/// <summary>
	/// Write-only. Setting it only updates the counter text.
	/// </summary>
	public byte freeSpinCnt {
		set {
			freeSpinCntTxt.text = value.ToString();
		}
	}
	public byte reSpinCnt {
		set {
			reSpinCntTxt.text = value.ToString();
		}
	}

	/// <summary>
	/// For indices 0 and 1, the pay-line button comes back only when no free spins or re-spins
	/// remain. The chosen spin button is then shown through N_Utils.setObjActiveInArr.
	/// </summary>
	public void setSpinBt(int p_index) {
		Debug.Log("setSpinBt " + p_index);
		if(p_index == 0 || p_index == 1) {
			if(vsManager.bFreeSpin_Count <= 0 && vsManager.bReSpin_Count <= 0) {
				payLineBt.SetActive(true);
			}
		}
		N_Utils.setObjActiveInArr(spinBts,p_index);
	}

	public void setActiveGameTypeBts(bool p_isActive) {
		// Toggles only the colliders of the first three pay-line toggle buttons.
		for(int i=0; i<3; i++) {
			payLineTabObjs.ToggleBtns[i].uiItem.GetComponent<Collider>(). enabled = p_isActive;
		}
	}

	public void showPayTable() {
		VegasSlotManager.sndPlayer.playSound(16);
		// The pay table receives both the per-line chip and the total for the current line count.
		payTable.GetComponent<SSPayTable>().ShowPopupPayTable(getBetChip(), getBetChip()*getSelectedLine());
		payTable.SetActive(true);
	}
	
	public void setAutoSpin(int p_onOff) {
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	/// <summary>
	/// Rebuilds autoSpinCnts as a new four-element array from slotOptionInfo each call. Each option
	/// is hidden while the player's level is below that option's spin limit.
	/// </summary>
	public void setAutoSpinListLabel() {
		autoSpinCnts = new int[4];
		for(int i=0; i<4; i++) {
			autoSpinCnts[i] = (int)vsManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			if(GlobalData.g_bLevel < vsManager.slotOptionInfo.dwSpinLimit[i]) {
				autoSpinListItems[i].gameObject.SetActive(false);
			} else {
				autoSpinListItems[i].gameObject.SetActive(true);
			}
		}
	}

	public void showVipPop(GameObject p_obj=null) {
		N_MyAccountPop myAccount = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		// Opens the account popup in its display mode 2 and stores p_obj as its callback object.
		myAccount.showType = 2;
		myAccount.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item) {
		float StartY = 47;
		float MoveY = 71;
		// Derives the row from the item's local y, truncated. For example, y = 189 gives
		// (189-47)/71 = 2.
		int Index = (int)((item.transform.localPosition.y - StartY) / MoveY);
		// The grandparent's name decides which limit table the toast quotes: bet limits for
		// "betList", otherwise spin limits.
		if (item.transform.parent.parent.name == "betList") {
			PopupManager.Instance.showToastMsg (string.Format (StringPack.STRING_USERPLEVEL_LIMITED, vsManager.slotOptionInfo.dwBetLimit [Index]),1f,1000);
		} else {
			PopupManager.Instance.showToastMsg (string.Format (StringPack.STRING_USERPLEVEL_LIMITED, vsManager.slotOptionInfo.dwSpinLimit [Index]),1f,1000);
		}
	}

	public void showYouHaveFreeSpin(int p_cnt) {
		VegasSlotManager.sndPlayer.playSound(19);
		// A temporary banner showing the awarded count. Tabs and the bet and line buttons are
		// hidden while it shows, and the banner is destroyed after 1.5 seconds.
		Transform spinObj = Instantiate(youHaveFreeSpinObj) as Transform;
		spinObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs();
		betBt.gameObject.SetActive(false);
		payLineBt.SetActive(false);
		Destroy(spinObj.gameObject,1.5f);
	}
	public void showYouHaveReSpin(int p_cnt) {
		VegasSlotManager.sndPlayer.playSound(19);
		// Same as the free-spin banner, but it lasts 2 seconds.
		Transform spinObj = Instantiate(youHaveReSpinObj) as Transform;
		spinObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs();
		betBt.gameObject.SetActive(false);
		payLineBt.SetActive(false);
		Destroy(spinObj.gameObject,2f);
	}
	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
		freeSpinResult.gameObject.SetActive(true);
		// The callback is stored on the panel's N_ObjAutoHide component, not called here.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}
	public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
		reSpinResult.gameObject.SetActive(true);
		reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		// The re-spin panel uses the same child names as the free-spin panel, including
		// "freespinCnt".
		reSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showSocialGuide() {
		socialGuide.SetActive(true);
	}

	public void showRespinBoxEff(string p_name) {
		respinBoxEff.gameObject.SetActive(true);
		respinBoxEff.AnimationName = p_name;
		// Reset restarts the skeleton so the newly named animation plays from the beginning.
		respinBoxEff.Reset();
    }

    public VegasBonusGame makeBonusGame() {
    	Transform go = Instantiate(vsBonusGamePre) as Transform;
    	go.parent = tkLayerCameraTra;
    	// Parented under the tk2d camera transform and placed 100 units forward.
    	go.localPosition = Vector3.forward*100;
    	return go.GetComponent<VegasBonusGame>();
    }
}
