/*
 * Runs the slot screen's bet and spin interface: it routes bet-tab clicks to the slot manager,
 * keeps the selected bet chip and the total bet derived from it, and locks bet and auto-spin
 * choices by player level. The bet tab's SelectedIndex is the shared state that getBetChip,
 * setLineBetLabels and the paytable popup all read, so the chip array has to be set before any of
 * them runs. Awake finds both managers, wires the buttons, and loads the free-spin and respin
 * result popups from the asset bundle under the popup camera. AllUIHide saves the panels'
 * positions before moving them away so AllUIShow can tween them back. changeToUIMode runs a timed
 * coroutine that blocks input, plays the scatter and eagle scenes, then starts a free spin or
 * resumes auto-spin.
 */
using UnityEngine;
using System.Collections;
using System;

public class WASlotObjManager : MonoBehaviour {

	private WASlotManager slotManager;
	private WASlotRillManager slotRillManager;

	public Transform popCameraTran;
	public GameObject nguiBlockObj;
	public GameObject dummyForLoadObj;

	public GameObject betBt;
	public byte[] bGauge;

	/// <summary>
	/// Four chip values, indexed by bet tab; setBetChips replaces the array, and getMaxBet reads
	/// index 3, so it must hold at least four entries.
	/// </summary>
	public long[] n64BetChip;
	public MS_SL80_MS_PAYTALBE paytableInfo;

	/// <summary>
	/// One label per bet tab, cached by initToggleBts from bet&lt;i&gt;/RadioBtn/Graphics/chip and
	/// written by setBetChips.
	/// </summary>
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;
	/// <summary>
	/// Chip times line count, cached by setLineBetLabels and returned by getTotalBet; it stays 0
	/// until the labels are first set.
	/// </summary>
	private long tTotalbet;
	/// <summary>
	/// The last tab index that setBetListLock found unlocked; getMaxBetChip reads it, so it is only
	/// meaningful after that call.
	/// </summary>
	private int maxBetIndex;
	public tk2dTextMesh freeSpinCntTxt;

	public GameObject[] spinBts;

	public tk2dUIToggleButtonGroup betTabObjs;

	public GameObject payTable;

	public GameObject[] autoSpinBts;
	public int[] autoSpinCnts;
	public Transform[] autoSpinListItems;
	public GameObject autoSpinList;

	public Transform youHaveFreeSpinObj;

	public Transform freeSpinResult;
	public Transform reSpinResult;

	public Transform bottomUIObj;
	public Transform slotUIObj;
	public Transform userUIObj;
	public Transform mainBgObj;
	public Transform charConTran;

	/// <summary>
	/// Captured at the start of each AllUIHide and tweened back to by AllUIShow; before any hide
	/// they hold the zero vector.
	/// </summary>
	private Vector3 firstBottomUIPos;
	private Vector3 firstSlotUIPos;
	private Vector3 firstUserUIPos;
	private Vector3 firstMainBgPos;
	private Vector3 firstCharPos;
	
	/// <summary>
	/// The popup text's three tweens, killed at the start of each showGameTxtInterval so a new text
	/// cuts off the previous animation.
	/// </summary>
	private Holoville.HOTween.Tweener[] tweeners = new Holoville.HOTween.Tweener[3];

	public GameObject tkuiBlock;
	public GameObject freeSpinOverBg;
	public GameObject[] mainBg;

	public bool isUIChanging;

	public GameObject pauseBt;

	/// <summary>
	/// Both managers must exist in the scene, since they are found here and dereferenced right away
	/// when the tabs are wired.
	/// </summary>
	void Awake() {
		pauseBt.SetActive(false);
		
		slotManager = FindObjectOfType<WASlotManager>();
		slotRillManager = FindObjectOfType<WASlotRillManager>();

		setSpinBt(1);

		// initToggleBts has to follow the FindObjectOfType calls because it makes the slot
		// manager's object the click target.
		initToggleBts();
		initVipLockBt(betTabObjs.transform.Find("bg"));
		initVipLockBt(autoSpinList.transform.Find("bg"));

		if (N_Utils.is4x3Resolution()) {

		}

		// Each popup is parented under the popup camera and gets its own depth offset, and its
		// blocker is pointed at the shared NGUI block object.
		freeSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/freeSpinResult").transform;
		freeSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		freeSpinResult.parent = popCameraTran;
		freeSpinResult.localPosition = Vector3.forward*120;

		reSpinResult = AndroidManager.Instance.bundleManager.Load("slotgamepopup/reulstPop").transform;
		reSpinResult.GetComponent<N_NGUIBlocker>().blockObj = nguiBlockObj;
		reSpinResult.parent = popCameraTran;
		reSpinResult.localPosition = Vector3.forward*115;
	}

	void Start() {
		Destroy(dummyForLoadObj, 1);
	}

	void Update() {

	}

	/// <summary>
	/// Hard-coded to four tabs named bet0 to bet3; each RadioBtn sends its click by message to
	/// onSelectBetTap on the slot manager's object.
	/// </summary>
	void initToggleBts() {
		for (int i = 0 ; i < 4 ; i++) {
			tk2dUIItem item = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = slotManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";

			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	/// <summary>
	/// Shows the tab flattened to a tenth of its height and scales it back to full size, and places
	/// the jackpot guide at the current selection.
	/// </summary>
	public void onClickBets() {
		WASlotManager.sndPlayer.playSound(SND.Button);

		betBt.SetActive(false);
		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0, 0.2f);
			
		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	public void onSelectBetTap() {
		WASlotManager.sndPlayer.playSound(SND.Button);

		// The cast to uint keeps only the low 32 bits of the chip value.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();

		betBt.SetActive(true);

		closeBetTab();
		
		// The index is recorded before the labels are refreshed from the new selection.
		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels();
		
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	/// <summary>
	/// The true argument includes inactive children, so dimmed items that are hidden now still
	/// route their clicks to openVipPop on this object.
	/// </summary>
	void initVipLockBt(Transform p_LockParent) {
		tk2dUIItem[] lockItems = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);

		foreach (tk2dUIItem item in lockItems) {
			item.sendMessageTarget = gameObject;
			item.SendMessageOnClickMethodName = "openVipPop";
		}
	}

	public void closeBetTab() {
		betTabObjs.gameObject.SetActive(false);
		betBt.SetActive(true);
	}

	public void closeTabs() {
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	/// <summary>
	/// A tab whose dwBetLimit is above g_bLevel is hidden and its dim overlay shown. For example,
	/// with limits {0,5,10,20} and level 10, tabs 0 to 2 show, tab 3 is dimmed, and maxBetIndex
	/// ends at 2.
	/// </summary>
	public void setBetListLock() {
		for (int i = 0 ; i < 4 ; i++) {
			if (slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel) { 
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			} else {
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);	
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
				maxBetIndex = i;
			}
		}
	}

	public void setBetChipCurrent(uint p_betChip) {
		// A nonzero stored default takes priority over the argument; only while the default is 0
		// does the argument become the new default.
		if (N_GData.instance.defaultBetMoney > 0) {
			p_betChip = N_GData.instance.defaultBetMoney;
		} else {
			N_GData.instance.defaultBetMoney = p_betChip;
		}

		// If no chip equals the value, SelectedIndex keeps its previous value.
		for (int i = 0 ; i < 4 ; i++) {
			if (n64BetChip[i] == p_betChip) {
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		// Counts up from tab 1 while the level meets each limit and stops at the first locked tab;
		// the decrement then gives the last unlocked index. With limits {0,5,10,20} and level 7
		// the loop stops at 2, so the result is 1 and a selection of 3 is clamped to 1. With all
		// tabs unlocked it ends at 4, giving 3.
		int maxBetTabCnt = 1;

		for ( ; maxBetTabCnt < 4 ; maxBetTabCnt++) {
			if (GlobalData.g_bLevel >= slotManager.slotOptionInfo.dwBetLimit[maxBetTabCnt]) {
				continue;
			} else {
				break;
			}
		}

		maxBetTabCnt--;

		if (betTabObjs.SelectedIndex > maxBetTabCnt) {
			betTabObjs.SelectedIndex = maxBetTabCnt;
		}

		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels();
	}

	/// <summary>
	/// The labels come from the argument, but setLineBetLabels reads the chip through getBetChip,
	/// so the field has to be assigned before that call.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip) {
		for (int i = 0 ; i < 4 ; i++) {
			Debug.Log("p_n64BetChip[i] " + p_n64BetChip[i]);
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}

		n64BetChip = p_n64BetChip;

		setLineBetLabels();
	}

	/// <summary>
	/// Sets the line bet labels.
	/// 밑의 칩 및 토탈벳 텍스트
	/// </summary>
	/// <param name="p_betChip">P_bet chip.</param>
	public void setLineBetLabels(long p_betChip = -1)
	{
		// A value of -1 means use the selected chip; any other value is shown without changing the
		// selection. For example, a chip of 1000 gives a total of 1000 × 100 = 100000.
		if(p_betChip == -1)
			p_betChip = getBetChip();
		
		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip*getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = p_betChip*getSelectedLine();
	}
	
	public long getTotalBet()
	{
		return tTotalbet;
	}
	
	/// <summary>
	/// Constant line count that multiplies the chip into the total bet.
	/// </summary>
	public byte getSelectedLine() {
		return 100;
	}

	public long getBetChip() {
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip() {
		return n64BetChip[maxBetIndex];
	}

	/// <summary>
	/// Returns the first match; a chip that is not found also gives 0, which is the same result as
	/// a match on the first chip.
	/// </summary>
	public int findBetIndex(long p_betChip) {
		for (int i = 0 ; i < n64BetChip.Length ; i++) {
			if (n64BetChip[i] == p_betChip) {
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Write-only: setting it just updates the on-screen counter.
	/// </summary>
	public byte freeSpinCnt {
		set {
			freeSpinCntTxt.text = value.ToString();
		}
	}

	public void setSpinBt(int p_index) {
		Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void showPayTable() {
		WASlotManager.sndPlayer.playSound(SND.Button);
		payTable.SetActive(true);
	}

	public void setAutoSpin(int p_onOff){
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}
	
	/// <summary>
	/// Rebuilds autoSpinCnts on every call from dwSpinCount, then hides each item whose dwSpinLimit
	/// is above g_bLevel and shows its dim overlay.
	/// </summary>
	public void setAutoSpinListLabel() {
		autoSpinCnts = new int[4];

		for (int i = 0 ; i < 4 ; i++) {
			autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			if (GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i]) {
				autoSpinListItems[i].gameObject.SetActive(false);
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			} else {
				autoSpinListItems[i].gameObject.SetActive(true);
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
			}
		}
	}

	public void showVipPop(GameObject p_obj = null) {
		N_MyAccountPop popup = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		popup.showType = 2;
		popup.callbackObj = p_obj;
	}

	/// <summary>
	/// A grandparent named "betList" marks a locked bet tab; anything else is treated as an
	/// auto-spin item. The first digit from 1 to 3 found in the item's name picks which limit is
	/// shown in the toast.
	/// </summary>
	public void openVipPop(tk2dUIItem item) {
		if (item.transform.parent.parent.name == "betList") {
			for (int i = 1 ; i < 4 ; i++ ) {
				if (item.name.Contains("" + i)) {
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1);
					break;
				}
			}
		} else {
			for (int i = 1 ; i < 4 ; i++ ) {
				if (item.name.Contains("" + i)) {
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Works on a fresh copy of the template, which is destroyed after 3 seconds; the tabs and bet
	/// button are closed so they can't be used while the banner shows.
	/// </summary>
	public void showYouHaveFreeSpin(int p_cnt) {
		Transform tmObj = Instantiate(youHaveFreeSpinObj) as Transform;
		tmObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

		closeTabs();
		betBt.SetActive(false);
		Destroy(tmObj.gameObject, 3);
	}

	/// <summary>
	/// Reuses the popup loaded in Awake; its N_ObjAutoHide holds the callback.
	/// </summary>
	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
		WASlotManager.sndPlayer.stopBGMContinue();
		freeSpinResult.gameObject.SetActive(true);
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}
	
	public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback) {
		reSpinResult.gameObject.SetActive(true);
		reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void AllUIHide(bool p_isNoAni) {
		// Saved on every call, so hiding twice without a show in between overwrites the saved
		// positions with the already hidden ones.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
		firstCharPos = charConTran.localPosition;

		// The bottom panel moves down by this amount, the slot and user panels move right, and the
		// character moves left of the user panel's saved position.
		float moveValue = 1350;

		if (p_isNoAni) {
			bottomUIObj.localPosition = new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - moveValue, bottomUIObj.localPosition.z);
			slotUIObj.localPosition = new Vector3(slotUIObj.localPosition.x + moveValue, slotUIObj.localPosition.y, slotUIObj.localPosition.z);
			userUIObj.localPosition = new Vector3(userUIObj.localPosition.x + moveValue, userUIObj.localPosition.y, userUIObj.localPosition.z);
			// The character's target is based on userUIObj's saved position, as in the animated branch.
			charConTran.localPosition = new Vector3(firstUserUIPos.x - moveValue, firstUserUIPos.y, firstUserUIPos.z);
		} else {
			HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, bottomUIObj.localPosition.y - moveValue, bottomUIObj.localPosition.z), 0, 1);
			HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + moveValue, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0, 1);
			HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + moveValue, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 1);
			HotweenAnimation.MoveTo(charConTran, new Vector3(userUIObj.localPosition.x - moveValue, userUIObj.localPosition.y, userUIObj.localPosition.z), 0, 1);
		}
	}

	public void AllUIShow() {
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0, 1);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0, 1);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0, 1);
		HotweenAnimation.MoveTo(charConTran, firstCharPos, 0, 1);
	}

	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0) {
		StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	/// <summary>
	/// With a free spin and a scatter showing, the waits add up to 1.5 + 0.15 + 2.2 + 2.5 = 6.35
	/// seconds before the spin starts. Without a free spin, only the scatter wait applies, then the
	/// BGM is stopped and auto-spin is checked.
	/// </summary>
	IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0) {
		isUIChanging = true;

		tkuiBlock.SetActive(true);

		if (slotRillManager.isShowScatter) {
			slotRillManager.hideAllMark();
			WASlotManager.sndPlayer.playSound(SND.EagleVoice);
			slotRillManager.showScatter(false);
			yield return new WaitForSeconds(1.5f);
			// The flag is cleared only after the scatter has been shown for its full time.
			slotRillManager.isShowScatter = false;
		}
		if (p_isFreeSpin) {
			WASlotManager.sndPlayer.playSound(SND.eagle);

			yield return new WaitForSeconds(0.15f);
			slotManager.eagleAni.gameObject.SetActive(true);
			slotManager.eagleAni.Reset();
			WASlotManager.sndPlayer.playSound(SND.EagleScene);

			yield return new WaitForSeconds(2.2f);
			slotManager.eagleAni.gameObject.SetActive(false);
		} else {
			WASlotManager.sndPlayer.stopBGM();
		}

		if (p_isFreeSpin) {
			showYouHaveFreeSpin(p_freeSpinGet);
			
			yield return new WaitForSeconds(2.5f);
		}

		if (p_isFreeSpin) {
			// The spin button is switched to index 5 and the total-win label reset to 0 before the
			// spin starts, so the free spin begins from a fresh total.
			setSpinBt(5);
			slotManager.totalWinchipUpdater.setLabelLongWithOrigin(0);
			slotManager.spinDirect();
		} else {
			slotManager.checkAutoSpin();
		}

		// Input is released only after the next spin or auto-spin check has been started.
		tkuiBlock.SetActive(false);

		isUIChanging = false;
	}

	public void childrenMoveDone() {

	}

	/// <summary>
	/// Re-applies both lock sets against the current g_bLevel.
	/// </summary>
	public void resetVipLock() {
		setBetListLock();
		setAutoSpinListLabel();
	}

	/// <summary>
	/// Any scale other than 0 becomes 0. While it is 0, the WaitForSeconds waits in these
	/// coroutines stop counting.
	/// </summary>
	public void setPause() {
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = 0;
		}
	}

	private int _lastBetIndex;
	public int lastBetIndex {
		get {
			return _lastBetIndex;
		} set {
			_lastBetIndex = value;
		}
	}

	public GameObject gameTxtObj;
	public GameObject[] gameTxts;
	public float gameTxtHideTime;
	public void showGameTxt(int p_index, float p_hideTime = 1) {
		StartCoroutine(showGameTxtInterval(p_index, p_hideTime));
	}
	
	/// <summary>
	/// Waits one frame after killing the old tweens before restarting the popup. The hide countdown
	/// uses the public field, so changing it from outside while the loop runs changes the remaining
	/// time, after which the text slides off to the right.
	/// </summary>
	IEnumerator showGameTxtInterval(int p_index, float p_hideTime = 1) {
		gameTxtHideTime = p_hideTime;

		for (int i = 0 ; i < tweeners.Length ; i++) {
			if (tweeners[i] != null) {
				HotweenAnimation.DestoryAnimation(tweeners[i]);
			}
			tweeners[i] = null;
		}

		yield return 0;

		gameTxtObj.SetActive(true);
		gameTxtObj.transform.localPosition = Vector3.back * 150;
		N_Utils.setObjActiveInArr(gameTxts, p_index);

		tweeners[0] = HotweenAnimation.ScaleFromTo(gameTxtObj.transform, Vector3.one*3.5f, Vector3.one*0.95f, 0, 0.15f, Holoville.HOTween.EaseType.Linear, null, 0, Holoville.HOTween.LoopType.Yoyo);
		tweeners[1] = HotweenAnimation.ScaleTo(gameTxtObj.transform, Vector3.one, 0.16f, 0.02f, Holoville.HOTween.EaseType.Linear, null);

		while (gameTxtHideTime > 0) {
			yield return 0;
			gameTxtHideTime -= Time.deltaTime;
		}

		tweeners[2] = HotweenAnimation.MoveTo(gameTxtObj.transform, Vector3.right * 1200 + Vector3.back * 150, 0, 0.2f, Holoville.HOTween.EaseType.Linear, null);
	}

	/// <summary>
	/// Always the fourth chip, whatever the level locks; getMaxBetChip gives the highest unlocked
	/// one.
	/// </summary>
	public long getMaxBet() {
		return n64BetChip[3];
	}
}
