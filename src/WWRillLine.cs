/*
 * Runs one vertical reel of a slot-style machine. initLine fills a ring of rillObjs from the
 * prefabs, spaced rill_ItemYDis apart. After spinLine, one header item (moveHeaderIndex) is moved,
 * either by moveHeaderSpin or by tweens that checkHeaderMoveDis follows, and every other item
 * copies its displacement while checkObjBottom wraps items that fall below the window back to the
 * top. setResult or setFakeThrillResult stores the outcome and starts a stop coroutine that waits
 * for spinTimer and thrillTime to run out, writes the symbols around the header and bounces it to
 * rest. When it ends, it sets isRollEnd and adds bullet symbols to the shared static
 * WWRillManager.bulletRillStopCnt.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;

public class WWRillLine : MonoBehaviour {
	private Transform	myTransform;
	public int		rillLineIndex;
	public float	thrillTime;
	/// <summary>
	/// Set to 0 by setResult and to 1 by setFakeThrillResult, and set to -1 once a stop sequence
	/// starts writing symbols, which makes stopRill return early.
	/// </summary>
	private int		resultType;
	private bool	disableBoxLine;
	public GameObject thrillBoxLine;
	public float	spinDelayTime;
	/// <summary>
	/// Set by spinLine and lowered only while moveHeaderSpin runs; both stop coroutines wait until
	/// it reaches zero or below.
	/// </summary>
	public float	spinTimer;
	public Transform[]	rillMarkEffPre;
	public Transform[]	rillPreFabs;

	public float	baseSpd;
	
	private Transform[] rillObjs;
	/// <summary>
	/// Index of the item that is moved directly; symbols and marks are placed relative to it.
	/// </summary>
	private int		moveHeaderIndex;
	private byte[]	objMark = new byte[3];
	private byte[]	resultSymbols = new byte[3];
	private byte[]	fakeResultSymbols = new byte[3];
	/// <summary>
	/// Slots 0 to 3 are used by the fake-thrill stop and slots 4 and 5 by the normal stop, so
	/// stopRill can destroy whichever is live.
	/// </summary>
	private Tweener[] rillTweeners = new Tweener[10];
	
	private float 	stopDuration	= 0.5f;
	private float 	stopUpDuration	= 0.1f;
	
	public bool		isRollEnd = true;
	public float	spinSpd;
	public float 	spinTime = 2f;
	public float	rill_ItemYDis = 150;
	public int	itemBottomCnt = 3;
	public float	spdIncrease = 50f;
	public int	spdUpframe = 60;
	
	private Vector3	v3ObjPos = new Vector3(0,0,0);
	
	private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	private static string INCREASE_SPD = "increaseRollSpd";
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Cuts the spin and thrill short. Zeroing both timers lets the restarted
	/// HeaderMoveCheckRollTime skip its waits. StopAllCoroutines also halts the spin mover and any
	/// stop sequence already waiting, so only one sequence runs.
	/// </summary>
	public void stopRill(){
		if(resultType == -1)
			return;
		spinTimer = 0;
		thrillTime = 0;
		StopAllCoroutines();
		
		for(int i=0; i<rillTweeners.Length; i++){
			if(rillTweeners[i] != null){
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			}
			rillTweeners[i] = null;
		}
		
		StartCoroutine(HeaderMoveCheckRollTime());	
	}

	public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, bool disableBoxLine = false){
		resultType = 0;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		this.disableBoxLine = disableBoxLine;

		StartCoroutine(HeaderMoveCheckRollTime());	
	}

	/// <summary>
	/// Symbols are 1-based because insertCurrectSymbol subtracts 1. Random.Range with int bounds
	/// excludes the upper one, so fake symbols fall in 1..rillPreFabs.Length. The target symbol is
	/// then forced into one random cell so it is seen during the fake stop.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime, bool disableBoxLine = false){
		resultType = 1;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		bool isExistTargetSymbol = false;
		this.disableBoxLine = disableBoxLine;
		
		for(int i=0; i<p_result.Length; i++){
			if(p_result[i] == p_targetSymbol){
				isExistTargetSymbol = true;
				break;
			}
		}
		
		if(isExistTargetSymbol){
			fakeResultSymbols = p_result;
		} else {
			for(int i=0; i<p_result.Length; i++){
				fakeResultSymbols[i] = (byte)UnityEngine.Random.Range(1, rillPreFabs.Length+1);
			}
			fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
		}
		
		StartCoroutine(setFakeThrillResultInterval());
	}
	
	/// <summary>
	/// The reel first stops on the fake column and creeps down a third of a spacing. It then drifts
	/// back and re-spins. After 1 s it stops on the real result with a shorter quarter-spacing dip.
	/// </summary>
	IEnumerator setFakeThrillResultInterval(){
		while(spinTimer > 0){
			yield return 0;
		}

		while(thrillTime > 1.3f){
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		// The box line appears only if thrillTime is still positive after the first loop, that is,
		// when the thrill time passed in was above zero.
		if(thrillTime > 0 && thrillTime < 1.35f && thrillBoxLine && !disableBoxLine){
			thrillBoxLine.SetActive(true);	
		}
		
		while(thrillTime > 0){
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		resultType = -1;
		insertCurrectSymbol(fakeResultSymbols);
		startCheckHeaderDis();
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/3, 0, 1.5f, EaseType.Linear, null);
		
		yield return new WaitForSeconds(1.5f+0.01f);
		// The return tween is given 2 s but destroyed after 1.7 s, so the header does not fully
		// reach zero before the re-spin.
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, 2, EaseType.Linear, null);
	
		yield return new WaitForSeconds(1.7f);
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		
		// With spdIncrease 50 and spdUpframe 60, this adds 500 per frame for 6 frames, ending at
		// baseSpd+3000. That is the same top speed as spinInterval reaches with 250 for 12 frames,
		// only faster.
		StartCoroutine(increaseRollSpd(spdIncrease*10, spdUpframe/10));
		startMoveHeaderSpin();
		
		yield return new WaitForSeconds(1);		
		insertCurrectSymbol(resultSymbols);
		
		startCheckHeaderDis();
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/4, 0, 0.5f, EaseType.Linear, null);
		yield return new WaitForSeconds(0.5f+0.01f);
		
		WWManager.sndPlayer.playOneSound((int)WWSoundIndex.R3);
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear, null);
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		
		if(thrillBoxLine){
			thrillBoxLine.SetActive(false);
		}

		isRollEnd = true;
		
		activeCurRevolver();	
	}
	
	/// <summary>
	/// The header is placed 10 slots past the current lowest item, so the inserted symbols are
	/// written above the visible window. For 3 symbols, p_symbol.Length/2 is 1, so they go to
	/// header-1, header and header+1, with the middle one on the header.
	/// </summary>
	void insertCurrectSymbol(byte[] p_symbol){
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex()+10);
		for(int i=0; i<p_symbol.Length; i++){
			Debug.Log(" insert Current Symbol : " + i + " " + (p_symbol[i]-1));
			insertRillObj(N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-p_symbol.Length/2+i), p_symbol[i]-1);
		}
	}

	IEnumerator HeaderMoveCheckRollTime()
	{
	    while(spinTimer > 0){
			yield return 0;
		}
		while(thrillTime > 1.3f){
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		if(thrillTime > 0 && thrillTime < 1.35f && thrillBoxLine && !disableBoxLine){
			thrillBoxLine.SetActive(true);	
		}
		while(thrillTime > 0){
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		resultType = -1;
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		// The wait of stopDuration+0.01, 0.51 s by default, lets this 0.5 s dip finish before the
		// bounce back starts.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/3, 0, 0.5f, EaseType.Linear, null);

		yield return new WaitForSeconds(stopDuration+0.01f);
		
		WWManager.sndPlayer.playOneSound((int)WWSoundIndex.R3);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear, null);
		yield return new WaitForSeconds(stopUpDuration);
		
		yield return new WaitForSeconds(0.1f);
		if(thrillBoxLine){
			thrillBoxLine.SetActive(false);
		}

		isRollEnd = true;
		
		activeCurRevolver();
	}
	
	void activeCurRevolver(){
		int l_oldCnt = WWRillManager.bulletRillStopCnt;
		addWWSlotBulletCnt();
		
		if(rillLineIndex == 4 && WWRillManager.bulletRillStopCnt < 2){
			myTransform.parent.parent.SendMessage("hideAllMark");
		}
		else if(WWRillManager.bulletRillStopCnt >= 1 && rillLineIndex == 0){
			WWManager.sndPlayer.playSound((int)WWSoundType.NORMAL);
			showAllBulletMark();

		}
	}

	/// <summary>
	/// Symbol value 10 is counted as a bullet. The counter is static and shared by every reel, and
	/// it is not reset here.
	/// </summary>
	void addWWSlotBulletCnt(){
		for(int i=0; i<resultSymbols.Length;i++){
			if(resultSymbols[i] == 10){
				WWRillManager.bulletRillStopCnt++;
			}
		}
	}

	/// <summary>
	/// Each cell shows at most one mark, in the order jackpot, normal, bullet. The return value is
	/// the OR of the mark flags, and a normal mark on symbol 8 or 9 also sets all low 8 bits.
	/// </summary>
	public int showMark(){
		int returnResult = 0;
		
		for(int i=0;i<objMark.Length;i++){
			Debug.Log("showMark objMark = " + objMark[i]);
			 
			if( (objMark[i] & (int)WWM_RILLMARK.JACKPOT) > 0){
				returnResult |= (int)WWM_RILLMARK.JACKPOT;
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showJackPotMark", i);
			}
			else if((objMark[i] & (int)WWM_RILLMARK.NORMAL) > 0){
				returnResult |= (int)WWM_RILLMARK.NORMAL;
				if(resultSymbols[i] == 8 || resultSymbols[i] ==9){
					returnResult |= 0xff;
				}
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showMark", i);
			}
			else if((objMark[i] & (int)WWM_RILLMARK.BULLET) > 0){
				returnResult |= (int)WWM_RILLMARK.BULLET;
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showBulletMark", i);
			}
		}
		return returnResult;
	}
	
	public void showAllBulletMark(){
		for(int i=0;i<objMark.Length;i++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showBulletMark", i);
		}
	}
	
	public IEnumerator showAllBulletAni() {
		// WWSymbolBullet 로드 딜레이 해결하기 위해 마지막 타일에서 기다림
		int last = -1;
		for(int i=0;i<objMark.Length;i++){
			if( (objMark[i] & (int)WWM_RILLMARK.BULLET) > 0){
				last = i;
			}
		}
		Debug.Log("showAllBulletAni last = " + last);
		// With no bullet cell, last stays -1 and the coroutine ends at once. Otherwise only the
		// last reload is awaited, and the earlier ones run alongside it.
		if (last >= 0) {
			
			WWObjManager om = GameObject.FindObjectOfType<WWObjManager>();
			for(int i=0;i<objMark.Length;i++){
				if( (objMark[i] & (int)WWM_RILLMARK.BULLET) > 0){
					rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showBulletMark", i);
					if (last == i) {
						yield return StartCoroutine(om.Reload(rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)]));
					} else {
						StartCoroutine(om.Reload(rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)]));
					}
				}
			}
				
		}
	}
	
	public void showMarkWithIndex(int p_index, int p_extra){
		Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
		// p_extra is a bit mask tested against the cell's mark byte and is also passed on to the
		// item as the message argument.
		if((objMark[p_index] & p_extra) > 0){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+p_index)].SendMessage("showMark", p_extra);
		}
	}

	public void showMarkWithIndexScaleUp(int p_index, int p_extra){
		Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
		if((objMark[p_index] & p_extra) > 0){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+p_index)].SendMessage("showMarkScale", p_extra);
		}
	}
	
	public bool showAllWildNumMark(){
		
		bool isWildResult = false;
		for(int i=0;i<objMark.Length;i++){
			if((objMark[i] & (int)WWM_RILLMARK.WILD_NUMBER) > 0){
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showWildNumMark", i);
				isWildResult = true;
			}
		}
		return isWildResult;
	}
	
	public void showAllJackPotMark(){
		for(int i=0;i<objMark.Length;i++){
			if((objMark[i] & (int)WWM_RILLMARK.JACKPOT) > 0){
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showJackPotMarkLoop", i);
			}
		}
	}
	
	public void hideMark(){
		int returnResult = 0;
		
		for(int i=0;i<objMark.Length;i++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("hideMark");
		}
	}
	
	public void spinLine(){
		if(thrillBoxLine){
			thrillBoxLine.SetActive(false);	
		}
		spinSpd = 0;
		hideMark();
		
		isRollEnd = false;
		// Including spinDelayTime keeps the stop coroutines waiting through the start delay as
		// well as the spin itself.
		spinTimer = spinTime + spinDelayTime;
		
		StartCoroutine(spinInterval());
	}
	
	IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(spinDelayTime);

		// Following the header before the lift keeps the other items moving with it during the 0.2
		// s upward nudge.
		startCheckHeaderDis();
		if(rillObjs[moveHeaderIndex] != null){
			Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], 
				rillObjs[moveHeaderIndex].localPosition+Vector3.up*rill_ItemYDis/3, 0, 0.2f, EaseType.Linear, null);
			yield return new WaitForSeconds(0.2f);
			HotweenAnimation.DestoryAnimation(tTweener);
		}
		
		StartCoroutine(increaseRollSpd(spdIncrease*5, spdUpframe/5));
		startMoveHeaderSpin();
	}
	

	/// <summary>
	/// The spin mover and the header follower each call moveRillObjs, so each starter stops both
	/// before starting one. Running both would move the ring twice per frame. StopCoroutine by name
	/// only affects coroutines started by name, as here.
	/// </summary>
	public void startMoveHeaderSpin(){
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StopCoroutine(MOVE_HEADER_SPIN);
		StartCoroutine(MOVE_HEADER_SPIN);
	}
	
	public void startCheckHeaderDis(){
		StopCoroutine(MOVE_HEADER_SPIN);
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StartCoroutine(CHECK_HEADER_MOVEDIS);
	}
	
	public Transform makeRillMarkEff(int p_id){
		if(rillMarkEffPre[p_id] == null){
			return null;
		}
		
		Transform targetEff = GameObject.Instantiate(rillMarkEffPre[p_id]) as Transform;
		return targetEff;
	}


	public void initLine(int idx, Transform[] p_rillPrefabs = null, int p_rillSize = 30){
		if(p_rillPrefabs != null){
			rillPreFabs = p_rillPrefabs;	
		}
		
		if(myTransform == null)
			myTransform = this.transform;
		
		rillObjs = new Transform[p_rillSize];
		int randomInt;
		for(int i=0; i<rillObjs.Length; i++){
			randomInt = UnityEngine.Random.Range(0, rillPreFabs.Length);
			if((idx != 0 && idx != 4 ) && randomInt == (int)WWDEVIL.BULLET){
				i --;
				continue;
			}
			if((idx != 1 && idx != 3) && randomInt == (int)WWDEVIL.JOKER){
				i --;
				continue;
			}
			if((idx != 1 && idx != 2 && idx != 3) && randomInt >= (int)WWDEVIL.DEVIL){
				i --;
				continue;
			}

			// A devil draw places its three parts in consecutive slots only when at least 3 slots
			// remain; otherwise it falls through to the second draw.
			if(randomInt >= (int)WWDEVIL.DEVIL && (rillObjs.Length-i) >= 3){
				insertRillObj(i++, (int)WWDEVIL.DEVIL2_0);
				insertRillObj(i++, (int)WWDEVIL.DEVIL2_1);
				insertRillObj(i, (int)WWDEVIL.DEVIL2_2);
				continue;
			}
				
			randomInt = UnityEngine.Random.Range(0,11);
			insertRillObj(i, randomInt);
		}
		moveHeaderIndex = 0;
	}
	
	/// <summary>
	/// A new slot is placed at (p_index - itemBottomCnt) spacings. With spacing 150 and
	/// itemBottomCnt 3, index 0 sits at -450 and index 3 at 0. A replaced slot keeps the old item's
	/// position. Ids at or above the prefab count create nothing.
	/// </summary>
	public void insertRillObj(int p_index, int p_id){
		
		Vector3 posV = Vector3.zero;
		if(rillObjs[p_index] == null){
			posV = Vector3.up*(rill_ItemYDis*p_index-rill_ItemYDis*itemBottomCnt);
		}else{
			posV = rillObjs[p_index].localPosition;
			UnityEngine.GameObject.Destroy (rillObjs[p_index].gameObject);
		}
		
		Debug.Log("insertRillObj id " + p_index + " " + p_id);
		if(p_id < rillPreFabs.Length){
			rillObjs[p_index] = GameObject.Instantiate(rillPreFabs[p_id]) as Transform;
			rillObjs[p_index].parent = myTransform;
			rillObjs[p_index].name = p_index.ToString ();
			rillObjs[p_index].localPosition = posV;
			rillObjs[p_index].localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Speed restarts from baseSpd and climbs by p_increase after each frame for p_frame frames,
	/// then stays at the final value.
	/// </summary>
	IEnumerator increaseRollSpd(float p_increase, int p_frame){
		spinSpd = baseSpd;
		for(int i=0; i<p_frame; i++){
			yield return 0;
			spinSpd += p_increase;
		}
	}
		
	/// <summary>
	/// spinSpd is in local units per second. The header is moved here and the rest by the same
	/// distance.
	/// </summary>
	IEnumerator moveHeaderSpin(){
		while(true){
			spinTimer -= Time.deltaTime;
			float moveDis = spinSpd * Time.deltaTime;
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up*moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Tracks the header's per-frame change in y, made by tweens, and applies it to the other
	/// items. The first frame's change is zero.
	/// </summary>
	IEnumerator checkHeaderMoveDis(){
		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
		while(true){
			float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
			moveRillObjs(headerMoveDis);
			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
			yield return 0;
		}
	}
		
	void moveRillObjs(float moveDis){
		for(int i=0; i<rillObjs.Length; i++){
			if(i!= moveHeaderIndex)
				rillObjs[i].localPosition -= Vector3.up*moveDis;
		}
		checkObjBottom();
	}
	
	/// <summary>
	/// Walks once around the ring from the lowest item. Any item below -spacing*itemBottomCnt (-450
	/// with 150 and 3) is placed one spacing above the item before it in the array, so order is
	/// kept. The item before index 0 is the last one.
	/// </summary>
	void checkObjBottom(){
		int bottomIndex = findBottomIndex();
		for(int i=0; i<rillObjs.Length; i++){
			if(bottomIndex < rillObjs.Length){
				if(rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis*itemBottomCnt){
					int tempNum = bottomIndex-1;
					if(tempNum < 0)
						tempNum = rillObjs.Length-1;
					rillObjs[bottomIndex].localPosition = Vector3.up*(rillObjs[tempNum].localPosition.y+rill_ItemYDis);
				}
			}			
			bottomIndex ++;
			if(bottomIndex >= rillObjs.Length)
				bottomIndex = 0;
		}
	}
	
	/// <summary>
	/// Linear scan for the smallest local y. On ties the lower index wins.
	/// </summary>
	int findBottomIndex(){
		int retIndex = 0;
		for(int i=1; i<rillObjs.Length; i++){
			if(rillObjs[retIndex].localPosition.y > rillObjs[i].localPosition.y){
				retIndex = i;
			}
		}
		return retIndex;
	}
	
	public void clearRill(){
		foreach(Transform wr in rillObjs){
			if(wr != null)
				UnityEngine.GameObject.Destroy(wr.gameObject);
		}
	}

	/// <summary>
	/// 85 line. 두줄 이상일시 line36 의 크기 변경되서 재 배치.
	/// </summary>
	public void CheckRillObj(){
		
		v3ObjPos.x = 0;
		v3ObjPos.y = 0;
		v3ObjPos.z = 0;
		int count = 3;
		// For 30 items at spacing 150, the first 27 items from line36_Idx go to (j-1) spacings,
		// -150 up to 3750. The last three go to -450, -600 and -750.
		int line36_Idx = moveHeaderIndex - objMark.Length / 2; // line36 index 찾기
		
		for(int j=0 ; j<rillObjs.Length ; j++){
			if(j < rillObjs.Length - count){ // line36 이하
				v3ObjPos.y = rill_ItemYDis * (j - 1);
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, line36_Idx + j)].localPosition = v3ObjPos;
			}
			else{ // line36 보다 큰거
				v3ObjPos.y = -(rill_ItemYDis * count);
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, line36_Idx + j)].localPosition = v3ObjPos;
				count++;
			}
		}
	}
}
