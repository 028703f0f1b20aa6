/*
 * Animates one slot reel as a ring of symbol objects stacked at a fixed vertical spacing. One
 * "header" object is moved directly, either by speed in moveHeaderSpin or by tweens, while the
 * other objects copy its motion and wrap to the top when they fall too low. spinLine starts a
 * spin. setResult or setFakeThrillResult then waits for spinTimer and any thrill countdown, writes
 * the result symbols around a new header and tweens it to rest before setting isRollEnd. stopRill
 * cuts that wait short, and the mark methods address the three result cells relative to
 * moveHeaderIndex.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;

public class ClassicRillLine : MonoBehaviour
{
	/// <summary>
	/// Names of coroutines that are started by string so that StopCoroutine with the same string
	/// can stop them; each must match its method name exactly.
	/// </summary>
	static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	static string INCREASE_SPD = "increaseRollSpd";
	
	/// <summary>
	/// Mark value per result row; the show methods test it with &gt; 0, == 1 or a bitwise AND.
	/// </summary>
	byte[] objMark = new byte[3];
	byte[] resultSymbols = new byte[3];
	byte[] fakeResultSymbols = new byte[3];

	/// <summary>
	/// Landing tweens by slot: 0-3 belong to the fake-thrill landing and 4-5 to the normal landing;
	/// stopRill destroys whichever are set.
	/// </summary>
	Tweener[] rillTweeners = new Tweener[10];
	
	float stopDuration = 0.5f;
	float stopUpDuration = 0.05f;

	public bool isRollEnd = true;
	Transform myTransform;
	

	public int rillLineIndex = 0;
	
	public float spinTime = 2.0f;
	public float thrillTime = 0.0f;

	//0 normal 1 thrill
	int resultType = 0;

	public GameObject thrillBoxLine;
	
	/// <summary>
	/// Spacing between neighbouring symbols; times itemBottomCnt it gives the wrap limit, e.g. 150
	/// * 3 puts it at y -450.
	/// </summary>
	public float rill_ItemYDis = 150;
	public int itemBottomCnt = 3;
	
	public float spinDelayTime = 0.0f;
	/// <summary>
	/// Remaining spin time; only moveHeaderSpin counts it down, and both landing coroutines wait
	/// for it to reach zero.
	/// </summary>
	public float spinTimer = 0.0f;
	public float spinSpd = 0.0f;
	public float baseSpd = 20.0f;
	public float spdIncrease = 50.0f;
	public int spdUpframe = 60;


	public Transform[] rillMarkEffPre;
	public Transform[] rillPreFabs;
	
	Transform[] rillObjs;

	public ClassicRillManager rillManager;
	
	/// <summary>
	/// Index of the object that is moved directly; every other object follows its movement.
	/// </summary>
	int moveHeaderIndex = 0;

	void Start()
	{
	}
	
	void Update()
	{

	}

	/// <summary>
	/// Does nothing once resultType is -1, because a landing has already begun. Otherwise it zeroes
	/// both timers and stops every coroutine (spin, follow and any pending landing), so the
	/// restarted HeaderMoveCheckRollTime lands at once on the stored resultSymbols, even after
	/// setFakeThrillResult.
	/// </summary>
	public void stopRill()
	{
		if(resultType == -1)
			return;

		spinTimer = 0;
		thrillTime = 0;

		StopAllCoroutines();

		for(int i = 0 ; i < rillTweeners.Length ; i++)
		{
			if(rillTweeners[i] != null)
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);

			rillTweeners[i] = null;
		}


		StartCoroutine(HeaderMoveCheckRollTime());
	}
	
	public void setResult(byte[] p_result , byte[] p_objMark , float p_thrillTime)
	{
		resultType = 0;

		objMark = p_objMark;

		resultSymbols = p_result;
		thrillTime = p_thrillTime;

		StartCoroutine(HeaderMoveCheckRollTime());
	}

	/// <summary>
	/// Like setResult, but first lands on a decoy row containing p_targetSymbol, then respins and
	/// lands on p_result. If p_result already holds the target, the decoy is that same array.
	/// Otherwise each decoy cell is random in 1..rillPreFabs.Length (the int Range max is
	/// exclusive), and one random cell is overwritten with the target.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result , byte[] p_objMark , byte p_targetSymbol , float p_thrillTime)
	{
		resultType = 1;

		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;

		bool isMapTargetSymbol = false;
		
		for(int i = 0 ; i < p_result.Length  ; i++)
		{
			if(p_result[i] == p_targetSymbol)
			{
				isMapTargetSymbol = true;
				break;
			}
		}

		if(isMapTargetSymbol)
		{
			fakeResultSymbols = p_result;
		}
		else
		{
			for(int i = 0 ; i < p_result.Length  ; i++)
			{
				fakeResultSymbols[i] = (byte)Random.Range(1 , rillPreFabs.Length + 1);
			}

			fakeResultSymbols[Random.Range(0 , fakeResultSymbols.Length)] = p_targetSymbol;
		}


		StartCoroutine(setFakeThrillResultInterval());
	}

	void addEQSlotMoneyWheelCnt()
	{
		for(int i = 0 ; i < resultSymbols.Length ; i++)
		{
			if(resultSymbols[i] == 14)
				EQRillManager.moneyWheelRillStopCnt++;
		}
	}
	
	IEnumerator setFakeThrillResultInterval()
	{

		while(spinTimer > 0)
		{
			yield return 0;
		}
		

		// Same thrill countdown as in HeaderMoveCheckRollTime.
		while(thrillTime > 1.3f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		if(thrillTime > 0 && thrillTime < 1.35f)
		{
			if(thrillBoxLine)
				thrillBoxLine.SetActive(true);
		}

		while(thrillTime > 0)
		{
			thrillTime -= Time.deltaTime;
			
			yield return 0;
		}

		// Marks the landing as started, so stopRill no longer restarts it.
		resultType = -1;

		insertCurrectSymbol(fakeResultSymbols);
		startCheckHeaderDis();
		// Decoy landing: the header drifts to a third of a spacing below over 1.5s. It then tweens
		// toward zero, but that 2s tween is destroyed after 1.7s, before the respin.
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex] ,Vector3.down * rill_ItemYDis / 3f, 0, 1.5f,EaseType.Linear);
		yield return new WaitForSeconds(1.51f);
		
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex] ,Vector3.zero, 0, 2f,EaseType.Linear);
		yield return new WaitForSeconds(1.7f);
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		
		// With the defaults (spdIncrease 50, spdUpframe 60) this adds 500 per frame for 6 frames,
		// taking spinSpd from 20 to 3020.
		StartCoroutine(increaseRollSpd(spdIncrease * 10f , spdUpframe / 10));
		startMoveHeaderSpin();
		
		yield return new WaitForSeconds(1);

		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex] ,Vector3.down * rill_ItemYDis * 0.25f, 0, 0.5f,EaseType.Linear);
		yield return new WaitForSeconds(0.51f);
		
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex] ,Vector3.zero, 0, stopUpDuration,EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration);
		
		yield return new WaitForSeconds(0.1f);

		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);

		isRollEnd = true;
		
		
	}

	/// <summary>
	/// Picks a new header ten ring slots up from the lowest object and replaces the objects centred
	/// on it. For three symbols, header-1, header and header+1 get p_symbol[0], [1] and [2]. Symbol
	/// values are 1-based, so value 1 becomes prefab 0.
	/// </summary>
	void insertCurrectSymbol(byte[] p_symbol)
	{
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length , findBottomIndex() + 10);

		for(int i = 0 ; i < p_symbol.Length  ; i++)
		{
			insertRillObj(N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (p_symbol.Length/2) + i) , p_symbol[i] - 1);
		}
	}

	IEnumerator HeaderMoveCheckRollTime()
	{
		while(spinTimer > 0)
		{
			yield return 0;
		}
		

		// Counts thrillTime down to 1.3s, then shows the thrill box for the remainder if any is
		// left. Example: thrillTime 3 spends 1.7s here and then 1.3s with the box on; a thrillTime
		// of 0 never shows it.
		while(thrillTime > 1.3f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		if(thrillTime > 0 && thrillTime < 1.35f)
		{
			if(thrillBoxLine)
				thrillBoxLine.SetActive(true);
		}


		while(thrillTime > 0)
		{
			thrillTime -= Time.deltaTime;
			
			yield return 0;
		}

		resultType = -1;
		
		// Swaps in the result and switches to follow mode, so the header tweens half a spacing
		// down and then to the local origin while the strip moves with it.
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		ClassicSlotManager.sndPlayer.playOneDumpSound(6);
		
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex] ,Vector3.down * rill_ItemYDis * 0.5f, 0, .2f,EaseType.Linear);
		ClassicSlotManager.sndPlayer.playSound( 3);
		yield return new WaitForSeconds(0.21f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex] ,Vector3.zero, 0, stopUpDuration,EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration);
		
		yield return new WaitForSeconds(0.1f);

		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);

		// ClassicRillManager.checkRollEnd polls this flag to know that the reel has settled.
		isRollEnd = true;
	}
	
	/// <summary>
	/// Each show method maps result row i to ring index moveHeaderIndex - objMark.Length/2 + i, the
	/// same slots that insertCurrectSymbol filled.
	/// </summary>
	public void showMark()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if(objMark[i] > 0)
			{
				ClassicSymbol cs = rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].GetComponent<ClassicSymbol>();
				cs.viewLineIndex = i;
				cs.showMark(0);
			}
		}
	}

	public void showStickyMark()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if(objMark[i] > 0)
			{
				ClassicSymbol cs = rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].GetComponent<ClassicSymbol>();
				cs.viewLineIndex = i;
				cs.showMark(1);
			}
		}
	}

	public void showAllStickyMark()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			ClassicSymbol cs = rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].GetComponent<ClassicSymbol>();
			cs.viewLineIndex = i;
			cs.showStickyWild();
		}
	}

	public void showAllScatterMark(bool p_isScale)
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			ClassicSymbol cs = rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].GetComponent<ClassicSymbol>();
			cs.viewLineIndex = i;
			cs.showScatter(p_isScale);
		}
	}

	public void showBox()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if(objMark[i] > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].SendMessage("showBox");
			}
		}
	}

	public void shotBullet()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if(objMark[i] == 1)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].SendMessage("shotBullet");
			}
		}
	}

	public void showMarkWithIndex(int p_index , int p_extra)
	{
		Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
		// Sends only when the row's mark shares a bit with p_extra; e.g. mark 3 with p_extra 2
		// sends, but mark 1 with 2 does not.
		if((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + p_index)].SendMessage("showMark" , p_extra);
		}
	}

	public void showMarkWithIndexScaleUp(int p_index , int p_extra)
	{
		Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
		if((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + p_index)].SendMessage("showMarkScale" , p_extra);
		}
	}

	public void showAllMoneyWheelMark()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].SendMessage("showMoneyWheelMark");
		}
	}

	public void showAllMoneyWheelActiveMark()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].SendMessage("showMoneyWheelActiveMark");
		}
	}

	public void showAllWildNumMark(bool p_isShot)
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			if(objMark[i] > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].SendMessage("showWildNumMark" , p_isShot);
			}
		}
	}
	
	public void hideMark()
	{
		for(int i = 0 ; i < objMark.Length  ; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , moveHeaderIndex - (objMark.Length/2) + i)].SendMessage("hideMark");
		}
	}

	/// <summary>
	/// spinTimer includes the delay, but it only counts down once moveHeaderSpin runs, after the
	/// delay and a 0.2s wind-up, so the delay lengthens the spin.
	/// </summary>
	public void spinLine()
	{
		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);
		
		spinSpd = 0;
		
		hideMark();
		isRollEnd = false;
		
		spinTimer = spinTime + spinDelayTime;

		StartCoroutine(spinInterval());
	}

	/// <summary>
	/// After spinDelayTime, nudges the header up a third of a spacing in follow mode as a wind-up.
	/// It then accelerates (defaults: 250 per frame for 12 frames, from 20 to 3020) and hands the
	/// header to moveHeaderSpin.
	/// </summary>
	IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(spinDelayTime);

		startCheckHeaderDis();

		Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex] ,rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3f, 0, 0.2f,EaseType.Linear);
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		
		StartCoroutine(increaseRollSpd(spdIncrease * 5f , spdUpframe/5));
		startMoveHeaderSpin();
	}

	/// <summary>
	/// The two movers exclude each other: each stops the other first, since both running would
	/// shift the followers twice per frame.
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
		Transform t = GameObject.Instantiate(rillMarkEffPre[p_id]) as Transform;
		return t;
	}

	public void addSkickyWild(int p_viewLineIdx , SkeletonAnimation p_wildAni)
	{
		rillManager.addStickyWild(rillLineIndex , p_viewLineIdx , p_wildAni);
	}

	/// <summary>
	/// Creates p_rillSize random symbols, each index one spacing above the previous and starting
	/// itemBottomCnt spacings below the origin. With spacing 150 and 3, index 0 sits at -450 and
	/// index 3 at 0.
	/// </summary>
	public void initLine(Transform[] p_rillPrefabs = null ,int p_rillSize = 30)
	{
		if(p_rillPrefabs != null)
			rillPreFabs = p_rillPrefabs;
		
		if(myTransform == null)
			myTransform = this.transform;

		rillObjs = new Transform[p_rillSize];

		for(int i = 0 ; i < rillObjs.Length ; i++)
		{
			insertRillObj(i , Random.Range(0 , rillPreFabs.Length));
		}

		moveHeaderIndex = 0;
	}
	
	/// <summary>
	/// An empty slot takes its position from its index; an occupied slot keeps the old object's
	/// position, and the old object is destroyed at frame end.
	/// </summary>
	public void insertRillObj(int p_index , int p_id)
	{
		Vector3 vt = Vector3.zero;

		if(rillObjs[p_index] == null)
		{
			vt = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
		}
		else
		{
			vt = rillObjs[p_index].localPosition;
			Destroy(rillObjs[p_index].gameObject);
		}

		rillObjs[p_index] = GameObject.Instantiate(rillPreFabs[p_id]) as Transform;
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name = p_index.ToString();
		
		rillObjs[p_index].localPosition = vt;
		rillObjs[p_index].localScale = Vector3.one;
	}

	/// <summary>
	/// Resets spinSpd to baseSpd, then adds p_increase once per frame for p_frame frames.
	/// </summary>
	IEnumerator increaseRollSpd(float p_increase , int p_frame)
	{
		spinSpd = baseSpd;
		int i = 0;
		while(i < p_frame)
		{
			yield return 0;
			spinSpd += p_increase;
			i++;
		}
	}

	/// <summary>
	/// Each frame moves the header down by spinSpd * deltaTime, moves the followers the same
	/// distance and burns spinTimer; it runs until stopped.
	/// </summary>
	IEnumerator moveHeaderSpin()
	{
		while(true)
		{
			spinTimer -= Time.deltaTime;
			
			float moveDis = spinSpd * Time.deltaTime;
			
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}

	/// <summary>
	/// Each frame shifts every other object by the distance the header moved since the previous
	/// frame, so tweening the header alone drags the whole strip.
	/// </summary>
	IEnumerator checkHeaderMoveDis()
	{
		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;

		while(true)
		{
			float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;

			moveRillObjs(headerMoveDis);

			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;

			yield return 0;
		}
	}
	
	void moveRillObjs(float moveDis)
	{
		for(int i = 0 ; i < rillObjs.Length ; i++)
		{
			// The header is skipped because its own mover has already moved it.
			if(i != moveHeaderIndex)
			{
				rillObjs[i].localPosition -= Vector3.up * moveDis;
			}
		}

		checkObjBottom();
	}

	/// <summary>
	/// Walks the ring once, in index order, starting from the lowest object. Any object below
	/// -rill_ItemYDis * itemBottomCnt is placed one spacing above its predecessor (index-1,
	/// wrapping). Starting at the lowest makes that predecessor the ring's top, and each later
	/// wrapped object lands above the one just moved, which keeps the strip contiguous.
	/// </summary>
	void checkObjBottom()
	{
		int tempIndex = findBottomIndex();
		
		for(int i = 0 ; i < rillObjs.Length ; i++)
		{
			if(rillObjs[tempIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
			{
				int preIndex = tempIndex - 1;
				
				if(preIndex < 0)
					preIndex = rillObjs.Length - 1;

				rillObjs[tempIndex].localPosition = Vector3.up * (rillObjs[preIndex].localPosition.y + rill_ItemYDis);
			}
			
			tempIndex++;

			if(tempIndex >= rillObjs.Length)
				tempIndex = 0;
		}
	}

	int findBottomIndex()
	{
		int t_reuslt = 0;

		for(int i = 1 ; i < rillObjs.Length ; i++)
		{
			// Strict comparison, so ties keep the lower index.
			if(rillObjs[t_reuslt].localPosition.y > rillObjs[i].localPosition.y)
			{
				t_reuslt = i;
			}
		}

		return t_reuslt;
	}

	/// <summary>
	/// Destroys every object, but rillObjs still holds the destroyed references.
	/// </summary>
	public void clearRill()
	{
		foreach(Transform rillObj in rillObjs)
		{
			Destroy(rillObj.gameObject);
		}
	}
}
