/*
 * Runs one slot reel: a ring of symbol objects stacked vertically under this transform, scrolled
 * downward and wrapped back to the top as they pass the bottom. spinLine starts a spin. A result
 * call (setResult or setFakeThrillResult) waits for the spin timer and any thrill delay, writes
 * the result symbols into the ring, tweens them to rest and then sets isRollEnd. Motion has two
 * exclusive modes: moveHeaderSpin drives the header object at spinSpd, while checkHeaderMoveDis
 * lets a tween move the header and drags every other object by the same per-frame distance. The
 * mark methods address the rows around moveHeaderIndex, so they line up with the result only after
 * a stop.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;


public class PirateRillLine : MonoBehaviour {

	
	/// <summary>
	/// These strings are passed to StartCoroutine and StopCoroutine by name, so they must match the
	/// coroutine method names; Unity's string StopCoroutine only stops runs that were started
	/// through the string overload.
	/// </summary>
	static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	static string INCREASE_SPD = "increaseRollSpd";
	 Transform myTransform;
	public int rillLineIndex;
	public float thrillTime;

	/// <summary>
	/// Per-row mark values from the result. Rows are addressed relative to moveHeaderIndex, and
	/// callers test a value as greater than 0, as equal to 1, or as a bit mask.
	/// </summary>
	byte[] objMark = new byte[3];
	
	/// <summary>
	/// Result symbols are 1-based prefab ids; insertCurrectSymbol subtracts one before indexing
	/// rillPreFabs.
	/// </summary>
	byte[] resultSymbols = new byte[3];
	byte[] fakeResultSymbols = new byte[3];
	public GameObject thrillBoxLine;
	
	/// <summary>
	/// Set to 0 by setResult and to 1 by setFakeThrillResult, and set to -1 once a stop sequence
	/// has begun. stopRill does nothing while it is -1, and spinLine does not reset it.
	/// </summary>
	int resultType;
	
	float stopDuration = 0.5f;
	float stopUpDuration = 0.1f;
	
	public bool isRollEnd=true;
	public float spinTime = 2.0f;
	public float spinDelayTime;
	public float spinTimer;
	public Transform[] rillMarkEffPre;
	public Transform[] rillPreFabs;
	/// <summary>
	/// Vertical spacing between neighbouring symbols. With the default 150 and itemBottomCnt 3,
	/// slot 0 starts at y -450, and any object below -450 is wrapped to the top.
	/// </summary>
	public float rill_ItemYDis=150;
	public int itemBottomCnt=3;

	public float baseSpd;
	public float spinSpd;
	public float spdIncrease = 50.0f;
	public int spdUpframe = 60;
	/// <summary>
	/// Ring of symbol objects. moveHeaderIndex picks the object whose motion all the others copy.
	/// </summary>
	Transform[] rillObjs;
	
	
	
	int moveHeaderIndex;
	
	/// <summary>
	/// Slots 0–3 hold the fake-thrill stop tweens and slots 4–5 hold the normal stop tweens, so
	/// stopRill can kill them.
	/// </summary>
	Tweener[] rillTweeners = new Tweener[10];
	
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		

	}
	/// <summary>
	/// Forces an early stop. Zeroing spinTimer and thrillTime lets the restarted
	/// HeaderMoveCheckRollTime pass its waits at once. StopAllCoroutines also ends moveHeaderSpin
	/// and any stop sequence already running, so the reel freezes until the new sequence takes
	/// over.
	/// </summary>
	public void stopRill()
	{
		if(resultType ==-1)
		{
			return;
		}
		spinTimer = 0.0f;
		thrillTime = 0.0f;
		StopAllCoroutines();
		for (int i=0; i<rillTweeners.Length; i++)
		{
			if(rillTweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			}
			rillTweeners[i] = null;
		}
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	/// <summary>
	/// Called while the reel spins; the stop sequence it starts holds until the spin timer runs
	/// out.
	/// </summary>
	public void setResult(byte[] p_result , byte[] p_objMark , float p_thrillTime)
	{
		resultType = 0;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	/// <summary>
	/// Plays a near-miss before the real result: the reel first stops on fakeResultSymbols, which
	/// always contain p_targetSymbol, then spins again and stops on p_result.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result , byte[] p_objMark , byte p_targetSymbol , float p_thrillTime)
	{
		resultType = 1;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		bool hasSymbol = false;
		
		for(int i=0; i < p_result.Length; i++)
		{
			if(p_result[i] == p_targetSymbol)
			{
				hasSymbol=true;
				break;
			}
		}
		// If the real result already holds the target, the fake stop shows it unchanged. Otherwise
		// each row gets a random id from 1 to rillPreFabs.Length (the int Random.Range excludes
		// its upper bound), and one random row is overwritten with the target.
		if(hasSymbol)
		{
			fakeResultSymbols = p_result;
		}
		else
		{
			for(int i=0; i < p_result.Length;i++)
			{
				fakeResultSymbols[i] = (byte) Random.Range(1, rillPreFabs.Length+1);
			}
			fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
		}
		
		StartCoroutine(setFakeThrillResultInterval());
	}
	/// <summary>
	/// Adds one to the shared EQRillManager counter for each result symbol equal to 14.
	/// </summary>
	void addEQSlotMoneyWheelCnt()
	{
		for(int i=0; i < resultSymbols.Length;i++)
		{
			if(resultSymbols[i] == 14)
			{
				EQRillManager.moneyWheelRillStopCnt++;
			}
		}
	}
	/// <summary>
	/// Uses the same waits as HeaderMoveCheckRollTime, then makes a slow 1.5 s dip onto the fake
	/// symbols, starts a 2 s return that is cut off after 1.7 s, re-spins briefly and makes the
	/// real stop.
	/// </summary>
	IEnumerator setFakeThrillResultInterval()
	{
		while(spinTimer > 0.0f)
		{
			yield return 0;
		}
		
		while(thrillTime > 1.30f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		if(thrillTime > 0.00f && thrillTime < 1.35f && thrillBoxLine)
		{
			thrillBoxLine.SetActive(true);
		}
		
		
		while(thrillTime > 0.00f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		resultType= -1;
		
		insertCurrectSymbol(fakeResultSymbols);
		
		startCheckHeaderDis();
		// The tween target is a third of a spacing below the origin (-50 with the default 150),
		// while checkHeaderMoveDis makes the other objects follow.
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/3.0f, 0 , 1.5f);
		yield return new WaitForSeconds(1.51f);
		
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0 , 2.0f);
		yield return new WaitForSeconds(1.7f);
		// The return tween is killed before it finishes, so the re-spin starts from wherever the
		// header is.
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		
		// Adds spdIncrease*10 per frame for spdUpframe/10 frames: with the defaults that is 500
		// for 6 frames. This gives the same +3000 top speed as spinInterval's 250 for 12 frames,
		// reached in half as many frames.
		StartCoroutine(increaseRollSpd(this.spdIncrease * 10.0f, spdUpframe / 10));
		startMoveHeaderSpin();
		
		// One second of free spin, then the real symbols are written ahead of the header.
		yield return new WaitForSeconds(1.0f);
		
		insertCurrectSymbol(resultSymbols);
		
		startCheckHeaderDis();
		
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/4.0f, 0 , 0.5f);
		yield return new WaitForSeconds(0.51f);
		
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0 , stopUpDuration);
		yield return new WaitForSeconds(stopUpDuration);
		
		
		yield return new WaitForSeconds(0.1f);
		if(thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		
		isRollEnd = true;
	}

	void insertCurrectSymbol(byte[] p_symbol)
		{
		// The new header is 10 steps past the lowest object, as mapped by makeArrIndex. With a
		// ring of 15 and default spacing that object sits about ten spacings above the lowest one,
		// and it travels down as the stop tween pulls the header to the origin.
		moveHeaderIndex=N_Utils.makeArrIndex(rillObjs.Length , (findBottomIndex()+10));
		
		// Row i goes to header - Length/2 + i. For three rows that is header-1, header and
		// header+1, the same mapping the mark methods use.
		for(int i=0; i<p_symbol.Length; i++)
		{
		// put
		insertRillObj(N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(p_symbol.Length/2)+i)) , p_symbol[i]-1);
		
		}
	}
	
	/// <summary>
	/// Normal stop. Waits for moveHeaderSpin to run spinTimer down to zero, then counts thrillTime
	/// down; the thrill box shows only if time remained at 1.30 s. With thrillTime 0 both thrill
	/// waits pass at once.
	/// </summary>
	IEnumerator HeaderMoveCheckRollTime()
			{
		
		while(spinTimer > 0.0f)
		{
			yield return 0;
		}
		
		while(thrillTime > 1.30f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		if(thrillTime > 0.00f && thrillTime < 1.35f && thrillBoxLine)
		{
			thrillBoxLine.SetActive(true);
		}
		
		
		while(thrillTime > 0.00f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
	
		
		// Marking the stop as begun makes later stopRill calls return.
		resultType= -1;
		
		insertCurrectSymbol(resultSymbols);
		
		startCheckHeaderDis();
		
		// Dips a third of a spacing past rest in 0.5 s, then returns to the origin in
		// stopUpDuration, giving a small bounce.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/3.0f, 0 , 0.5f);
		PirateManager.sndPlayer.playSound(17, 0.4f);
		yield return new WaitForSeconds(0.51f);
		
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0 , stopUpDuration);
		yield return new WaitForSeconds(stopUpDuration);
		
		
		yield return new WaitForSeconds(0.1f);
		if(thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		
		// PirateRillManager.checkRollEnd polls this flag on every line.
		isRollEnd = true;
	}
	/// <summary>
	/// Sends the row index to the result symbol of each marked row. It depends on moveHeaderIndex
	/// as set by the last stop.
	/// </summary>
	public void showMark()
	{
		
		for(int i=0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " +objMark[i]);
			if(objMark[i] > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+i))].SendMessage("showMark", i);
			}
		}
	}
	public void showBox()
	{
		for(int i=0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " +objMark[i]);
			if(objMark[i] > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+i))].SendMessage("showBox");
			}
		}
	}
	/// <summary>
	/// Only rows marked exactly 1 shoot, while showMark and showBox act on any positive mark.
	/// </summary>
	public void shotBullet()
	{
		
		for(int i=0; i < objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if(objMark[i] == 1)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+i))].SendMessage("shotBullet");
			}
		}
	}
	/// <summary>
	/// p_extra is a bit mask. With objMark 3 and p_extra 2, 3&amp;2 = 2, so the mark shows with
	/// value 2; with p_extra 4 nothing is sent.
	/// </summary>
	public void showMarkWithIndex(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndex mark " + objMark[p_index] +" markvalue "+ (objMark[p_index]&p_extra));
		
		if((objMark[p_index]&p_extra)>0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+p_index))].SendMessage("showMark", p_extra);
		}
	}
	
	public void showMarkWithIndexScaleUp(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] +" markvalue "+ (objMark[p_index]&p_extra));
		
		if((objMark[p_index]&p_extra)>0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+p_index))].SendMessage("showMarkScale", p_extra);
		}
	}
	public void showAllMoneyWheelMark()
	{
		for(int i=0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+i))].SendMessage("showMoneyWheelMark");
		}
	}
	public void showAllMoneyWheelActiveMark()
	{
		for(int i=0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+i))].SendMessage("showMoneyWheelActiveMark");
		}
	}
	public void showAllWildNumMark(bool p_isShot)
	{
		for(int i=0; i < objMark.Length; i++)
		{
			if(objMark[i] > 0)
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+i))].SendMessage("showWildNumMark" , p_isShot);
			}
		}
	}
	public void hideMark()
	{
		
		for(int i=0; i < objMark.Length; i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length , (moveHeaderIndex-(objMark.Length/2)+i))].SendMessage("hideMark");
		}
	}
	/// <summary>
	/// The timer includes spinDelayTime, yet moveHeaderSpin only counts it down after the delay and
	/// the 0.2 s wind-up, so a reel that starts later also spins longer. With the manager's
	/// settings, reel i begins its stop about 1.2 + 0.18*i s after the roll starts, provided its
	/// result has arrived.
	/// </summary>
	public void spinLine()
	{
		if(thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		spinSpd =0.0f;
		hideMark();
		isRollEnd = false;
		spinTimer = spinTime +spinDelayTime;
		StartCoroutine(spinInterval());
	}
	
	IEnumerator spinInterval()
	{
		
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		// Wind-up: the header is tweened a third of a spacing upward in 0.2 s, with the others
		// following, before free spinning begins.
		Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition+Vector3.up*rill_ItemYDis/3.0f, 0 , 0.2f);
		yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);
		StartCoroutine(increaseRollSpd(this.spdIncrease * 5.0f, spdUpframe/5));
		startMoveHeaderSpin();
	}
	
	/// <summary>
	/// Both motion coroutines move the non-header objects, so each start method stops both before
	/// starting its own; running both at once would move the ring twice per frame.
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
		Transform ins = (Transform)Instantiate(rillMarkEffPre[p_id]);
		
		return ins;
	}
	/// <summary>
	/// Builds a new ring of p_rillSize random symbols; passing null keeps the existing rillPreFabs.
	/// The ids here are 0-based prefab indexes, unlike result symbols.
	/// </summary>
	public void initLine(Transform[] p_rillPrefabs=null , int p_rillSize = 30)
	{
		if(p_rillPrefabs != null)
		{
			rillPreFabs =p_rillPrefabs;
		}
		if(myTransform==null)
		{
			myTransform= transform;
		}
		rillObjs = new Transform[p_rillSize];
		for(int i=0; i<rillObjs.Length; i++)
		{
			
			// put
			insertRillObj(i , Random.Range(0 , rillPreFabs.Length));
			
		}
		moveHeaderIndex=0;
	}
	
	/// <summary>
	/// An empty slot gets its home position, spacing*(index - itemBottomCnt). An occupied slot
	/// keeps its current position and its old object is destroyed, so symbols can be swapped
	/// mid-scroll without a jump.
	/// </summary>
	public void insertRillObj(int p_index , int p_id)
	{
		Vector3 p_pos = Vector3.zero;
		if(rillObjs[p_index] == null)
		{
			p_pos = Vector3.up*(rill_ItemYDis*p_index-rill_ItemYDis*itemBottomCnt);
		}
		else
		{
			p_pos = rillObjs[p_index].localPosition;
			Destroy(rillObjs[p_index].gameObject);
		}
		
		rillObjs[p_index] = (Transform)Instantiate(rillPreFabs[p_id]);
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name = p_index.ToString();
		rillObjs[p_index].localPosition = p_pos;
		rillObjs[p_index].localScale = Vector3.one;
	}

	
	/// <summary>
	/// Resets spinSpd to baseSpd, then adds p_increase once per frame for p_frame frames; after
	/// that the speed holds.
	/// </summary>
	IEnumerator increaseRollSpd(float p_increase, int p_frame)
	{
		spinSpd =baseSpd;
		int i=0;
		while(i<p_frame)
		{
			yield return 0;
			spinSpd += p_increase;
			i++;
		}
	}
	
	/// <summary>
	/// Free-spin mode: moves the header by spinSpd*deltaTime each frame and counts down spinTimer,
	/// which the stop sequences wait on. It runs until it is stopped by name.
	/// </summary>
	IEnumerator moveHeaderSpin()
		{
		while(true)
		{
			spinTimer -= Time.deltaTime;
			float moveDis = spinSpd*Time.deltaTime;
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up*moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Follow mode: a tween moves the header, and each frame the other objects copy the header's
	/// drop since the last frame. An upward header move gives a negative distance, which moves them
	/// up too.
	/// </summary>
	IEnumerator checkHeaderMoveDis()
			{
		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
		while(true)
		{
			float headerMoveDis = beforeHeaderY-rillObjs[moveHeaderIndex].localPosition.y;
			
			moveRillObjs(headerMoveDis);
			// remember
			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
			yield return 0;
		}
	}
	
	void moveRillObjs(float moveDis)
	{
		for(int i=0; i<rillObjs.Length; i++)
		{
			if(i!=moveHeaderIndex)
			{
				rillObjs[i].localPosition -= Vector3.up*moveDis;
				
			}
		}
		checkObjBottom();
	}
	
	/// <summary>
	/// Walks the ring once from the lowest object in index order, wrapping at the end. Any object
	/// below -spacing*itemBottomCnt is placed one spacing above the object before it in the ring,
	/// so a run of objects past the bottom is restacked each above the previous one. Example with
	/// 15 slots: if slot 0 drops below -450, it moves to slot 14's y plus 150.
	/// </summary>
	void checkObjBottom()
	{
		int checkIndex = findBottomIndex();
		
		for(int i=0; i<rillObjs.Length; i++)
		{
			
			if(rillObjs[checkIndex].localPosition.y<-rill_ItemYDis*itemBottomCnt)
			{// out of screen
				int ddd = checkIndex-1;
				if(ddd<0)
				{
					ddd = rillObjs.Length-1;
				}
				rillObjs[checkIndex].localPosition = Vector3.up*(rillObjs[ddd].localPosition.y+rill_ItemYDis);
			}
			
			checkIndex++;
			
			if(checkIndex>=rillObjs.Length)
			{
				checkIndex=0;
			}
			
		}
	}
	/// <summary>
	/// Returns the index of the lowest object; on a tie the lower index wins.
	/// </summary>
	int findBottomIndex()
	{
		int checkIndex = 0;
		for(int i=1; i<rillObjs.Length;i++)
		{
			if(rillObjs[checkIndex].localPosition.y>rillObjs[i].localPosition.y)
			{
				checkIndex =i ;
			}
		}
		return checkIndex;
	}
	/// <summary>
	/// Destroys the objects but leaves the array holding them; initLine builds a fresh array.
	/// </summary>
	public void clearRill()
	{
		foreach (Transform obj in rillObjs)
		{
			Destroy(obj.gameObject);
		}
	}
}
