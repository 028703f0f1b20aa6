/*
 * Runs the free-spin bonus pick screen: the player picks one of six fixed buttons or a random
 * button, a selection request is queued to the server through the slot manager, and setResult
 * later delivers the spin count, multiplier type and retry value. Enabling resets every button and
 * opens clicks after four seconds, and a stored check packet that already holds a pick replays
 * that pick without a click. The animation coroutines run alongside the request and poll
 * isInfoRecieved until the result arrives. The random path can offer a paid AllOrNothing retry,
 * and the flow finishes in endBonusGame, which clears the round state and hands the spin count
 * back to the slot manager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;

public class FSBBonusGame : MonoBehaviour {
	FSBSlotManager slotManager;
	FSBSlotObjManager objManager;
	public SkeletonAnimation[] bonusGameBtn;
	public Transform CenterPos;
	bool checkColl;
	public Transform[] btnPos;
	/// <summary>
	/// Spin counts shown on the six fixed buttons; entry i names the animations of bonusGameBtn[i],
	/// so only indices 0 to 5 use it, and button 6 is the random button.
	/// </summary>
	string[] btnAnimNumbers = { "25", "20", "15", "10", "8", "5"};
	bool isOnEnableProceed;
	int selectBonusBtn;
	bool isInfoRecieved;
	/// <summary>
	/// Move and scale tweens of the button flying to the center; both are destroyed before a new
	/// choice animation starts so two tweens never drive the same transform.
	/// </summary>
	Tweener[] tweeners = new Tweener[2];
	public SkeletonAnimation[] randomAnim;
	int freespinCnt, freespinType, freespinRetry;
	/// <summary>
	/// Index 0 is the spinning loop and the rest are reel results; the count animation is built by
	/// name from freespinCnt instead of indexing this array.
	/// </summary>
	string[] freespinAnim = { "freespin_random_loop", "freespin_random_25", "freespin_random_20", "freespin_random_15", "freespin_random_10", "freespin_random_8", "freespin_random_5"};
	/// <summary>
	/// Indexed directly by freespinType, so index 0 is the loop and types 1 to 6 select
	/// multiple_random_2 to multiple_random_15.
	/// </summary>
	string[] multipleAnim = { "multiple_random_loop", "multiple_random_2", "multiple_random_3", "multiple_random_5", "multiple_random_8", "multiple_random_10", "multiple_random_15" };
	/// <summary>
	/// Multiplier choices on the AllOrNothing panel, indexed by freespinType - 1, so type 3 shows
	/// "X5, X8, X10".
	/// </summary>
	string[] multipleText = { "X2, X3, X5", "X3, X5, X8", "X5, X8, X10", "X8, X10, X15", "X10, X15, X30", "X15, X30, X50"};
	bool retryCheck;
	/// <summary>
	/// Last packet from setBonusCheck; clicks are refused while it is null, and endBonusGame clears
	/// it at the end of each round.
	/// </summary>
	MPSC_SL83_BONUS_CHECK checkPck;
	public Transform AllOrNothing;
	public tk2dTextMesh chips, AONfreespin, AONmultiple;

	void Awake(){
		slotManager = FindObjectOfType<FSBSlotManager> ();
		objManager = FindObjectOfType<FSBSlotObjManager> ();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sound, button positions, scales and idle animations are reset each time the screen is shown,
	/// since the previous round moved and scaled the chosen button.
	/// </summary>
	void OnEnable () {
		checkColl = false;
		FSBSlotManager.sndPlayer.playBGM (FSBSoundPlayer.EFSBGM.BONUS_RANDOM_SELECT);
		for (int i = 0; i < btnPos.Length; i++) {
			bonusGameBtn[i].gameObject.transform.localPosition = btnPos[i].localPosition;
			bonusGameBtn[i].gameObject.transform.localScale = Vector3.one;
		}
		slotManager.BonusUIHideAnim ();
		AllOrNothing.gameObject.SetActive (false);
		randomAnim [0].gameObject.SetActive (false);
		randomAnim [1].gameObject.SetActive (false);
		retryCheck = false;
		for (int i = 0; i < bonusGameBtn.Length; i++) {
			// Button 6 is the random button and has no entry in btnAnimNumbers, hence its separate
			// animation name.
			if (i == 6) {
				bonusGameBtn [i].GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "freespin_random", true);
			} else {
				bonusGameBtn [i].GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "freespin_" + btnAnimNumbers[i], true);
			}
			FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_IDLE);
			bonusGameBtn[i].Reset ();
			bonusGameBtn[i].GetComponent<BoxCollider> ().enabled = true;
		}
		// A pick already recorded in the check packet is resent and replayed here instead of
		// waiting for a click.
		if (checkPck != null && checkPck.bonusInfo.bFreeSpinType != 0) {
			selectBonusBtn = checkPck.bonusInfo.bSelectType;
			onSelectBonusGame (selectBonusBtn, 0);
			proceedSelect ();
		}
		// Marks the screen as live so a check packet that arrives later replays its pick directly
		// in setBonusCheck.
		isOnEnableProceed = true;
		// Clicks are ignored for the first four seconds after enabling.
		StartCoroutine (colliderEnable ());
	}

	IEnumerator colliderEnable () {
		yield return new WaitForSeconds (4f);
		checkColl = true;
	}

	public void onClickBonusBtn (tk2dUIItem item) {
		if (!checkColl)
						return;
		if (checkPck == null) {
						CPopupManager.Instance.ShowMessageOk ("Game not checked yet");
						return;
				}
		// A pick already made in this check is not taken again.
		if (checkPck.bonusInfo.bFreeSpinType != (int)FSBEnum.EFSBFreeSpinType.NONE) return;

		// Colliders stay off until the next OnEnable, allowing one pick per round.
		for (int i = 0; i < bonusGameBtn.Length; i++) {
			bonusGameBtn[i].GetComponent<BoxCollider>().enabled = false;
		}
		selectBonusBtn = 0;
		string buttonName = item.gameObject.name;
		// The button number is parsed from the object name after its first 11 characters; 1 to 6
		// select bonusGameBtn[0] to [5] and 7 selects the random button. A non-numeric remainder
		// makes int.Parse throw.
		selectBonusBtn = int.Parse (buttonName.Substring (11));
		onSelectBonusGame (selectBonusBtn, 0);
		proceedSelect ();
	}

	/// <summary>
	/// Starts the animation for selectBonusBtn: 7 takes the random path, any other value flies
	/// bonusGameBtn[selectBonusBtn - 1] to the center while the rest play their no-select
	/// animations.
	/// </summary>
	void proceedSelect () {
		if (selectBonusBtn == 7) {
			// A paid retry leaves the button layout as it is and only respins the reels.
			if (retryCheck) { // AON ANIM
				StartCoroutine (RandomChoiceAnim (retryCheck));
			} else {	// Random ANim
				FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_HIDE);
				for (int i = 0; i < bonusGameBtn.Length - 1; i++) {
					bonusGameBtn [i].GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "freespin_" + btnAnimNumbers[i] + "_noselect", false);
				}
				StartCoroutine (RandomChoiceAnim (retryCheck));
			}
		} else {
			FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_HIDE);
			// Procced Anim
			int selBtn = 0;
			for (int i = 0; i < bonusGameBtn.Length - 1; i++) {
				if (selectBonusBtn - 1 != i) {
					bonusGameBtn[i].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "freespin_" + btnAnimNumbers[i] + "_noselect", false);
				} else {
					selBtn = i;
				}
			}
			bonusGameBtn[6].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "freespin_random_noselect", false);
			StartCoroutine (NormalChoiceAnim (selBtn));
		}
	}

	/// <summary>
	/// Queues a bonus info request carrying the pick and retry value. Clearing isInfoRecieved first
	/// makes the running coroutine wait for the reply to this request rather than an earlier one.
	/// </summary>
	void onSelectBonusGame (int selectType, int retrySelect) {
		isInfoRecieved = false;
		Debug.Log ("onSelectBonusGame      selectType : " + selectType + "         ///   " + (byte)selectType + " isInfoRecieved " + isInfoRecieved);
		MPCS_SL83_BONUS_INFO_REQ pck = new MPCS_SL83_BONUS_INFO_REQ ();
		pck.HWord = FPPacketSL83.HPD_SL83;
		pck.LWord = FPPacketSL83.MPCS_SL83_BONUS_INFO_REQ_TAG;
		pck.bFreeSpinType = (byte)selectType;
		pck.bRetry = (byte)retrySelect;
		slotManager.addSendPackQueue (pck);
	}

	/// <summary>
	/// Stores the server outcome; setting isInfoRecieved releases whichever choice coroutine is
	/// polling for it.
	/// </summary>
	public void setResult (MPSC_SL83_BONUS_RESULT p_pck) {
		Debug.LogWarning ("1. " + p_pck.bonusInfo.bFreeSpinCount + "      ///  2. " + p_pck.bonusInfo.bFreeSpinType + "      ///  2. " + p_pck.bonusInfo.IsRetry);
		isInfoRecieved = true;
		freespinCnt = p_pck.bonusInfo.bFreeSpinCount;
		freespinType = p_pck.bonusInfo.bFreeSpinType;
		freespinRetry = p_pck.bonusInfo.IsRetry;
		slotManager.selectBonus = p_pck.bonusInfo.bFreeSpinType;
	}

	/// <summary>
	/// A non-zero bSelectType means a pick already exists, so its values are loaded and, when the
	/// screen is already enabled, the pick is replayed at once.
	/// </summary>
	public void setBonusCheck (MPSC_SL83_BONUS_CHECK p_checkPck) {
		checkPck = p_checkPck;
		Debug.Log ("MPSC_SL83_BONUS_CHECK      selectType : " + p_checkPck.bonusInfo.bSelectType);
		if (p_checkPck.bonusInfo.bSelectType != 0) {
			freespinCnt = p_checkPck.bonusInfo.bFreeSpinCount;
			freespinType = p_checkPck.bonusInfo.bFreeSpinType;
			freespinRetry = p_checkPck.bonusInfo.IsRetry;
			// The manager is looked up here when still null, as happens if this runs before Awake.
			if (slotManager == null) {
					slotManager = FindObjectOfType<FSBSlotManager>() ;
			}
			slotManager.selectBonus = p_checkPck.bonusInfo.bSelectType;
			if (isOnEnableProceed) {
				selectBonusBtn = checkPck.bonusInfo.bSelectType;
				onSelectBonusGame (selectBonusBtn, 0);
				proceedSelect();
			}
		}
	}

	/// <summary>
	/// Flies the picked button to the center at 1.5 times scale, plays its select animation, and
	/// ends the round only once the result has arrived, so at least three seconds pass even with a
	/// fast reply.
	/// </summary>
	IEnumerator NormalChoiceAnim (int selectBtnNum) {
		for (int i = 0; i < tweeners.Length; i++) {
			if (tweeners[i] != null) {
				HotweenAnimation.DestoryAnimation (tweeners[i]);
			}
			tweeners[i] = null;
		}
		FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_SELECT);
		// The 0.5 offset along negative z, kept in the tween target, puts the moving button at a
		// different depth from the fading ones.
		bonusGameBtn [selectBtnNum].gameObject.transform.localPosition += Vector3.back * .5f;
		tweeners [0] = HotweenAnimation.MoveTo (bonusGameBtn [selectBtnNum].gameObject.transform, CenterPos.localPosition + Vector3.back * .5f);
		tweeners [1] = HotweenAnimation.ScaleTo (bonusGameBtn [selectBtnNum].gameObject.transform, Vector3.one * 1.5f);
		yield return new WaitForSeconds (1.5f);
		FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_CLICK);
		bonusGameBtn [selectBtnNum].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "freespin_" + btnAnimNumbers[selectBtnNum] + "_select", false);
		bonusGameBtn [selectBtnNum].GetComponent<SkeletonAnimation>().state.AddAnimation(0, "freespin_" + btnAnimNumbers[selectBtnNum] + "_select_loop", true, 0f);
		yield return new WaitForSeconds (1.5f);
		while (!isInfoRecieved) {
			yield return 0;
		}
		StartCoroutine ("endBonusGame");
	}

	/// <summary>
	/// Reveals the result on two reels, randomAnim[0] for the spin count and randomAnim[1] for the
	/// multiplier. A retry resets and respins both reels in place; a first pick flies the random
	/// button to the center first. The retry value then decides between showing the AllOrNothing
	/// panel and ending.
	/// </summary>
	IEnumerator RandomChoiceAnim (bool bRetry) {
		for (int i = 0; i < tweeners.Length; i++) {
			if (tweeners[i] != null) {
				HotweenAnimation.DestoryAnimation (tweeners[i]);
			}
			tweeners[i] = null;
		}

		if (bRetry) {	// AON
			randomAnim [0].gameObject.SetActive (false);
			randomAnim [1].gameObject.SetActive (false);
			randomAnim [0].GetComponent<SkeletonAnimation>().state.SetAnimation(0, freespinAnim[0], true);
			randomAnim [1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, multipleAnim[0], true);
			yield return new WaitForSeconds (.5f);
			FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_RANDOM_SELECT);
			bonusGameBtn[6].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "freespin_random_select_loop", true);
			randomAnim [0].gameObject.SetActive (true);
			yield return new WaitForSeconds (.9f);
			while (!isInfoRecieved) {
				yield return 0;
			}
			// Queued behind the looping entry rather than replacing it; a count of 15 plays
			// freespin_random_15, so every count the server sends needs an animation of that name.
			randomAnim [0].GetComponent<SkeletonAnimation>().state.AddAnimation(0, "freespin_random_" + freespinCnt , false, 0f);
			yield return new WaitForSeconds (.3f);
			bonusGameBtn[6].GetComponent<SkeletonAnimation>().state.AddAnimation(0, "freespin_random_select_loop2", true, 0f);
			randomAnim [1].gameObject.SetActive (true);
			yield return new WaitForSeconds (.9f);
			randomAnim [1].GetComponent<SkeletonAnimation>().state.AddAnimation(0, multipleAnim[freespinType] , false, 0f);
			yield return new WaitForSeconds(1.45f);
		} else {
			FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_SELECT);
			bonusGameBtn [6].gameObject.transform.localPosition += Vector3.back * .5f;
			tweeners [0] = HotweenAnimation.MoveTo (bonusGameBtn [6].gameObject.transform, CenterPos.localPosition + Vector3.back * .5f);
			tweeners [1] = HotweenAnimation.ScaleTo (bonusGameBtn [6].gameObject.transform, Vector3.one * 1.5f);
			yield return new WaitForSeconds (1.5f);
			FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_CLICK);
			bonusGameBtn [6].GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "freespin_random_select", false);
			bonusGameBtn [6].GetComponent<SkeletonAnimation> ().state.AddAnimation (0, "freespin_random_select_loop", true, 0f);
			yield return new WaitForSeconds (3.2f);
			FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_BTN_RANDOM_SELECT);
			randomAnim [0].gameObject.SetActive (true);
			randomAnim [0].GetComponent<SkeletonAnimation>().state.SetAnimation(0, freespinAnim[0], true);
			yield return new WaitForSeconds (.9f);
			while (!isInfoRecieved) {
				yield return 0;
			}
			randomAnim [0].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "freespin_random_" + freespinCnt , false);
			yield return new WaitForSeconds (.3f);
			bonusGameBtn[6].GetComponent<SkeletonAnimation>().state.AddAnimation(0, "freespin_random_select_loop2", true, 0f);
			randomAnim [1].gameObject.SetActive (true);
			randomAnim [1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, multipleAnim[0], true);
			yield return new WaitForSeconds (.9f);
			randomAnim [1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, multipleAnim[freespinType] , false);
			yield return new WaitForSeconds(1.45f);
		}

		// A positive retry value offers a paid retry costing the bet chip times 150, the same
		// charge AONPayment deducts.
		if (freespinRetry > 0) {
			FSBSlotManager.sndPlayer.playSound(FSBSoundPlayer.EFSBSound.REEL_FREE_AUTO_AOC_FREESPIN_RETRY_UI);
			chips.text =  N_Utils.longToKNum(objManager.getBetChip() * 150L);
			AONfreespin.text = freespinCnt.ToString();
			AONmultiple.text = multipleText[freespinType - 1];
			AllOrNothing.gameObject.SetActive (true);
		} else {
			StartCoroutine ("endBonusGame");
		}

		yield return 0;
	}

	/// <summary>
	/// Opens the store when money is below 150 times the bet chip; otherwise it deducts that
	/// amount, resends the same pick with the retry value and replays the reels. From the panel
	/// selectBonusBtn is still 7, so proceedSelect takes the retry branch.
	/// </summary>
	public void AONPayment () {
		if (GlobalData.g_lGameMoney < (long)objManager.getBetChip() * 150L) {
			PopupManager.Instance.ShowStore ();
		} else {
			GlobalData.SetUserGameMoney(GlobalData.g_lGameMoney - (long)objManager.getBetChip() * 150L);
			GlobalData.updateTopMenuMoney();
			retryCheck = true;
			onSelectBonusGame (selectBonusBtn, freespinRetry);
			StartCoroutine (paymentInterval());
			proceedSelect ();
		}
	}

	/// <summary>
	/// Both reels are put back on their loops before the panel is hidden on the next frame.
	/// </summary>
	IEnumerator paymentInterval () {
		randomAnim [0].GetComponent<SkeletonAnimation>().state.SetAnimation(0, freespinAnim[0], true);
		randomAnim [1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, multipleAnim[0], true);
		yield return 0;
		AllOrNothing.gameObject.SetActive(false);
	}

	public void AONClose () {
		StartCoroutine ("endBonusGame");
	}

	/// <summary>
	/// Clearing the packet and flags makes the next enable start a fresh round; after half a second
	/// the final spin count goes to the slot manager.
	/// </summary>
	IEnumerator endBonusGame () {
		checkPck = null;
		isInfoRecieved = false;
		isOnEnableProceed = false;
		yield return new WaitForSeconds (.5f);
		slotManager.bonusResultClose (0, freespinCnt);
	}
}
