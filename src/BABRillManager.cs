/*
 * Drives the reels of one slot machine through a spin: starting the spin, applying a server
 * result, waiting for every reel to stop, then showing winning paylines, marks, sounds and win
 * totals before the spin is handed back to the slot manager. setResult starts a coroutine that
 * resets the per-spin flags and feeds each reel its symbols, marks and extra thrill time.
 * checkRollEnd then waits for every reel and branches on the win amount. Winning spins go through
 * showPayLineInterval to spinEndInterval, or skip jumps straight there. Both routes end in
 * showScatterSpin, which either asks the server for bonus data or calls onSpinEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BABRillManager : MonoBehaviour
{
	//----------------------------------------------------------------------
	public Transform[] symbolPre;
	public Transform[] symbolMarkPre;
	public Transform paylineTran;
	public Transform paylinePre;
	public BABRillLine[] rillLines;

	private BABSlotManager babManager;
	private BABSlotObjManager objManager;

	//----------------------------------------------------------------------
	public GameObject dummyLight;
	public Transform rillObj;

	private long gainMoney;
	private byte[] payLineResult;
	private MPSC_SL71_RESULT_INFO resultInfoPck;

	public bool isBonusGame;
	public GameObject blackBg;
	private bool isShowCastle;
	/// <summary>
	/// Per-spin reel-stop counters shared through static fields; both Start and setResultInterval
	/// reset them to zero.
	/// </summary>
	public static byte bonusRillStopCnt = 0;
	public static byte wildRillStopCnt = 0;
	public static byte scatterRillStopCnt = 0;
	private bool isFreeSpinWild;

	public Transform bonusGameTxt;
	public tk2dSlicedSprite bonusGameTxtBg;
	public bool isBonusActived;

	void Start()
	{
		Destroy(dummyLight, 3f);
		if(!N_Utils.is4x3Resolution()) {
		}
		initPaylineObjs();
		initRillLine();
		babManager = FindObjectOfType<BABSlotManager>();
		objManager = FindObjectOfType<BABSlotObjManager>();
		bonusRillStopCnt = 0;
		wildRillStopCnt = 0;
		scatterRillStopCnt = 0;
	}

	IEnumerator testPayline()
	{
		yield return new WaitForSeconds(2f);
	}

	void Update()
	{

	}

	/// <summary>
	/// Hides the previous spin's lines, thrill boxes and marks, then spins the reels with staggered
	/// timing. For example, reel 3 waits 0.12 s (3 × 0.04) and spins for 1.3 s (1 + 0.1 × 3), so
	/// later reels start and stop later.
	/// </summary>
	public void startRoll()
	{
		blackBg.SetActive(false);
		// These coroutines were started by name, which is what lets StopCoroutine with a string
		// stop them.
		StopCoroutine("showPayLineNumInterval");
		StopCoroutine("showPayLinePerInterval");
		hideAllPayline();
		hideAllThrillBox();
		for(int i0 = 0; i0 < rillLines.Length; i0++)
		{
			rillLines[i0].hideMark(-1);
		}
		for(int i1 = 0; i1 < rillLines.Length; i1++)
		{
			rillLines[i1].spinDelayTime = i1 * 0.04f;
			rillLines[i1].spinTime = 1f + 0.1f * i1;
			rillLines[i1].spinLine();
		}
	}

	public Transform makeRillMarkEff(int p_id)
	{
		Transform t = Instantiate(symbolMarkPre[p_id]);
		return t;
	}

	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	
	public Transform[] stickyWildAnis = new Transform[8];
	/// <summary>
	/// Destroys every stored sticky wild animation. The slots keep their references, and Unity's
	/// null check is what later treats them as empty.
	/// </summary>
	public void deleteAllStickyWild()
	{
		for(int i = 0; i < stickyWildAnis.Length; i++)
		{
			if(stickyWildAnis[i] != null)
			{
				Destroy(stickyWildAnis[i].gameObject);
			}
		}
	}

	/// <summary>
	/// Counts the sticky wild slots whose reference is not null under Unity's comparison.
	/// </summary>
	public int getStickWildCnt()
	{
		int ret = 0;
		for(int i = 0; i < stickyWildAnis.Length; i++)
		{
			if(stickyWildAnis[i] != null)
			{
				ret++;
			}
		}
		return ret;
	}

	/// <summary>
	/// Replaces the animation in one of the 8 slots, destroying the old one first so it is not left
	/// in the scene. aniIndex must be 0 to 7.
	/// </summary>
	public void addStickyWild(int aniIndex, Transform p_aniObj)
	{
		if(stickyWildAnis[aniIndex] != null)
		{
			Destroy(stickyWildAnis[aniIndex].gameObject);
		}
		stickyWildAnis[aniIndex] = p_aniObj;
	}

	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------

	private bool[] isPlaySymbolSnd = new bool[2];
	private void initIsSymbolSnds()
	{
		for(int i = 0; i < isPlaySymbolSnd.Length; i++)
		{
			isPlaySymbolSnd[i] = false;
		}
	}

	/// <summary>
	/// Applies a server result. Flags are cleared before the 0.21 s wait, and the result is read
	/// after it. Each reel gets column i of bSymbols and bMarkedSymbols, rows 0 to 3. Mark bits 8
	/// and 2 set isShowBonus and isShowScatter. Bit 4 sets isFreeSpinWild on symbols 8 to 13 and
	/// isShowCastle on symbols 17 to 19.
	/// </summary>
	IEnumerator setResultInterval(MPSC_SL71_RESULT_INFO pck)
	{
		initIsSymbolSnds();
		isShowCastle = false;
		isFireworkSndPlayed = false;
		isFreeSpinWild = false;
		isKissAniPlayed = false;
		isPayLineSndPlayed = false;
		isShowBonus = false;
		isShowScatter = false;
		isBonusGame = false;
		wildRillStopCnt = 0;
		bonusRillStopCnt = 0;
		scatterRillStopCnt = 0;
		yield return new WaitForSeconds(0.21f);
		resultInfoPck = pck;
		gainMoney = pck.n64GainMoney;
		// Any nonzero bBonus makes this a bonus spin, which showScatterIntervalSpinEnd later acts
		// on.
		if(pck.bBonus > 0)
		{
			isBonusGame = true;
		}
		Debug.Log("pck.bBonus " + pck.bBonus);
		// Extra stop delay per reel, built up as earlier reels show bonus or scatter symbols.
		float[] thrillTime = new float[5];
		int tBonusCnt = 0;
		int tScatterCnt = 0;
		int tWildCnt = 0;
		for(int i = 0; i < rillLines.Length; i++)
		{
			byte[] resultData = new byte[4];
			byte[] markData = new byte[4];
			int ttBonusCnt = 0;
			int ttScatterCnt = 0;
			int ttWildCnt = 0;
			for(int j = 0; j < resultData.Length; j++)
			{
				resultData[j] = pck.bSymbols[i, j];
				markData[j] = pck.bMarkedSymbols[i, j];
				if((!isShowBonus) && ((markData[j] & 8) > 0))
				{
					Debug.Log("isShowBonus set true");
					isShowBonus = true;
				}
				if((!isShowScatter) && ((markData[j] & 2) > 0))
				{
					Debug.Log("isShowScatter set true");
					isShowScatter = true;
				}
				if((!isFreeSpinWild) && ((markData[j] & 4) > 0) && (resultData[j] >= 8 && resultData[j] <= 13))
				{
					isFreeSpinWild = true;
				}
				if((!isShowCastle) && ((markData[j] & 4) > 0) && (resultData[j] >= 17 && resultData[j] <= 19))
				{
					isShowCastle = true;
				}
				if(resultData[j] == 21)
				{
					ttBonusCnt++;
				}
				if(resultData[j] == 20)
				{
					ttScatterCnt++;
				}
				// Symbol 19 is counted only in rows 1 and 2, and only from the second reel on.
				if(resultData[j] == 19)
				{
					if(j == 1 || j == 2)
					{
						if(i >= 1)
						{
							ttWildCnt++;
						}
					}
				}
			}

			// The running totals t* cover only the reels before i, because this reel's counts are
			// added after setResult. With five reels and one 21 on reel 0, reels 1 to 4 get 1.5,
			// 3.0, 4.5 and 4.5 s. Reel 4 gains nothing more because the last step needs two bonus
			// symbols.
			if(i == rillLines.Length - 4 && tBonusCnt >= 1)
			{
				thrillTime[1] += 1.5f;
				thrillTime[2] += 1.5f;
				thrillTime[3] += 1.5f;
				thrillTime[4] += 1.5f;
			}

			if(i == rillLines.Length - 3)
			{
				if(tBonusCnt >= 1)
				{
					
					thrillTime[2] += 1.5f;
					thrillTime[3] += 1.5f;
					thrillTime[4] += 1.5f;
					rillLines[3].isThrillBoxShow = true;
				}
				else if(tScatterCnt > 0)
				{
					thrillTime[2] += 1.5f;
					thrillTime[3] += 1.5f;
					thrillTime[4] += 1.5f;
					rillLines[3].isThrillBoxShow = true;
				}
			}
			if(i == rillLines.Length - 2)
			{
				if(tBonusCnt >= 1)
				{
					
					thrillTime[3] += 1.5f;
					thrillTime[4] += 1.5f;
					rillLines[2].isThrillBoxShow = true;
				}
				else
				{
					rillLines[3].isThrillBoxShow = false; 
				}
			}
			if(i == rillLines.Length - 1)
			{
				if(tBonusCnt >= 2)
				{
					thrillTime[4] += 1.5f;
					rillLines[4].isThrillBoxShow = true;
				}
				else if(tScatterCnt > 1)
				{
					thrillTime[4] += 1.5f;
					rillLines[4].isThrillBoxShow = true;
				}
				else
				{
					rillLines[4].isThrillBoxShow = false; 
				}
			}
			// thrillTime[i] is final for this reel here, because later steps only add to higher
			// indices.
			rillLines[i].setResult(resultData, markData, thrillTime[i]);
			tBonusCnt += ttBonusCnt;
			tScatterCnt += ttScatterCnt;
			tWildCnt += ttWildCnt;
		}
		// payLineResult is read per payline index up to paylineAni.Length, so it must hold at
		// least 40 entries.
		payLineResult = pck.bPayLine_Result;
		// Polling starts only after every reel has its result.
		StartCoroutine(checkRollEnd());
		babManager.stopBt.SetActive(true);
	}

	//-------------------------------------------------------------------
	//-------------------------------------------------------------------
	public void setResult(MPSC_SL71_RESULT_INFO pck)
	{
		// Public entry for a server result. The 0.21 s delay and the reel setup run in the
		// coroutine.
		StartCoroutine(setResultInterval(pck));
	}
	private void initRillLine()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			// Every reel shares the same symbol and mark prefabs.
			rillLines[i].initLine(symbolPre, 15);
			rillLines[i].rillMarkEffPre = symbolMarkPre;
		}
	}

	public void hideAllThrillBox()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].hideThrillBox();
		}
	}
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------

	IEnumerator checkRollEnd()
	{
		while(true)
		{
			bool isAllLineStop = true;
			foreach(BABRillLine slr in rillLines)
			{
				if(slr.isRollEnd == false)
				{
					isAllLineStop = false;
					break;
				}
			}
			if(isAllLineStop)
			{
				break;
			}
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		babManager.stopBt.SetActive(false);
		if(gainMoney > 0)
		{
			if(babManager._espin != BABSlotManager.eSpin.FreeSpin)
			{
				BABSlotManager.sndPlayer.stopBGM();
				objManager.setSpinBt(4);
			}
			babManager.skipBt.SetActive(true);
			StartCoroutine("showPayLineInterval");
			yield return new WaitForSeconds(2f);
		}
		else
		{
			if(babManager._espin != BABSlotManager.eSpin.FreeSpin)
			{
				BABSlotManager.sndPlayer.stopBGMContinue();
			}
			showScatterSpin();
		}
	}
	
	/// <summary>
	/// Stopping before starting means at most one instance of the spin-end coroutine runs at a
	/// time.
	/// </summary>
	public void showScatterSpin()
	{
		StopCoroutine("showScatterIntervalSpinEnd");
		StartCoroutine("showScatterIntervalSpinEnd");
	}
	/// <summary>
	/// A bonus spin (isBonusGame with no bonus marks still pending) shows the bonus banner: text
	/// shrinks from 2x to 1x scale while its background fades in over 0.5 s. The banner hides after
	/// 1.5 s, and after 2 s more a bonus info request is sent. Otherwise any pending bonus marks
	/// are shown for 3 s, then onSpinEnd is called.
	/// </summary>
	IEnumerator showScatterIntervalSpinEnd()
	{
		if(isBonusGame && (!isShowBonus))
		{
			isBonusActived = true;
			StopCoroutine("showPayLinePerInterval");
			hideAllPayline();
			BABSlotManager.sndPlayer.playSound((int)eBABSndPlayer.eBgm.Bonus_Game);
			bonusGameTxt.gameObject.SetActive(true);
			bonusGameTxtBg.gameObject.SetActive(true);
			bonusGameTxt.localScale = Vector3.one * 2;
			bonusGameTxtBg.color = new Color(1, 1, 1, 0);
			HotweenAnimation.AlphaTo(bonusGameTxtBg, 1, 0, 0.5f, Holoville.HOTween.EaseType.Linear);
			HotweenAnimation.ScaleTo(bonusGameTxt, Vector3.one, 0, 0.5f, Holoville.HOTween.EaseType.Linear);
			yield return new WaitForSeconds(1.5f);
			bonusGameTxt.gameObject.SetActive(false);
			bonusGameTxtBg.gameObject.SetActive(false);
			yield return new WaitForSeconds(2f);
			MPCS_EMPTY pck = new MPCS_EMPTY();
			pck.HWord = FPPacketSL71.HPD_SL71;
			pck.LWord = FPPacketSL71.MPCS_SL71_BONUS_INFO_REQ_TAG;
			NetworkManager.SendPacketToGame(pck);
			// Clearing the flag keeps a later call from sending the request again.
			isBonusGame = false;
		}
		else
		{
			if(isShowBonus)
			{
				BABSlotManager.sndPlayer.playSound((int)eBABSndPlayer.eStopSnd.Bonus);
				// Clearing isShowBonus first lets a later call take the bonus-game branch.
				isShowBonus = false;
				showAllBonus();
				
				yield return new WaitForSeconds(3f);
			}
			babManager.onSpinEnd();
		}
		yield return 0;
	}

	/// <summary>
	/// Reports quest 148 whenever any wild children exist. Fire boxes are shown only when p_isLoop
	/// is true, so the default call only reports the quest.
	/// </summary>
	private void showChildrenFireBox(bool p_isLoop = false)
	{
		if(wildChildrenList != null)
		{
			if(wildChildrenList.Count > 0)
			{
				QuestManager.Instance.CheckCompleteQuest(148, 1);
			}
			if(p_isLoop)
			{
				for(int i = 0; i < wildChildrenList.Count; i++)
				{
					wildChildrenList[i].showWildFireBox(p_isLoop);
				}
			}
		}
	}

	private bool isPayLineSndPlayed;
	/// <summary>
	/// Winning path: hides marks, waits 4 s if any reel returned wild child symbols, shows marks
	/// once without looping, then runs spinEndInterval without skipping.
	/// </summary>
	IEnumerator showPayLineInterval()
	{
		hideAllMark();
		wildChildrenList = getWildChildren();
		if(wildChildrenList.Count > 0)
		{
			showChildrenFireBox();
			yield return new WaitForSeconds(4f);
		}
		showAllMark(false);
		yield return 0;
		// Started by name so skip can stop and restart it.
		StartCoroutine("spinEndInterval", false);
	}
	private List<BABSymbol> wildChildrenList;

	/// <summary>
	/// Turns on every payline with a nonzero result at once. showPayLinePerInterval is what cycles
	/// them one at a time.
	/// </summary>
	void showAllPayLine()
	{
		for(int i = 0; i < paylineAni.Length; i++){
			if(payLineResult[i] > 0){
				paylineAni[i].SetActive(true);
				paylineAni[i].SendMessage("showArrAni");
			}
		}
	}
	//-------------------------------------------------
	//-------------------------------------------------

	public void skip()
	{
		Debug.Log("click Skip ~! ");

		StopCoroutine("showPayLineInterval");
		StopCoroutine("spinEndInterval");
		StartCoroutine("spinEndInterval", true);
	}
	//------------------------------------------------------------------
	//------------------------------------------------------------------
	public void rillStop()
	{
		StartCoroutine(rillStopInterval());
	}
	/// <summary>
	/// Stops the reels one after another, 0.1 s apart, in array order.
	/// </summary>
	IEnumerator rillStopInterval()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].stopRill();
			yield return new WaitForSeconds(0.1f);
		}
	}
	//------------------------------------------------------------------
	//------------------------------------------------------------------
	public void hideAllMark()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].hideMark(-1);
		}
	}

	/// <summary>
	/// Clears slot 0 of isThrillActive on each reel and hides marks with id 20. The scatter and
	/// wild versions below use slots 1 and 2 with ids 19 and 17.
	/// </summary>
	public void hideBonusMark()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].isThrillActive[0] = false;
			rillLines[i].hideMark(20);
		}
	}

	public void hideScatterMark()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].isThrillActive[1] = false;
			rillLines[i].hideMark(19);
		}
	}

	public void hideWildMark()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].isThrillActive[2] = false;
			rillLines[i].hideMark(17);
		}
	}

	private void showAllMark(bool p_isLoopAni)
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].showMark(p_isLoopAni);
		}
	}

	/// <summary>
	/// Affects only reels 0 to p_line − 1, so p_line must not exceed rillLines.Length.
	/// </summary>
	public void showAllScatterMarkToLine(int p_line)
	{
		for(int i = 0; i < p_line; i++)
		{
			rillLines[i].showAllScatterMark2();
		}
	}

	public void showAllBonusMarkToLine(int p_line)
	{
		for(int i = 0; i < p_line; i++)
		{
			rillLines[i].showAllBonusMark2();
		}
	}

	private void showAllLineTOTMark()
	{
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].showAllTOTMark();
		}
	}

	public BABCharCon charCon;
	private bool isFireworkSndPlayed;
	private bool isKissAniPlayed;
	/// <summary>
	/// Final win presentation. The played flags, reset in setResultInterval, keep the payline
	/// sound, castle sound and kiss animation to once per spin, even when skip reruns this
	/// coroutine. Skipping restores buttons at once and loops the marks. The normal route waits 1.5
	/// s first.
	/// </summary>
	IEnumerator spinEndInterval(bool p_isAniSkip)
	{
		if(babManager._espin != BABSlotManager.eSpin.FreeSpin)
		{
			BABSlotManager.sndPlayer.stopBGMContinue();
		}
		showAllPayLine();
		if(!isPayLineSndPlayed)
		{
			BABSlotManager.sndPlayer.playSound((int)eBABSndPlayer.eStopSnd.PayLine);
			isPayLineSndPlayed = true;
		}
		//--------------
		if(isShowCastle && !isFireworkSndPlayed)
		{
			BABSlotManager.sndPlayer.playSound((int)eBABSndPlayer.eStopSnd.Castle);
			isFireworkSndPlayed = true;
		}
		if(babManager._espin == BABSlotManager.eSpin.FreeSpin && !isKissAniPlayed)
		{
			isKissAniPlayed = true;
			charCon.coupleKiss();
		}
		//--------------
		if(p_isAniSkip)
		{
			if(babManager._espin != BABSlotManager.eSpin.FreeSpin)
			{
				objManager.setSpinBt((int)BABSlotObjManager.eBtn.Spin);
			}
			babManager.skipBt.SetActive(false);
			babManager.stopBt.SetActive(false);
			hideAllMark();
			showAllMark(true);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
			if(babManager._espin != BABSlotManager.eSpin.FreeSpin)
			{
				objManager.setSpinBt((int)BABSlotObjManager.eBtn.Spin);
			}
			babManager.skipBt.SetActive(false);
			babManager.stopBt.SetActive(false);
		}
		//-------------------------------
		if(isFreeSpinWild)
		{
			QuestManager.Instance.CheckCompleteQuest(154, 1);
		}
		// Without a big win, the coin effect and win label tween show gainMoney, followed by a 2 s
		// pause. gainMoney is zeroed on both routes so a rerun shows no amount again.
		if(!N_AchieveManager.Instance.isHasBigWin())
		{
			babManager.showCointEffect(gainMoney);
			babManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f); 
			gainMoney = 0;
			yield return new WaitForSeconds(2f);
		}
		gainMoney = 0;
		showPayLinePer();
		showScatterSpin();
	}

	/// <summary>
	/// Joins each reel's getChildSymbol list in reel order into one new list, which is empty if no
	/// reel returns any.
	/// </summary>
	public List<BABSymbol> getWildChildren()
	{
		List<BABSymbol> ret = new List<BABSymbol>();
		for(int i = 0; i < rillLines.Length; i++)
		{
			List<BABSymbol> tList = rillLines[i].getChildSymbol();
			if(tList.Count > 0)
			{
				for(int j = 0; j < tList.Count; j++)
				{
					ret.Add(tList[j]);
				}
			}
		}
		return ret;
	}

	//-------------------------------------------------------------------
	//-------------------------------------------------------------------
	public void hidePayLinePer()
	{
		StopCoroutine("showPayLinePerInterval");
		hideAllPayline();
	}
	public void showPayLinePer()
	{
		StopCoroutine("showPayLinePerInterval");
		StartCoroutine("showPayLinePerInterval");
	}
	/// <summary>
	/// Shows each winning payline in turn for 1.5 s and repeats until stopped. The yield after each
	/// pass keeps the loop from blocking a frame when no line won.
	/// </summary>
	IEnumerator showPayLinePerInterval()
	{
		while(true)
		{
			for(int i = 0; i < paylineAni.Length; i++){
				if(payLineResult[i] > 0)
				{
					showPayLineNum(i);
					yield return new WaitForSeconds(1.5f);
				}
			}
			yield return 0;
		}
	}

	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	private GameObject[] paylineAni = new GameObject[40];
	void initPaylineObjs(){
		for(int i = 0; i < paylineAni.Length; i++){
			// Each copy is parented under paylineTran at its origin with unit scale, plays at 1.3x
			// speed, is tagged with its index and starts inactive.
			paylineAni[i] = Instantiate(paylinePre).gameObject;
			paylineAni[i].GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1.3f;
			paylineAni[i].transform.parent = paylineTran;
			paylineAni[i].transform.localPosition = Vector3.zero;
			paylineAni[i].transform.localScale = Vector3.one;
			paylineAni[i].GetComponent<BABPayLine>().payLineId = i;
			paylineAni[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only active paylines get hideSkelObj; inactive ones are skipped.
	/// </summary>
	public void hideAllPayline()
	{
		foreach(GameObject go in paylineAni)
		{
			if(go.activeSelf)
			{
				go.SendMessage("hideSkelObj");
			}
		}
	}

	/// <summary>
	/// Hides all paylines, then shows one through a coroutine started by name so startRoll can stop
	/// it.
	/// </summary>
	public void showPayLineNum(int p_index)
	{
		hideAllPayline();
		StartCoroutine("showPayLineNumInterval", p_index);
	}
	IEnumerator showPayLineNumInterval(int p_index)
	{
		// The chosen line is activated two frames after hideAllPayline runs.
		yield return 0;
		yield return 0;
		paylineAni[p_index].SetActive(true);
		paylineAni[p_index].SendMessage("showArrAni");
	}
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------

	public bool isShowBonus;
	public bool isShowScatter;
	/// <summary>
	/// Fifteen paylines, each listing one row index (0 to 2) per reel for five reels.
	/// </summary>
	public byte[,] g_bPayLine = new byte[,]{
		{2,2,2,2,2},{1,1,1,1,1},{0,0,0,0,0},
		{2,1,0,1,2},{0,1,2,1,0},
		{0,0,1,0,0},{1,0,0,0,1},{1,2,2,2,1},
		{1,2,1,2,1},{1,0,1,0,1},{2,1,2,1,2},
		{0,1,0,1,0},{1,1,2,1,1},{2,2,1,2,2},
		{1,1,0,1,1}
	};
	/// <summary>
	/// Plays sound 20, clears the pending flag, hides marks and paylines, then shows every reel's
	/// bonus marks without looping.
	/// </summary>
	public void showAllBonus()
	{
		BABSlotManager.sndPlayer.playSound(20);
		isShowBonus = false;
		Debug.Log("isShowBonus set false");
		hideAllMark();
		hideAllPayline();
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].showAllBonusMark(false);
		}
	}
	/// <summary>
	/// Works like showAllBonus, but for scatter marks and the isShowScatter flag.
	/// </summary>
	public void showAllScatters()
	{
		BABSlotManager.sndPlayer.playSound(20);
		isShowScatter = false;
		Debug.Log("isShowScatter set false");
		hideAllMark();
		hideAllPayline();
		for(int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].showAllScatterMark(false);
		}
	}
}
