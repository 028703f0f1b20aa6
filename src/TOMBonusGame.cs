/*
 * Runs a two-stage pick bonus round whose outcome is already fixed by the result packet passed to
 * setResult. Each enable hides the board, then initInterval resets the round and shows the front
 * face, where one chip box pick reveals the base win, bSlate[0,0] times the bet. changeToGemUI
 * flips the board to the back face, where each multiplier pick reveals row bStep of bSlate. While
 * bStep differs from the packet's bBonusStep the pick succeeds and the total becomes chip money
 * times the multiplier; on a match the round fails back to the chip money. closeBonusGame sends
 * the stage reached, passes gainMoney to the slot manager and disables this object, while
 * isBoxSelected and bStep keep clicks out during animations.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Treasure Of Maya Bonus Game
/// </summary>
public class TOMBonusGame : MonoBehaviour {
	public SkeletonAnimation boardAni;
	TOMSlotManager slManager;
	/// <summary>
	/// Front-face boxes; Awake routes their clicks to onClickMoneyBox, and each box's GameObject
	/// name must parse as its 1-based position in this array.
	/// </summary>
	public TOMBonusBox[] chipBoxes;
	/// <summary>
	/// Back-face boxes, routed to onClickMultiBox and named the same 1-based way as chipBoxes.
	/// </summary>
	public TOMBonusBox[] multiBoxs;
	public GameObject failObj;
	public Transform gemUITran;
	public Transform[] gemAnis;
	MPSC_SL72_BONUS_RESULT pck;
	public GameObject[] boardColls;
	/// <summary>
	/// Pick stage: 0 until the chip pick, then raised once per pick and used as the row index into
	/// bSlate and, minus one, as the gem index.
	/// </summary>
	byte bStep = 0;
    public GameObject[] multiGems;
    public N_UITKTextNumUpdater chipTxt;
    public tk2dTextMesh multiTxt;
    public tk2dTextMesh continueMultiTxt;
    public N_UITKTextNumUpdater totalTxt;
	long _chipMoney = 0;
	long _gainMoney = 0;
	public GameObject continuePop;
	bool isBoxSelected = false;
	/// <summary>
	/// Fixed at three slots, so Awake throws if gemAnis holds more than three transforms.
	/// </summary>
	Vector3[] gemFirstPos = new Vector3[3];
	public Transform bonusGameTxt;
    public tk2dSlicedSprite bonusGameTxtBg;
	public bool isBonusActived;

	void Awake() {
		// Records each gem's home position in the UI so multiClickInterval can tween a won gem
		// back to it.
		for(int i=0; i < gemAnis.Length; i++) {
			gemFirstPos[i] = gemAnis[i].localPosition;
		}

		foreach(TOMBonusBox chipBox in chipBoxes) {
			tk2dUIItem chipBoxTK2D = chipBox.GetComponent<tk2dUIItem>();
			// Clicks reach this object by method name, so the name strings must match the handlers
			// below exactly.
			chipBoxTK2D.sendMessageTarget = this.gameObject;
			chipBoxTK2D.SendMessageOnClickMethodName = "onClickMoneyBox";
		}
		foreach(TOMBonusBox multiBox in multiBoxs) {
			tk2dUIItem multiBoxTK2D = multiBox.GetComponent<tk2dUIItem>();
			multiBoxTK2D.sendMessageTarget = this.gameObject;
			multiBoxTK2D.SendMessageOnClickMethodName = "onClickMultiBox";
		}
	}

	void Start () {
	}
	
	void Update () {
	}

	#region FrameWork
	/// <summary>
	/// Every enable starts a fresh round; setResult must run before any box is clicked, because
	/// both click handlers read pck.
	/// </summary>
	void OnEnable() {
		if(slManager == null) {
			slManager = FindObjectOfType<TOMSlotManager>();
		}
		boardAni.gameObject.SetActive(false);
		for(int i=0; i < gemAnis.Length; i++) {
			gemAnis[i].gameObject.SetActive(false);
		}
		// Index 0 is passed while the front face is pickable and 1 while the back face is; -1 is
		// passed whenever the board is animating.
		N_Utils.setObjActiveInArr(boardColls, -1);
		StartCoroutine(initInterval());
        bonusGameTxt.gameObject.SetActive(false);
        bonusGameTxtBg.gameObject.SetActive(false);
		StartCoroutine(showBonusGameActived());
	}
	
	public void setResult(MPSC_SL72_BONUS_RESULT p_pck) {
		this.pck = p_pck;
	}
	#endregion
	
	/// <summary>
	/// Resets per-round values before the board appears; chipMoney and gainMoney are assigned
	/// through their properties so both labels also tween back to zero.
	/// </summary>
	IEnumerator initInterval() {
		yield return new WaitForSeconds(1.5f);
		failObj.SetActive(false);
		continuePop.SetActive(false);
		N_Utils.setTranActiveInArr(gemAnis, -1);
		yield return 0;
		isBoxSelected = false;
		chipMoney = 0;
		gainMoney = 0;
		bStep = 0;
		multiTxt.text = "X1";
		N_Utils.setObjActiveInArr(multiGems, -1);
		boardAni.gameObject.SetActive(true);
		boardAni.state.SetAnimation(0, "appear", false);
		TOMSlotManager.sndPlayer.playSound(16);
		yield return new WaitForSeconds(2f);
		boardAni.state.SetAnimation(0, "front", true);
		N_Utils.setObjActiveInArr(boardColls, 0);
		if(chipBoxes != null) {
			foreach(TOMBonusBox box in chipBoxes) {
				box.Reset();
			}
		}
	}

	/// <summary>
	/// The setter pushes each value to chipTxt, so writing _chipMoney directly would leave the
	/// label stale.
	/// </summary>
	long chipMoney {
		get {
			return _chipMoney;
		}
		set {
			_chipMoney = value;
			chipTxt.setLabelLongTextTween(_chipMoney);
		}
	}

	long gainMoney {
		get {
			return _gainMoney;
		}
		set {
			_gainMoney = value;
			totalTxt.setLabelLongTextTween(_gainMoney);
		}
	}

	/// <summary>
	/// show MoneyBox.
	/// </summary>
	public void onClickMoneyBox(tk2dUIItem p_item) {
		// Together these allow exactly one chip pick per round, because the pick raises bStep from
		// 0 to 1.
		if(isBoxSelected) return;
		if(bStep > 0) return;
		boardAni.state.SetAnimation(0, "front_" + p_item.name + "_select", false);
		bStep = (byte)(bStep + 1);
		Debug.Log("pck.bonusInfo.bSlate[0,0] " + pck.bonusInfo.bSlate[0,0]
		                                       +" pck.bonusInfo.dwBetMoney "+pck.bonusInfo.dwBetMoney);
		// A box named "3" maps to index 2.
		int p_index = int.Parse(p_item.name) - 1;
		// The picked box always shows column 0 of row 0, e.g. bSlate[0,0] = 5 and dwBetMoney =
		// 1000 give 5000; the long cast makes the product 64-bit.
		chipBoxes[p_index].Open((long)pck.bonusInfo.bSlate[0,0] * pck.bonusInfo.dwBetMoney);
		isBoxSelected = true;

		StartCoroutine(changeToGemUI());
        TOMSlotManager.sndPlayer.playSound(17);
	}

	IEnumerator changeToGemUI() {
		yield return new WaitForSeconds(2f);
		// The label changes only after the box has had two seconds to open.
		chipMoney = (long)pck.bonusInfo.bSlate[0,0] * pck.bonusInfo.dwBetMoney;
		yield return new WaitForSeconds(1f);
		// The picked box is already open and is skipped; the rest are revealed without selection
		// using their own column of row 0.
		for(int i=0; i < chipBoxes.Length; i++) {
			if(!chipBoxes[i].IsOpen()) {
				chipBoxes[i].Open((long)pck.bonusInfo.bSlate[0,i] * pck.bonusInfo.dwBetMoney, false);
			}
		}
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(1f);
		TOMSlotManager.sndPlayer.playSound(18);
		N_Utils.setObjActiveInArr(boardColls, -1);
		boardAni.timeScale = 2f;
		boardAni.state.SetAnimation(0, "rotate", false);
		yield return new WaitForSeconds(1.5f);
		boardAni.state.SetAnimation(0, "back", true);
		yield return new WaitForSeconds(1f);
		N_Utils.setObjActiveInArr(boardColls, 1);
		// Unlocks picking once the back face and its colliders are in place.
		isBoxSelected = false;
		if(multiBoxs != null) {
			foreach(TOMBonusBox box in multiBoxs) {
				box.Reset();
			}
		}
	}

	public void onClickMultiBox(tk2dUIItem p_item) {
		// Only isBoxSelected gates this handler; bStep is already 1 on the first multiplier pick.
		if(isBoxSelected) return;
		Debug.Log("onClickMultiBox pck.bonusInfo.bBonusSte " + pck.bonusInfo.bBonusStep);
		boardAni.state.SetAnimation(0, "back_" + p_item.name + "_select", false);
		isBoxSelected = true;
		StartCoroutine(multiClickInterval(int.Parse(p_item.name) - 1));
        TOMSlotManager.sndPlayer.playSound(17);
	}

	/// <summary>
	/// Success is any pick where bStep differs from bBonusStep: with bBonusStep = 3, picks at bStep
	/// 1 and 2 succeed and the pick at bStep 3 fails. Reopening a box that is already open ends
	/// here without advancing bStep.
	/// </summary>
	IEnumerator multiClickInterval(int p_index) {
		if(multiBoxs[p_index].IsOpen()) {
			yield break;
		}
		// As on the front face, the picked box always shows column 0 of the current row.
		multiBoxs[p_index].Open(pck.bonusInfo.bSlate[bStep, 0]);
		yield return new WaitForSeconds(1f);
		if(pck.bonusInfo.bBonusStep != bStep) {
			//서버에서 정답으로 받은 bStep
			gemAnis[bStep - 1].gameObject.SetActive(true);
			gemAnis[bStep - 1].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "idle", true);
			gemAnis[bStep - 1].parent = boardAni.transform;
			gemAnis[bStep - 1].localPosition = new Vector3(3.05f, -7.66f, -0.1f);
			gemAnis[bStep - 1].localScale = Vector3.one * 4.155f;
			gemAnis[bStep - 1].parent = gemUITran;
			HotweenAnimation.ScaleTo(gemAnis[bStep - 1], Vector3.one, 0, 1, EaseType.AnimationCurve);
			HotweenAnimation.MoveTo(gemAnis[bStep - 1], gemFirstPos[bStep - 1], 0, 1, EaseType.AnimationCurve);
			yield return new WaitForSeconds(1f);
			// Runs before the bStep increment at the end, so the multiplier covers rows 1 through
			// the current stage.
			setMultiValue();
			gainMoney = chipMoney * getMultiValue();
			yield return new WaitForSeconds(1f);
			for(int i=0; i < multiBoxs.Length; i++) {
				if(!multiBoxs[i].IsOpen()) {
					multiBoxs[i].Open(pck.bonusInfo.bSlate[bStep, i], false);
				}
			}
			yield return new WaitForSeconds(1.5f);
			// A continue offer is shown only while stages remain before bBonusStep and fewer than
			// three have been played; otherwise the round closes after two seconds.
			if(bStep < pck.bonusInfo.bBonusStep && bStep < 3) {
				StartCoroutine(showContinuePop());
			} else {
				StartCoroutine(closeBonusGame(2f));
			}
		} else {
			// Failure: every gem shown so far breaks, the multiplier label goes back to X1 and the
			// total falls back to the chip money alone.
			foreach(Transform tGem in gemAnis) {
				if(tGem.gameObject.activeSelf) {
					tGem.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "break", false);
				}
			}
			failObj.SetActive(true);
			failObj.GetComponent<SkeletonAnimation>().Reset();
			multiTxt.text = "X1";
			gainMoney = chipMoney;
			yield return new WaitForSeconds(1f);
			for(int i=0; i < multiBoxs.Length; i++) {
				if(!multiBoxs[i].IsOpen()) {
					multiBoxs[i].Open(pck.bonusInfo.bSlate[bStep, i], false);
				}
			}
			yield return new WaitForSeconds(1.5f);
			StartCoroutine(failEndBonusGame());
		}
		// Runs before the coroutines started above resume, so closeBonusGame reads the raised
		// value and sends bStep - 1, the stage just played.
		bStep ++;
	}

	/// <summary>
	/// bStep has already advanced, so the next pick plays the next row.
	/// </summary>
	public void onClickContinue() {
		TOMSlotManager.sndPlayer.playSound(0);
		continuePop.SetActive(false);
		N_Utils.setObjActiveInArr(boardColls, -1);
		StartCoroutine(resetGemUI());
	}

	/// <summary>
	/// Stopping at a continue prompt keeps the current gainMoney, which already includes the
	/// multiplier.
	/// </summary>
	public void onClickStop() {
		//stop btn.
        TOMSlotManager.sndPlayer.playSound(0);
		continuePop.SetActive(false);
		StartCoroutine(closeBonusGame(0));
	}

	IEnumerator showContinuePop() {
		yield return new WaitForSeconds(0.1f);
		continuePop.SetActive(true);
		TOMSlotManager.sndPlayer.playSound(19, 2f);
	}

	/// <summary>
	/// Multiplies column 0 of rows 1 through bStep, e.g. bStep = 2 with values 2 and 3 gives X6. It
	/// returns 1 once bStep reaches bBonusStep or when the current row's value is 0.
	/// </summary>
	int getMultiValue() {
		int tVal = 1;
		if(bStep >= pck.bonusInfo.bBonusStep || pck.bonusInfo.bSlate[bStep, 0] == 0) {
			return 1;
		}
		for(int i=1; i <= bStep; i++) {
			tVal *= (int)pck.bonusInfo.bSlate[i, 0]; 
		}
		return tVal;
	}

	void setMultiValue() {
		int multiVal = getMultiValue();
		multiTxt.text = "X" + multiVal;
		continueMultiTxt.text = "= X" + multiVal;
	}

	IEnumerator failEndBonusGame() {
		yield return new WaitForSeconds(1f);
		StartCoroutine(closeBonusGame(0));
	}

	/// <summary>
	/// The result request goes out first, then the total is handed to the slot manager, and only
	/// after that is the object disabled.
	/// </summary>
	IEnumerator closeBonusGame(float p_waitTime) {
		Debug.Log("p_waitTime " + p_waitTime);
		yield return new WaitForSeconds(p_waitTime);
		Debug.Log("send bStep " + (bStep - 1));
			NetworkManager.SendPacketToGame(new MPCS_SL72_BONUS_RESULT_REQ() {
				HWord = FPPacketSL72.HPD_SL72, LWord = FPPacketSL72.MPCS_SL72_BONUS_RESULT_REQ_TAG,
				bBonusStep = (byte)(bStep - 1)
			});
		slManager.bonusResultClose(gainMoney);
		yield return new WaitForSeconds(0.1f);
		boardAni.state.SetAnimation(0, "appear", false);
		yield return 0;
		gameObject.SetActive(false);
		slManager.objManager.AllUIShowForBonusGame();
		yield return new WaitForSeconds(2f);
	}

	/// <summary>
	/// Replays the back face for the next multiplier stage and then unlocks picking with all
	/// multiplier boxes reset.
	/// </summary>
	IEnumerator resetGemUI() {
		N_Utils.setObjActiveInArr(boardColls, -1);
		yield return new WaitForSeconds(0.3f);
		boardAni.state.SetAnimation(0, "reload", false);
		boardAni.state.AddAnimation(0, "back", true, 0);
		yield return new WaitForSeconds(2f);
		N_Utils.setObjActiveInArr(boardColls, 1);
		isBoxSelected = false;
		if(multiBoxs != null) {
			foreach(TOMBonusBox box in multiBoxs) {
				box.Reset();
			}
		}
	}

	/// <summary>
	/// Takes any object and only logs; it does not store anything in pck, so only the typed
	/// overload above makes the round playable.
	/// </summary>
	public void setResult(object pck) {
		Debug.Log("Treasure Of Maya Bonus Game Start!!");
	}

	public void OnClickTreasureBoxItem() {

	}

	/// <summary>
	/// Shows the bonus banner after a 3.5 s delay, tweening its background in from zero alpha and
	/// its text down from double scale, then hides both.
	/// </summary>
	IEnumerator showBonusGameActived() {
		yield return new WaitForSeconds(3.5f);
		bonusGameTxt.gameObject.SetActive(true);
        bonusGameTxtBg.gameObject.SetActive(true);
		bonusGameTxt.localScale = Vector3.one * 2f;
        bonusGameTxtBg.color = new Color(1f, 1f, 1f, 0f);
		HotweenAnimation.AlphaTo(bonusGameTxtBg, 1f, 0f, 0.5f, EaseType.Linear, null);
		HotweenAnimation.ScaleTo(bonusGameTxt, Vector3.one, 0, 0.5f, EaseType.Linear);
		yield return new WaitForSeconds(2.5f);
		bonusGameTxt.gameObject.SetActive(false);
        bonusGameTxtBg.gameObject.SetActive(false);
		yield return 0;
	}
}
