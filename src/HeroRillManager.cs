/*
 * Runs the spin cycle of a slot reel display. startRoll starts the reels one after another.
 * setResult waits briefly, resets the per-spin counters, gives each HeroRillLine its symbols,
 * marks and extra suspense delay, then starts checkRollEnd. checkRollEnd waits for every reel to
 * stop, then either goes through showPayLineInterval to spinEndInterval on a win, or plays the
 * scatter display and calls onSpinEnd. skip jumps straight to spinEndInterval, and the twenty
 * payline objects built in Start are shown by the same index as the packet's payline results.
 */
using UnityEngine;
using System.Collections;

public class HeroRillManager : MonoBehaviour {
	public Transform[] symbolPre;
	public Transform[] symbolMarkPre;	
	public Transform paylineTran;
	public Transform paylinePre;
	public HeroRillLine[] rillLines;
	private HeroSlotManager hsManager;
	private HeroObjManager objManager;
	/// <summary>
	/// Reset to zero by setResultInterval at the start of each result.
	/// </summary>
	public static byte moneyWheelRillStopCnt = 0;
	public byte[,] g_bPayLine = {{1,1,1,1,1},
								 {2,2,2,2,2},
								 {0,0,0,0,0},
								 {2,1,0,1,2},
								 {0,1,2,1,0},
								 {1,2,2,2,1},
								 {1,0,0,0,1},
								 {2,2,1,0,0},
								 {0,0,1,2,2},
								 {1,2,1,0,1},
								 {1,0,1,2,1},
								 {2,1,1,1,2},
								 {0,1,1,1,0},
								 {2,1,2,1,2},
								 {0,1,0,1,0},
								 {1,1,2,1,1},
								 {1,1,0,1,1},
								 {2,2,0,2,2},
								 {0,0,2,0,0},
								 {1,2,0,2,1}};
	private long gainMoney;
	private byte[] payLineResult;
	private MPSC_SL52_RESULT_INFO resultInfoPck;
	public int scatterCnt = 0;
	public int wildCnt = 0;
	public bool isFriends = false;

	public static int hsScatterCnt;
	public static int hsWildCnt;
	public static bool hsWildAniPlayed;
	/// <summary>
	/// Largest value in the packet's bPayLine_Result for the current spin, used to decide the extra
	/// suspense delay on later reels.
	/// </summary>
	public static int maxPayLineSymbolCnt;
	bool isHasPayLine;
	/// <summary>
	/// Holds one instantiated payline object per payline, filled in initPaylineObjs and indexed
	/// like bPayLine_Result and payLineResult.
	/// </summary>
	GameObject[] paylineAni = new GameObject[20];
	public GameObject blackBg;

	void Start () {
		initPaylineObjs();
		initRillLine();
		hsManager = FindObjectOfType<HeroSlotManager>();
		objManager = FindObjectOfType<HeroObjManager>();
	}

	void Update () {
	}

	public void startRoll() {
		if (hsManager._espin == HeroSlotManager.eSpin.FreeSpin) {
			if (wildCnt > 0) {
			}

		}
		blackBg.SetActive(false);
		HeroSlotManager.sndPlayer.playOneDumpSound(3, 0f);
		hideAllPayline();
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].hideMark();
		}
		for (int i=0; i<rillLines.Length; i++) {
			// Each reel starts 0.08 s after the one before it and spins 0.1 s longer, so reel 0
			// starts at 0 s for 1 s and reel 4 starts at 0.32 s for 1.4 s.
			rillLines[i].spinDelayTime = i * 0.08f;
			rillLines[i].spinTime = 1f + 0.1f*i;
			rillLines[i].spinLine();
		}
	}

	IEnumerator setResultInterval(MPSC_SL52_RESULT_INFO pck) {
		yield return new WaitForSeconds(0.21f);
		// These counters add up over the reel loop below, and checkRollEnd and spinEndInterval
		// read them, so they must be cleared before every result.
		hsScatterCnt = 0;
		hsWildAniPlayed = false;
		hsWildCnt = 0;
		scatterCnt = 0;
		isFriends = false;
		isHasPayLine = false;
		wildCnt = 0;
		resultInfoPck = pck;
		gainMoney = pck.n64GainMoney;
		moneyWheelRillStopCnt = 0;
		for (int i=0; i<5; i++) {
			for (int j=0; j<3; j++) {
				Debug.Log(" symbol  " + i + " " + j + " " +  pck.bSymbols[i, j]);
			}
		}
		for (int i=0; i<20; i++) {
			Debug.Log(" bPayLine_Result  " + pck.bPayLine_Result[i]);
		}
		maxPayLineSymbolCnt = 0;
		// Any positive entry means at least one payline won, and the maximum is kept for the
		// suspense rule below.
		for (int i=0; i<20; i++) {
			if (pck.bPayLine_Result[i] > 0) {
				isHasPayLine = true;
				if (maxPayLineSymbolCnt < pck.bPayLine_Result[i])
					maxPayLineSymbolCnt = pck.bPayLine_Result[i];
			}
		}

		float[] thrillTime = new float[5];
		float thrillOneTime = 0;
		int friendsSymbolAfterRill = -1;

		// A reel's delay is worked out before its own symbols are scanned, so the checks only see
		// earlier reels. thrillOneTime adds up, and each added 1.3 s carries over to every later
		// reel.
		for (int i=0; i<rillLines.Length; i++) {
			byte[] resultData = new byte[3];
			byte[] markData = new byte[3];
			// A code-minus-one of 14 on reel k sets friendsSymbolAfterRill to k+1, so every reel
			// from k+1 on adds 1.3 s. For example, such a symbol on reel 1 gives reels 2, 3 and 4
			// delays of 1.3, 2.6 and 3.9 s.
			if (friendsSymbolAfterRill > 0 && friendsSymbolAfterRill <= i) {
				thrillOneTime += 1.3f;
				Debug.Log("thrillOneTime 1 " + thrillOneTime);
				thrillTime[i] = thrillOneTime;
			}
			else if (scatterCnt > 1) {
				thrillOneTime += 1.3f;
				Debug.Log("thrillOneTime 2 " + thrillOneTime);
				thrillTime[i] = thrillOneTime;
			}
			else {
				// Only reels 3 and up, after a marked wild, when some payline reaches at least i
				// symbols and more than 2. With a maximum of 4, reels 3 and 4 both add time; with
				// 3, only reel 3 does.
				if (i > 2 && wildCnt > 0 && maxPayLineSymbolCnt+1 > i && maxPayLineSymbolCnt > 2){
						thrillOneTime += 1.3f;
						Debug.Log("thrillOneTime 3 " + thrillOneTime);
				}
				thrillTime[i] = thrillOneTime;
			}

			for (int j=0; j<resultData.Length; j++) {
				resultData[j] = pck.bSymbols[i,j];
				// Packet symbol codes are compared after subtracting one, so code 14 counts as a
				// scatter.
				if (resultData[j]-1 == 13) {
					scatterCnt++;
				}

				markData[j] = pck.bMarkedSymbols[i,j];
				// Only marked symbols count as wilds, for codes 11, 12 and 13 after the
				// subtraction.
				if (markData[j] > 0) {
					if (resultData[j]-1 == 10 || resultData[j]-1 == 11
						|| resultData[j]-1 == 12) {
						wildCnt++;
					}
				}

				if (markData[j]>0 && resultData[j]-1 == 14) {
					isFriends = true;
				}
				if (resultData[j]-1 == 14) {
					friendsSymbolAfterRill = i+1;
				}

				Debug.Log("markData " + markData[j]);
			}
			rillLines[i].setResult(resultData, markData, thrillTime[i]);
		}
		// Keeps the packet's array so showAllPayLine can read it after the reels stop.
		payLineResult = pck.bPayLine_Result;
		// Started by name so that skip can stop it with StopCoroutine.
		StartCoroutine("checkRollEnd");

		if (hsManager._espin == HeroSlotManager.eSpin.FreeSpin) {
			hsManager.stopBt.SetActive(true);
		}
		else
			objManager.setSpinBt(2);
	}

	public void showAllScatterMarkToLine(int p_line) {
		for (int i=0; i<p_line; i++){
			rillLines[i].showAllScatterMark2();
		}
	}

	public void showAllWildMarkToLine(int p_line) {
		// Unlike the scatter and money wheel versions, this marks only the one reel at p_line, not
		// every reel up to it.
		rillLines[p_line].showAllWildMark2();
	}

	public void showMoneyWheelMarkToLine(int p_line) {
		Debug.Log("showMoneyWheelMarkToLine " + p_line);
		for (int i=0; i<p_line; i++){
			rillLines[i].showAllMoneyWheelMark();
		}
	}

	public void setResult(MPSC_SL52_RESULT_INFO pck) {
		StartCoroutine(setResultInterval(pck));
	}
	void initRillLine() {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].initLine(symbolPre, 15);
			rillLines[i].rillMarkEffPre = symbolMarkPre;
		}
	}


	/// <summary>
	/// Checks once per frame until each reel reports isRollEnd, then waits 0.5 s. On a win it hands
	/// over to showPayLineInterval and does not call onSpinEnd itself, because spinEndInterval does
	/// that.
	/// </summary>
	IEnumerator checkRollEnd() {
		while (true) {
			bool isAllLineStop = true;
			foreach(HeroRillLine slr in rillLines) {
				if (!slr.isRollEnd) {
					isAllLineStop = false;
					break;
				}
			}
			if (isAllLineStop)
				break;
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);

		if (gainMoney > 0) {
			StartCoroutine("showPayLineInterval");
			yield return new WaitForSeconds(2);
		}
		else {
			// With no win, three or more scatters still get their scaled display and sound before
			// the spin ends.
			if (scatterCnt >= 3) {
				hideAllMark();
				hideAllPayline();
				showAllScatter(true);
				HeroSlotManager.sndPlayer.playSound(1);
				yield return new WaitForSeconds(1.4f);
			}
			hsManager.onSpinEnd();
		}
	}

	void showMarkInPayLine( int p_payLine) {
		showPayLineNum(p_payLine);
	}

	IEnumerator showPayLineInterval() {
		blackBg.SetActive(true);

		if (isHasPayLine) {
			hideAllMark();

			showAllMark();
			showAllBox();

			yield return new WaitForSeconds(1f);
			showAllPayLine();
			yield return new WaitForSeconds(1.5f);
		}
		// Started by name with false so that skip can stop it and start it again with true.
		StartCoroutine("spinEndInterval", false);
	}

	void showAllBox() {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].showBox();
		}
	}

	void showAllFriendBox() {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].showFriendsBox();
		}
	}

	void showAllMark() {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].showMark();
		}
	}

	public void showAllFriendMarks() {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].showFriendsMark();
		}
	}


	void showAllScatter(bool p_isScale) {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].showAllScatterMark(p_isScale);
		}
	}

	void showAllPayLine() {
		for (int i=0; i<paylineAni.Length; i++) {
			// Needs payLineResult from a previous setResult, and index i ties the payline object
			// to the packet entry.
			if (payLineResult[i] > 0) {
				paylineAni[i].SetActive(true);
				paylineAni[i].SendMessage("showArrAni");
			}
		}
	}
	public void skip() {
		// All three are stopped by name because they were started by name, then the end sequence
		// runs again straight away.
		StopCoroutine("checkRollEnd");
		StopCoroutine("showPayLineInterval");
		StopCoroutine("spinEndInterval");
		StartCoroutine("spinEndInterval", true);
	}

	public void rillStop() {
		StartCoroutine(rillStopInterval());
	}

	/// <summary>
	/// Stops the reels from left to right, 0.1 s apart.
	/// </summary>
	IEnumerator rillStopInterval() {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].stopRill();
			yield return new WaitForSeconds(0.1f);
		}
	}
	public void hideAllMark() {
		for (int i=0; i<rillLines.Length; i++) {
			rillLines[i].hideMark();
		}
	}
	IEnumerator spinEndInterval(bool p_isAniSkip) {
		objManager.setSpinBt(4);
		hsManager.stopBt.SetActive(false);
		blackBg.SetActive(true);
		// For a friends result, the friend marks are shown alone first, then the hero friends
		// animation plays, and then all marks, boxes and paylines are shown together.
		if (isFriends) {
			hideAllMark();
			hideAllPayline();
			showAllFriendMarks();
			showAllFriendBox();
			yield return new WaitForSeconds(1);
			objManager.showHeroFriends();
			yield return new WaitForSeconds(2.2f);
			showAllMark();
			showAllBox();
			showAllFriendMarks();
			showAllFriendBox();
			showAllPayLine();
		}
		else {
			HeroSlotManager.sndPlayer.playSound(4);
		}
		// When no big win is pending, the coin effect and the win label tween use gainMoney here.
		// The second reset below clears it in the big-win case too.
		if (!N_AchieveManager.Instance.isHasBigWin()) {
			hsManager.showCointEffect(gainMoney);	// 코인이펙트
			hsManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0, 0.7f, false);
			gainMoney = 0;
			yield return new WaitForSeconds(1);
			yield return new WaitForSeconds(1);
		}
		
		gainMoney = 0;
		objManager.heroFriendAni.gameObject.SetActive(false);
		if (scatterCnt >= 3) {
			hideAllMark();
			hideAllPayline();
			showAllScatter(true);
			HeroSlotManager.sndPlayer.playSound(1);
			yield return new WaitForSeconds(1.4f);
		}
		hsManager.onSpinEnd();
	}

	void initPaylineObjs() {
		for (int i=0; i<paylineAni.Length; i++) {
			// Instantiate returns an Object, so it is cast to Transform to reach the new object's
			// GameObject.
			paylineAni[i] = ((Transform) Instantiate(paylinePre)).gameObject;
			paylineAni[i].transform.parent = paylineTran;
			paylineAni[i].transform.localPosition = Vector3.zero;
			paylineAni[i].transform.localScale = Vector3.one;
			// Gives each copy its index so that the HeroPayLine component knows which payline it
			// draws.
			paylineAni[i].GetComponent<HeroPayLine>().payLineId = i;
			paylineAni[i].gameObject.SetActive(false);
		}
	}

	public void hideAllPayline() {
		foreach (GameObject go in paylineAni) {
			// Only active paylines get hideSkelObj, and this method does not deactivate them
			// itself.
			if (go.activeSelf) {
				go.SendMessage("hideSkelObj");
			}
		}
	}

	/// <summary>
	/// Hides every other payline first, so only the payline at p_index is shown.
	/// </summary>
	public void showPayLineNum(int p_index) {
		hideAllPayline();
		paylineAni[p_index].SetActive(true);
		paylineAni[p_index].SendMessage("showArrAni");
	}
	IEnumerator testPayline() {
		yield return 0;
		while(true) {
			yield return new WaitForSeconds(1);
			// Turns on ten random paylines each cycle, and the same one can be picked more than
			// once.
			for (int i=0; i<10; i++) {
				paylineAni[Random.Range(0, paylineAni.Length)].SetActive(true);
			}
			yield return new WaitForSeconds(3);
			hideAllPayline();
		}
	}
}
