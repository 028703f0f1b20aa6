/*
 * Drives one vertical reel of a slot display: it builds a ring of symbol objects, scrolls them
 * while spinning, and lands three result symbols at the centre with a small overshoot and bounce.
 * All motion goes through a single header object: either moveHeaderSpin pushes it down at spinSpd
 * and shifts every other object by the same amount, or a HOTween tween moves it and
 * checkHeaderMoveDis copies each frame's header displacement onto the rest. Objects that fall
 * below the bottom limit are recycled to the top. The expected order is initLine, then spinLine
 * for each spin, then setResult or setFakeThrillResult, whose coroutines wait for spinTimer and
 * thrillTime to run out before they swap in the result symbols and tween to rest. After a normal
 * stop, this reel's bonus and scatter symbols are added to static counters on TOMRillManager,
 * which reels that stop later read to choose which marks to show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class TOMRillLine : MonoBehaviour {

	private Transform myTransform;

	/// <summary>
	/// These strings must match the coroutine method names exactly, because startMoveHeaderSpin and
	/// startCheckHeaderDis start and stop those coroutines by name.
	/// </summary>
	private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	private static string INCREASE_SPD = "increaseRollSpd";

	public int rillLineIndex;

	/// <summary>
	/// Tween slots used by the stop sequences: 0 to 3 for the fake thrill, 4 and 5 for the normal
	/// stop. stopRill destroys and clears every slot.
	/// </summary>
	private Tweener[] rillTweeners = new Tweener[10];

	private float stopDuration = 0.5f;
    private float stopUpDuration = 0.07f;

	public float thrillTime = 0f;

	/// <summary>
	/// 0 after setResult, 1 after setFakeThrillResult, and -1 once a stop sequence has begun
	/// inserting result symbols. stopRill does nothing while it is -1.
	/// </summary>
	private int resultType;

	private bool isHasBonus = false;

	/// <summary>
	/// Per visible row bit flags, tested against ENUM_objMarkKind values by the show methods. Index
	/// 0 is the row below the header, index 1 the header and index 2 the row above it.
	/// </summary>
	private byte[] objMark = new byte[3];
	public byte[] resultSymbols = new byte[3];
	private byte[] fakeResultSymbols = new byte[3];

	public GameObject thrillBoxLine;
	public bool isThrillBoxShow = false;

	/// <summary>
	/// Ensures the thrill sound plays only once per spin. spinLine resets it.
	/// </summary>
	private bool isTensionSndPlay = false;

	/// <summary>
	/// False from spinLine until a stop sequence finishes its bounce.
	/// </summary>
	public bool isRollEnd = true;

	private void Start(){

	}

	private void Update(){

	}
	
	/// <summary>
	/// Forces an immediate stop. Zeroing both timers lets the restarted HeaderMoveCheckRollTime
	/// skip its waiting loops, so it goes straight to landing on resultSymbols, even in fake-thrill
	/// mode. StopAllCoroutines also ends the free spin, the speed ramp and any pending result
	/// coroutine.
	/// </summary>
	public void stopRill(){

		if(resultType == -1)
			return;

		spinTimer = 0;
		thrillTime = 0;

		StopAllCoroutines();

		for(int i = 0; i < rillTweeners.Length; i++){
			if(rillTweeners[i] != null)
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);

			rillTweeners[i] = null;
		}

		StartCoroutine( HeaderMoveCheckRollTime() );
	}

	public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime){

		isHasBonus = false;
		foreach(byte t_symbol in p_result){
			// Symbols 12 to 15 are the bonus ids that addFindBonusCnt counts. They correspond to
			// prefabs 11 to 14, which initLine stacks together.
			if(t_symbol == 12 || t_symbol == 13 || t_symbol == 14 || t_symbol == 15)
				isHasBonus = true;
		}

		resultType = 0;

		// The arrays are stored by reference, not copied.
		objMark = p_objMark;

		resultSymbols = p_result;

		thrillTime = p_thrillTime;

		StartCoroutine( HeaderMoveCheckRollTime() );
	}

	/// <summary>
	/// Lands first on a fake result that shows p_targetSymbol, then spins again and lands on the
	/// real p_result.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime){

		resultType = 1;
		
		objMark = p_objMark;
		
		resultSymbols = p_result;

		thrillTime = p_thrillTime;

		bool hasTarget = false;

		for(int j = 0; j < p_result.Length; j++){
			if(p_result[j] == p_targetSymbol){
				hasTarget = true;
				break;
			}
		}

		// When the real result already contains the target, the fake landing reuses the same
		// array.
		if(hasTarget){
			fakeResultSymbols = p_result;
		}else{
			for(int j = 0; j < p_result.Length; j++){
				// Random.Range with int arguments excludes the maximum, so ids run from 1 to
				// rillPreFabs.Length. Subtracting 1 in insertCurrectSymbol then gives a valid
				// prefab index.
				fakeResultSymbols[j] = (byte)Random.Range(1, rillPreFabs.Length + 1);
			}

			fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
		}

		StartCoroutine(setFakeThrillResultInterval());
	}
	
	IEnumerator setFakeThrillResultInterval(){

		// spinTimer only decreases while moveHeaderSpin is running, so this waits for the free
		// spin to use up its spin time.
		while(spinTimer > 0f)
			yield return 0;
		
		while(thrillTime > 1.3f){ 
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		// The thrill box is shown only if some thrill time is left after the silent countdown to
		// 1.3 s.
		if( thrillTime > 0 && thrillTime < 1.35f ){
			if(thrillBoxLine)
				thrillBoxLine.SetActive(true);
		}

		while(thrillTime > 0f){ 
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		resultType = -1;

		insertCurrectSymbol(fakeResultSymbols);

		startCheckHeaderDis();

		// A third of the symbol spacing below zero, so the slow 1.5 s slide overshoots the rest
		// position before the header is pulled back.
		Vector3 t_rill_itemYDis = Vector3.down * rill_ItemYDis / 3f;

		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], t_rill_itemYDis, 0f, 1.5f, EaseType.Linear);

		yield return new WaitForSeconds( 1.51f );

		// This 2 s tween back to zero is destroyed after 1.7 s, so the reel starts spinning again
		// before it settles.
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, 2f, EaseType.Linear);

		yield return new WaitForSeconds( 1.7f );

		HotweenAnimation.DestoryAnimation( rillTweeners[1] );

		// With the defaults this is 500 per frame for 60/10 = 6 frames, so the reel reaches
		// baseSpd + 3000, the same speed the normal spin start reaches.
		StartCoroutine( increaseRollSpd(spdIncrease*10, spdUpframe/10) );

		startMoveHeaderSpin();

		yield return new WaitForSeconds( 1f );

		insertCurrectSymbol(resultSymbols);

		startCheckHeaderDis();

		// The real result stops with a quarter-spacing overshoot over 0.5 s, then bounces back to
		// zero over stopUpDuration.
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4f, 0f, 0.5f, EaseType.Linear);
		
		yield return new WaitForSeconds( 0.51f );

		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
		
		yield return new WaitForSeconds( stopUpDuration );

		yield return new WaitForSeconds( 0.1f );

		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);

		isRollEnd = true;
	}
	
	/// <summary>
	/// Picks the new header ten positions above the current bottom object, still out of view, and
	/// replaces it and its two neighbours with the given symbols. Symbol ids are 1-based, so for
	/// example symbol 5 uses rillPreFabs[4]. Row i of the array goes to slot header - 1 + i.
	/// </summary>
	void insertCurrectSymbol(byte[] p_symbol){
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex()+10);

		for(int i = 0; i < p_symbol.Length; i++){
			TOMSymbol t_script = insertRillObj( N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(p_symbol.Length/2)+i), p_symbol[i]-1, i ).GetComponent<TOMSymbol>();
			t_script.viewLineIndex = i;
			t_script.changeSymbolToUnVeiw();
		}
	}

	
	/// <summary>
	/// Normal result landing. The thrill phase covers the last 1.2 s of thrillTime, or all of it if
	/// it starts below 1.2 s. A thrillTime of 0 skips the phase entirely.
	/// </summary>
	IEnumerator HeaderMoveCheckRollTime(){

        while (spinTimer > 0f)
			yield return 0;
		
		while(thrillTime > 1.2f){ 
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		while(thrillTime > 0f){ 

			if( !isTensionSndPlay ){
				isTensionSndPlay = true;
				TOMSlotManager.sndPlayer.playSound((int)ENUM_snd.THRILL);

                if (isThrillBoxShow)
                    thrillBoxLine.SetActive(true);

                // These checks read bonusRillStopCnt before this reel adds its own bonus symbols,
                // so they reflect only reels that stopped earlier.
                if ((isThrillBoxShow && TOMRillManager.bonusRillStopCnt >= 4 && rillLineIndex == 1)
                    || (isThrillBoxShow && TOMRillManager.bonusRillStopCnt >= 8 && rillLineIndex == 3)
                    )
                    TOMSlotManager.sndPlayer.playSound((int)ENUM_snd.THRILL2);
			}

			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		// Switching to follower mode stops moveHeaderSpin. The tweens that follow then pull the
		// new header down to local y 0, and checkHeaderMoveDis carries the whole ring along with
		// it.
		resultType = -1;

		insertCurrectSymbol(resultSymbols);
	
		startCheckHeaderDis();

		// Overshoots to a third of the spacing below rest in 0.25 s. The two waits that follow
		// total 0.26 s, so the bounce starts just after this tween ends.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 0.25f, EaseType.Linear);
		yield return new WaitForSeconds( 0.1f );

		yield return new WaitForSeconds( 0.16f );

		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
        TOMSlotManager.sndPlayer.playSound((int)ENUM_snd.HITSTOP2);

        yield return new WaitForSeconds( stopUpDuration );

		yield return new WaitForSeconds( 0.1f );

		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);

		isRollEnd = true;

        // Counting runs after isRollEnd is set, so each reel adds to the static counters when it
        // stops.
        activeCurBonus();
        activeCurScatter();
    }

    void addFindWildCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            // Ids 16, 17 and 10 are the symbols counted as wilds.
            if (resultSymbols[i] == 16 || resultSymbols[i] == 17 || resultSymbols[i] == 10)
            {
                TOMRillManager.wildRillStopCnt++;
            }
        }
    }

    /// <summary>
    /// Shows wild marks on this reel only when this reel added wilds and the reel index equals the
    /// new total. If it added none, it asks the grandparent to hide the wild marks.
    /// </summary>
    void activeCurWild()
    {

        int t_beforeCnt = TOMRillManager.wildRillStopCnt;

        addFindWildCnt();
        
        if (t_beforeCnt == TOMRillManager.wildRillStopCnt)
        {
            myTransform.parent.parent.SendMessage("hideWildMark");
        }
        else if (rillLineIndex == TOMRillManager.wildRillStopCnt)
        {
            showWildMark();
        }
    }

    void addFindBonusCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
			if (resultSymbols[i] == 12 || resultSymbols[i] == 13 || 
			    resultSymbols[i] == 14 || resultSymbols[i] == 15 )
            {
                TOMRillManager.bonusRillStopCnt++;
            }
        }
    }

    /// <summary>
    /// Only reels 1 and 3 can show bonus marks. Reel 3 shows them at a total of 4 to 7 and also at
    /// 8 or more; below 4 it asks the grandparent to hide bonus marks. Reel 1 shows them at 4 or
    /// more. For example, 1 bonus earlier plus 3 on reel 1 gives 4, so reel 1 shows its marks.
    /// </summary>
    void activeCurBonus()
    {

        int t_beforeCnt = TOMRillManager.bonusRillStopCnt;
        addFindBonusCnt();
        if (rillLineIndex == 3 && TOMRillManager.bonusRillStopCnt < 8 )
        {
            myTransform.parent.parent.SendMessage("hideBonusMark");
            if (rillLineIndex == 3
                && TOMRillManager.bonusRillStopCnt >= 4)
            {
                showAllBonusMark2();
            }
        }
        else
        {

            if (rillLineIndex == 1
                && TOMRillManager.bonusRillStopCnt >= 4)
            {
                showAllBonusMark2();
            }

            if (rillLineIndex == 3
                && TOMRillManager.bonusRillStopCnt >= 8)
            {
                showAllBonusMark2();
            }

        }
    }

    void addFindScatterCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {

            Debug.Log("=============> addFindScatterCnt " + resultSymbols[i]);
            if (resultSymbols[i] == (int)ENUM_symbolKind.SCT)
            {
                TOMRillManager.scatterRillStopCnt++;
            }
        }
    }

    /// <summary>
    /// Scatter thresholds rise by reel: reel 0 needs 1, reel 2 needs 2 and reel 4 needs 3. Below
    /// its threshold, reel 2 or reel 4 asks the grandparent to hide scatter marks. For example,
    /// scatters on reels 0 and 2 make the total 2 when reel 2 stops, so reel 2 shows its marks.
    /// </summary>
    void activeCurScatter()
    {
        int t_beforeCnt = TOMRillManager.scatterRillStopCnt;

        addFindScatterCnt();

        if ( (rillLineIndex == 4 && TOMRillManager.scatterRillStopCnt < 3) 
            || ( rillLineIndex == 2 && TOMRillManager.scatterRillStopCnt < 2) )
        {
            myTransform.parent.parent.SendMessage("hideScatterMark");
        }
        else if ( TOMRillManager.scatterRillStopCnt >= 1 && rillLineIndex == 0 )
        {
            showAllScatterMark2();
        }
        else if (TOMRillManager.scatterRillStopCnt >= 2 && rillLineIndex == 2)
        {
            showAllScatterMark2();
        }
        else if (TOMRillManager.scatterRillStopCnt >= 3 && rillLineIndex == 4)
        {
            showAllScatterMark2();
        }
    }

    /// <summary>
    /// Calls showBonus on all three visible symbols of this reel, without filtering by objMark.
    /// </summary>
    public void showAllBonusMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {

            TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
            t_script.viewLineIndex = i;
            t_script.showBonus(true, i, false);
		}
	}

    public void showAllScatterMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
            t_script.viewLineIndex = i;
            t_script.showScatter(true, i);
        }
    }

    public void showAllWildMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (objMark[i] > 0)
            {
                TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
                t_script.viewLineIndex = i;
                t_script.showWildMark(i);
            }
        }
    }

    public void showWildMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
            t_script.viewLineIndex = i;
            t_script.showWildMark(i);
        }
    }

    public void showMark( bool p_isLoopAni = false ){

		for(int i = 0; i < objMark.Length; i++){
            // Matches the WILD flag or the literal bit 4. Central symbols get their own animation
            // instead of the plain mark.
            if ((objMark[i] & (int)ENUM_objMarkKind.WILD) > 0 || (objMark[i] & 4) > 0)
            {
                TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
                t_script.viewLineIndex = i;
                if (t_script.isCentralSymbol())
                {
                    t_script.showCentralAni(i, false, p_isLoopAni);
                }
                else
                {
                    t_script.showMark(0, i, p_isLoopAni);
                }
			}
		}
	}

    public void ShowMarkWildDog()
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)ENUM_objMarkKind.BROKENWHEEL) > 0 )
            {
                TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
                t_script.viewLineIndex = i;
                t_script.ShowDogWildMark(i);
            }
        }
    }

    public void ShowMarkWildMan()
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)ENUM_objMarkKind.BROKENWHEEL) > 0)
            {
                TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
                t_script.viewLineIndex = i;
                t_script.ShowManWildMark(i);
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
                TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
                t_script.viewLineIndex = i;
                t_script.showMark(1, i);
            }
        }
    }

    public void showAllTOTMark(){
		
		for(int i = 0; i < objMark.Length; i++){

			if( ( objMark[i] & (int)ENUM_objMarkKind.TOT ) > 0 ){
				TOTSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+i)].GetComponent<TOTSymbol>();
				t_script.viewLineIndex = i;
				t_script.showMark(0, i);
			}
		}
	}

    public void showAllScatterMark(bool p_isScale)
    {

        for (int i = 0; i < objMark.Length; i++)
        {

            if ((objMark[i] & (int)ENUM_objMarkKind.SCATTER) > 0)
            {
                TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
                t_script.viewLineIndex = i;
                t_script.showScatter(p_isScale, 0);
            }
        }
    }

    public void showAllBonusMark(bool p_isScale, bool p_isLoop = false)
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            // Filters on the TOT flag, not a bonus flag.
            if ((objMark[i] & (int)ENUM_objMarkKind.TOT) > 0)
            {
                TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOMSymbol>();
                t_script.viewLineIndex = i;
                t_script.showBonus(p_isScale, 0, p_isLoop);
            }
        }
    }

    public List<TOMSymbol> getChildSymbol()
    {
        List<TOMSymbol> t_listSymbol = new List<TOMSymbol>();
        return t_listSymbol;
    }

    /// <summary>
    /// Returns the first visible slot that holds the HOUSE symbol with the TOT flag set, or null if
    /// there is none.
    /// </summary>
    public TOTSymbol getTOTHouseSymbol()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            TOTSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOTSymbol>();
            if (t_script.symbolId == (int)ENUM_symbolKind.HOUSE && (objMark[i] & (int)ENUM_objMarkKind.TOT) > 0)
            {
                return t_script;
            }
        }
        return null;
    }

	public void showBox( ){

		for(int i = 0; i < objMark.Length; i++){
			Debug.Log("objMark[i] " + objMark[i] );
			if( objMark[i] > 0 ){
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+i)].SendMessage("showBox");
			}
		}
	}

	/// <summary>
	/// p_index is a visible row from 0 to 2, and p_extra is a flag mask that must overlap that
	/// row's objMark.
	/// </summary>
	public void showMarkWithIndex(int p_index, int p_extra){

		Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + ( objMark[p_index] &  p_extra ));

		if( ( objMark[p_index] &  p_extra ) > 0 ){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+p_index)].SendMessage("showMark", p_extra);
		}
	}

	public void showMarkWithIndexScaleUp(int p_index, int p_extra){
		
		Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + ( objMark[p_index] &  p_extra ));
		
		if( ( objMark[p_index] &  p_extra ) > 0 ){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+p_index)].SendMessage("showMarkScale", p_extra);
		}
	}

	public void showAllMoneyWheelMark(){
		
		for(int i = 0; i < objMark.Length; i++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+i)].SendMessage("showMoneyWheelMark");
		}
	}

	public void showAllGateOpen(){
		
		for(int i = 0; i < objMark.Length; i++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+i)].SendMessage("showGateOpen", i);
		}
	}
	
	public void showAllGateOpen2(){
		
		for(int i = 0; i < objMark.Length; i++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+i)].SendMessage("showGateMark", i);
		}
	}

	public void playAllSymbolSnd(){
		
		for(int i = 0; i < objMark.Length; i++){
			TOMSymbol t_script = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+i)].GetComponent<TOMSymbol>();
			t_script.playSymbolSound((int)ENUM_snd.G_STICK);
			t_script.playSymbolSound((int)ENUM_snd.RESULT);
		}
	}

	public void setSymbolMark(byte[] p_objMark, byte[] p_result){

		objMark = p_objMark;

		resultSymbols = p_result;
	}
	
	public void showAllWildNumMark( bool p_isShot ){
		
		for(int i = 0; i < objMark.Length; i++){
			if( objMark[i] > 0  ){
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(objMark.Length/2)+i)].SendMessage("showWildNumMark", p_isShot);
			}
		}
	}

	/// <summary>
	/// Covers five slots, from two below the header to two above it, so the rows next to the
	/// visible ones are cleared as well.
	/// </summary>
	public void hideMark(int p_symbol = -1){
		for( int i = 0, t_length = objMark.Length+2; i < t_length; i++){
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-(t_length/2)+i)].SendMessage("hideMark", p_symbol);
		}
	}

	public Transform[] rillMarkEffPre;
	public Transform[] rillPreFabs;
	
	public Transform rillBoxAniEff;
	
	public float spinDelayTime;
	public float spinTimer;
	public float baseSpd;
	public float spinTime = 2f;

	private Transform[] rillObjs;

    /// <summary>
    /// Only hideThrillBox writes these flags here, setting every one to false.
    /// </summary>
    public bool[] isThrillActive = new bool[3];

	public Transform[] rillBoxEff;
	
	public TOMRillManager rillManager;

	private int moveHeaderIndex;

	public int rillSize;
	
	public float spinSpd;
	
	public float rill_ItemYDis = 150f;
	
	public int itemBottomCnt = 3;
	
	public float spdIncrease = 50f;
	public int spdUpframe = 60;
	

	public void hideThrillBox(){
		for(int i = 0; i < isThrillActive.Length ; i++){
			isThrillActive[i] = false;
		}

		thrillBoxLine.SetActive( false );
	}

	/// <summary>
	/// Must follow initLine, because hideMark and the spin read rillObjs and moveHeaderIndex. The
	/// spin lasts spinTime after spinDelayTime, measured by moveHeaderSpin.
	/// </summary>
	public void spinLine(){
		
		if(thrillBoxLine)
			thrillBoxLine.SetActive(false);

		isTensionSndPlay = false;

		spinSpd = 0;

		hideMark();

		isRollEnd = false;

		spinTimer = spinTime + spinDelayTime;

		StartCoroutine(spinInterval());
	}

	IEnumerator spinInterval(){
		yield return new WaitForSeconds( spinDelayTime );

		startCheckHeaderDis();

		// A short wind-up: the header rises a third of a spacing over 0.2 s before the downward
		// spin starts.
		Vector3 t_rill_itemYDis = Vector3.up * rill_ItemYDis / 3f;

		Tweener t_stopTween = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + t_rill_itemYDis, 0f, 0.2f, EaseType.Linear);
		yield return new WaitForSeconds( 0.2f );

		HotweenAnimation.DestoryAnimation(t_stopTween);

		// With the defaults this is 250 per frame for 60/5 = 12 frames, so the reel reaches
		// baseSpd + 3000.
		StartCoroutine( increaseRollSpd(spdIncrease*5, spdUpframe/5) );

		startMoveHeaderSpin();
	}

	/// <summary>
	/// The two movement modes exclude each other: each starter stops both named coroutines before
	/// starting its own, so the ring never gets moved twice in a frame.
	/// </summary>
	public void startMoveHeaderSpin(){
		StopCoroutine( CHECK_HEADER_MOVEDIS );
		StopCoroutine( MOVE_HEADER_SPIN );
		StartCoroutine( MOVE_HEADER_SPIN );
	}

	public void startCheckHeaderDis(){
		StopCoroutine( MOVE_HEADER_SPIN );
		StopCoroutine( CHECK_HEADER_MOVEDIS );
		StartCoroutine( CHECK_HEADER_MOVEDIS );
	}

	public Transform makeRillMarkEff(int p_id){
		Transform t_transform = Instantiate(rillMarkEffPre[p_id]);
		return t_transform;
	}

	public Transform makeBoxAniEff(){
		Transform t_transform = Instantiate(rillBoxAniEff);
		return t_transform;
	}
	
	/// <summary>
	/// Fills the reel with random symbols. Random.Range(0, 12) yields 0 to 11, so the stacked
	/// branch runs only on 11, only for reels 1 and 3, and only when at least four slots remain. It
	/// places prefabs 11 to 14 in a row and skips the index past them. Other slots get prefab 0 to
	/// 8.
	/// </summary>
	public void initLine(Transform[] p_rillPrefabs = null, int p_rillSize = 30){
		if(p_rillPrefabs != null)
			rillPreFabs = p_rillPrefabs;
		
		if(myTransform == null)
			myTransform = transform;

		rillObjs = new Transform[p_rillSize];
		rillSize = p_rillSize;

		for(int i = 0; i < rillObjs.Length; i++){

			int t_index = Random.Range(0, 12);

			if( t_index >= 11 && t_index <= 14 && rillObjs.Length - i >= 4 && ( rillLineIndex == 1 || rillLineIndex == 3 ) ){

				insertRillObj( i++ , 11 );
				insertRillObj( i++ , 12 );
				insertRillObj( i++ , 13 );
				insertRillObj( i , 14 );
			}else{
				t_index = Random.Range(0, 9);
				insertRillObj( i , t_index);				
			}
		}
		
		moveHeaderIndex = 0;
	}

	/// <summary>
	/// A new slot is placed by index. With spacing 150 and itemBottomCnt 3, index 0 sits at y -450,
	/// index 3 at 0 and index 29 at 3900. Replacing a slot keeps the old object's position and
	/// destroys that object.
	/// </summary>
	public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1){
		
		Vector3 t_pos = Vector3.zero;
		
		if( rillObjs[p_index] == null ){
			t_pos = Vector3.up * ( rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt );
		}else{
			t_pos = rillObjs[p_index].localPosition;
            rillObjs[p_index].GetComponent<TOMSymbol>().changeCentralSymbolToNomal(p_viewLine);
            Destroy( rillObjs[p_index].gameObject );
		}
		
		rillObjs[p_index] = (Transform)Instantiate(rillPreFabs[p_id]);
		
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name = p_index+"";
		rillObjs[p_index].localPosition = t_pos;
		rillObjs[p_index].localScale = Vector3.one;
		
		return rillObjs[p_index];
	}

	public Transform[] GetRillInfo(){
		return rillObjs;
	}

	/// <summary>
	/// The speed restarts at baseSpd and then rises by p_increase after each frame, for p_frame
	/// frames.
	/// </summary>
	IEnumerator increaseRollSpd(float p_increase, int p_frame){
		
		spinSpd = baseSpd;
		
		for(int i = 0; i < p_frame; i++){
			yield return 0;
			spinSpd += p_increase;
		}
	}

	IEnumerator moveHeaderSpin(){

		while(true){
			
			spinTimer -= Time.deltaTime;
			
			float moveDis = spinSpd * Time.deltaTime;
			
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
			
			moveRillObjs(moveDis);
			
			yield return 0;
		}
	}

	IEnumerator checkHeaderMoveDis(){
		
		// Tracks the header's last Y so that each frame moves the other objects by the distance
		// the tween moved it.
		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;

		while(true){
			
			float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
			
			moveRillObjs(headerMoveDis);
			
			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
			
			yield return 0;
		}
	}
	
	/// <summary>
	/// The header is skipped because its movement comes from the spin loop or from a tween.
	/// </summary>
	void moveRillObjs(float moveDis){
		
		for(int i = 0; i < rillObjs.Length; i++){
			
			if(i == moveHeaderIndex)
				continue;
			
			rillObjs[i].localPosition -= Vector3.up * moveDis;
		}
		checkObjBottom();
	}
	
	/// <summary>
	/// Starting from the lowest object, walks once around the ring. Any object below -rill_ItemYDis
	/// * itemBottomCnt is moved to one spacing above the object with the previous index, wrapping
	/// to the last, which is the object recycled to the top just before it. This keeps the ring's
	/// cyclic order, for example 0 going above 29.
	/// </summary>
	void checkObjBottom(){
		
		int bottomIndex = findBottomIndex();

		for(int i = 0; i < rillObjs.Length; i++){

			if(rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt){
				int frontIndex = bottomIndex - 1;
				
				if(frontIndex < 0)
					frontIndex = rillObjs.Length - 1;

				rillObjs[bottomIndex].localPosition = Vector3.up * ( rillObjs[frontIndex].localPosition.y + rill_ItemYDis );
			}
			
			bottomIndex++;
			
			if(bottomIndex >= rillObjs.Length)
				bottomIndex = 0;
		}
	}
	
	/// <summary>
	/// Returns the object with the lowest Y. On a tie, the earlier index wins.
	/// </summary>
	int findBottomIndex(){
		int bottomIndex = 0;
		
		for(int i = 1; i < rillObjs.Length; i++){
			if(rillObjs[bottomIndex].localPosition.y > rillObjs[i].localPosition.y)
				bottomIndex = i;
		}

		return bottomIndex;
	}

	public void clearRill(){

		foreach(Transform t_obj in rillObjs)
			Destroy(t_obj.gameObject);

	}

	public Transform getRillObj(int p_index){
		return rillObjs[p_index];
	}
}
