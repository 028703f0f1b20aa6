/*
 * Drives one vertical reel of a slot machine: a ring of symbol objects scrolls downward, and
 * objects that fall below the visible bottom are wrapped back to the top. One "header" object is
 * moved, either by speed in moveHeaderSpin or by a tween, and every other object copies its
 * per-frame displacement. After spinLine starts a spin, setResult or setFakeThrillResult queues a
 * result coroutine. It waits for spinTimer and then thrillTime to run out, writes the result
 * symbols around the header, and tweens the header into a bounce stop before setting isRollEnd.
 * The mark methods then look up the landed symbols at the same header-relative slots, using the
 * bit flags in objMark.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class SGRillLine
	: MonoBehaviour
{
	public bool isRollEnd = true;

	public int rillLineIndex;
	private Transform myTransform;
	/// <summary>
	/// Bitmask per visible row, tested against the argument of showAllTensionMark; it is replaced
	/// by reference in setResult, so it must have at least as many entries as objMark.
	/// </summary>
	private byte[] tensionMark = new byte[4];
	private byte[] objMark = new byte[4];
	public bool[] isThrillActive = new bool[3];
	public float thrillTime;
	public byte[] resultSymbols = new byte[3];
	private byte[] fakeResultSymbols = new byte[4];
	private bool isHasBonus;
	private byte lineTensionMark;
	public GameObject thrillBoxLine;
	public bool isThrillBoxShow;
	private bool isTensionSndPlay;

	//spin 관련 변수
	public float spinDelayTime;//각 라인마다 스핀을 조금씩 딜레이를 줌
	public float spinTime = 2f;
	public float spinTimer;
	private float stopDuration = 0.5f;
	private float stopUpDuration = 0.07f;
	public Transform[] rillMarkEffPre;

	/// <summary>
	/// -1 means no result is pending, so stopRill does nothing; 0 means a normal result from
	/// setResult; 1 means a fake thrill result from setFakeThrillResult.
	/// </summary>
	private int resultType = -1;

	//Rill 관련 변수
	public float rill_ItemYDis = 150;
	public int itemBottomCnt = 3;
	public float baseSpd;
	public float spinSpd;
	public float spdIncrease = 50;
	public int spdUpframe = 60;
	/// <summary>
	/// These strings must match the coroutine method names exactly, because the coroutines are
	/// started and stopped by name and StopCoroutine(string) only affects coroutines started by
	/// name.
	/// </summary>
	private static String CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	private static String MOVE_HEADER_SPIN = "moveHeaderSpin";
	private static String INCREASE_SPD = "increaseRollSpd";
	/// <summary>
	/// Ring of symbol transforms built by initLine; index order matches vertical order, with higher
	/// indices sitting higher, so index-1 (wrapping) is the object directly below.
	/// </summary>
	private Transform[] rillObjs;
	public SGRillManager rillManager;
	public Transform rillPreFab;
	/// <summary>
	/// The one object moved directly; all others follow its displacement, and landed results are
	/// centred on it.
	/// </summary>
	private int moveHeaderIndex;
	/// <summary>
	/// Slots 0–3 are used by the fake thrill stop and slots 4–5 by the normal and wild stops;
	/// stopRill kills every slot.
	/// </summary>
	private Tweener[] rillTweeners = new Tweener[10];
	//심볼 개수
	public int rillSize;

	//릴 시트
	[SerializeField] public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Forces an immediate stop: zeroing both timers lets the restarted HeaderMoveCheckRollTime
	/// skip its waits and land resultSymbols at once. Even a fake thrill in progress ends with this
	/// normal stop.
	/// </summary>
	public void stopRill()
	{
		if (resultType == -1)
		{
			return;
		}
		spinTimer = 0f;
		thrillTime = 0f;
		// This also kills moveHeaderSpin and any pending result coroutine, so the only movement
		// left afterwards is the one the restarted stop sequence begins.
		base.StopAllCoroutines();
		for (int i = 0; i < rillTweeners.Length; i++)
		{
			if (rillTweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			}
			rillTweeners[i] = null;
		}
		StartCoroutine(HeaderMoveCheckRollTime());
	}

	/// <summary>
	/// The arrays are kept by reference, not copied. The stop coroutine starts right away but only
	/// lands the result after the spin and thrill timers have run down.
	/// </summary>
	public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
	{
		isHasBonus = false;
		foreach (var blankId in p_result)
		{
			if (blankId == 21)
			{
				isHasBonus = true;
			}
		}
		lineTensionMark = p_lineTensionMark;
		resultType = 0;
		objMark = p_objMark;
		tensionMark = p_tensionMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		StartCoroutine(HeaderMoveCheckRollTime());
	}

	/// <summary>
	/// Lands a decoy line first, then spins again and lands the real p_result. The decoy is
	/// p_result itself when it already contains p_targetSymbol.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
	{
		resultType = 1; //긴장감주기위한 동작실시
		objMark = p_objMark;

		//릴 결과 저장
		resultSymbols = p_result;
		thrillTime = p_thrillTime;

		//심볼이 있는지 체크
		bool isHasSymbol = false;
		for (int i = 0; i < p_result.Length; i++)
		{
			if (p_result[i] == p_targetSymbol)
			{
				isHasSymbol = true;
				break;
			}
		}

		//있으면 결과를 가짜결과로 넣음
		if (isHasSymbol)
		{
			fakeResultSymbols = p_result;
		}

		else
		{
			//없으면 다른 심볼을 세팅하고 하나의 심볼을 넣음
			fakeResultSymbols = new byte[p_result.Length];
			for (int i = 0; i < p_result.Length; i++)
			{
				// The integer Random.Range excludes its max, so the decoy symbols are 1–9.
				fakeResultSymbols[i] = (byte)UnityEngine.Random.Range(1, 10);
			}

			// Max is exclusive here too: with length 3 the target goes into index 0 or 1, never
			// the last slot.
			fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
		}

		StartCoroutine(setFakeThrillResultInterval());
	}

	/// <summary>
	/// 가짜 심볼 넣어줌
	/// </summary>
	private IEnumerator setFakeThrillResultInterval()
	{
		while (spinTimer > 0f)
		{
			yield return 0;
		}

		// Quiet countdown down to the final 1.2 seconds; the tension phase below uses those last
		// 1.2 seconds.
		while (thrillTime > 1.2f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		while (thrillTime > 0f)
		{
			if (isTensionSndPlay == false)
			{
				isTensionSndPlay = true;
				if (isThrillBoxShow)
				{
					SGSlotManager.sndPlayer.playSound(3);
					thrillBoxLine.SetActive(true);
				}
			}

			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		Debug.Log("setFakeThrillResultInterval 1");
		resultType = -1;
		insertCurrectSymbol(fakeResultSymbols);
		startCheckHeaderDis();
		// First stop shows the decoy: the header is tweened a third of a spacing below the origin
		// over 1.5s, then back toward zero.
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 1.5f, EaseType.Linear);

		yield return new WaitForSeconds(1.51f);

		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, 2f, EaseType.Linear);
		yield return new WaitForSeconds(1.7f);

		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		Debug.Log("setFakeThrillResultInterval 2");

		// Re-spin boost, for example with spdIncrease 50 and spdUpframe 60: +500 per frame for 6
		// frames, so spinSpd reaches baseSpd + 3000.
		StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));
		startMoveHeaderSpin();
		yield return new WaitForSeconds(1f);

		// The real result is written only after one second of re-spinning, so the swap happens off
		// screen while the reel is blurred in motion.
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4f, 0f, 0.5f, EaseType.Linear);
		yield return new WaitForSeconds(0.1f);
		SGSlotManager.sndPlayer.playSound(2);
		yield return new WaitForSeconds(0.41f);
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration);

		Debug.Log("setFakeThrillResultInterval 3");
		yield return new WaitForSeconds(0.1f);
		if (thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}

		isRollEnd = true;
		isThrillBoxShow = false;

		// Only this fake-thrill path adds the jackpot and wild counts and updates the shared
		// marks; the normal stop in HeaderMoveCheckRollTime does not.
		activeCurBonus();
		activeCurWild();
	}

	public void showThrillBox()
	{
		// The early return keeps sound 21 from replaying while the box is already visible.
		if (thrillBoxLine.activeSelf)
		{
			return;
		}

		thrillBoxLine.SetActive(true);
		SGSlotManager.sndPlayer.playSound(21);
	}

	/// <summary>
	/// Moves the header 10 slots past the current bottom object so the replaced objects start off
	/// screen, then places the symbols centred on it. With 3 symbols they go to header-1, header
	/// and header+1. Result bytes are 1-based and the sprite id is one less.
	/// </summary>
	private void insertCurrectSymbol(byte[] p_symbol)
	{
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
		for (int i = 0; i < p_symbol.Length; i++)
		{
			Transform symbol = this.insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1, i);
			SGSymbol symbolScript = symbol.GetComponent<SGSymbol>();
			symbolScript.viewLineIndex = i;
			symbolScript.changeSymbolToUnVeiw();
		}
	}

	/// <summary>
	/// Normal stop sequence. It waits until moveHeaderSpin has run spinTimer down, counts
	/// thrillTime down to 1.4 seconds silently, and plays the tension sound and box once in the
	/// remaining time. For example, thrillTime 3 gives 1.6s quiet and 1.4s of tension; a thrillTime
	/// of 1.4 or less skips straight to tension or to the stop.
	/// </summary>
	private IEnumerator HeaderMoveCheckRollTime()
	{
		while (spinTimer > 0f)
		{
			yield return 0;
		}

		while (thrillTime > 1.4f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		while (thrillTime > 0f)
		{
			if (isTensionSndPlay == false)
			{
				isTensionSndPlay = true;
				if (isThrillBoxShow)
				{
					checkTentionObj();
					SGSlotManager.sndPlayer.playSound(3);
					thrillBoxLine.SetActive(true);
				}

			}

			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		resultType = -1;
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		base.BroadcastMessage("setBlurSpr",false);
		// Bounce stop: 0.25s down by a third of a spacing (50 units when the spacing is 150), then
		// after a 0.26s wait back to zero over stopUpDuration, and isRollEnd only after a further
		// 0.1s.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 0.25f, EaseType.Linear);
		SGSlotManager.sndPlayer.playSound(2);
		yield return new WaitForSeconds(0.1f);

		yield return new WaitForSeconds(0.16f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, this.stopUpDuration, EaseType.Linear);

		yield return new WaitForSeconds(stopUpDuration);

		yield return new WaitForSeconds(0.1f);
		if (thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}

		isRollEnd = true;
		isThrillBoxShow = false;
	}

	private void checkTentionObj()
	{		
		// Zero means no tension marks for this line; other values are forwarded as a bitmask to
		// the manager.
		if (lineTensionMark > 0)
		{
			rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
		}
	}

	private void addFindBonusCnt()
	{
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			// jackpotCnt is static, so counts accumulate across all reel lines until something
			// else resets it.
			if (resultSymbols[i] == 11)
			{
				SGRillManager.jackpotCnt++;
			}
		}
	}

	private void activeCurBonus()
	{
		addFindBonusCnt();
		if (((this.rillLineIndex == 4) && (SGRillManager.jackpotCnt < 5)) || ((this.rillLineIndex == 3) && (SGRillManager.jackpotCnt < 4)))
		{
			myTransform.parent.parent.SendMessage("hideJackpotMark");
		}
		else if ((this.rillLineIndex == 2) && (SGRillManager.jackpotCnt >= 3))
		{
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", this.rillLineIndex);
		}
		else if ((this.rillLineIndex >= 3) && (SGRillManager.jackpotCnt >= 4))
		{
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", this.rillLineIndex);
		}
	}

	public void showAllJackpotMark2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol> ();
			symbol.viewLineIndex = i;
			symbol.showJackpot(true,i);
		}
	}

	public void showAllTensionMark(byte p_tensionMark)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol> ();
			if ((tensionMark[i] & p_tensionMark) > 0)
			{
				if (symbol.isCentralSymbol())
				{
					symbol.showCentralAni(i, false);
				}
				else
				{
					symbol.showMark(0, i, false, true);
				}
			}
			else
			{
				symbol.hideMark();
			}
		}
	}

	private void addFindWildCnt()
	{
		// -1 turns wild counting off; the counter is static and shared across lines.
		if(SGRillManager.wildRillStopCnt == -1)
		{
			return;
		}
		
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			// Symbols 16 to 19 inclusive count as wilds.
			if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
			{
				SGRillManager.wildRillStopCnt++;
			}
		}		
	}

	private void activeCurWild()
	{
		addFindWildCnt();

		if(rillLineIndex == 3 && SGRillManager.wildRillStopCnt < 8)
		{
			myTransform.parent.parent.SendMessage("hideDragonWildMark");
		}
		else
		{
		    if (rillLineIndex == 1 && SGRillManager.wildRillStopCnt >= 4)
		    {
		        showAllDragonWildMark2();
		    }

		    if (rillLineIndex == 3 && SGRillManager.wildRillStopCnt >= 8)
		    {
		        showAllDragonWildMark2();
		    }
		}
	}


	public void showAllDragonWildMark2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol> ();
			symbol.viewLineIndex = i;
			symbol.showCentralAni(i, true);
		}
	}

	public void showMark(bool p_isLoopAni = false)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			// Only flags 1, 2 and 8 trigger a mark; flag 4 alone is handled by
			// showAllVarialbleMarks.
			if ((objMark[i] & 1) > 0 || (objMark[i] & 2) > 0 || (objMark[i] & 8) > 0)
			{
				SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol> ();
				symbol.viewLineIndex = i;
				if (symbol.isCentralSymbol())
				{
					symbol.showCentralAni(i, false);
				}
				else
				{
					symbol.showMark(0, i, p_isLoopAni);
				}
			}
		}
	}

	public void showStickyMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);

			// Any non-zero flag counts here, unlike the bit-specific methods.
			if (objMark[i] > 0)
			{
				SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol> ();
				symbol.viewLineIndex = i;
				symbol.showMark(1, i, false);
			}
		}
	}

	public void showAllTOTMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & 8) > 0)
			{
				// Looks up TOTSymbol rather than SGSymbol, so the prefab must carry that component
				// when flag 8 is set.
				var symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<TOTSymbol>() ;
				symbol.viewLineIndex = i;
				symbol.showMark(0, i, false);
			}
		}
	}

	public void showAllBonusMark(bool p_isScale)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & 8) > 0)
			{
				var symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol>() ;
				symbol.viewLineIndex = i;
			}
		}
	}

	public void showBox()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);

			if (objMark[i] > 0)
			{
				 rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBox");
			}
		}
	}

	public void showMarkWithIndex(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
		
		// p_index must be a valid objMark index; the mark is sent only if the flag bits overlap.
		if ((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMark", p_extra);
		}
	}

	public void showMarkWithIndexScaleUp(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
		
		if ((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMarkScale", p_extra);
		}
	}

	public void playAllSymbolSnd()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol> ();
			symbol.playSymbolSound(9);
			symbol.playSymbolSound(10);
		}
	}
	
	public void setSymbolMark(byte[] p_objMark, byte[] p_result)
	{
		objMark = p_objMark;
		resultSymbols = p_result;
	}

	public void hideMark(int p_symbol = -1)
	{	
		// Covers one extra slot above and below the visible rows. With 3 rows j is 5, so slots
		// header-2 to header+2 are cleared.
		for (int i = 0, j = objMark.Length + 2; i < j; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - j / 2 + i)].SendMessage("hideMark", p_symbol);
		}
	}

	public void hideWildBoxAniMark()
	{	
		for (int i = 0, j = objMark.Length + 2; i < j; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - j / 2 + i)].SendMessage("hideWildBoxAniMark");
		}
	}

	public void hideThrillBox()
	{
		for (int i = 0; i < isThrillActive.Length; i++)
		{
			isThrillActive[i] = false;
		}

		thrillBoxLine.SetActive(false);
	}

	/// <summary>
	/// spinTimer includes the start delay, but it is only decremented while moveHeaderSpin runs,
	/// which starts delay + 0.2s later. With spinTime 2 and delay 0.3, spinning lasts about 2.3s
	/// after that point.
	/// </summary>
	public void spinLine()
	{
		if (thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		isTensionSndPlay = false;
		spinSpd = 0f;
		hideMark();
		this.isRollEnd = false;
		this.spinTimer = this.spinTime + this.spinDelayTime;
		StartCoroutine(spinInterval());
	}

	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		// Small upward wind-up of a third of a spacing before the downward spin.
		Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3f, 0f, 0.2f, EaseType.Linear);
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		base.BroadcastMessage("setBlurSpr",true);
		// With the defaults, spdUpframe / 1000 is 0 in integer division, so the loop never runs
		// and spinSpd is simply set to baseSpd.
		StartCoroutine(increaseRollSpd(spdIncrease * 1000, spdUpframe / 1000));
		startMoveHeaderSpin();
		yield return new WaitForSeconds(0.1f);
		base.BroadcastMessage("hideWildMark");
	}


	/// <summary>
	/// The two movement drivers must not run together: one moves the header by speed and the other
	/// follows a tweened header, so each starter stops both first.
	/// </summary>
	public void startMoveHeaderSpin()
	{
		base.StopCoroutine(CHECK_HEADER_MOVEDIS);
		base.StopCoroutine(MOVE_HEADER_SPIN);
		base.StartCoroutine(MOVE_HEADER_SPIN);
	}

	public void startCheckHeaderDis()
	{
		base.StopCoroutine(MOVE_HEADER_SPIN);
		base.StopCoroutine(CHECK_HEADER_MOVEDIS);
		base.StartCoroutine(CHECK_HEADER_MOVEDIS);
	}

	public Transform makeRillMarkEff(int p_id)
	{
		Transform markPre = ((Transform) Instantiate(this.rillMarkEffPre[p_id]));
		return markPre;
	}

	/// <summary>
	/// Must run before any other method, since rillObjs and myTransform are set only here. Objects
	/// are placed itemBottomCnt spacings below zero. With spacing 150 and 3, index 0 starts at -450
	/// and index 3 at 0.
	/// </summary>
	public void initLine(Transform p_rillPrefab, int symbolNumSize, int p_rillSize = 30)
	{
		if (p_rillPrefab != null)
		{
			this.rillPreFab = p_rillPrefab;
		}

		if (myTransform == null)
		{
			myTransform = transform;
		}

		rillObjs = new Transform[p_rillSize];
		this.rillSize = p_rillSize;
		for (int i = 0; i < this.rillObjs.Length; i++)
		{
			int symbolId = UnityEngine.Random.Range(0, symbolNumSize);
			insertRillObj(i, symbolId);
		}
		this.moveHeaderIndex = 0;
	}

	public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
	{
		Vector3 currentPosition = Vector3.zero;
		// A new slot gets its grid position; a reused slot keeps the old object's position so the
		// ring stays evenly spaced mid-spin.
		if (this.rillObjs[p_index] == null)
		{
			currentPosition = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
		}
		else
		{
			currentPosition = this.rillObjs[p_index].localPosition;
			rillObjs[p_index].GetComponent<SGSymbol>().changeCentralSymbolToNomal(p_viewLine);
			// Destroy is deferred until the end of the frame, but the array slot is overwritten
			// right away.
			Destroy(this.rillObjs[p_index].gameObject);
		}

		this.rillObjs[p_index] = Instantiate<Transform>(rillPreFab);
		this.rillObjs[p_index].parent = myTransform;
		this.rillObjs[p_index].name = p_index.ToString();
		this.rillObjs[p_index].localPosition = currentPosition;
		this.rillObjs[p_index].localScale = Vector3.one;
		this.rillObjs[p_index].GetComponent<SGSymbol>().rillLine = this;
		this.rillObjs[p_index].GetComponent<SGSymbol>().changeSpr(p_id);
		return this.rillObjs[p_index];
	}

	/// <summary>
	/// Runs one frame per increment, adding p_increase per frame for p_frame frames on top of
	/// baseSpd.
	/// </summary>
	private IEnumerator increaseRollSpd(float p_increase, int p_frame)
	{
		spinSpd = baseSpd;
		int counter = 0;
		while (counter < p_frame)
		{
			yield return 0;
			spinSpd = spinSpd + p_increase;
			counter++;
		}
	}

	private IEnumerator moveHeaderSpin()
	{
		while (true)
		{
			spinTimer -= Time.deltaTime;
			float moveDis = spinSpd * Time.deltaTime;
			// The header is moved here and excluded in moveRillObjs, so it is not shifted twice.
			this.rillObjs[moveHeaderIndex].localPosition = this.rillObjs[moveHeaderIndex].localPosition - Vector3.up *moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}

	/// <summary>
	/// Tweens move only the header, so the frame-to-frame change in its height is copied to every
	/// other object to keep the ring rigid.
	/// </summary>
	private IEnumerator checkHeaderMoveDis()
	{
		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
		while (true)
		{
			float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
			moveRillObjs(headerMoveDis);
			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
			yield return 0;
		}
	}

	private void moveRillObjs(float moveDis)
	{
		for (int i = 0; i < this.rillObjs.Length; i++)
		{
			if (i != moveHeaderIndex)
			{
				rillObjs[i].localPosition = rillObjs[i].localPosition - Vector3.up * moveDis;
			}
		}
		checkObjBottom();
	}

	/// <summary>
	/// Walks the ring from the lowest object upward. Any object below -spacing × itemBottomCnt is
	/// placed one spacing above its lower-index neighbour, so wrapped objects chain onto the top in
	/// order.
	/// </summary>
	private void checkObjBottom()
	{
		int bottomIndex = findBottomIndex();
		for (int i = 0; i < this.rillObjs.Length; i++)
		{
			if (this.rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis * this.itemBottomCnt)
			{
				int topObjIndex = bottomIndex - 1;
				if (topObjIndex < 0)
				{
					topObjIndex = this.rillObjs.Length - 1;
				}
				this.rillObjs[bottomIndex].localPosition = Vector3.up * (this.rillObjs[topObjIndex].localPosition.y + rill_ItemYDis);
			}

			bottomIndex++;
			if (bottomIndex >= this.rillObjs.Length)
			{
				bottomIndex = 0;
			}
		}
	}

	/// <summary>
	/// Linear scan for the lowest y; on ties the first index wins.
	/// </summary>
	private int findBottomIndex()
	{
		int bottomIndex = 0;
		for (int i = 1; i < this.rillObjs.Length; i++)
		{
			if (this.rillObjs[bottomIndex].localPosition.y > this.rillObjs[i].localPosition.y)
			{
				bottomIndex = i;
			}
		}
		return bottomIndex;
	}

	public void clearRill()
	{
		// The array keeps the destroyed references, so initLine must be called again before
		// further use.
		foreach (Transform rillObj in rillObjs)
		{
			Destroy(rillObj.gameObject);
		}
	}

	public Transform getRillObj(int p_index)
	{
		return rillObjs[p_index];
	}

	/// <summary>
	/// depth is written on every symbol checked up to and including the first with symbolId 11;
	/// returns null if none is found.
	/// </summary>
	public SGSymbol getSGDragonBallSymbol()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol>();
			symbol.depth = i;
			if (symbol.symbolId == 11)
			{
				return symbol;
			}
		}
		return null;
	}

	public void showAllVarialbleMarks(bool p_isLoop)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			// Flag bit 4 selects these marks.
			if ((objMark[i] & 4) > 0)
			{
				SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol> ();
				symbol.viewLineIndex = i;
				symbol.showMark(0, i, p_isLoop, false ,true);
			}
		}
	}

	public void changeObjToWild()
	{
		base.StartCoroutine(this.changeObjToWildInterval());
	}

	private byte[] wildSymbolData = new byte[3]
	                                {
		                                11,
		                                11, 
		                                11
	                                };
	
	/// <summary>
	/// Spins at the current spinSpd for 1.25s, then lands three symbol-11 entries under the thrill
	/// box.
	/// </summary>
	private IEnumerator changeObjToWildInterval()
	{
		this.thrillBoxLine.SetActive(true);
		this.hideMark();
		this.startMoveHeaderSpin();
		base.BroadcastMessage("setBlurSpr",true);
		yield return new WaitForSeconds(1.25f);		
		this.insertCurrectSymbol(this.wildSymbolData);
		this.startCheckHeaderDis();
		base.BroadcastMessage("setBlurSpr",false);
		this.rillTweeners[4] = HotweenAnimation.MoveTo(this.rillObjs[this.moveHeaderIndex], Vector3.down * this.rill_ItemYDis / 3f, 0f, 0.25f, EaseType.Linear);
		// The return to zero is given its own 0.26 start argument instead of a yield, so isRollEnd
		// is set immediately, before either stop tween finishes.
		this.rillTweeners[5] = HotweenAnimation.MoveTo(this.rillObjs[this.moveHeaderIndex], Vector3.zero, 0.26f, this.stopUpDuration, EaseType.Linear);
		isRollEnd = true;
	}

	public void showAllSymbolAni()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			// Plays the mark on every visible row regardless of objMark flags.
			SGSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SGSymbol>();
			symbol.viewLineIndex = i;
			symbol.showMark(0, i);
		}
	}
}
