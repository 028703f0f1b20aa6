/*
 * Drives one reel column of a slot display, built from a ring of symbol Transforms in rillObjs.
 * spinLine starts spinInterval, which bounces the reel, ramps spinSpd with increaseRollSpd and
 * lets moveHeaderSpin scroll every object down while checkObjBottom lifts any object below the
 * limit back above its predecessor. setResult or setFakeThrillResult starts a coroutine that waits
 * for spinTimer and then thrillTime to run out. It then swaps result symbols in around a new
 * moveHeaderIndex and tweens that header into place, while checkHeaderMoveDis drags the other
 * objects along. The mark methods afterwards read moveHeaderIndex and objMark to find the landed
 * symbols, and initLine must run first because it creates rillObjs.
 */
using UnityEngine;
using System.Collections;

public class DFRillLine : MonoBehaviour {
	
	private Transform myTransform;
	public  int rillLineIndex;
	
	/// <summary>
	/// Result symbol ids are 1-based: insertRillObj receives each value minus one as the prefab
	/// index.
	/// </summary>
	public byte[] resultSymbols = new byte[3];
	private byte[] fakeResultSymbols = new byte[3];
	/// <summary>
	/// Seconds of suspense still to count down before the stop sequence lands; the stop coroutines
	/// decrement it every frame.
	/// </summary>
	public float thrillTime = 0f;//한방
	/// <summary>
	/// Per visible row bit flags: 1, 2 and 4 drive showMark, 4 also drives snow, and 8 drives bonus
	/// and TOT marks.
	/// </summary>
	private byte[] objMark = new byte[3];//마크케판단
	
	/// <summary>
	/// Set to 0 by setResult and 1 by setFakeThrillResult; once a stop sequence starts inserting
	/// symbols it becomes -1, and stopRill then ignores further calls.
	/// </summary>
	private int resultType = 0;
	
	public GameObject freezyCenterEvent;
	public GameObject thrillBoxLine;
	public bool isThrillBoxShow = false;
	private bool isTensionSndPlay;
	
	/// <summary>
	/// Slots 0 to 3 hold the fake stop tweens and 4 and 5 hold the normal and center stop tweens;
	/// stopRill and stopRillCenterFreezy destroy all ten.
	/// </summary>
	private Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];
	
	public float spinDelayTime = 0f;
	public float spinTimer = 0f;
	public Transform[] rillMarkEffPre;
	public Transform[] rillPreFabs;
	
	public Transform rillBoxAniEff;
	
	public  float    baseSpd = 0;
	
	/// <summary>
	/// Coroutines are started by these names so that StopCoroutine with the same string can end
	/// them.
	/// </summary>
	private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	private static string INCREASE_SPD = "increaseRollSpd";

	// for spin
	private float  stopDuration     = 0.5f;
	/// <summary>
	/// Duration of the final settle back to zero after the overshoot below the landing spot.
	/// </summary>
	private float  stopUpDuration   = 0.07f;
	private	Transform[] rillObjs;
	public 	Transform[] rillBoxEff;
	public  DFRillManager rillManager;
	public bool    isRollEnd        = true;
	public bool[] isThrillActive   = new bool[3];
	
	public float   spinTime         = 2f;
	/// <summary>
	/// Vertical spacing between neighbouring symbols; with itemBottomCnt 3 the recycle limit is 150
	/// * 3 = 450 units below the origin.
	/// </summary>
	public float   rill_ItemYDis    = 150f;
	public int     itemBottomCnt    = 3;
	
	/// <summary>
	/// Index of the object that is moved directly (by speed or by tween); every other object
	/// follows it, and the visible rows sit around it.
	/// </summary>
	private int    moveHeaderIndex  = 0;
	
	public  int    rillSize         = 0;
	public  float  spinSpd          = 0;
	
	/// <summary>
	/// Per-frame speed step and frame count for increaseRollSpd; spinInterval uses 50*5 = 250 for
	/// 60/5 = 12 frames, and the fake restart uses 500 for 6 frames, so both add 3000 to baseSpd.
	/// </summary>
	public float   spdIncrease      = 50f;
	public int     spdUpframe       = 60;

	
	// Use this for initialization
	void Start () {}

	
	// Update is called once per frame
	void Update () {}
	
	/// <summary>
	/// Forces an immediate stop: zeroing both timers lets HeaderMoveCheckRollTime skip its waits.
	/// Tweens run outside coroutines, so they are destroyed separately, or they would keep moving
	/// the header.
	/// </summary>
	public void stopRill(){
		if(resultType == -1)
			return;
		
		spinTimer = 0;
		thrillTime = 0;
		StopAllCoroutines();
		for(int fi=0;fi<rillTweeners.Length;fi++){
			if((rillTweeners[fi]!=null)){
				HotweenAnimation.DestoryAnimation(rillTweeners[fi]);
			}
			rillTweeners[fi] = null;
		}		
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	
	/// <summary>
	/// Same reset as stopRill but without the resultType guard, and it lands the fixed center
	/// sequence instead of resultSymbols.
	/// </summary>
	public void stopRillCenterFreezy()
	{
		spinTimer = 0;
		thrillTime = 0;
		StopAllCoroutines();
		for(int fi=0;fi<rillTweeners.Length;fi++){
			if((rillTweeners[fi]!=null)){
				HotweenAnimation.DestoryAnimation(rillTweeners[fi]);
			}
			rillTweeners[fi] = null;
		}		
		StartCoroutine(HeaderMoveCheckRollTimeForCenter());
	}
	
	IEnumerator HeaderMoveCheckRollTimeForCenter()
	{
		// Lands three copies of symbol id 12, and insertCurrectCenterSymbol does this only when
		// this is reel 2.
		byte[] freezySymbols = new byte[]{12,12,12};
        insertCurrectCenterSymbol(freezySymbols);
        startCheckHeaderDis();
		
		// Moves the header a third of a spacing past zero (50 units with 150), waits 0.26 s, then
		// settles it back to zero.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis/3f, 0,0.25f, Holoville.HOTween.EaseType.Linear);
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.16f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0,stopUpDuration, Holoville.HOTween.EaseType.Linear);

        yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);

        if( thrillBoxLine )
            thrillBoxLine.SetActive(false);

        // Raising isRollEnd only after the settle tween finishes means anything that reads it sees
        // a reel already at rest.
        isRollEnd = true;
	}
    /// <summary>
    /// 릴의 결과 순서대로 정렬
    /// </summary>
    /// <param name="p_result"></param>
    /// <param name="p_objMark"></param>
    /// <param name="p_thrillTime"></param>
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime)
    {
        resultType = 0;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        // During ReSpin, reel 2 gets no stop coroutine from this call and stays spinning until
        // another call stops it.
        if (rillManager.objManager.slotManager._espin == DFSlotManager.eSpin.ReSpin)
        {
            if (rillLineIndex != 2)
            {
                StartCoroutine(HeaderMoveCheckRollTime());
            }
        }
        else
        {
            StartCoroutine(HeaderMoveCheckRollTime());
        }
    }
    /// <summary>
    /// 한방릴  - 아프리카 에스칼로? 확율 높이기 위한 스톱
    /// </summary>
    /// <param name="p_result"></param>
    /// <param name="p_objMark"></param>
    /// <param name="p_targetSymbol"></param>
    /// <param name="p_thrillTime"></param>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        //fake set
        bool active = false;
        // If the target symbol already appears in the real result, the fake landing is the same
        // array as the real one.
        for (int fi = 0; fi < p_result.Length; fi++)
        {
            if (p_result[fi] == p_targetSymbol) { active = true; break; }
        }
        if (active)
        {
            fakeResultSymbols = p_result;
        }
        else
        {
            // Otherwise fill with random ids 1..rillPreFabs.Length (int Random.Range excludes the
            // max) and plant the target at one random row; for results {3,5,7} and target 9 this
            // could give {4,9,2}.
            for (int fi = 0; fi < p_result.Length; fi++)
            {
                fakeResultSymbols[fi] = (byte)UnityEngine.Random.Range(1, rillPreFabs.Length + 1);
            }
            fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
        }

        StartCoroutine(setFakeThrillResultInterval());
    }
    /// <summary>
    /// 한방릴 - 아프리카 에스칼로? 확율 높이기 위한 스톱 처리 스레드
    /// </summary>
    /// <returns></returns>
    IEnumerator setFakeThrillResultInterval()
    {
        // spinTimer only falls while moveHeaderSpin runs, so this waits out the full spin first.
        while (spinTimer > 0f)//스핀 타이머 제거
            yield return 0;

        while (thrillTime > 1.3f)//지정된 한방시간 이상 남으면 체크 카운트
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }


        // The thrill box is shown only when the center reel's freezyCenterEvent object is
        // inactive.
        if (thrillTime > 0f && thrillTime < 1.35f && thrillBoxLine && !rillManager.rillLines[2].freezyCenterEvent.activeSelf)//한방 셋팅
        {
            thrillBoxLine.SetActive(true);
        }

        while (thrillTime > 0f)//한방시간 지하면 체크 카운트
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        //fake set
        resultType = -1;
        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        // The fake landing is slow: 1.5 s down to a third of a spacing below zero, then a 2 s rise
        // that is cut off at 1.7 s.
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0, 1.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.51f);

        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, 2f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.7f);
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);
        // Re-spins with a tenfold step over a tenth of the frames, so the same total speed is
        // reached in 6 frames.
        StartCoroutine(increaseRollSpd(spdIncrease * 10f, spdUpframe / 10));
        startMoveHeaderSpin();


        //설정 결과  set
        yield return new WaitForSeconds(1f);
        // After one more second of spinning, the real results replace the fake ones and land with
        // a shorter quarter-spacing overshoot.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4f, 0, 0.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.51f);

        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);

        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);
        isRollEnd = true;
    }

    /// <summary>
    /// Only reel 2 is changed here; the symbols are inserted as sticky, so id 11 does not start
    /// FreezyStickyInterval.
    /// </summary>
    private void insertCurrectCenterSymbol(byte[] p_symbol)
    {
        if (rillLineIndex == 2) 
        {
            moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
            for (int fi = 0; fi < p_symbol.Length; fi++)
            {
                DFSymbol tDFS = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + fi), p_symbol[fi] - 1, fi, true).GetComponent<DFSymbol>();
                tDFS.viewLineIndex = fi;
                tDFS.changeSymbolToUnVeiw();
            }
        }
    }
    private void insertCurrectSymbol(byte[] p_symbol)
    {
        // The new header is ten ring positions after the lowest object, roughly ten spacings above
        // it. Results are written into the header's own slot and its neighbours, for example rows
        // 0, 1 and 2 go to indices header-1, header and header+1.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int fi = 0; fi < p_symbol.Length; fi++)
        {
            DFSymbol tDFS = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + fi), p_symbol[fi] - 1, fi, false).GetComponent<DFSymbol>();
            tDFS.viewLineIndex = fi;
            tDFS.changeSymbolToUnVeiw();
        }
    }
	
	/// <summary>
	/// Normal stop sequence: wait for the spin, count thrillTime down, land resultSymbols, then
	/// evaluate bonus and scatter marks.
	/// </summary>
	IEnumerator HeaderMoveCheckRollTime(){
		if(rillLineIndex == 2)
			Debug.Log("rillLine idx : 2");
		while(spinTimer>0)//스핀 타이머 제거
			yield return 0;
		
		while(thrillTime>1.2f){//지정된 한방시간 이상 남으면 체크 카운트
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		// If any thrill time remains below 1.2 s, sound 7 plays once per spin; isTensionSndPlay is
		// cleared again in spinLine.
		while(thrillTime>0){//한방시간 지하면 체크 카운트
			if(!isTensionSndPlay){
				isTensionSndPlay = true;
				DFSlotManager.sndPlayer.playSound(7);
				if(isThrillBoxShow && !rillManager.rillLines[2].freezyCenterEvent.activeSelf){ //한방 셋팅
					thrillBoxLine.SetActive(true);
				}
			}
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		resultType = -1;
		insertCurrectSymbol(resultSymbols); //정렬한데로 심볼 감소
		startCheckHeaderDis();
		
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis/3f, 0,0.25f, Holoville.HOTween.EaseType.Linear);
		
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.16f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0,stopUpDuration, Holoville.HOTween.EaseType.Linear);
		// Each reel plays its own stop sound, rillLineIndex + 2.
		DFSlotManager.sndPlayer.playSound(rillLineIndex + 2);
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		
		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);
		
		isRollEnd = true;

		activeCurBonus();
		activeCurScatter();
	}
	
	/// <summary>
	/// Adds one to the shared static counter for each result entry equal to 16, 17 or 10, so counts
	/// accumulate across reels.
	/// </summary>
	private void addFindWildCnt(){
		for(int fi=0;fi<resultSymbols.Length;fi++){
			if(resultSymbols[fi] == 16 || resultSymbols[fi] == 17 || resultSymbols[fi] == 10){
				DFRillManager.wildRillStopCnt ++;
			}
		}
	}
	
	/// <summary>
	/// If this reel added nothing, the grandparent transform is told to hide wild marks. Otherwise
	/// marks show only when this reel's index equals the running total.
	/// </summary>
	private void activeCurWild(){//심볼 체크 정리
		int tWildCntBefore = DFRillManager.wildRillStopCnt;
		addFindWildCnt();
		
		if(tWildCntBefore == DFRillManager.wildRillStopCnt){
			myTransform.parent.parent.SendMessage("hideWildMark");
		}else if(rillLineIndex == DFRillManager.wildRillStopCnt){
			showWildMark();
		}
	}
	
	
	private void addFindBonusCnt(){
		for(int fi=0;fi<resultSymbols.Length;fi++){
			if(resultSymbols[fi] == 12
               || resultSymbols[fi] == 13
			   || resultSymbols[fi] == 14
			   || resultSymbols[fi] == 15){//심볼 체크 
				DFRillManager.bonusRillStopCnt ++;
			}
		}
	}
	
	/// <summary>
	/// Reel 4 always hides bonus marks. Reels 0 to 3 show bonus marks on all three rows when the
	/// shared count, as it stands, is at least 2.
	/// </summary>
	private void activeCurBonus(){
		int tbonusRillStopCntBefore = DFRillManager.bonusRillStopCnt;

		if (rillLineIndex == 4)
		{
			myTransform.parent.parent.SendMessage("hideBonusMark");
		}
		else
		{
			if (rillLineIndex == 0 && DFRillManager.bonusRillStopCnt >= 2) //보너스 2개 이상시 보너스 마크 출력
			{
				showAllBonusMark2();
			}
			if (rillLineIndex == 1 && DFRillManager.bonusRillStopCnt >= 2) //보너스 2개 이상시 보너스 마크 출력
			{
				showAllBonusMark2();
			}
			if (rillLineIndex == 2 && DFRillManager.bonusRillStopCnt >= 2) //보너스 2개 이상시 보너스 마크 출력
			{
				showAllBonusMark2();
			}
			if (rillLineIndex == 3 && DFRillManager.bonusRillStopCnt >= 2) //보너스 2개 이상시 보너스 마크 출력
			{
				showAllBonusMark2();
			}
		}
	}
	
	private void addFindScatterCnt(){
		for(int fi=0;fi<resultSymbols.Length;fi++){
			Debug.Log("=============> addFindScatterCnt "+resultSymbols[fi]);
			if(resultSymbols[fi] == 11){//심볼 체크 
				DFRillManager.scatterRillStopCnt ++;
			}
		}
	}

    /// <summary>
    /// Adds this reel's id-11 results to the shared count, but only reel 0 acts on it: it hides
    /// scatter marks at zero, otherwise shows them on all three rows.
    /// </summary>
    private void activeCurScatter()//심볼 체크 정리 실시
	{
		int tscatterRillStopCntBefore = DFRillManager.scatterRillStopCnt;
		addFindScatterCnt();
		//scatter scatter무조건 체크
		if(rillLineIndex == 0 && DFRillManager.scatterRillStopCnt == 0)//가지고 있는 스캐터 심볼이 0임?
		{
			myTransform.parent.parent.SendMessage("hideScatterMark");
		}
        else if (DFRillManager.scatterRillStopCnt >= 1 && rillLineIndex == 0)//가지고 있는 스캐터 심볼이 1이상?
		{
			showAllScatterMark2();
		}
	}
	

	/// <summary>
	/// Visible rows are located as moveHeaderIndex - objMark.Length/2 + row, so these methods are
	/// only meaningful after a stop has set moveHeaderIndex.
	/// </summary>
	public void showAllBonusMark2(){
		for(int fi = 0; fi < objMark.Length; fi++){
			DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<DFSymbol>();
			tDFS.viewLineIndex = fi;
			tDFS.showBonus(true,fi,false);
		}
	}


	public void showAllScatterMark2(){
		for(int fi = 0; fi < objMark.Length; fi++){
			DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<DFSymbol>();
			tDFS.viewLineIndex = fi;
			tDFS.showScatter(true,fi);
		}
	}


	public void showAllWildMark2(){
		for(int fi = 0; fi < objMark.Length; fi++){
			if(objMark[fi] > 0){
				DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<DFSymbol>();
				tDFS.viewLineIndex = fi;
				tDFS.showWildMark(fi);
			}
		}
	}

	public void showWildMark(){
		for(int fi = 0; fi < objMark.Length; fi++){
			DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<DFSymbol>();
			tDFS.viewLineIndex = fi;
			tDFS.showWildMark(fi);
		}
	}
	
	/// <summary>
	/// A row is marked when any of bits 1, 2 or 4 is set; central symbols get their own animation
	/// instead of the plain mark.
	/// </summary>
	public void showMark(bool p_isLoopAni = false){
		for(int fi = 0; fi < objMark.Length; fi++){
			if((objMark[fi] & 1) > 0 || (objMark[fi] & 2) > 0 || (objMark[fi] & 4) > 0)//마크 처리
            {
                DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi)].GetComponent<DFSymbol>();
				tDFS.viewLineIndex = fi;
				if (tDFS.isCentralSymbol())
				{
                    tDFS.showCentralAni(fi, false,p_isLoopAni );
                }
				else
				{
					tDFS.showMark(0, fi,p_isLoopAni );
				}
			}
		}
	}
    public void ShowMarkWildDog()
    {
    }
    public void ShowMarkWildMan()
    {

    }
	
	/// <summary>
	/// Any nonzero flag on a row shows mark type 1.
	/// </summary>
	public void showStickyMark(){
        for (int fi = 0; fi < objMark.Length; fi++)
        {
            Debug.Log("objMark[i] " + objMark[fi]);
            if (objMark[fi] > 0)
            {
                DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi)].GetComponent<DFSymbol>();
                tDFS.viewLineIndex = fi;
                tDFS.showMark(1, fi, false);
            }
        }
	}
	public void showAllTOTMark(){
		for(int fi = 0; fi < objMark.Length; fi++){
			if((objMark[fi] & 8) > 0){
				TOTSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<TOTSymbol>();
				tDFS.viewLineIndex = fi;
				tDFS.showMark(0,fi,false);
			}
		}
	}

    public void showAllScatterMark(bool p_isScale)
    {
        
    }
	public void showAllBonusMark(bool p_isScale, bool p_isLoop = false)
	{//모든 보너스 마크를 
		for(int fi = 0; fi < objMark.Length; fi++){
			if((objMark[fi] & 8) > 0){
				DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<DFSymbol>();
				tDFS.viewLineIndex = fi;
				tDFS.showBonus(p_isScale,fi,p_isLoop);
			}
		}
	}

    public void showAllSnowMark(bool p_isScale, bool p_isLoop = false)
    {
        for (int fi = 0; fi < objMark.Length; fi++)
        {
            if ((objMark[fi] & 4) > 0)
            {
                DFSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi)].GetComponent<DFSymbol>();
                tDFS.viewLineIndex = fi;
                tDFS.showSnow(p_isScale, 0, p_isLoop);
            }
        }
    }
	
	public System.Collections.Generic.List<DFSymbol> getChildSymbol()
	{
		System.Collections.Generic.List<DFSymbol> tReturn = new System.Collections.Generic.List<DFSymbol>();
		return tReturn;
	}
	/// <summary>
	/// Returns the first visible row whose symbol has symbolId 9 and flag bit 8, or null if none
	/// qualifies.
	/// </summary>
	public TOTSymbol getTOTHouseSymbol(){
		for(int fi = 0; fi < objMark.Length; fi++){
			TOTSymbol tDFS = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<TOTSymbol>();
			if((tDFS.symbolId == 9) && ((objMark[fi] & 8) > 0)){
				return tDFS;
			}
		}
		return null;
	}
	
	public void showBox(){
		for(int fi = 0; fi < objMark.Length; fi++){
			Debug.Log("objMark[i] "+objMark[fi]);
			if(objMark[fi] > 0){
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].SendMessage("showBox");
			}
		}
	}
	
	/// <summary>
	/// p_extra is a bit mask tested against the row's flags; the same mask is passed on with the
	/// message.
	/// </summary>
	public void showMarkWithIndex(int p_index, int p_extra){
		Debug.Log("showMarkWithIndex mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
		if((objMark[p_index] & p_extra) > 0){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index) ].SendMessage("showMark", p_extra);
		}
	}
	
	public void showMarkWithIndexScaleUp(int p_index, int p_extra){
		Debug.Log("showMarkWithIndexScaleUp mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
		if((objMark[p_index] & p_extra) > 0){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index) ].SendMessage("showMarkScale", p_extra);
		}
	}
	
	public void showAllMoneyWheelMark(){
		for(int fi = 0; fi < objMark.Length; fi++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].SendMessage("showMoneyWheelMark");
		}
	}
	
	public void showAllGateOpen(){
		for(int fi = 0; fi < objMark.Length; fi++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].SendMessage("showGateOpen",fi);
		}
	}

	public void showAllGateOpen2(){
		for(int fi = 0; fi < objMark.Length; fi++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].SendMessage("showGateMark",fi);
		}
	}

	public void playAllSymbolSnd(){
		for(int fi = 0; fi < objMark.Length; fi++){
			DFSymbol tDFs = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].GetComponent<DFSymbol>();
			tDFs.playSymbolSound(9);
			tDFs.playSymbolSound(10);//뿅
		}
	}
	/// <summary>
	/// Replaces the flags and results used by the mark methods without starting any stop sequence.
	/// </summary>
	public void setSymbolMark(byte[] p_objMark, byte[] p_result){
		objMark = p_objMark;
		resultSymbols = p_result;
	}
	
	public void showAllWildNumMark(bool p_isShot){
		for(int fi = 0; fi < objMark.Length; fi++){
			if(objMark[fi]>0){
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + fi) ].SendMessage("showWildNumMark",p_isShot);
			}
		}
	}
	
	/// <summary>
	/// Clears five objects centered on the header (offsets -2 to +2 with three rows), so the rows
	/// just above and below the visible ones are cleared too.
	/// </summary>
	public void hideMark(int p_symbol = -1)
	{
		for(int fi = 0, fiLen = objMark.Length + 2; fi < fiLen; fi++)
		{
            
			rillObjs[ N_Utils.makeArrIndex(rillObjs.Length, ( moveHeaderIndex - fiLen/2 + fi ) ) ].SendMessage("hideMark", p_symbol);
		}
	}

	public void hideThrillBox(){
		for(int fi=0;fi<isThrillActive.Length;fi++){
			isThrillActive[fi] = false;
		}
		thrillBoxLine.SetActive(false);
	}
	/// <summary>
	/// hideMark runs before the spin starts, while moveHeaderIndex still points at the previous
	/// landing. spinTimer includes the delay, but it is only decremented once moveHeaderSpin runs.
	/// </summary>
	public void spinLine()
	{
		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);
		
		isTensionSndPlay = false;
		spinSpd = 0f;
		hideMark();
		isRollEnd = false;
		spinTimer = spinTime+spinDelayTime;
		StartCoroutine(spinInterval());
	}
	
	public void spinLineCenter(){
		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);
		
		isTensionSndPlay = false;
		spinSpd = 0f;
		hideMark();	
		isRollEnd = false;
		spinTimer = spinTime+spinDelayTime;
		StartCoroutine(spinInterval());
	}
	
	IEnumerator spinInterval(){
		
		yield return new WaitForSeconds(spinDelayTime);//지연 시간 대기

		startCheckHeaderDis();
		// Bounces the header up a third of a spacing from where it stands over 0.2 s while
		// checkHeaderMoveDis drags the others, then destroys the tween before free spinning.
		Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], (Vector3)rillObjs[moveHeaderIndex].localPosition+Vector3.up*rill_ItemYDis/3, 0,0.2f, Holoville.HOTween.EaseType.Linear);//올라갔다가 내려가는 바이앙 애니
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		
		StartCoroutine(increaseRollSpd(spdIncrease*5f, spdUpframe/5));

		startMoveHeaderSpin();//헤더부터 내려올수 있게 스톱 위치 지정 실
	}
	
	
	IEnumerator spinIntervalCenter()
	{
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], (Vector3)rillObjs[moveHeaderIndex].localPosition+Vector3.up*rill_ItemYDis/3, 0,0.2f, Holoville.HOTween.EaseType.Linear);
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		
		StartCoroutine(increaseRollSpd(spdIncrease*5f, spdUpframe/5));
		
		startMoveHeaderSpin();
	}
	
	/// <summary>
	/// The two driver coroutines stop each other, because both move every non-header object;
	/// running them together would move the column twice per frame.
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
	
	/// <summary>
	/// The caller owns the returned instance.
	/// </summary>
	public Transform makeRillMarkEff(int p_id){
		Transform tMarkEff = Instantiate( rillMarkEffPre[p_id] )as Transform;
		return tMarkEff;
	}
	
	public Transform makeBoxAniEff()
	{
		Transform tMarkEff = Instantiate(rillBoxAniEff) as Transform;
		return tMarkEff;
	}
	
	/// <summary>
	/// Must run before any spin: it allocates the ring and fills it with random prefab ids 0..10.
	/// Reels 1 to 3 draw only 0..9, so id 10 appears only on reels 0 and 4.
	/// </summary>
	public void initLine(Transform[] p_rillPrefabs = null, int p_rillSize = 30){
		
		if(p_rillPrefabs != null){
			rillPreFabs = p_rillPrefabs;
		}
		
		if(myTransform == null){
			myTransform = transform;
		}
		
		rillObjs = new Transform[p_rillSize];
		rillSize = p_rillSize;
		
		{
			
			int tRanSymbol;
			for(int fi=0; fi < rillObjs.Length; fi++){
				tRanSymbol = UnityEngine.Random.Range(0, 11);  //랜덤으로 심볼생성

                if (rillLineIndex == 1 || rillLineIndex == 2 || rillLineIndex == 3)
                {
                    tRanSymbol = UnityEngine.Random.Range(0, 10);
                }
				
				// With empty slots insertRillObj stacks objects by index; with spacing 150 and
				// bottom count 3, index 0 sits at -450 and index 3 at 0.
				insertRillObj(fi, tRanSymbol); //바뀔 위치 지정
			}
		}

		moveHeaderIndex = 0;
	}

    /// <summary>
    /// Same as initLine, but every reel draws from ids 0..10.
    /// </summary>
    public void initSavedLine(Transform[] p_rillPrefabs = null, int p_rillSize = 30)
    {

        if (p_rillPrefabs != null)
        {
            rillPreFabs = p_rillPrefabs;
        }

        if (myTransform == null)
        {
            myTransform = transform;
        }

        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;

        {

            int tRanSymbol;
            for (int fi = 0; fi < rillObjs.Length; fi++)
            {
                tRanSymbol = UnityEngine.Random.Range(0, 11);  //임시 심볼 각 위치별 심볼 생성

                insertRillObj(fi, tRanSymbol); //바뀔 위치 지정
            }
        }

        moveHeaderIndex = 0;
    }

    /// <summary>
    /// A fresh slot is placed from its index. An existing object hands over its position, is
    /// converted back to normal and destroyed, so the ring keeps its spacing.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1, bool isSticky = false)
    {
        
        Vector3 tTargetPos = Vector3.zero;
        if (rillObjs[p_index] == null)//지정된 위치에 기존 심볼이 없을 경우?
        {
            tTargetPos = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
        }
        else//해당 위치에 기존 심볼이 존재할 경우
        {
            tTargetPos = rillObjs[p_index].localPosition;
            DFSymbol tDFS = rillObjs[p_index].GetComponent<DFSymbol>();
            tDFS.changeCentralSymbolToNomal(p_viewLine);
            Destroy(rillObjs[p_index].gameObject);//기존 심볼 지우기
        }
        
        rillObjs[p_index] = Instantiate(rillPreFabs[p_id]) as Transform;//새로만드는 심볼 프리팹 복사
        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = tTargetPos;
        rillObjs[p_index].localScale = Vector3.one;
        // Id 11 inserted non-sticky schedules FreezyStickyInterval; it is started by name, so
        // StopCoroutine with that string could cancel it.
        if (p_id == 11 && !isSticky)
		{
            StartCoroutine("FreezyStickyInterval", p_viewLine);
		}

        return rillObjs[p_index];
    }
    /// <summary>
    /// After 0.4 s the manager's sticky parent is asked to turn this reel and row into a sticky
    /// freezy symbol.
    /// </summary>
    IEnumerator FreezyStickyInterval(int p_viewLine)
    {
        yield return new WaitForSeconds(0.4f);
        rillManager.m_SlotStickyParent.MakeStickyFreezy(rillLineIndex, p_viewLine);//프리짓 변경
    }
    
    /// <summary>
    /// freezy로 변경
    /// </summary>
    public void ChangeFreezy(byte[] p_symbol,int vIdx)
    {
        // View rows 0, 1 and 2 map to child indices 14, 15 and 16 of this transform.
        if(vIdx == 0)
        {
            transform.GetChild(14).GetComponent<DFSymbol>().DFSymbolNormalToFreezy(vIdx);
        }
        if (vIdx == 1)
        {
            transform.GetChild(15).GetComponent<DFSymbol>().DFSymbolNormalToFreezy(vIdx);
        }
        if (vIdx == 2)
        {
            transform.GetChild(16).GetComponent<DFSymbol>().DFSymbolNormalToFreezy(vIdx);  
        }
    }
	public Transform[] GetRillInfo()
    {
        return rillObjs;
    }
    /// <summary>
    /// Resets speed to baseSpd, then adds p_increase once per frame for p_frame frames; a zero
    /// frame count leaves the speed at baseSpd.
    /// </summary>
    IEnumerator increaseRollSpd(float p_increase, int p_frame){
		spinSpd = baseSpd;
		for(int fi=0;fi<p_frame;fi++){
			yield return 0;
			spinSpd += p_increase;
		}
	}
	
	/// <summary>
	/// Runs until stopped: moves the header by speed times frame time and shifts the others by the
	/// same distance.
	/// </summary>
	IEnumerator moveHeaderSpin(){
		while(true){
			spinTimer -= Time.deltaTime;
			float  moveDis = spinSpd * Time.deltaTime;
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}
	
	
	/// <summary>
	/// Each frame, the distance the header moved since the last frame (down is positive) is applied
	/// to every other object, so the column follows whatever tween is moving the header.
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
	
	private void moveRillObjs(float moveDis)
	{
		for(int fi = 0; fi < rillObjs.Length; fi++){
			if(fi != moveHeaderIndex)
				rillObjs[fi].localPosition -= Vector3.up * moveDis;
		}
		
		checkObjBottom();
	}
	
	
	/// <summary>
	/// Walks the ring once, starting from the lowest object. Any object below
	/// -rill_ItemYDis*itemBottomCnt is moved one spacing above its predecessor, and index 0 takes
	/// the last index as its predecessor.
	/// </summary>
	private void checkObjBottom()
	{
		int tBottomIndex = findBottomIndex();
		for(int fi = 0; fi < rillObjs.Length; fi++){
			if(rillObjs[tBottomIndex].localPosition.y < -rill_ItemYDis*itemBottomCnt){
				int tFrontIndex = tBottomIndex-1;
				if(tFrontIndex < 0) 
					tFrontIndex = rillObjs.Length - 1;
				rillObjs[tBottomIndex].localPosition = Vector3.up * (rillObjs[tFrontIndex].localPosition.y +  rill_ItemYDis);
			}
			tBottomIndex++;
			if(tBottomIndex >= rillObjs.Length)
				tBottomIndex = 0;
		}
	
	}
	
	/// <summary>
	/// Lowest localPosition.y wins; on ties the earlier index is kept.
	/// </summary>
	private int findBottomIndex()
	{
		int tReturn = 0;
		for(int fi=1; fi<rillObjs.Length; fi++){
			if(rillObjs[tReturn].localPosition.y > rillObjs[fi].localPosition.y){
				tReturn = fi;
			}
		}
		return tReturn;
	}
	
	/// <summary>
	/// Destroys every object, but rillObjs keeps the destroyed references, so initLine must run
	/// again before the reel is used.
	/// </summary>
	public void clearRill()
	{
		foreach(Transform t in rillObjs){
			Destroy(t.gameObject);
		}
	}
	
	public Transform getRillObj(int p_index)
	{
		return rillObjs[p_index];
	}
}
