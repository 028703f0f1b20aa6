/*
 * Drives one spinning reel column made of a ring of instantiated symbol objects that scroll down
 * and wrap back to the top. spinLine starts a spin: after a delay the header item is nudged up,
 * the speed ramps, and moveHeaderSpin moves the header each frame while moveRillObjs drags the
 * rest and recycles items that fall past the bottom. setResult or setFakeThrillResult then waits
 * for spinTimer and the thrill countdown to run out and swaps result prefabs in around a new
 * header. A tween then eases that header to rest while checkHeaderMoveDis makes the rest follow
 * it. initLine must run first, since it creates rillObjs and caches myTransform.
 */
using System.Collections;
using UnityEngine;

public class HeroRillLine : MonoBehaviour
{
	/// <summary>
	/// These strings must match the coroutine method names exactly, because StartCoroutine(string)
	/// looks the method up by name and StopCoroutine(string) can only stop coroutines that were
	/// started by name.
	/// </summary>
	private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";

	private static string MOVE_HEADER_SPIN = "moveHeaderSpin";

	private static string INCREASE_SPD = "increaseRollSpd";

	private Transform myTransform;

	/// <summary>
	/// Per-row bit flags for the landed result, one byte per visible row; the mark methods test
	/// bits 1, 4 and 8, and hsWildCnt counts any non-zero byte.
	/// </summary>
	private byte[] objMark = new byte[3];

	private byte[] resultSymbols = new byte[3];

	private byte[] fakeResultSymbols = new byte[3];

	public int rillLineIndex;

	public float thrillTime;

	/// <summary>
	/// 0 after setResult, 1 after setFakeThrillResult, and set to -1 once landing starts, which
	/// makes stopRill do nothing.
	/// </summary>
	private int resultType;

	public GameObject thrillBoxLine;

	public bool isRollEnd = true;

	public float spinDelayTime;

	public float spinTime = 2f;

	public float spinTimer;

	/// <summary>
	/// Fixed slots: indices 0-3 are the fake-thrill landing tweens and 4-5 the normal landing
	/// tweens, so stopRill can kill whichever is live.
	/// </summary>
	private Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];

	private float stopDuration = 0.5f;

	private float stopUpDuration = 0.070f;

	public Transform[] rillMarkEffPre;

	public Transform[] rillPreFabs;

	public float rill_ItemYDis = 150f;

	public int itemBottomCnt = 3;

	public float baseSpd;

	public float spinSpd;

	public float spdIncrease = 50f;

	public int spdUpframe = 60;

	private Transform[] rillObjs;

	public HeroRillManager rillManager;

	private int moveHeaderIndex;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Skips stopping if landing has already begun. Otherwise it zeroes both timers, so the
	/// restarted HeaderMoveCheckRollTime skips its waits and lands the real resultSymbols right
	/// away. StopAllCoroutines also ends the spin loop and any fake-thrill sequence.
	/// </summary>
	public void stopRill()
	{
		if (resultType == -1)
		{
			return;
		}
		spinTimer = 0f;
		thrillTime = 0f;
		StopAllCoroutines();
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

	public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime)
	{
		// The result routine is started here but only acts once spinLine's spinTimer has counted
		// down to zero.
		resultType = 0;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		StartCoroutine(HeaderMoveCheckRollTime());
	}

	/// <summary>
	/// Lands the reel first on a decoy set that shows p_targetSymbol, then respins and lands on the
	/// real p_result.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
	{
		resultType = 1;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		bool found = false;
		for (int i = 0; i < p_result.Length; i++)
		{
			if (p_result[i] == p_targetSymbol)
			{
				found = true;
				break;
			}
		}
		// If the target is already in the result, the decoy is the result array itself.
		if (found)
		{
			fakeResultSymbols = p_result;
		}
		else
		{
			for (int j = 0; j < p_result.Length; j++)
			{
				// Symbols are 1-based: the integer Random.Range excludes its max, so with 8
				// prefabs this picks 1..8, matching the "- 1" in insertCurrectSymbol.
				fakeResultSymbols[j] = (byte)Random.Range(1, rillPreFabs.Length + 1);
			}
			// One random row is overwritten so the decoy always contains the target.
			fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
		}
		StartCoroutine(setFakeThrillResultInterval());
	}

	private void addEQSlotMoneyWheelCnt()
	{
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			if (resultSymbols[i] == 14)
			{
				EQRillManager.moneyWheelRillStopCnt++;
			}
		}
	}

	private IEnumerator setFakeThrillResultInterval()
	{
		while (spinTimer > 0f)
		{
			yield return 0;
		}
		// Counts the thrill time down to 1.3 s; the box below only appears if some of the final
		// stretch is left, so a thrillTime of 0 shows no box.
		while (thrillTime > 1.3f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		if (thrillTime > 0f && thrillTime < 1.35f && (bool)thrillBoxLine)
		{
			thrillBoxLine.SetActive(true);
		}
		while (thrillTime > 0f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		resultType = -1;
		insertCurrectSymbol(fakeResultSymbols);
		startCheckHeaderDis();
		// Slow landing on the decoy: a 1.5 s drift to a third of an item below rest (e.g. -50 with
		// 150 spacing), then back toward zero. That tween is killed after 1.7 s, before its 2 s
		// end.
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 1.5f, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(1.51f);
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, 2f, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(1.7f);
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		// The respin ramps ten times harder over a tenth of the frames: with defaults 500 per
		// frame for 6 frames.
		StartCoroutine(increaseRollSpd(spdIncrease * 10f, spdUpframe / 10));
		startMoveHeaderSpin();
		yield return new WaitForSeconds(1f);
		// After one second of respin, the real symbols are written around a fresh header and
		// landed quickly.
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4f, 0f, 0.5f, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(0.51f);
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		if ((bool)thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		isRollEnd = true;
	}

	/// <summary>
	/// Picks a header ten slots past the current lowest item, which is above the visible area, then
	/// centres the symbols on it. For 3 symbols this fills header-1, header and header+1.
	/// insertRillObj keeps the old positions, so only the prefabs change.
	/// </summary>
	private void insertCurrectSymbol(byte[] p_symbol)
	{
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
		for (int i = 0; i < p_symbol.Length; i++)
		{
			// Subtracting 1 turns the 1-based symbol value into an index into rillPreFabs.
			insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1);
		}
	}

	private IEnumerator HeaderMoveCheckRollTime()
	{
		while (spinTimer > 0f)
		{
			yield return 0;
		}
		// Same countdown as the fake path but with a 1.2 s threshold, so the thrill box lights for
		// roughly the last 1.2 s of any non-zero thrillTime.
		while (thrillTime > 1.2f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		if (thrillTime > 0f && (bool)thrillBoxLine)
		{
			thrillBoxLine.SetActive(true);
		}
		while (thrillTime > 0f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		resultType = -1;
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		// Overshoots the header a third of an item past rest in 0.25 s, then snaps it back to zero
		// in stopUpDuration; checkHeaderMoveDis carries every other item along.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 0.25f, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(0.1f);
		HeroSlotManager.sndPlayer.playOneDumpSound(10);
		HeroSlotManager.sndPlayer.playSound(2);
		yield return new WaitForSeconds(0.16f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		if ((bool)thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		isRollEnd = true;
		// Scatter and wild bookkeeping runs only after the column is at rest, so the marks land on
		// the final objects.
		activeCurScatter();
		showFriendSymbol();
	}

	private void addFindScatterCnt()
	{
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			// A symbol value of 14 adds to the shared HeroRillManager.hsScatterCnt, and a flagged
			// row holding 11, 12 or 13 adds to hsWildCnt; these statics accumulate across reels as
			// each one lands.
			if (resultSymbols[i] == 14)
			{
				HeroRillManager.hsScatterCnt++;
			}
			if (objMark[i] > 0 && (resultSymbols[i] == 11 || resultSymbols[i] == 12 || resultSymbols[i] == 13))
			{
				HeroRillManager.hsWildCnt++;
			}
		}
	}

	private void activeCurScatter()
	{
		// The count is captured before this reel adds its own. This lets the line below tell
		// whether this reel is the one that raised the total from below 2 to 2 or more.
		int hsScatterCnt = HeroRillManager.hsScatterCnt;
		addFindScatterCnt();
		// On reel 4, fewer than 3 scatters in total hides every mark through the grandparent;
		// otherwise, from 2 scatters upward, this reel highlights its own rows.
		if (rillLineIndex == 4 && HeroRillManager.hsScatterCnt < 3)
		{
			myTransform.parent.parent.SendMessage("hideAllMark");
		}
		else if (HeroRillManager.hsScatterCnt >= 2)
		{
			showAllScatterMark2();
			if (hsScatterCnt < 2)
			{
				myTransform.parent.parent.SendMessage("showAllScatterMarkToLine", rillLineIndex);
			}
		}
		// Reel 2 is the first that can confirm a pay line of three or more, so it also lights the
		// wild marks on reels 0 and 1. Later reels light only their own marks, and only while
		// maxPayLineSymbolCnt reaches their index.
		if (rillLineIndex == 2 && HeroRillManager.hsWildCnt > 0 && HeroRillManager.maxPayLineSymbolCnt + 1 > rillLineIndex && HeroRillManager.maxPayLineSymbolCnt > 2)
		{
			showAllWildMark2();
			myTransform.parent.parent.GetComponent<HeroRillManager>().showAllWildMarkToLine(0);
			myTransform.parent.parent.GetComponent<HeroRillManager>().showAllWildMarkToLine(1);
		}
		if (rillLineIndex > 2 && HeroRillManager.maxPayLineSymbolCnt + 1 > rillLineIndex && HeroRillManager.maxPayLineSymbolCnt > 2)
		{
			showAllWildMark2();
		}
	}

	public void showFriendSymbol()
	{
		// Every mark method maps visible row i to rillObjs[header - rows/2 + i], the same slots
		// insertCurrectSymbol filled, so row 0 is the item one index below the header.
		for (int i = 0; i < objMark.Length; i++)
		{
			HeroSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<HeroSymbol>();
			symbol.viewLineIndex = i;
			symbol.showFriendMark(i);
		}
	}

	public void showAllScatterMark2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			HeroSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<HeroSymbol>();
			symbol.viewLineIndex = i;
			symbol.showScatter(false, i);
		}
	}

	public void showAllWildMark2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if (objMark[i] > 0)
			{
				HeroSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<HeroSymbol>();
				symbol.viewLineIndex = i;
				symbol.showWildMark(i);
			}
		}
	}

	public void showMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			// Rows flagged with bit 4 or bit 1 get mark style 0; showStickyMark instead marks any
			// non-zero row with style 1.
			if ((objMark[i] & 4) > 0 || (objMark[i] & 1) > 0)
			{
				HeroSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<HeroSymbol>();
				symbol.viewLineIndex = i;
				symbol.showMark(0, i);
			}
		}
	}

	public void showFriendsMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if ((objMark[i] & 8) > 0)
			{
				HeroSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<HeroSymbol>();
				symbol.viewLineIndex = i;
				symbol.showMark(0, i);
			}
		}
	}

	public void showFriendsBox()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if ((objMark[i] & 8) > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBox");
			}
		}
	}

	public void showStickyMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if (objMark[i] > 0)
			{
				HeroSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<HeroSymbol>();
				symbol.viewLineIndex = i;
				symbol.showMark(1, i);
			}
		}
	}

	public void showAllScatterMark(bool p_isScale)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			HeroSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<HeroSymbol>();
			symbol.viewLineIndex = i;
			symbol.showScatter(p_isScale, i);
		}
	}

	public void showBox()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if ((objMark[i] & 4) > 0 || (objMark[i] & 1) > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBox");
			}
		}
	}

	public void shotBullet()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			// Only a flag byte exactly equal to 1 fires, so rows with other bits set alongside bit
			// 1 are skipped.
			if (objMark[i] == 1)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("shotBullet");
			}
		}
	}

	public void showMarkWithIndex(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
		// p_extra is a bit mask tested against the row's flags and also passed on to the symbol
		// object.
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

	public void showAllMoneyWheelMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMoneyWheelMark");
		}
	}

	public void showAllMoneyWheelActiveMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMoneyWheelActiveMark");
		}
	}

	public void showAllWildNumMark(bool p_isShot)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if (objMark[i] > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showWildNumMark", p_isShot);
			}
		}
	}

	public void hideMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("hideMark");
		}
	}

	/// <summary>
	/// spinTimer covers the delay plus the spin, but it only starts dropping inside moveHeaderSpin,
	/// after the delay and the 0.2 s wind-up.
	/// </summary>
	public void spinLine()
	{
		if ((bool)thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		spinSpd = 0f;
		hideMark();
		isRollEnd = false;
		spinTimer = spinTime + spinDelayTime;
		StartCoroutine(spinInterval());
	}

	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		// Wind-up: the header rises a third of an item over 0.2 s before the downward spin begins.
		Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3f, 0f, 0.2f, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		// With defaults spinSpd starts at baseSpd and gains 250 per frame for 12 frames, ending
		// 3000 above baseSpd.
		StartCoroutine(increaseRollSpd(spdIncrease * 5f, spdUpframe / 5));
		startMoveHeaderSpin();
	}

	/// <summary>
	/// The two movement coroutines both move the other items, so each starter stops both before
	/// starting its own. Only one may run at a time, or items would move twice.
	/// </summary>
	public void startMoveHeaderSpin()
	{
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StopCoroutine(MOVE_HEADER_SPIN);
		StartCoroutine(MOVE_HEADER_SPIN);
	}

	public void startCheckHeaderDis()
	{
		StopCoroutine(MOVE_HEADER_SPIN);
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StartCoroutine(CHECK_HEADER_MOVEDIS);
	}

	public Transform makeRillMarkEff(int p_id)
	{
		Transform markEff = (Transform)Object.Instantiate(rillMarkEffPre[p_id]);
		return markEff;
	}

	/// <summary>
	/// Builds a new ring of p_rillSize random prefabs. insertRillObj places index i at
	/// rill_ItemYDis * (i - itemBottomCnt), e.g. 150 * (0 - 3) = -450 for index 0, so itemBottomCnt
	/// items sit below zero.
	/// </summary>
	public void initLine(Transform[] p_rillPrefabs = null, int p_rillSize = 30)
	{
		if (p_rillPrefabs != null)
		{
			rillPreFabs = p_rillPrefabs;
		}
		if (myTransform == null)
		{
			myTransform = base.transform;
		}
		rillObjs = new Transform[p_rillSize];
		for (int i = 0; i < rillObjs.Length; i++)
		{
			insertRillObj(i, Random.Range(0, rillPreFabs.Length));
		}
		moveHeaderIndex = 0;
	}

	public void insertRillObj(int p_index, int p_id)
	{
		Vector3 zero = Vector3.zero;
		// A new slot gets its spacing-based position; a filled slot keeps its current position,
		// and its old object is destroyed.
		if (rillObjs[p_index] == null)
		{
			zero = Vector3.up * (rill_ItemYDis * (float)p_index - rill_ItemYDis * (float)itemBottomCnt);
		}
		else
		{
			zero = rillObjs[p_index].localPosition;
			Object.Destroy(rillObjs[p_index].gameObject);
		}
		rillObjs[p_index] = (Transform)Object.Instantiate(rillPreFabs[p_id]);
		rillObjs[p_index].parent = myTransform;
		// Each object is named after its ring slot.
		rillObjs[p_index].name = p_index.ToString();
		rillObjs[p_index].localPosition = zero;
		rillObjs[p_index].localScale = Vector3.one;
	}

	private IEnumerator increaseRollSpd(float p_increase, int p_frame)
	{
		spinSpd = baseSpd;
		int i = 0;
		while (i < p_frame)
		{
			yield return 0;
			// The increment is applied after each yielded frame, so the first boosted frame is the
			// one after the start.
			spinSpd += p_increase;
			i++;
		}
	}

	private IEnumerator moveHeaderSpin()
	{
		while (true)
		{
			spinTimer -= Time.deltaTime;
			float moveDis = spinSpd * Time.deltaTime;
			// Moving the header and every other item by the same distance keeps their spacing
			// fixed.
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}

	private IEnumerator checkHeaderMoveDis()
	{
		// Follows whatever a tween does to the header. Each frame the others move by the header's
		// drop since last frame, so a rise moves them up.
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
		for (int i = 0; i < rillObjs.Length; i++)
		{
			if (i != moveHeaderIndex)
			{
				rillObjs[i].localPosition -= Vector3.up * moveDis;
			}
		}
		checkObjBottom();
	}

	private void checkObjBottom()
	{
		// Starting at the lowest item and walking the ring once, any item below -(rill_ItemYDis *
		// itemBottomCnt) (e.g. -450) is put one spacing above its predecessor in the ring. That
		// places it above the topmost item, so items keep cycling in index order.
		int bottomIndex = findBottomIndex();
		for (int i = 0; i < rillObjs.Length; i++)
		{
			if (rillObjs[bottomIndex].localPosition.y < (0f - rill_ItemYDis) * (float)itemBottomCnt)
			{
				int prevIndex = bottomIndex - 1;
				if (prevIndex < 0)
				{
					prevIndex = rillObjs.Length - 1;
				}
				rillObjs[bottomIndex].localPosition = Vector3.up * (rillObjs[prevIndex].localPosition.y + rill_ItemYDis);
			}
			bottomIndex++;
			if (bottomIndex >= rillObjs.Length)
			{
				bottomIndex = 0;
			}
		}
	}

	private int findBottomIndex()
	{
		int result = 0;
		for (int i = 1; i < rillObjs.Length; i++)
		{
			// A strict comparison keeps the first index on ties.
			if (rillObjs[result].localPosition.y > rillObjs[i].localPosition.y)
			{
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// Destroys the scene objects, but rillObjs still holds the destroyed references until initLine
	/// builds a new ring.
	/// </summary>
	public void clearRill()
	{
		foreach (Transform rillObj in rillObjs)
		{
			Object.Destroy(rillObj.gameObject);
		}
	}
}
