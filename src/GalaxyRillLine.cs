/*
 * Drives one slot reel column: a ring of instantiated symbol transforms spaced rill_ItemYDis
 * apart, where only the object at moveHeaderIndex is moved directly, by spinSpd or by a tween, and
 * every other object is shifted by the same distance and wrapped from below the bottom limit back
 * to the top. spinLine starts a spin; setResult or setFakeThrillResult then waits for spinTimer
 * and thrillTime to run out, writes the result symbols into the ring around a new header, and dips
 * the header down and back to stop. The mark and symbol methods afterwards address the visible
 * rows centered on moveHeaderIndex, with objMark choosing which rows react. initLine must run
 * first, since everything else indexes rillObjs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class GalaxyRillLine : MonoBehaviour {
	
	public Transform[] rillMarkEffPre;
	
	Transform myTransform;
	
	public int rillLineIndex;
	public float thrillTime;
	/// <summary>
	/// 0 after setResult, 1 after setFakeThrillResult, -1 once a stop sequence has written symbols;
	/// stopRill does nothing while it is -1.
	/// </summary>
	private int resultType ;
	
	public GameObject thrillBoxLine;
	public float spinDelayTime = 0;
	public float spinTimer = 0;
	public Transform[] rillPreFabs;
	private Transform[] rillObjs;
	
	public float spinTime = 2f;
	private float stopDuration = 0.5f;
	private float stopUpDuration = 0.07f;
	public float rill_ItemYDis = 150;
	public int itemBottomCnt = 3;
	private int moveHeaderIndex;
	
	public float baseSpd = 0;
	public float spinSpd = 0;
	public float spdIncrease = 50;
	public int spdUpframe = 60;
	
	public bool isRollEnd = true;
	
	/// <summary>
	/// Per-row flags for the visible rows; most methods treat any non-zero value as marked, and
	/// showSpecialShips tests bit 8.
	/// </summary>
	private byte[] objMark = new byte[3];
	public byte[] resultSymbols = new byte[3];
	byte[] fakeResultSymbols = new byte[3];
	
	public GalaxyRillManager rillManager;


	/// <summary>
	/// Slots 0 to 3 hold the fake-thrill tweens and slots 4 and 5 the normal stop tweens, so
	/// stopRill can destroy whichever are alive.
	/// </summary>
	Tweener[]   rillTweeners = new Tweener[10];
	/// <summary>
	/// Names for the string overloads of StartCoroutine and StopCoroutine, which can only stop
	/// coroutines that were started by name.
	/// </summary>
	const string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	const string MOVE_HEADER_SPIN = "moveHeaderSpin";
	const string INCREASE_SPD = "increaseRollSpd";
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Forces an immediate stop: zeroing both timers lets the wait loops of HeaderMoveCheckRollTime
	/// pass at once, and StopAllCoroutines ends the spin driver, speed ramp and any pending result
	/// sequence before the normal stop runs with the current resultSymbols.
	/// </summary>
	public void stopRill()
	{
		if ( resultType == -1 )
		{
			return;
		}
		spinTimer = 0;
		thrillTime = 0;
		StopAllCoroutines();
		for ( int i = 0; i < rillTweeners.Length; i++ )
		{
			if ( rillTweeners[i] != null )
			{
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			}
			rillTweeners[i] = null;
		}
		StartCoroutine( HeaderMoveCheckRollTime());
	}
	
	
	public void setResult ( byte[] p_result, byte[] p_objMark, float p_thrillTime )
	{
		resultType = 0;
		objMark = p_objMark;

		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		StartCoroutine( HeaderMoveCheckRollTime());
	}
	

	/// <summary>
	/// Shows the target symbol during an extra spin before the real result lands. If p_result
	/// already holds p_targetSymbol it is reused; otherwise random symbols are drawn and one random
	/// row is set to the target.
	/// </summary>
	public void setFakeThrillResult( byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime )
	{
		resultType = 1;
		objMark = p_objMark;

		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		bool tIsFakeSymbol = false;
		for ( int i  =0; i < p_result.Length; i++ )
		{
			if ( p_result[i] == p_targetSymbol )
			{
				tIsFakeSymbol = true;
				break;
			}
		}
		
		if ( tIsFakeSymbol )
		{
			fakeResultSymbols = p_result;
		}else
		{
			
			for ( int i = 0; i < p_result.Length; i++ )
			{
				// Symbol values are one-based, so the int range 1 to rillPreFabs.Length inclusive
				// is drawn; with 10 prefabs, each row gets 1 to 10.
				fakeResultSymbols[i] = (byte)Random.Range(1,rillPreFabs.Length+1);
			}
			fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
			
		}
		
		StartCoroutine( setFakeThrillResultInterval() );
	
	}
	void addEQSlotMoneyWheelCnt()
	{
		for ( int i = 0; i < resultSymbols.Length; i++ )
		{
			if ( resultSymbols[i] == 14 )
			{
				EQRillManager.moneyWheelRillStopCnt++;
			}
		}
	}
	
	
	
	/// <summary>
	/// Waits like HeaderMoveCheckRollTime, stops on the fake symbols with a slow dip, respins
	/// briefly, then stops on the real result.
	/// </summary>
	IEnumerator setFakeThrillResultInterval()
	{
		while ( spinTimer > 0 )
		{
			yield return 0;
		}
		while ( thrillTime > 1.3f )
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		// After the loop thrillTime is at most 1.3, so the box shows only when a thrill time above
		// zero was requested.
		if ( thrillTime > 0 && thrillTime < 1.35f && thrillBoxLine )
		{
			thrillBoxLine.SetActive(true);
		}
		
		while ( thrillTime > 0 )
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		resultType = -1;
		insertCurrectSymbol( fakeResultSymbols );
		// Switches the other objects from speed-driven movement to following whatever distance the
		// tween moves the header each frame.
		startCheckHeaderDis();
		// The target is Vector3.down times a third of the spacing, (0,-50,0) with the default 150.
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/3,0,1.5f, EaseType.Linear, null );
		yield return new WaitForSeconds(1.51f);
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero,0,2f, EaseType.Linear, null );
		yield return new WaitForSeconds(1.7f);
		// Ends the 2 s return tween at 1.7 s, just before the spin resumes.
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		
		// With defaults this adds 500 per frame for 6 frames, so spinSpd ends at baseSpd plus
		// 3000.
		StartCoroutine(increaseRollSpd(spdIncrease*10, spdUpframe/10 ));
		startMoveHeaderSpin();
		
		yield return new WaitForSeconds(1f);
		
		insertCurrectSymbol( resultSymbols );
		startCheckHeaderDis();
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/4,0,0.5f, EaseType.Linear, null );
		yield return new WaitForSeconds(0.51f);
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero,0,stopUpDuration, EaseType.Linear, null );
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		if ( thrillBoxLine )
		{
			thrillBoxLine.SetActive(false);
		}
		isRollEnd = true;
	}
	
	
	 /// <summary>
	 /// Chooses a header 10 ring slots past the current lowest object and replaces the objects
	 /// centered on it. With three symbols and a bottom of 3 the header is 13, and symbols 0, 1 and
	 /// 2 go to slots 12, 13 and 14. Replacements keep the old positions, so they appear in place
	 /// mid-spin.
	 /// </summary>
	 void insertCurrectSymbol( byte[] p_symbol )
	{
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
		for ( int i = 0; i < p_symbol.Length; i++ )
		{
			insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-p_symbol.Length/2+i), p_symbol[i]-1);
		}
		
	}
	
	IEnumerator HeaderMoveCheckRollTime()
	{
		while ( spinTimer > 0 )
		{
			yield return 0;
		}
		while ( thrillTime > 1.2f )
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		// The thrill box is shown only during the last 1.2 s, and only if thrillTime was positive.
		while ( thrillTime > 0 )
		{
			if ( thrillBoxLine )
			{
				thrillBoxLine.SetActive(true);
			}
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		resultType = -1;
		insertCurrectSymbol( resultSymbols );
		startCheckHeaderDis();
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down*rill_ItemYDis/3,0,0.25f, EaseType.Linear, null );
		yield return new WaitForSeconds(0.1f);
		// The sound fires 0.1 s into the 0.25 s downward tween.
		GalaxySlotManager.sndPlayer.playSound( 2);
		yield return new WaitForSeconds(0.16f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero,0,stopUpDuration, EaseType.Linear, null );
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);
		if ( thrillBoxLine )
		{
			thrillBoxLine.SetActive(false);
		}
		
		isRollEnd = true;
		
		
		activeCurScatter();
		
		//檢查Gate是否有啟動
		if ( rillLineIndex == 2 && GalaxyRillManager.gateSymbolCnt >= 2 )
		{
			rillManager.showThrillGateMark();
		}
		
	}


	void addFindScatterCnt()
	{
	}
	
	void activeCurScatter()
	{
	}
	
	public void showAllScatterMark2()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{	
			// Row i maps to ring slot moveHeaderIndex - objMark.Length/2 + i, the same layout
			// insertCurrectSymbol used to place the result.
			GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
			symbol.viewLineIndex = i; 
			symbol.showScatter(false,i);	
		}
	}
	
	public void showAllWildMark2()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			if ( objMark[i] > 0 )
			{
				GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
				symbol.viewLineIndex = i;
				symbol.showWildMark( i);
			}
		}
	}
	
	public void showMark( bool p_isLoopAni = false )
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			if ( objMark[i] > 0 )
			{
				GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
				symbol.viewLineIndex = i;
				symbol.showMark(0, i, p_isLoopAni );
			}
			
		}
	}
	
	public void showSpecialShips()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			
			if ( (objMark[i] & 8) > 0 )
			{
				GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
				symbol.viewLineIndex = i;
				symbol.showSpecialShipMark(0, i, false );
			}
			
		}
	}
	
	public void showStickyMark()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			Debug.Log("objMark[i] "+objMark[i] );
			if ( objMark[i] > 0 )
			{
				GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
				symbol.viewLineIndex = i;
				symbol.showMark(1,i, false );
			}
		}
	}
	
	public void showAllScatterMark( bool p_isScale )
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{	
			GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
			symbol.viewLineIndex = i; 
			symbol.showScatter(p_isScale,0);	
		}
	}
	
	
	
	public void showBox()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			Debug.Log("objMark[i] "+objMark[i] );
			if ( objMark[i] > 0 )
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("showBox");
			}
		}
	}
	
	public void showMarkWithIndex( int p_index, int p_extra )
	{
		Debug.Log("showMarkWithIndex mark "+objMark[p_index]+ " markvalue "+( objMark[p_index] & p_extra ) );
		// p_extra is a bit mask tested against this row's flags; the message goes only to rows
		// with a matching bit.
		if ( ( objMark[p_index] & p_extra ) > 0 )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+p_index)].SendMessage("showMark", p_extra );
		}
	}
	
	public void showMarkWithIndexScaleUp( int p_index, int p_extra )
	{
		Debug.Log("showMarkWithIndexScaleUp mark "+objMark[p_index]+ " markvalue "+( objMark[p_index] & p_extra ) );
		if ( ( objMark[p_index] & p_extra ) > 0 )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+p_index)].SendMessage("showMarkScale", p_extra );
		}
	}

	public void showAllMoneyWheelMark()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("showMoneyWheelMark");
		}
	}

	
	public void showAllGateOpen()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("showGateOpen", i);
		}
	}
	
	
	public void showAllGateOpen2()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("showGateMark", i);
		}
	}
	
	
	public void changeToGateSymbol()
	{
		StartCoroutine( changeToGateSymbolInterval() );
	}
	
	IEnumerator changeToGateSymbolInterval()
	{
		for (int i = 0; i < objMark.Length; i++ )
		{
			GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
			symbol.changeSymbol(9,true, true );
			
			symbol.gateOpen( i );
			
			// Staggers each row's change by 0.03 s.
			yield return new WaitForSeconds( 0.03f);
		}
	}
	
	public void playAllSymbolSnd()
	{
		for (int i = 0; i < objMark.Length; i++ )
		{
			GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
			symbol.playSymbolSound(9);
			symbol.playSymbolSound(10);
		}
	}
	
	public void showGateOpenAni()
	{
		StartCoroutine( showGateOpenAniInterval() );
	}
	
	IEnumerator showGateOpenAniInterval()
	{
		for (int i = 0; i < objMark.Length; i++ )
		{
			GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
			symbol.gateOpen( i );
			yield return new WaitForSeconds( 0.1f);
		}
	}
	
	
	public void setSymbolMark( byte[] p_objMark, byte[] p_result )
	{
		objMark = p_objMark;
		resultSymbols = p_result;
	}
	
	public void changeSymbolNoneAni( byte[] p_result )
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			// Values of 20 and above leave the row unchanged; others are turned into zero-based
			// prefab ids.
			if ( p_result[i] < 20 )
			{
				GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
				symbol.changeSymbol( p_result[i]-1 ,true,false );
			}
		}
	}
	public void changeSymbolAni( byte[] p_result )
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			if ( p_result[i] < 20 )
			{
				GalaxySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<GalaxySymbol>();
				symbol.changeSymbol( p_result[i]-1 ,true ,true );
			}
		}
	}
	
	public void hideCenterSymbol()
	{
		// The fixed offset +1 makes this the middle row; with three rows it resolves to
		// moveHeaderIndex itself.
		rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+1)].SendMessage("hideCenterSymbol");
	}
	
	public void showAllMoneyWheelActiveMark()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("showMoneyWheelActiveMark");
		}
	}
	
	public void showAllWildNumMark( bool p_isShot )
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			if ( objMark[i] > 0 )
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("showWildNumMark", p_isShot );
			}
		}
	}
	
	
	
	public void hideMarkExceptGate()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("hideMarkExceptGate");
		}
	}
	
	public void hideMark()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("hideMark");
		}
	}
	
	public void hideGateBox()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("hideGateBox");
		}
	}
	
	public void showGateBox()
	{
		for ( int i = 0; i < objMark.Length; i++ )
		{
			if ( objMark[i] > 0 )
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].SendMessage("showGateBox");
			}
		}
	}
	
	/// <summary>
	/// spinTimer covers spinTime plus spinDelayTime, but it only counts down inside moveHeaderSpin,
	/// so the result coroutines wait until the reel has run for that total after the delay and
	/// wind-up.
	/// </summary>
	public void spinLine()
	{
		if ( thrillBoxLine )
		{
			thrillBoxLine.SetActive(false);
		}
		spinSpd = 0;
		hideMark();
		isRollEnd = false;
		spinTimer = spinTime+spinDelayTime;
		StartCoroutine(spinInterval());


	}
	
	IEnumerator spinInterval()
	{     
		yield return new WaitForSeconds( spinDelayTime );
		startCheckHeaderDis();
		// Wind-up: the header rises a third of the spacing from its current position over 0.2 s
		// before the downward spin.
		Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition+Vector3.up*rill_ItemYDis/3,0,0.2f, EaseType.Linear, null );
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		
		// With defaults this adds 250 per frame for 12 frames, reaching baseSpd plus 3000.
		StartCoroutine(increaseRollSpd(spdIncrease*5, spdUpframe/5 ));
		startMoveHeaderSpin();
	}
	
	
	/// <summary>
	/// The two per-frame drivers are mutually exclusive; each starter stops both before starting
	/// its own, so the other objects are never moved twice in one frame.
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
	
	
	public Transform makeRillMarkEff( int p_id )
	{
		if ( p_id == 9 )
		{
			GalaxySlotManager.sndPlayer.playOneSound(6, 0 );
		}
		// The caller owns the returned instance; it is not parented here.
		Transform markEff =  Instantiate<Transform>(rillMarkEffPre[p_id]);
		return markEff;
	}
	
	/// <summary>
	/// Builds a fresh ring of random filler symbols. The int range 0 to rillPreFabs.Length-2 is
	/// exclusive at the top, so the last two prefabs never appear as filler. Slot i starts at (i -
	/// itemBottomCnt) times the spacing: with defaults, slot 0 is at -450 and slot 3 at 0.
	/// </summary>
	public void initLine( Transform[] p_rillPrefabs = null, int p_rillSize = 30 )
	{
		
		if ( p_rillPrefabs != null )
		{
			rillPreFabs = p_rillPrefabs;
		}
		if ( myTransform == null )
		{
			myTransform = transform;
		}
		rillObjs = new Transform[p_rillSize];
		
		for ( int i = 0; i < rillObjs.Length; i++ )
		{
			insertRillObj( i, Random.Range(0, rillPreFabs.Length-2) );
			
		}
		
		moveHeaderIndex = 0;
	}
	
	/// <summary>
	/// A new slot gets its layout position; a replaced slot keeps the destroyed object's position
	/// so the ring spacing is unchanged.
	/// </summary>
	public void insertRillObj( int p_index, int p_id )
	{
		Vector3 lPos = Vector3.zero;
		if ( rillObjs[p_index] == null )
		{
			lPos = Vector3.up*(rill_ItemYDis*p_index-rill_ItemYDis*(itemBottomCnt));
		}else
		{
			lPos = rillObjs[p_index].localPosition;
			Destroy( rillObjs[p_index].gameObject );
		}
		
		rillObjs[p_index] = Instantiate<Transform>(rillPreFabs[p_id]);
		
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name = (p_index).ToString();
		rillObjs[p_index].localPosition = lPos;
		rillObjs[p_index].localScale = Vector3.one;
		
	}
	
	
	/// <summary>
	/// Resets to baseSpd and then adds p_increase after each of p_frame frames, ending at baseSpd +
	/// p_increase*p_frame.
	/// </summary>
	IEnumerator increaseRollSpd( float p_increase, int p_frame )
	{
		spinSpd = baseSpd;
		for ( int i = 0; i < p_frame; i++ )
		{
			yield return 0;
			spinSpd+=p_increase;
		}
	}
	
	/// <summary>
	/// Runs until stopped by startCheckHeaderDis or StopAllCoroutines; it is the only place
	/// spinTimer decreases.
	/// </summary>
	IEnumerator moveHeaderSpin()
	{
		while ( true )
		{
			spinTimer -= Time.deltaTime;
			float moveDis = spinSpd*Time.deltaTime;
			
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up*moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}
	
	
	
	
	IEnumerator checkHeaderMoveDis()
	{

		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
		while ( true )
		{
			// Positive when the header moved down since the last frame; the other objects are
			// shifted by the same amount.
			float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y ;
			moveRillObjs(headerMoveDis);
			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
			yield return 0;
		}
	}
	
	void moveRillObjs( float moveDis )
	{
		for ( int i = 0; i < rillObjs.Length; i++ )
		{
			if ( i != moveHeaderIndex )
			{
				rillObjs[i].localPosition -= Vector3.up*moveDis;
			}
		}
		checkObjBottom();
	}
	
	
	/// <summary>
	/// Starting at the lowest object, walks the ring once in index order. Any object below
	/// -rill_ItemYDis*itemBottomCnt (-450 with defaults) is placed one spacing above its previous
	/// index, which wraps from 0 to the last slot. This keeps the ring contiguous as objects leave
	/// the bottom.
	/// </summary>
	void checkObjBottom()
	{
		int bottomIndex = findBottomIndex();
		for ( int i = 0; i < rillObjs.Length; i++ )
		{
			if ( rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis*itemBottomCnt )
			{
				int headerIndex = bottomIndex-1;
				if ( headerIndex < 0 )
				{
					headerIndex = rillObjs.Length-1;
				}
				rillObjs[bottomIndex].localPosition = Vector3.up*( rillObjs[headerIndex].localPosition.y + rill_ItemYDis );
			}
			bottomIndex++;
			if ( bottomIndex >= rillObjs.Length )
			{
				bottomIndex = 0;
			}	
		}
	}
	
	
	/// <summary>
	/// Returns the slot with the lowest local y, keeping the earlier index on ties.
	/// </summary>
	int findBottomIndex()
	{
		int bottomIndex = 0;
		for ( int i = 1; i < rillObjs.Length; i++ )
		{
			if ( rillObjs[bottomIndex].localPosition.y > rillObjs[i].localPosition.y )
			{
				bottomIndex = i; 
			}
		}
		return bottomIndex;
	}
	
	public void clearRill()
	{
		// Destroys the symbol objects but leaves their entries in rillObjs.
		foreach ( Transform tData in rillObjs )
		{
			Destroy( tData.gameObject );
		}
	}
}
