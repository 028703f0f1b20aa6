/*
 * Drives one vertical reel of a slot machine: a ring of symbol objects spaced rill_ItemYDis apart
 * scrolls downward, and any object falling past the bottom limit is moved above the topmost one
 * and given a new random symbol. spinLine starts the spin, and setResult or setFakeThrillResult
 * then queue a coroutine that waits for spinTimer and thrillTime to run out, writes the result
 * symbols around moveHeaderIndex and eases that header object into place. Movement has two modes,
 * each started only after both are stopped: moveHeaderSpin pushes the header at spinSpd, while
 * checkHeaderMoveDis lets tweens move the header and copies its per-frame displacement to every
 * other object. After a stop, the show and hide methods reach the visible rows through the same
 * header-centred index mapping.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PandaSlotRillLine : MonoBehaviour
{
	//릴 관리 스크립트.
	Transform myTransform;
	public int rillLineIndex;
	public float thrillTime;
	/// <summary>
	/// Per-row tension bit flags, tested with a bitwise AND in showAllTensionMark; it must have at
	/// least objMark.Length entries.
	/// </summary>
	private byte [] tensionMark = new byte[4];
	/// <summary>
	/// Per-row mark flags; showMarkWithIndex and showMarkWithIndexScaleUp test them as bit masks,
	/// and the other mark methods act on rows whose value is nonzero.
	/// </summary>
	public byte [] objMark = new byte[4]; //현재 릴 카운트
	public byte [] resultSymbols = new byte[3];
	private byte[] fakeResultSymbols = new byte[4];
	
	/// <summary>
	/// While this is -1, stopRill does nothing; the stop coroutines set it back to -1 just before
	/// writing the symbols.
	/// </summary>
	private int resultType = -1; //-1은 스톱전문 , 0은 일반 판결 . 1은 페이크가 있음.
	/// <summary>
	/// Slots 0 to 3 hold the fake-result tweens and slots 4 to 5 the normal and wild stop tweens;
	/// stopRill destroys every slot.
	/// </summary>
	private Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];
	private float stopDuration =0.5f;
	private float stopUpDuration =0.14f;
	private byte reelStopType=0;
	private byte lineTensionMark;
	/// <summary>
	/// Cleared by spinLine and set again only at the end of a stop sequence.
	/// </summary>
	public bool isRollEnd = true;
	public float speedValue=0.4f;
	public bool [] isThrillActive = new bool[3];
	public float spinTime =2; //스핀 시간.
	public float rill_ItemYDis =150;//아이템간의 y 간격.
	/// <summary>
	/// An object whose y drops below -rill_ItemYDis * itemBottomCnt (-450 with the defaults) is
	/// recycled to the top; initLine also offsets the starting positions by this many items.
	/// </summary>
	public int itemBottomCnt = 3; //포지션 체크 위치. 
	public float spdIncrease = 50; //날라가는 속도 증가폭.
	public int spdUpframe =60; //내려가기 전에 증가되는 프레임.
	public float baseSpd; //릴의 기본움직임 속도.
	Transform [] rillObjs;
	public PandaSlotRillManager rillManager;
	public GameObject thrillBoxLine;
	public bool isThrillBoxShow;
	private bool isTensionSndPlay=false;
	public byte minSymbolLinCnt=3; //심볼이 연달아 나오는 최저 갯수
	public byte maxSymbolLinCnt=7; //심볼이 연달아 나오는 최대 갯수
	/// <summary>
	/// Coroutine names for the string-based StartCoroutine and StopCoroutine calls; they must match
	/// the method names exactly, or the stops have no effect.
	/// </summary>
	static string CHECK_HEADER_MOVEDIS ="checkHeaderMoveDis"; //className + function
	static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	static string INCREASE_SPD ="increaseRollSpd";
	/// <summary>
	/// Index in rillObjs of the object that tweens and the spin loop move directly; the result rows
	/// sit around it.
	/// </summary>
	int moveHeaderIndex=0; //헤더에 있는 심볼의 인덱스
	
	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Cuts the remaining spin and tension time to zero and restarts the stop coroutine, so the
	/// reel lands on resultSymbols at once. StopAllCoroutines also ends a pending fake sequence, so
	/// a forced stop during a fake shows the real result and skips the decoy.
	/// </summary>
	public void stopRill(){
		// Covers both the case where no result is set yet and a stop that is already writing its
		// symbols.
		if(resultType==-1){
			return;
		}
		spinTimer =0;
		thrillTime =0.0f;
		StopAllCoroutines();
		for(int i=0; i<rillTweeners.Length;i++){
			if(rillTweeners[i]!=null){
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);	
			}
			rillTweeners[i] =null;
		}
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	
	public void setResult(byte[] p_result,byte[] p_objMark,float p_thrillTime,byte[] p_tensionMark,byte p_lineTensionMark){
		reelStopType=0; //기본값
		// Later matches override earlier ones: {12, 3, 10} leaves reelStopType at 2.
		foreach(byte item in p_result){
			if(item==12){
				reelStopType=1;
			}else if(item==10){
				reelStopType=2;
			}
		}
		lineTensionMark = p_lineTensionMark;
		resultType=0;
		objMark = p_objMark;
		tensionMark = p_tensionMark;
		resultSymbols=p_result;
		thrillTime =p_thrillTime;
		Debug.Log("rillIndex "+rillLineIndex+"thrillTime "+thrillTime); 
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	
	/// <summary>
	/// Marks a fake stop: the reel first lands on a set of symbols containing p_targetSymbol, then
	/// spins again and lands on p_result.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result,byte[] p_objMark, byte p_targetSymbol,float p_thrillTime){
		resultType = 1;
		objMark = p_objMark;
		resultSymbols=p_result;
		thrillTime =p_thrillTime;
		
		bool hasTargetSymbol=false;
		for(int i=0;i<p_result.Length;i++){ //발견 가능한지 체크
			if(p_result[i] == p_targetSymbol){
				hasTargetSymbol=true;
				break;
			}
		}
		
		if(hasTargetSymbol){
			fakeResultSymbols = p_result;
		}else{ //페이크에 넣을 최후의 수단.
			// Filler symbols are 1 to 9, because the integer Random.Range excludes its upper
			// bound.
			fakeResultSymbols = new byte[p_result.Length];
			for(int i=0;i<p_result.Length;i++){
				fakeResultSymbols[i] = (byte)Random.Range(1,10);
			}
			// Random.Range(int,int) never returns its upper bound, so the last slot is never
			// chosen. With 3 entries the target goes into index 0 or 1.
			fakeResultSymbols[Random.Range(0,fakeResultSymbols.Length-1)]=p_targetSymbol;
		}
		
		StartCoroutine(setFakeThrillResultInterval());
	}
	
	IEnumerator setFakeThrillResultInterval(){
		// Waits until moveHeaderSpin has counted spinTimer down, then counts thrillTime down to
		// 1.2 s, then runs the tension cue until it reaches zero.
		while(spinTimer >0){yield return 0;}
		while(thrillTime >1.2f){ //1.2초전 부터 떨림
			thrillTime -=Time.deltaTime;
			yield return 0;
		}
		while(thrillTime >0){ //1.2초전 부터 떨림
			// The flag is cleared only in spinLine, so the sound and the box appear at most once
			// per spin.
			if(!isTensionSndPlay){
				isTensionSndPlay =true;
				if(isThrillBoxShow){
					PandaSlotManager.sndPlayer.playSound(6);
					thrillBoxLine.SetActive(true);
				}
			}
			thrillTime -=Time.deltaTime;
			yield return 0;
		}
		Debug.Log("setFakeThrillResultInterval 1");
		// With resultType at -1, stopRill ignores calls for the rest of this sequence; the decoy
		// symbols are written first.
		resultType =-1; //페이크는 이렇게 해야함.
		insertCurrectSymbol(fakeResultSymbols);
		
		startCheckHeaderDis();
		
		// Eases the header a third of an item below zero (50 with spacing 150), then back, so the
		// decoy set seems to almost stop.
		rillTweeners[0] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down * rill_ItemYDis/3,0,1.5f,EaseType.Linear);
		yield return new WaitForSeconds(1.5f+0.01f);
		rillTweeners[1] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,2,EaseType.Linear);
		yield return new WaitForSeconds(1.5f+0.2f);
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		
		Debug.Log("setFakeThrillResultInterval 2");
		
		// Adds spdIncrease*2 per frame for spdUpframe/2 frames, 100 per frame for 30 frames with
		// the defaults, so spinSpd ends at baseSpd + 3000.
		StartCoroutine(increaseRollSpd(spdIncrease*2,spdUpframe/2)); //날라가기 전 프레임 증가. 
		startMoveHeaderSpin(); //여기서 위로 나름,. 즉, 레벨 2까지 나르고 다시 붙는 식.
		yield return new WaitForSeconds(1f);
		// After a second of spinning, the real result is written and the header is eased a quarter
		// item down (37.5) before it settles at zero.
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down * rill_ItemYDis/4,0,0.5f,EaseType.Linear);
		yield return new WaitForSeconds(0.1f);
		PandaSlotManager.sndPlayer.playSound(1);
		yield return new WaitForSeconds(0.41f);
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,stopUpDuration,EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration);
		
		Debug.Log("setFakeThrillResultInterval 3");
		yield return new WaitForSeconds(0.1f);
		if(thrillBoxLine){
			thrillBoxLine.SetActive(false);
		}
		
		isRollEnd =true;
		
		isThrillBoxShow =false;
	}
	
	public void showThrillBox(){
		if(thrillBoxLine.activeSelf){
			return;	
		}
		thrillBoxLine.SetActive(true);
	}
	/// <summary>
	/// Picks a new header from findBottomIndex()+10 through N_Utils.makeArrIndex and writes the
	/// symbols centred on it: for three symbols, entries 0, 1 and 2 go to header-1, header and
	/// header+1. Result values are one-based, so a result byte of 5 sets sprite 4.
	/// </summary>
	private void insertCurrectSymbol(byte[] p_symbol){
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length,findBottomIndex()+10); //맨 위.
		
		for(int i=0;i< p_symbol.Length; i++){
			PandaSlotSymbol _curSymbol =  insertRillObj(N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - p_symbol.Length/2 +i ),p_symbol[i]-1,i).GetComponent<PandaSlotSymbol>();
		}	
	}
	
	/**
	 * 여기가 최종 결과이므로, 리일을 멈추게 해야함.
	 * 
	 */
	IEnumerator HeaderMoveCheckRollTime(){
	 	// Runs after setResult or stopRill. Once spinTimer is spent, it counts thrillTime down
	 	// and, for the last 1.5 s, shows the tension marks, sound 6 and the thrill box when
	 	// isThrillBoxShow is set; it then writes resultSymbols and switches to header-following
	 	// mode for the landing.
	 	while(spinTimer >0){yield return 0;}
		while(thrillTime >1.5f){ //1.2초전 부터 떨림
			thrillTime -=Time.deltaTime;
			yield return 0;
		}
		while(thrillTime >0 ){ //1.2초전 부터 떨림
			if(!isTensionSndPlay){
				isTensionSndPlay =true;
				if(isThrillBoxShow){
					checkTentionObj();
					PandaSlotManager.sndPlayer.playSound(6);
					thrillBoxLine.SetActive(true);
				}
			}
			thrillTime -=Time.deltaTime;
			yield return 0;
		}
		resultType =-1;
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		// Landing bounce with spacing 150: the header goes to 25 below zero, 12.5 above, 6.25
		// below, then zero, while checkHeaderMoveDis carries the other objects along.
		rillTweeners[4] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down * rill_ItemYDis/6,0,0.5f,EaseType.Linear);
		yield return new WaitForSeconds(0.51f);
		PandaSlotManager.sndPlayer.playSound(1);
		if(thrillBoxLine){
			thrillBoxLine.SetActive(false);
		}
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.up * rill_ItemYDis/12,0,0.2f,EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration+0.01f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down * rill_ItemYDis/(12*2),0,0.2f,EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration+0.01f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,stopUpDuration,EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration+0.01f);
		yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForSeconds(0.10f);
		yield return new WaitForSeconds(0.16f);
		// Sends the header to zero again as a final settle before isRollEnd is set.
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,stopUpDuration,EaseType.Linear); //룰렛이 멈췄슈
		yield return new WaitForSeconds(stopUpDuration);
		
		yield return new WaitForSeconds(0.1f);
		isRollEnd = true;
		isThrillBoxShow =false;
	}
	
	/**긴장감이 있으면 트럼을 체크함**/
	private void checkTentionObj(){
		Debug.LogWarning("checkTentionObj -> lineTensionMark : "+lineTensionMark+" / rillLineIndex : "+rillLineIndex);
		// Zero means no tension on this line; otherwise the manager is asked to mark this line's
		// rows with the given flags.
		if(lineTensionMark > 0){
			rillManager.showAllTensionMarkToLine(rillLineIndex,lineTensionMark);
		}
	}
	
	/// <summary>
	/// Adds one to the shared static jackpotCnt for each result row equal to 11, so the count grows
	/// across every line that calls this.
	/// </summary>
	private void addFindBonusCnt(){
		for(int i=0;i<resultSymbols.Length;i++){
			if(resultSymbols[i]==11){
				PandaSlotRillManager.jackpotCnt++;
			}
		}
	}
	
	
	private void activeCurBonus(){ //멈추기 전에 보너스 심벌카운트 입력체크
		int curJackpotCnt  = PandaSlotRillManager.jackpotCnt;
		addFindBonusCnt();
		if(rillLineIndex ==4  && PandaSlotRillManager.jackpotCnt <5 || rillLineIndex ==3 && PandaSlotRillManager.jackpotCnt <4){
			myTransform.parent.parent.SendMessage("hideJackpotMark");
		}else if(rillLineIndex ==2 && PandaSlotRillManager.jackpotCnt >= 3){
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine",rillLineIndex);
		}else if(  rillLineIndex >=3 && PandaSlotRillManager.jackpotCnt >= 4 ){
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine",rillLineIndex);
		}
	}
	
	public void showAllJackpotMark2(){
		for(int j=0; j<objMark.Length ; j++){ 
			// Row j maps to slot moveHeaderIndex - objMark.Length/2 + j, the same placement
			// insertCurrectSymbol uses for a result of equal length.
			PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +j)].GetComponent<PandaSlotSymbol>();
			_symbol.viewLineIndex = j;
			_symbol.showJackpot(true,j);
		}
	}
	
	public void showAllWhale(){
		for(int j=0; j<objMark.Length ; j++){ 
			PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +j)].GetComponent<PandaSlotSymbol>();
			_symbol.viewLineIndex = j;
			_symbol.showAllWhale(j);
		}
	}
	
	public void showAllTensionMark(byte p_tensionMark){
		for(int j=0; j<objMark.Length ; j++){ 
			PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +j)].GetComponent<PandaSlotSymbol>();
			Debug.Log(tensionMark[j]+" tension Mark "+p_tensionMark+"  "+(tensionMark[j]&p_tensionMark)+" index "+j);
			// Bit test: a row flag of 3 against p_tensionMark 2 gives 2, so the mark shows;
			// against 4 it gives 0, and the mark is hidden.
			if((tensionMark[j] &p_tensionMark) > 0 ){//긴장감 표시.
				_symbol.showMark(0,j,false,true,false);
			}else{
				_symbol.hideMark(-1);
			}
		}
	}
	
	private void addFindWildCnt(){ //멈추기 전에 와일드 심벌카운트 입력체크 , false일땐 카운트 하지 않음.
		// A value of -1 turns counting off; otherwise symbols 16 to 19 inclusive each add one.
		if(PandaSlotRillManager.wildRillStopCnt == -1){
			return;
		}
		
		for(int i=0;i<resultSymbols.Length;i++){
			if(resultSymbols[i]>=16 && resultSymbols[i]<=19){
				PandaSlotRillManager.wildRillStopCnt++;
			}
		}
	}
	
	public void showMark(bool p_isLoopAni=false){
	}
	public void showScatter(bool p_isLoopAni=false){
		for(int i=0; i<objMark.Length; i++){ 
		}
	}
	public void showStickyMark(){
		for(int i=0; i<objMark.Length; i++){ 
			Debug.Log("objMark[i] "+objMark[i]);
			// Only rows with a nonzero mark get the sticky mark.
			if(objMark[i]>0){
				PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +i)].GetComponent<PandaSlotSymbol>();
				_symbol.viewLineIndex = i;
				_symbol.showMark(1,i,false,false,false);
			}
		}
	}
	
	/// <summary>
	/// p_symbolIndex is a row number, mapped to a slot as in the other row methods.
	/// </summary>
	public void changeSymbolId(int p_symbolIndex,int p_symbolId){
		PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +p_symbolIndex)].GetComponent<PandaSlotSymbol>();
		_symbol.changeSpr(p_symbolId);
	}
	
	public void showBox(){
		for(int i=0; i<objMark.Length; i++){ 
			Debug.Log("objMark[i] "+objMark[i]);
			if(objMark[i]>0){
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +i)].SendMessage("showBox");
			}
		}
	}
	
	public void showMarkWithIndex(int p_index,int p_extra){
		Debug.Log("showMarkWithIndex mark "+objMark[p_index]+" markvalue "+(objMark[p_index]&p_extra));
		// Mask test: objMark 5 with p_extra 4 sends showMark; with p_extra 2 the AND is 0, and
		// nothing is sent.
		if((objMark[p_index]&p_extra) >0){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +p_index)].SendMessage("showMark",p_extra);
		}
	}
	
	public void showMarkWithIndexScaleUp(int p_index,int p_extra){
		Debug.Log("showMarkWithIndexScaleUp mark "+objMark[p_index]+" markvalue "+(objMark[p_index]&p_extra));
		if((objMark[p_index]&p_extra) >0){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +p_index)].SendMessage("showMarkScale",p_extra);
		}
	}
	
	public void playAllSymbolSnd(){
		for(int i=0; i<objMark.Length; i++){ 
			PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +i)].GetComponent<PandaSlotSymbol>();
			_symbol.playSymbolSound(9);
			_symbol.playSymbolSound(10);
		}
	}
	
	/// <summary>
	/// Replaces the marks and the result symbols without starting a stop, unlike setResult.
	/// </summary>
	public void setSymbolMark(byte[] p_objMark,byte[] p_result){
		objMark = p_objMark;
		resultSymbols = p_result;
	}
	
	public void hideMark(int p_symbol =-1){
		// Covers objMark.Length+2 slots, one past each end of the rows: with 3 rows, header-2
		// through header+2.
		for(int i = objMark.Length+2, j=0; j<i; j++){ 
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - i/2 +j)].SendMessage("hideMark",p_symbol); 
		}
	}
	
	public void hideMarkExceptWith(int p_symbol =-1){
		for(int i = objMark.Length+2, j=0; j<i; j++){ 
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - i/2 +j)].SendMessage("hideMarkExceptWith",p_symbol); 
		}
	}
	
	public void hideThrillBox(){
		for(int i=0;i< isThrillActive.Length; i++){
			isThrillActive[i]=false;	
		}
		thrillBoxLine.SetActive(false);
	}
	
	public float spinDelayTime; //헤드에 있는 오브젝트 가 흔들리는 시간.
	/// <summary>
	/// Decremented only by moveHeaderSpin; the stop coroutines wait until it is no longer positive.
	/// </summary>
	public float spinTimer; 
	
	/// <summary>
	/// Speed in units per second at which moveHeaderSpin moves the header.
	/// </summary>
	public float spinSpd=0;
	
	public void spinLine(){
		if(thrillBoxLine){
			thrillBoxLine.SetActive(false);
		}
		isTensionSndPlay =false;
		spinSpd=0;
		hideMark();
		
		isRollEnd = false;
		// The timer runs only while moveHeaderSpin runs, and that starts after spinDelayTime plus
		// a 0.2 s lift, so the free spin itself lasts spinTime + spinDelayTime.
		spinTimer = spinTime+ spinDelayTime;
		StartCoroutine(spinInterval());
	}
	
	IEnumerator spinInterval(){
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		// Lifts the header a third of an item (50 with spacing 150) above where it stands, with
		// the others following, before the fall.
		Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],rillObjs[moveHeaderIndex].localPosition+Vector3.up * rill_ItemYDis/3,0,0.2f,EaseType.Linear);
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		// 500 per frame for 6 frames with the defaults, so spinSpd reaches baseSpd + 3000.
		StartCoroutine(increaseRollSpd(spdIncrease*10,spdUpframe/10-0)); //rillspeedup
		startMoveHeaderSpin();
		
		yield return new WaitForSeconds(0.1f);
		BroadcastMessage("hideWildMark");
	}
		
	/// <summary>
	/// Switches to free spin. Both modes are stopped first so that only one moves the objects; if
	/// both ran, every object except the header would move twice per frame.
	/// </summary>
	public void startMoveHeaderSpin(){
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StopCoroutine(MOVE_HEADER_SPIN);
		StartCoroutine(MOVE_HEADER_SPIN);
	}
	
	/// <summary>
	/// Switches to tween-driven mode: HOTween moves the header, and this coroutine copies its
	/// motion to the rest.
	/// </summary>
	public void startCheckHeaderDis(){
		StopCoroutine(MOVE_HEADER_SPIN);
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StartCoroutine(CHECK_HEADER_MOVEDIS);
	}
	
	public Transform [] rillMarkEffPre;
	public Transform rillPreFab;
	public Transform symbolMarkEffPre;
	/// <summary>
	/// Returns a new instance of rillMarkEffPre[p_id]; the caller places it and destroys it.
	/// </summary>
	public Transform makeRillMarkEff(int p_id){
		Transform rillEff = (Transform)Instantiate(rillMarkEffPre[p_id]);
		return rillEff;
		
	} 
	
	public Transform makeSymbolMarkEff(){
		Transform markEff = (Transform)Instantiate(symbolMarkEffPre);
		return markEff;
	}
    
	public int rillSize=0;
	public byte symbolNumSize = 8;
	public tk2dSpriteCollectionData [] symbolCollections = new tk2dSpriteCollectionData[2];
	private byte ranSymbol;
	private byte ranCnt=0;
	void resetSymbolLineCnt(){
		// ranSymbol is a sprite id from 0 to 10, reused for each recycled object until ranCnt runs
		// out, which builds runs of equal symbols.
		ranSymbol =(byte)Random.Range(0,11);
		// The +1 makes maxSymbolLinCnt inclusive, so runs are 3 to 7 objects long with the
		// defaults.
		ranCnt =(byte)Random.Range(minSymbolLinCnt,maxSymbolLinCnt+1); //0,4면 3번째가 마자막이므로 0,1,2 만 발동, 4번째는 무시함.
	}
	
	public void initLine(Transform p_rillPrefab,int p_symbolNumSize,int p_rillSize=30){ //rill Sprte Arr
		symbolNumSize = (byte)p_symbolNumSize;
		resetSymbolLineCnt();
		if(p_rillPrefab !=null){
			rillPreFab = p_rillPrefab;
		}
		if(myTransform == null){
			myTransform = transform;
		}
		rillObjs = new Transform[p_rillSize];
		rillSize = p_rillSize; //rillObjs.Length
		int ran = 0;
		int cnt=0;
		// Slot i starts at (i - itemBottomCnt) * rill_ItemYDis: with the defaults, slot 0 sits at
		// -450 and slot 3 at 0, so index order matches height order.
		for(int i =0; i<rillObjs.Length; i++ ){ 
			ran =Random.Range(0,symbolNumSize);
			if(rillLineIndex != 1 || rillLineIndex != 3){
				do{
					ran =Random.Range(0,symbolNumSize);
				}while(ran == 11);
			}
			insertRillObj(i,ran,-1);
		}
		moveHeaderIndex =0;
	}
	
	
	//전체 릴을 만듬 START 이후에만 사용할수 있음
	public Transform insertRillObj(int p_index,int p_id, int p_viewLine =-1){
		// Replacing a filled slot keeps its position and destroys the old object; an empty slot
		// gets its initial ring position. rillPreFab and myTransform must be set first, which
		// initLine does.
		Vector3 createPos = Vector3.zero;
		if(rillObjs[p_index] ==null){
			createPos = Vector3.up *  ( rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
		}else{
			createPos = rillObjs[p_index].localPosition;
			Destroy(rillObjs[p_index].gameObject);	
		}
		
		rillObjs[p_index] = (Transform)Instantiate(rillPreFab);
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name =p_index.ToString();
		rillObjs[p_index].localPosition = createPos;
		rillObjs[p_index].localScale = Vector3.one;
		
		rillObjs[p_index].GetComponent<PandaSlotSymbol>().rillLine = this;
		rillObjs[p_index].GetComponent<PandaSlotSymbol>().changeSpr(p_id);
		
		return rillObjs[p_index];
	}
	
	/// <summary>
	/// Resets to baseSpd first, so each call restarts the ramp instead of adding to the current
	/// speed; it takes one step per frame.
	/// </summary>
	private IEnumerator increaseRollSpd(float p_increase,int p_frame){
		spinSpd = baseSpd;
		for(int i=0;i<p_frame;i++){
			yield return 0;
			spinSpd+=p_increase;
		}
	}
	
	private IEnumerator moveHeaderSpin(){
		while (true) {
			spinTimer -= Time.deltaTime;
			// Scaled by frame time: at spinSpd 3000 and 60 fps, each frame moves 50 units.
			float moveDis = spinSpd * Time.deltaTime;
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}
	
	private IEnumerator checkHeaderMoveDis(){
		// Tracks the header's y across frames: a drop from 0 to -25 gives headerMoveDis 25 and
		// moves every other object 25 down as well.
		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
		while (true) {
			float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
			moveRillObjs(headerMoveDis);
			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
			yield return 0;
		}
	}
	
	//이동하는 릴의 콜백.
	private void moveRillObjs(float moveDis){
		// The header is skipped because its own move has already been made, by the spin loop or by
		// a tween.
		for(int j=0;j<rillObjs.Length;j++){
			if(j!=moveHeaderIndex){
				rillObjs[j].localPosition -= Vector3.up * moveDis;
			}
		}
		checkObjBottom();
	}
	
	private void checkObjBottom(){
		int bottomIndex = findBottomIndex(); //바닥에 위치한 자를 찾아내고
		for(int j=0;j<rillObjs.Length;j++){
			// Walks the ring upward from the lowest slot, so that several objects past the limit
			// in one frame are all recycled, each placed above the one moved before it.
			if(rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt ){ //완전 바닥인가?
				int upIndex = bottomIndex -1;
				if(upIndex < 0){
					upIndex = rillObjs.Length -1;	
				}
				// Slot bottom-1 wraps to the last slot; indices rise with height around the ring,
				// so that slot is the current top.
				rillObjs[bottomIndex].localPosition = Vector3.up *(rillObjs[upIndex].localPosition.y + rill_ItemYDis) ;
				
				insertRillObj(bottomIndex,ranSymbol);
				ranCnt--;
				if(ranCnt ==0){//새로운 심볼 시작
					resetSymbolLineCnt();
				}
			}
			bottomIndex++;  //바닥을 다음 인덱스로 경신함.
			if(bottomIndex >= rillObjs.Length){
				bottomIndex = 0;
			}
		}
	}
	
	/// <summary>
	/// On ties, the lower index is kept.
	/// </summary>
	private int findBottomIndex(){
		int first=0;
		for(int i =1; i<rillObjs.Length; i++ ){
			if(rillObjs[first].localPosition.y > rillObjs[i].localPosition.y){
				first = i;	
			}
		}
		return first;
	}
	
	public void clearRill(){
		// The array keeps references to the destroyed objects, so initLine must run before the
		// reel is used again.
		foreach(Transform rillObj in rillObjs){
			Destroy(rillObj.gameObject);
		}
	}
	
	public Transform getRillObj(int p_index){ //해당 인덱스에 해당하는 라인 획득
		return rillObjs[p_index];
	}
	
	public PandaSlotSymbol getSGDragonBallSymbol(){
		// Returns the first row with symbolId 11, or null; depth is set on every row checked up to
		// that one.
		for(int j=0; j<objMark.Length ; j++){ 
			PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +j)].GetComponent<PandaSlotSymbol>(); 
			_symbol.depth = j;
			if(_symbol.symbolId ==11){
				return _symbol;
			}
		}
		return null;
	}
	
	//------------------------------------------------------------------------------
	
	public void changeObjToWild(){
		StartCoroutine(changeObjToWildInterval());
	}
	
	/// <summary>
	/// insertCurrectSymbol subtracts one, so all three rows become sprite 10.
	/// </summary>
	byte[] wildSymbolData =new byte[3]{11,11,11};
	IEnumerator changeObjToWildInterval(){
		thrillBoxLine.SetActive(true);
		hideMark();

		// Spins freely at the current spinSpd for 1.25 s before landing.
		startMoveHeaderSpin();
		yield return new WaitForSeconds(1.25f); //대기
		
		insertCurrectSymbol(wildSymbolData);
		startCheckHeaderDis();
		rillTweeners[4] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down * rill_ItemYDis/3,0,0.25f,EaseType.Linear);
		// Queued right after the drop tween, with 0.26 where the other calls pass 0; isRollEnd is
		// set at once, before either tween finishes.
		rillTweeners[5] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0.26f,stopUpDuration,EaseType.Linear); //룰렛이 멈췄슈
		isRollEnd =true;
	}
	
	public void showAllSymbolAni(){
		for(int j=0; j<objMark.Length ; j++){ 
			PandaSlotSymbol _symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex - objMark.Length/2 +j)].GetComponent<PandaSlotSymbol>();
			_symbol.viewLineIndex = j;
			_symbol.showMark(0,j,false,false,false);
		}
	}
}
