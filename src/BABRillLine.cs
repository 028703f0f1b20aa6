/*
 * Drives one reel of a slot machine: a ring of symbol objects that scroll down, land on a result
 * and then show mark, bonus, scatter and wild effects. initLine fills the ring, spinLine winds the
 * reel up and starts it spinning, and setResult or setFakeThrillResult starts a coroutine that
 * waits for spinTimer and then thrillTime to run out before landing the result. Only the object at
 * moveHeaderIndex is moved directly, by moveHeaderSpin while spinning or by a tween while landing;
 * moveRillObjs shifts every other object by the same distance and checkObjBottom wraps objects
 * that fall too low back to the top. Once landed, the three result symbols sit in a window centred
 * on moveHeaderIndex, which every show and hide method reads along with the per-row flag bytes in
 * objMark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BABRillLine : MonoBehaviour
{
	private Transform myTransform;

	public int rillLineIndex;

	public float thrillTime;

	/// <summary>
	/// 0 while a real result is pending, 1 for a fake thrill result, and -1 once landing has begun,
	/// which makes stopRill return without doing anything.
	/// </summary>
	private int resultType;

	private bool isHasBonus;

	public GameObject thrillBoxLine;

	public bool isThrillBoxShow;

	private bool isTensionSndPlay;

	public float spinDelayTime;

	public float spinTimer;

	public Transform[] rillMarkEffPre;

	public Transform[] rillPreFabs;

	public float baseSpd;

	private Transform[] rillObjs;

	public BABRillManager rillManager;

	/// <summary>
	/// Index of the one object that is moved directly; after landing it is the middle of the result
	/// window.
	/// </summary>
	private int moveHeaderIndex;

	public int rillSize;

	public float spinSpd;

	/// <summary>
	/// Per-row flag bits: 1 and 4 are read by showMark, 2 by showAllScatterMark, and 8 by
	/// showAllBonusMark, showAllTOTMark and getTOTHouseSymbol.
	/// </summary>
	private byte[] objMark = new byte[3];

	public byte[] resultSymbols = new byte[3];

	private byte[] fakeResultSymbols = new byte[3];

	/// <summary>
	/// Slots 0 to 3 hold the fake-thrill landing tweens and slots 4 and 5 hold the normal landing
	/// tweens; stopRill destroys all of them.
	/// </summary>
	private Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];

	/// <summary>
	/// These hold the coroutine names that startMoveHeaderSpin and startCheckHeaderDis pass as
	/// string literals.
	/// </summary>
	private const string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";

	private const string MOVE_HEADER_SPIN = "moveHeaderSpin";

	private const string INCREASE_SPD = "increaseRollSpd";

	private float stopDuration = 0.5f;

	private float stopUpDuration = 0.07f;

	/// <summary>
	/// True while the reel is at rest, false from spinLine until a landing coroutine finishes.
	/// </summary>
	public bool isRollEnd = true;

	/// <summary>
	/// hideMark only turns thrillBoxLine off when none of these entries is true.
	/// </summary>
	public bool[] isThrillActive = new bool[3];

	public float spinTime = 2f;

	public float rill_ItemYDis = 150f;

	public int itemBottomCnt = 3;

	public float spdIncrease = 50f;

	public int spdUpframe = 60;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Skips the rest of the spin: zeroing both timers lets the wait loops in
	/// HeaderMoveCheckRollTime pass at once. StopAllCoroutines also ends moveHeaderSpin and any
	/// earlier landing coroutine, so only the restarted one lands the reel.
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

	/// <summary>
	/// Symbol 21 in the result marks this reel as holding a bonus, which later picks the landing
	/// sound.
	/// </summary>
	public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime)
	{
		isHasBonus = false;
		foreach (byte symbol in p_result)
		{
			if (symbol == 21)
			{
				isHasBonus = true;
			}
		}
		resultType = 0;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		StartCoroutine(HeaderMoveCheckRollTime());
	}

	/// <summary>
	/// If p_targetSymbol is already in the result, the reel first shows the real result. Otherwise
	/// it builds a fake row from random symbols 1 to rillPreFabs.Length and writes the target into
	/// one random position. For example, with target 5 and result {2,3,4}, the fake row could be
	/// {7,5,1}.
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
		if (found)
		{
			fakeResultSymbols = p_result;
		}
		else
		{
			for (int j = 0; j < p_result.Length; j++)
			{
				fakeResultSymbols[j] = (byte)Random.Range(1, rillPreFabs.Length + 1);
			}
			fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
		}
		StartCoroutine(setFakeThrillResultInterval());
	}

	/// <summary>
	/// Lands the fake row slowly, with a 1.5 s drop and a 2 s return, holds it, then speeds up
	/// again for one second and lands the real result with the short normal bounce.
	/// </summary>
	private IEnumerator setFakeThrillResultInterval()
	{
		while (spinTimer > 0f)
		{
			yield return 0;
		}
		while (thrillTime > 1.3f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		while (thrillTime > 0f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		resultType = -1;
		insertCurrectSymbol(fakeResultSymbols);
		startCheckHeaderDis();
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 1.5f);
		yield return new WaitForSeconds(1.51f);
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, 2f);
		yield return new WaitForSeconds(1.7f);
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		// This adds 500 per frame for 6 frames, so spinSpd reaches baseSpd + 3000 with the
		// defaults, matching the first spin-up in spinInterval.
		StartCoroutine(increaseRollSpd(spdIncrease * 10f, spdUpframe / 10));
		startMoveHeaderSpin();
		yield return new WaitForSeconds(1f);
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4f, 0f, 0.5f);
		yield return new WaitForSeconds(0.51f);
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration);
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		isRollEnd = true;
	}

	public void showThrillBox()
	{
		if (!thrillBoxLine.activeSelf)
		{
			thrillBoxLine.SetActive(true);
			BABSlotManager.sndPlayer.playSound(21);
		}
	}

	/// <summary>
	/// Places the result ten slots past the current lowest object. For example, if the lowest
	/// object is 4 and three symbols are given, moveHeaderIndex becomes 14 and symbols go to slots
	/// 13, 14 and 15. Result values are 1-based, so p_symbol[i] - 1 selects the prefab.
	/// </summary>
	private void insertCurrectSymbol(byte[] p_symbol)
	{
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
		for (int i = 0; i < p_symbol.Length; i++)
		{
			BABSymbol symbol = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1, i).GetComponent<BABSymbol>();
			symbol.viewLineIndex = i;
			symbol.changeSymbolToUnVeiw();
		}
	}

	/// <summary>
	/// Waits until moveHeaderSpin has used up spinTimer, then counts down thrillTime, then inserts
	/// the result and swaps spinning for the tween-driven follow mode. The header drops a third of
	/// the item spacing (50 with the default 150), plays a stop sound and settles back. Bonus and
	/// scatter counting happen only after isRollEnd is set.
	/// </summary>
	private IEnumerator HeaderMoveCheckRollTime()
	{
		while (spinTimer > 0f)
		{
			yield return 0;
		}
		while (thrillTime > 1.2f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		while (thrillTime > 0f)
		{
			if (!isTensionSndPlay)
			{
				isTensionSndPlay = true;
			}
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		resultType = -1;
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 0.25f);
		yield return new WaitForSeconds(0.1f);
		// bonusRillStopCnt has not yet been raised for this reel, so it counts earlier reels that
		// landed a bonus. A second bonus reel plays sound 8 + 1 = 9.
		if (isHasBonus && BABRillManager.bonusRillStopCnt >= 1)
		{
			BABSlotManager.sndPlayer.playSound(7 + BABRillManager.bonusRillStopCnt);
		}
		else
		{
			BABSlotManager.sndPlayer.playSound(2 + rillLineIndex);
		}
		yield return new WaitForSeconds(0.16f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration);
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		isRollEnd = true;
		activeCurBonus();
		activeCurScatter();
	}

	private void addFindWildCnt()
	{
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			if (resultSymbols[i] == 18)
			{
				BABRillManager.wildRillStopCnt++;
			}
		}
	}

	/// <summary>
	/// Compares the shared wild count before and after counting this reel. If nothing was added, it
	/// hides wild marks through the grandparent. Otherwise it shows them when this reel's index
	/// equals the new total.
	/// </summary>
	private void activeCurWild()
	{
		int wildRillStopCnt = BABRillManager.wildRillStopCnt;
		addFindWildCnt();
		if (wildRillStopCnt == BABRillManager.wildRillStopCnt)
		{
			myTransform.parent.parent.SendMessage("hideWildMark");
		}
		else if (rillLineIndex == BABRillManager.wildRillStopCnt)
		{
			showWildMark();
		}
	}

	private void addFindBonusCnt()
	{
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			if (resultSymbols[i] == 21)
			{
				BABRillManager.bonusRillStopCnt++;
			}
		}
	}

	/// <summary>
	/// Counts the bonus symbols on this reel into the shared total. Reel 3 with fewer than 2, or
	/// reel 4 with fewer than 3, hides bonus marks through the grandparent. Reels 0 to 2 always
	/// show them, and later reels show them when the count is high enough. For example, bonuses on
	/// reels 0 and 3 give count 2 at reel 3, so it shows them.
	/// </summary>
	private void activeCurBonus()
	{
		int bonusRillStopCnt = BABRillManager.bonusRillStopCnt;
		addFindBonusCnt();
		if ((rillLineIndex == 4 && BABRillManager.bonusRillStopCnt < 3) || (rillLineIndex == 3 && BABRillManager.bonusRillStopCnt < 2))
		{
			myTransform.parent.parent.SendMessage("hideBonusMark");
		}
		else if (rillLineIndex <= 2)
		{
			showAllBonusMark2();
		}
		else if (rillLineIndex >= 3 && BABRillManager.bonusRillStopCnt >= 2)
		{
			showAllBonusMark2();
		}
	}

	private void addFindScatterCnt()
	{
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			if (resultSymbols[i] == 20)
			{
				BABRillManager.scatterRillStopCnt++;
			}
		}
	}

	/// <summary>
	/// Only reels 0, 2 and 4 react, needing at least 1, 2 and 3 scatters counted respectively;
	/// reels 2 and 4 hide the scatter marks when short. Reels 1 and 3 add to the count but change
	/// nothing.
	/// </summary>
	private void activeCurScatter()
	{
		int scatterRillStopCnt = BABRillManager.scatterRillStopCnt;
		addFindScatterCnt();
		if ((rillLineIndex == 4 && BABRillManager.scatterRillStopCnt < 3) || (rillLineIndex == 2 && BABRillManager.scatterRillStopCnt < 2))
		{
			myTransform.parent.parent.SendMessage("hideScatterMark");
		}
		else if (BABRillManager.scatterRillStopCnt >= 1 && rillLineIndex == 0)
		{
			showAllScatterMark2();
		}
		else if (BABRillManager.scatterRillStopCnt >= 2 && rillLineIndex == 2)
		{
			showAllScatterMark2();
		}
		else if (BABRillManager.scatterRillStopCnt >= 3 && rillLineIndex == 4)
		{
			showAllScatterMark2();
		}
	}

	public void showAllBonusMark2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			// With three rows this reads slots moveHeaderIndex-1, moveHeaderIndex and
			// moveHeaderIndex+1, top to bottom as row 0 to 2.
			BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
			symbol.viewLineIndex = i;
			symbol.showBonus(true, i);
		}
	}

	public void showAllScatterMark2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
			symbol.viewLineIndex = i;
			symbol.showScatter(true, i);
		}
	}

	public void showAllWildMark2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if (objMark[i] > 0)
			{
				BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
				symbol.viewLineIndex = i;
				symbol.showWildMark(i);
			}
		}
	}

	public void showWildMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
			symbol.viewLineIndex = i;
			symbol.showWildMark(i);
		}
	}

	/// <summary>
	/// The first pass switches BNB symbols flagged 4 to dance wild. The second pass then animates
	/// every row flagged 1 or 4, so changed symbols get their animation after the change. Central
	/// symbols use their own animation instead of showMark.
	/// </summary>
	public void showMark(bool p_isLoopAni = false)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & 4) > 0)
			{
				BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
				symbol.viewLineIndex = i;
				if (symbol.isBNBSymbol() && (objMark[i] & 4) > 0)
				{
					symbol.changeToDanceWild();
				}
			}
		}
		for (int j = 0; j < objMark.Length; j++)
		{
			if ((objMark[j] & 1) > 0 || (objMark[j] & 4) > 0)
			{
				BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + j)].GetComponent<BABSymbol>();
				symbol.viewLineIndex = j;
				if (symbol.isCentralSymbol())
				{
					symbol.showCentralAni(j);
				}
				else
				{
					symbol.showMark(0, j, p_isLoopAni);
				}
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
				BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
				symbol.viewLineIndex = i;
				symbol.showMark(1, i);
			}
		}
	}

	public void showAllTOTMark()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & 8) > 0)
			{
				TOTSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<TOTSymbol>();
				symbol.viewLineIndex = i;
				symbol.showMark(0, i);
			}
		}
	}

	public void showAllScatterMark(bool p_isScale)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & 2) > 0)
			{
				BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
				symbol.viewLineIndex = i;
				symbol.showScatter(p_isScale);
			}
		}
	}

	public void showAllBonusMark(bool p_isScale)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & 8) > 0)
			{
				BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
				symbol.viewLineIndex = i;
				symbol.showBonus(p_isScale);
			}
		}
	}

	public List<BABSymbol> getChildSymbol()
	{
		List<BABSymbol> symbols = new List<BABSymbol>();
		return symbols;
	}

	/// <summary>
	/// Returns the first row holding symbol 9 with flag 8 set, or null if there is none.
	/// </summary>
	public TOTSymbol getTOTHouseSymbol()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			TOTSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<TOTSymbol>();
			if (symbol.symbolId == 9 && (objMark[i] & 8) > 0)
			{
				return symbol;
			}
		}
		return null;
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

	/// <summary>
	/// p_extra is a bit mask tested against the row's flags; the mask itself is sent with the
	/// showMark message.
	/// </summary>
	public void showMarkWithIndex(int p_index, int p_extra)
	{
		Debug.Log(string.Concat(new object[]
		{
			"showMarkWithIndex mark ",
			objMark[p_index],
			" markvalue ",
			objMark[p_index] & p_extra
		}));
		if ((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMark", p_extra);
		}
	}

	public void showMarkWithIndexScaleUp(int p_index, int p_extra)
	{
		Debug.Log(string.Concat(new object[]
		{
			"showMarkWithIndexScaleUp mark ",
			objMark[p_index],
			" markvalue ",
			objMark[p_index] & p_extra
		}));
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

	public void showAllGateOpen()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showGateOpen", i);
		}
	}

	public void showAllGateOpen2()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showGateMark", i);
		}
	}

	public void playAllSymbolSnd()
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			BABSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BABSymbol>();
			symbol.playSymbolSound(9);
			symbol.playSymbolSound(10);
		}
	}

	/// <summary>
	/// Replaces the flags and result without spinning, so the show methods can be run on the landed
	/// window again.
	/// </summary>
	public void setSymbolMark(byte[] p_objMark, byte[] p_result)
	{
		objMark = p_objMark;
		resultSymbols = p_result;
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

	/// <summary>
	/// Covers two more slots than the window, one above and one below for three rows, so marks on
	/// the neighbouring objects are cleared too. The thrill box is only considered when a specific
	/// symbol is given.
	/// </summary>
	public void hideMark(int p_symbol = -1)
	{
		int slotCount = objMark.Length + 2;
		for (int i = 0; i < slotCount; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - slotCount / 2 + i)].SendMessage("hideMark", p_symbol);
		}
		if (p_symbol == -1)
		{
			return;
		}
		bool anyThrillActive = false;
		for (int j = 0; j < isThrillActive.Length; j++)
		{
			if (isThrillActive[j])
			{
				anyThrillActive = true;
				break;
			}
		}
		if (!anyThrillActive)
		{
			thrillBoxLine.SetActive(false);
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
	/// spinTimer covers the start delay as well as the spin, for example 2 + 0.3 = 2.3 s with
	/// spinDelayTime 0.3.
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
		isRollEnd = false;
		spinTimer = spinTime + spinDelayTime;
		StartCoroutine(spinInterval());
	}

	/// <summary>
	/// After the delay, the header is tweened up a third of the spacing over 0.2 s as a wind-up
	/// while the others follow. Then the spin accelerates by 250 per frame for 12 frames with the
	/// defaults.
	/// </summary>
	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		Holoville.HOTween.Tweener t = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3f, 0f, 0.2f);
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(t);
		StartCoroutine(increaseRollSpd(spdIncrease * 5f, spdUpframe / 5));
		startMoveHeaderSpin();
	}

	/// <summary>
	/// The two movement coroutines must never run together. Both are started by name so that
	/// StopCoroutine with the same string can stop them.
	/// </summary>
	public void startMoveHeaderSpin()
	{
		StopCoroutine("checkHeaderMoveDis");
		StopCoroutine("moveHeaderSpin");
		StartCoroutine("moveHeaderSpin");
	}

	public void startCheckHeaderDis()
	{
		StopCoroutine("moveHeaderSpin");
		StopCoroutine("checkHeaderMoveDis");
		StartCoroutine("checkHeaderMoveDis");
	}

	public Transform makeRillMarkEff(int p_id)
	{
		Transform effect = Object.Instantiate(rillMarkEffPre[p_id]) as Transform;
		return effect;
	}

	/// <summary>
	/// Fills the ring with random prefabs. A roll of 7 to 9, 10 to 12 or 16 to 18 places that whole
	/// three-object run in consecutive slots when at least three slots remain. Any other roll, or a
	/// run that would not fit, places one prefab from 0 to 6. Random.Range excludes its upper
	/// bound, so the last two prefabs are never rolled here.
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
		rillSize = p_rillSize;
		int prefabId;
		for (int i = 0; i < rillObjs.Length; i++)
		{
			prefabId = Random.Range(0, rillPreFabs.Length - 2);
			if (prefabId >= 7 && prefabId <= 9 && rillObjs.Length - i >= 3)
			{
				insertRillObj(i++, 7);
				insertRillObj(i++, 8);
				insertRillObj(i, 9);
			}
			else if (prefabId >= 10 && prefabId <= 12 && rillObjs.Length - i >= 3)
			{
				insertRillObj(i++, 10);
				insertRillObj(i++, 11);
				insertRillObj(i, 12);
			}
			else if (prefabId >= 16 && prefabId <= 18 && rillObjs.Length - i >= 3)
			{
				insertRillObj(i++, 16);
				insertRillObj(i++, 17);
				insertRillObj(i, 18);
			}
			else
			{
				prefabId = Random.Range(0, 7);
				insertRillObj(i, prefabId);
			}
		}
		moveHeaderIndex = 0;
	}

	/// <summary>
	/// An empty slot is placed by its index: slot 5 goes to y = 150*5 - 150*3 = 300 with the
	/// defaults. An occupied slot keeps the old object's position, and that object is destroyed
	/// after its central state is reset.
	/// </summary>
	public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
	{
		Vector3 position = Vector3.zero;
		if (rillObjs[p_index] == null)
		{
			position = Vector3.up * (rill_ItemYDis * (float)p_index - rill_ItemYDis * (float)itemBottomCnt);
		}
		else
		{
			position = rillObjs[p_index].localPosition;
			rillObjs[p_index].GetComponent<BABSymbol>().changeCentralSymbolToNomal(p_viewLine);
			Object.Destroy(rillObjs[p_index].gameObject);
		}
		rillObjs[p_index] = (Object.Instantiate(rillPreFabs[p_id]) as Transform);
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name = p_index.ToString();
		rillObjs[p_index].localPosition = position;
		rillObjs[p_index].localScale = Vector3.one;
		return rillObjs[p_index];
	}

	/// <summary>
	/// Starts from baseSpd and adds p_increase once per frame for p_frame frames.
	/// </summary>
	private IEnumerator increaseRollSpd(float p_increase, int p_frame)
	{
		spinSpd = baseSpd;
		for (int i = 0; i < p_frame; i++)
		{
			yield return 0;
			spinSpd += p_increase;
		}
	}

	/// <summary>
	/// Runs until stopped, moving the header by speed times frame time and the others by the same
	/// amount; it is also the only place that counts spinTimer down.
	/// </summary>
	private IEnumerator moveHeaderSpin()
	{
		while (true)
		{
			spinTimer -= Time.deltaTime;
			float moveDis = spinSpd * Time.deltaTime;
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}

	/// <summary>
	/// The header is moved by a tween here, so each frame the distance it moved since the last
	/// frame is applied to the rest of the strip. Upward moves give a negative distance, so the
	/// others rise with it.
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
		for (int i = 0; i < rillObjs.Length; i++)
		{
			// The header is skipped because its caller has already moved it.
			if (i != moveHeaderIndex)
			{
				rillObjs[i].localPosition -= Vector3.up * moveDis;
			}
		}
		checkObjBottom();
	}

	/// <summary>
	/// Starting at the lowest object, this walks the ring once in index order. Any object below
	/// -rill_ItemYDis * itemBottomCnt (-450 with the defaults) is placed one spacing above its
	/// array predecessor, with index 0 wrapping to the last. Walking upward from the bottom keeps
	/// the wrapped objects contiguous.
	/// </summary>
	private void checkObjBottom()
	{
		int index = findBottomIndex();
		for (int i = 0; i < rillObjs.Length; i++)
		{
			if (rillObjs[index].localPosition.y < -rill_ItemYDis * (float)itemBottomCnt)
			{
				int prevIndex = index - 1;
				if (prevIndex < 0)
				{
					prevIndex = rillObjs.Length - 1;
				}
				// Assigning Vector3.up * y also sets x and z to zero.
				rillObjs[index].localPosition = Vector3.up * (rillObjs[prevIndex].localPosition.y + rill_ItemYDis);
			}
			if (++index >= rillObjs.Length)
			{
				index = 0;
			}
		}
	}

	/// <summary>
	/// On equal heights the lower array index wins.
	/// </summary>
	private int findBottomIndex()
	{
		int bottomIndex = 0;
		for (int i = 1; i < rillObjs.Length; i++)
		{
			if (rillObjs[bottomIndex].localPosition.y > rillObjs[i].localPosition.y)
			{
				bottomIndex = i;
			}
		}
		return bottomIndex;
	}

	public void clearRill()
	{
		foreach (Transform rillObj in rillObjs)
		{
			Object.Destroy(rillObj.gameObject);
		}
	}

	public Transform getRillObj(int p_index)
	{
		return rillObjs[p_index];
	}
}
