/*
 * Drives one reel column of a slot machine. The column is a ring of symbol instances stacked
 * rill_ItemYDis apart, which either free-spins or follows a tweened lead object, then lands on a
 * given result with sound and mark effects. spinLine starts the spin, and moveHeaderSpin moves the
 * lead object (moveHeaderIndex) by spinSpd and drags the rest with it. checkHeaderMoveDis instead
 * copies a tween's per-frame movement of the lead onto the rest, and checkObjBottom recycles
 * objects that fall too low. setResult or setFakeThrillResult waits for spinTimer and thrillTime
 * to run out, writes the symbols around a new lead slot, tweens it to rest and sets isRollEnd.
 * Static counters here and on VegasSlotRillManager are shared by all reels, so one reel's sound
 * and scatter choices depend on reels that landed earlier.
 */
using UnityEngine;
using System.Collections;

public class VegasSlotRillLine : MonoBehaviour {
	Transform myTransform;
	/// <summary>
	/// Per-row marks for the visible rows, with the middle row aligned to the lead. They are read
	/// as "nonzero", as "equal to 1" and as a bitmask.
	/// </summary>
	byte[] objMark = new byte[ 3 ];
	public int rillLineIndex;
	public float thrillTime;
	/// <summary>
	/// setResult sets 0 and setFakeThrillResult sets 1. It becomes -1 once a landing sequence
	/// starts, and stopRill ignores calls while it is -1.
	/// </summary>
	int resultType;//0 basic 1 fakethrill -1 unknow
	
	byte[] resultSymbols = new byte[ 3 ];
	byte[] fakeResultSymbols = new byte[3];

	public GameObject thrillBoxLine;
	public float spinDelayTime;
	/// <summary>
	/// Counts down only while moveHeaderSpin runs. Both landing coroutines wait until it reaches
	/// zero.
	/// </summary>
	public float spinTimer = 0.0f;
	public Transform[] rillMarkEffPre;
	public Transform[] rillPreFabs;
	float stopDuration = 0.5f;
	float stopUpDuration = 0.1f;
	public float baseSpd;
	Transform[] rillObjs;
	/// <summary>
	/// Landing sequences use slots 0 to 5. stopRill kills every slot so that no tween keeps moving
	/// the lead during the restarted landing.
	/// </summary>
	Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[ 10 ];
	public VegasSlotRillManager rillManager;
	
	int moveHeaderIndex = 0;
	public float spinSpd;
	public bool isRollEnd = true;
	public float spinTime = 2.0f;
	public float rill_ItemYDis = 150f;
	/// <summary>
	/// Rows kept below local y zero. An object lower than -rill_ItemYDis * itemBottomCnt wraps to
	/// the top.
	/// </summary>
	public int itemBottomCnt = 3;
	public float spdIncrease = 50f;
	public int spdUpframe = 60;
	/// <summary>
	/// Static, so shared by every reel. playWildSnd reads counts left by earlier reels.
	/// </summary>
	public static int wildSndCnt;
	public static int bonusSndCnt;
	public static int scatterSndIndex = 7;
	public int symbolSndIndex = -1;
	/// <summary>
	/// Sound ids picked by symbolSndIndex: 0 scatter, 1 bonus, 2 wild, 3 default. checkScatterSnd
	/// overwrites entry 0.
	/// </summary>
	int[] symbolSndIdxArr ={ 7, 3, 6, 5 };
	/// <summary>
	/// Must match the coroutine method names, because coroutines started by string can only be
	/// stopped by the same string.
	/// </summary>
	static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	static string INCREASE_SPD = "increaseRollSpd";
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// Forces an early stop. It clears the remaining spin and thrill time, stops every coroutine on
	/// this reel (spin, speed ramp, pending landing) and kills the tweens. It then restarts the
	/// normal landing, which skips its waits and lands on resultSymbols, even during a fake thrill.
	/// </summary>
	public void stopRill()
	{
		if ( resultType == -1)
		{
			return;
		}
		
		spinTimer = 0.0f;
		thrillTime = 0.0f;
		this.StopAllCoroutines();
		for (int i = 0; i < rillTweeners.Length; i++)
		{
			if ( rillTweeners[ i ] != null )
			{
				HotweenAnimation.DestoryAnimation( rillTweeners[ i ] );
			}
			rillTweeners[ i  ] = null;
		}
		
		this.StartCoroutine( HeaderMoveCheckRollTime() );
		
	}
	
	public void setResult( byte[] p_result , byte[] p_objMark , float p_thrillTime  )
	{
		// symbolSndIndex is reset so this spin's sound choice starts fresh.
		symbolSndIndex = -1;
		resultType = 0;
		
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		this.StartCoroutine( HeaderMoveCheckRollTime() );
	}
	
	/// <summary>
	/// The reel first lands on fakeResultSymbols, which contain p_targetSymbol, then spins again
	/// and lands on p_result.
	/// </summary>
	public void setFakeThrillResult( byte[] p_result , byte[] p_objMark , byte p_targetSymbol , float p_thrillTime )
	{
		resultType = 1;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		bool t_isHaveTargetSymbol = false;
		
		for (int i = 0; i < p_result.Length; i++)
		{
			if ( p_result[ i ] == p_targetSymbol )
			{
				t_isHaveTargetSymbol = true;
				break;
			}
		}
		
		
		
		if ( t_isHaveTargetSymbol )
		{
			fakeResultSymbols = p_result;
		}
		else
		{
			for (int i = 0; i < p_result.Length; i++)
			{
				// Symbol ids are 1-based, so this yields 1 to rillPreFabs.Length.
				// insertCurrectSymbol subtracts one to get the prefab index.
				fakeResultSymbols[ i ] = (byte) Random.Range( 1 , rillPreFabs.Length + 1 );
			}
			
			fakeResultSymbols[ Random.Range( 0 , fakeResultSymbols.Length ) ] = p_targetSymbol;
		}
		
		this.StartCoroutine( setFakeThrillResultInterval() );
	}
	
	
	/// <summary>
	/// For each scatter (13), takes the next shared scatter sound id. Reels 0 to 2 always do, reel
	/// 3 needs the counter at 8 or more, and reel 4 at 9 or more. Example: the counter starts at 7,
	/// and a scatter on reel 1 plays 7. A scatter on reel 3 then plays 8 and one on reel 4 plays 9.
	/// </summary>
	void checkScatterSnd()
	{
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			if ( resultSymbols[ i ] == 13 )
			{
				if ( rillLineIndex < 3 )
				{
					symbolSndIdxArr[ 0 ] = scatterSndIndex++;
					symbolSndIndex = 0;
				}
				else if ( rillLineIndex == 3 && scatterSndIndex >= 8 )
				{
					symbolSndIdxArr[ 0 ] = scatterSndIndex++;
					symbolSndIndex = 0;					
				}
				else if ( rillLineIndex == 4 && scatterSndIndex >= 9 )
				{
					symbolSndIdxArr[ 0 ] = scatterSndIndex++;
					symbolSndIndex = 0;
				}
			}
		}
	}

	/// <summary>
	/// Adds this reel's scatters (13) and bonuses (11) to the manager's static totals.
	/// </summary>
	void addFindScatterCnt()
	{
		for ( int i = 0 ; i < resultSymbols.Length ; i++ ) 
		{
			if ( resultSymbols[ i ] == 13 )
			{
				VegasSlotRillManager.vsScatterCnt ++;
			}
			
			if ( resultSymbols[ i ] == 11 )
			{
				VegasSlotRillManager.vsBonusCnt ++;
			}
		}
	}
	
	IEnumerator setFakeThrillResultInterval()
	{
		
		while ( spinTimer > 0.0f ) yield return 0;
		
		if ( thrillTime > 0.0f )
		{
			if ( thrillBoxLine )
			{
				thrillBoxLine.SetActive( true );
			}
		}
		
		
		while ( thrillTime > 0.0f )
		{
			thrillTime -= Time.deltaTime;
			
			yield return 0;
		}
		
		
		// From here on stopRill does nothing.
		resultType = -1;
		
		insertCurrectSymbol( fakeResultSymbols );
		startCheckHeaderDis();
		
		// Lowers the lead, carrying the fake symbols, to a third of a row below zero over 1.5 s.
		// checkHeaderMoveDis makes the rest follow.
		rillTweeners[0] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex] , Vector3.down * rill_ItemYDis / 3 , 0.0f ,1.5f );
		yield return new WaitForSeconds( 1.5f + 0.01f );
		rillTweeners[1] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex] , Vector3.zero , 0.0f , 2.0f );
		yield return new WaitForSeconds( 1.7f );

		// The 2 s return tween is cut off after 1.7 s and the reel spins again. The ramp is
		// spdIncrease*10 for spdUpframe/10 frames, twice as steep per frame as in spinInterval.
		HotweenAnimation.DestoryAnimation( rillTweeners[ 1 ] );
		this.StartCoroutine( increaseRollSpd( spdIncrease * 10, spdUpframe/10) );
		startMoveHeaderSpin();
		VegasSlotManager.sndPlayer.playSound( 5 );
		
		yield return new WaitForSeconds( 1.0f );
		
		// After 1 s of spinning, the real symbols are written in and landed with a shorter
		// quarter-row overshoot.
		insertCurrectSymbol( resultSymbols );
		startCheckHeaderDis();
		rillTweeners[2] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex] , Vector3.down * rill_ItemYDis / 4 , 0.0f ,0.5f );
		yield return new WaitForSeconds( 0.5f + 0.01f );
		rillTweeners[3] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex] , Vector3.zero , 0.0f , stopUpDuration );
		yield return new WaitForSeconds( stopUpDuration );
		yield return new WaitForSeconds( 0.1f );

		if ( thrillBoxLine )
		{
			thrillBoxLine.SetActive( false );
		}
		
		isRollEnd = true;
		
		activeCurScatter();
	}
	
	
	void insertCurrectSymbol( byte[] p_symbol )
	{
		// The new lead is the slot ten places above the bottom object. A higher ring index sits
		// one row higher, because initLine lays slots out that way and checkObjBottom keeps it.
		// The result therefore starts about ten rows up and is brought down by the tween.
		moveHeaderIndex = N_Utils.makeArrIndex( rillObjs.Length , findBottomIndex() + 10 );
		
		for (int i = 0; i < p_symbol.Length; i++)
		{
			// With 3 symbols, entries 0, 1, 2 go to slots lead-1, lead and lead+1, so entry 0 is
			// the lowest row.
			insertRillObj( N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - p_symbol.Length / 2 + i ) , (int) p_symbol[ i ] -1 );
		}
	}
	
	/// <summary>
	/// When thrillTime is positive, all but its last 1.5 s pass quietly. The remainder then runs
	/// with the thrill box, sound 4 and speed 5000. Example: thrillTime 4 waits 2.5 s, then shows
	/// the thrill for 1.5 s. With thrillTime 0, both loops are skipped.
	/// </summary>
	IEnumerator HeaderMoveCheckRollTime()
	{
		
		while ( spinTimer > 0.0f ) yield return 0;
		
		while ( thrillTime > 1.5f )
		{
			
			thrillTime -= Time.deltaTime;

			yield return 0;
		}
		
		if ( thrillTime > 0.0f && thrillTime <= 1.5f )
		{
			if ( thrillBoxLine )
			{
				VegasSlotManager.sndPlayer.playSound( 4 );
				spinSpd = 5000;
				thrillBoxLine.SetActive( true );
			}
		}
		
		while ( thrillTime > 0.0f )
		{
			
			thrillTime -= Time.deltaTime;
			
			yield return 0;
		}
		
		resultType = -1;
		
		if ( rillManager.vsManager._espin != VegasSlotManager.eSpin.Respin && rillManager.vsManager._espin != VegasSlotManager.eSpin.RespinCenter )
		{
			playWildSnd();
		}
		
		// The order sets priority. playWildSnd may pick 1 or 2, checkScatterSnd overrides with 0,
		// and 3 is the fallback.
		checkScatterSnd();
		if( symbolSndIndex == -1 ) symbolSndIndex = 3; 
		insertCurrectSymbol( resultSymbols );
		startCheckHeaderDis();
		// Overshoots a third of a row below zero over 0.4 s. The symbol sound plays halfway, then
		// the lead returns to zero in stopUpDuration.
		rillTweeners[4] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex] , Vector3.down * rill_ItemYDis / 3 , 0.0f , 0.4f );
		yield return new WaitForSeconds( 0.2f + 0.01f );
		
		Debug.Log( "symbolSndIndex " + symbolSndIndex + " " + symbolSndIdxArr.Length);
		VegasSlotManager.sndPlayer.playSound( symbolSndIdxArr[ symbolSndIndex ] );
		
		yield return new WaitForSeconds( 0.2f );
		
		rillTweeners[5] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex] , Vector3.zero , 0.0f , stopUpDuration );
		
		yield return new WaitForSeconds( stopUpDuration );
		
		yield return new WaitForSeconds( 0.1f );

		if ( thrillBoxLine )
		{
			thrillBoxLine.SetActive( false );
		}
		
		isRollEnd = true;
		
		activeCurScatter();
	}
	
	void activeCurScatter()
	{
		// The count is snapshotted before this reel's scatters are added, so crossing 2 scatters
		// is detected on exactly the reel where it happens.
		int t_curScatterCnt = VegasSlotRillManager.vsScatterCnt;
		
		addFindScatterCnt();
		
		// On reel 4 with fewer than 3 scatters in total, all marks are hidden and nothing else is
		// shown.
		if (( rillLineIndex == 4 && VegasSlotRillManager.vsScatterCnt < 3))
		{
			this.transform.parent.parent.SendMessage( "hideAllMark" );
			return;
		}
		
		
		if ( VegasSlotRillManager.vsScatterCnt >= 2 ) 
		{
			showAllScatterMark2();
			if ( t_curScatterCnt < 2)
			{
				this.transform.parent.parent.SendMessage( "showAllScatterMarkToLine" , rillLineIndex );
			}
		}
		
		
		if ( rillLineIndex == 0 )
		{
			if ( VegasSlotRillManager.vsBonusCnt > 0 )
			{
				showAllBonusMark2();
			}
		}
	}
	
	/// <summary>
	/// Picks bonus (1) or wild (2) unless a lower index is already set. Bonus: reel 0 takes it and
	/// counts bonusSndCnt, and reel 4 takes it only if bonusSndCnt is nonzero. Wild: reel 1 always
	/// takes it. Reel 2 takes it once wildSndCnt reaches 1 or if its middle row is wild, and reel 3
	/// once wildSndCnt reaches 2. Each reel with any wild adds one to wildSndCnt.
	/// </summary>
	public void playWildSnd()
	{
		
		bool t_isWild = false;
		bool t_isBonus = false;
		
		for (int i = 0; i < resultSymbols.Length; i++)
		{
			if ( resultSymbols[ i ] == 12 )
			{
				t_isWild = true;
			}
			
			if ( resultSymbols[ i ] == 11 )
			{
				t_isBonus = true;
			}
		}
		
		if ( t_isBonus ) 
		{
			if ( symbolSndIndex == -1 || symbolSndIndex >1 )
			{
				if ( rillLineIndex == 0 )
				{
					symbolSndIndex = 1;
					++ bonusSndCnt;
				}
			}
			
			
			
			if ( ( symbolSndIndex == -1 || symbolSndIndex >1 ) && rillLineIndex == 4 && bonusSndCnt > 0)
			{
				symbolSndIndex = 1;
				
			}
		}
		
		if ( t_isWild ) 
		{
			if ( symbolSndIndex == -1 || symbolSndIndex >2 )
			{
				if ( rillLineIndex == 1 || ( rillLineIndex == 2 && wildSndCnt >= 1 ) || ( rillLineIndex == 3 && wildSndCnt >= 2) )
				{
					symbolSndIndex = 2;
					
				}
				
				if ( rillLineIndex == 2 && resultSymbols[ 1 ] == 12 )
				{
					symbolSndIndex = 2;
				}
			}
			++ wildSndCnt;
		}
	}

	/// <summary>
	/// Only rows with a nonzero mark are handled. Each is found with the same lead-relative offset
	/// as insertCurrectSymbol and shows mark style 0; showStickyMark uses style 1.
	/// </summary>
	public void showMark()
	{
		for (int i = 0 ; i < objMark.Length ; i ++) 
		{
			Debug.Log( "objMark[i] " + (int)objMark[i] );
			if ( objMark[ i ] > 0 )
			{
				VegasSlotSymbol t_symbol =  rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].GetComponent<VegasSlotSymbol>();
				t_symbol.viewLineIndex = i;
				
				t_symbol.showMark( 0 );
			}
		}
	}
	
	public void showStickyMark()
	{
		for (int i = 0 ; i < objMark.Length ; i ++) 
		{
			Debug.Log( "objMark[i] " + (int)objMark[i] );
			if ( objMark[ i ] > 0 )
			{
				VegasSlotSymbol t_symbol =  rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].GetComponent<VegasSlotSymbol>();
				t_symbol.viewLineIndex = i;
				
				t_symbol.showMark( 1 );
			}
		}
	}
	
	/// <summary>
	/// The showAll methods act on every row regardless of objMark.
	/// </summary>
	public void showAllStickyMark()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			
			VegasSlotSymbol t_symbol =  rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].GetComponent<VegasSlotSymbol>();
			t_symbol.viewLineIndex = i;
			t_symbol.showStickyWild();
		}
	}
	
	public void showAllScatterMark( bool p_isScale )
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			VegasSlotSymbol t_symbol =  rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].GetComponent<VegasSlotSymbol>();
			t_symbol.viewLineIndex = i;
			t_symbol.showScatter( p_isScale );
		}
	}
	
	public void showAllBonusMark( bool p_isScale )
	{
		
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			VegasSlotSymbol t_symbol =  rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].GetComponent<VegasSlotSymbol>();
			t_symbol.viewLineIndex = i;
			t_symbol.showBonus( p_isScale );
		}
	}
	
	public void showBox()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			Debug.Log( "objMark[i] " + (int)objMark[i] );
			if ( objMark[ i ] > 0 )
			{
				rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].SendMessage( "showBox" );
			}
		}
	}
	
	public void deleteBox()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			Debug.Log( "objMark[i] " + (int)objMark[i] );
			if ( objMark[ i ] > 0 )
			{
				rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].SendMessage( "deleteBox" );
			}
		}
	}
	
	public void shotBullet()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			Debug.Log( "objMark[i] " + (int)objMark[i] );
			// Only rows marked exactly 1 fire, while showBox and deleteBox accept any nonzero
			// mark.
			if ( objMark[ i ] == 1 )
			{
				rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i )].SendMessage( "shotBullet" );
			}
		}
	}
	
	public void showMarkWithIndex( int p_index , int p_extra )
	{
		Debug.Log( "showMarkWithIndex mark " + objMark[ p_index ] + " markvalue " + ( objMark[ p_index ] & p_extra ) );
		// p_extra is tested as a bitmask. A mark of 3 with extra 2 gives 2 and shows; a mark of 1
		// with extra 2 gives 0 and does nothing.
		if ( (objMark[ p_index ] & p_extra) > 0  )
		{
			rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + p_index )].SendMessage( "showMark", p_extra );
			
		}
	}
	
	public void showMarkWithIndexScaleUp( int p_index , int p_extra )
	{
		Debug.Log( "showMarkWithIndexScaleUp mark " + objMark[ p_index ] + " markvalue " + ( objMark[ p_index ] & p_extra ) );
		if ( (objMark[ p_index ] & p_extra) > 0  )
		{
			rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + p_index )].SendMessage( "showMarkScale", p_extra );
		}
	}
	public void showAllScatterMark2()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i  )].SendMessage( "showScatter" , false );
		}
	}
	
	public void showAllBonusMark2()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i  )].SendMessage( "showBonus" , false );
		}
	}
	
	public void showAllMoneyWheelActiveMark()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i  )].SendMessage( "showMoneyWheelActiveMark" );
		}
	}
	
	public void showAllWildNumMark( bool p_isShot )
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			if ( objMark[ i ] > 0 )
			{
				rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i  )].SendMessage( "showWildNumMark" , p_isShot );
			}
			
		}
	}
	public void hideMark()
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i  )].SendMessage( "hideMark" );
		}
	}
	
	public void hideSymbolMark(int p_symbolId)
	{
		for ( int i = 0 ; i < objMark.Length ; i ++ )
		{
			rillObjs[ N_Utils.makeArrIndex( rillObjs.Length , moveHeaderIndex - objMark.Length/2 + i ) ].SendMessage( "hideSymbolMark" , p_symbolId );
		}
	}
	public void spinLine()
	{
		
		if ( thrillBoxLine )
		{
			thrillBoxLine.SetActive( false );
		}
		
		spinSpd = 0.0f;
		
		hideMark();

		isRollEnd = false;
		// spinTimer only counts down during free spinning. Example: spinTime 2 with a 0.3 s delay
		// gives 2.3 s of free spin, after the 0.3 s delay and a 0.2 s wind-up.
		spinTimer = spinTime + spinDelayTime;
		this.StartCoroutine( spinInterval() );
	}
	
	IEnumerator spinInterval()
	{
		yield return new WaitForSeconds( spinDelayTime );
		
		startCheckHeaderDis();
		
		// Wind-up: lifts the lead a third of a row before it falls.
		Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo( rillObjs[ moveHeaderIndex ] , rillObjs[ moveHeaderIndex ].localPosition + Vector3.up * rill_ItemYDis/3 , 0f , 0.2f );
		
		yield return new WaitForSeconds( 0.2f );
		
		HotweenAnimation.DestoryAnimation( tTweener );

		// With the defaults this adds 250 per frame for 12 frames, reaching baseSpd + 3000. The
		// fake thrill's 500 × 6 reaches the same speed in half the frames.
		this.StartCoroutine( increaseRollSpd( spdIncrease * 5, spdUpframe/5) );
		startMoveHeaderSpin();
	}
	
	
	/// <summary>
	/// Each of these two starters stops both movers and restarts only its own, so only one drives
	/// the ring at a time.
	/// </summary>
	public void startMoveHeaderSpin()
	{
		
		this.StopCoroutine( CHECK_HEADER_MOVEDIS );
		
		this.StopCoroutine( MOVE_HEADER_SPIN );
		
		this.StartCoroutine( MOVE_HEADER_SPIN );
		
	}
	
	public void startCheckHeaderDis()
	{
		
		this.StopCoroutine( MOVE_HEADER_SPIN );
		
		this.StopCoroutine( CHECK_HEADER_MOVEDIS );
		
		this.StartCoroutine( CHECK_HEADER_MOVEDIS );
	}
	
	
	
	
	
	public Transform makeRillMarkEff( int p_id )
	{
		Transform t_obj = Instantiate( rillMarkEffPre[ p_id ] ) as Transform;
		
		return t_obj;
	}
	
	
	
	/// <summary>
	/// Builds a fresh ring with random prefabs 0 to 9, so rillPreFabs needs at least 10 entries. It
	/// must run before spinning. Example: with spacing 150 and itemBottomCnt 3, slot 0 sits at
	/// -450, slot 3 at 0 and slot 29 at 3900.
	/// </summary>
	public void initLine( Transform[] p_rillPrefabs = null , int p_rillSize = 30 )
	{
		if( p_rillPrefabs != null ) rillPreFabs = p_rillPrefabs;
		
		if ( myTransform == null )
		{
			myTransform = this.transform;
		}
		
		rillObjs = new Transform[ p_rillSize ];
		
		for (int i = 0; i < rillObjs.Length; i++)
		{
			insertRillObj( i , Random.Range( 0 , 10 ));
		}
		
		moveHeaderIndex = 0;
	}
	
	/// <summary>
	/// An empty slot gets its layout position. An occupied slot keeps its current position and its
	/// old object is destroyed, so swapping a symbol mid-spin leaves the spacing intact.
	/// </summary>
	public void insertRillObj( int p_index , int p_id )
	{
		Vector3 t_localPos = Vector3.zero;
		
		if ( rillObjs[ p_index ] == null )
		{
			t_localPos = Vector3.up * ( rill_ItemYDis * p_index - ( rill_ItemYDis * itemBottomCnt ) );
		}
		else 
		{
			t_localPos = rillObjs[ p_index ].localPosition;
			Destroy( rillObjs[ p_index ].gameObject );
		}
		
		rillObjs[ p_index ] = Instantiate( rillPreFabs[ p_id ] ) as Transform;
		rillObjs[ p_index ].parent = myTransform;
		rillObjs[ p_index ].name = p_index.ToString();
		
		rillObjs[ p_index ].localPosition = t_localPos;
		rillObjs[ p_index ].localScale = Vector3.one;
	}
	
	IEnumerator increaseRollSpd( float p_increase , int p_frame)
	{
		spinSpd = baseSpd;
		
		for ( int i = 0 ; i < p_frame ; i++ ) 
		{
			yield return 0;
			spinSpd += p_increase;
		}
	}
	
	/// <summary>
	/// Runs until stopped. The lead and the others move the same distance each frame, so the
	/// spacing holds.
	/// </summary>
	IEnumerator moveHeaderSpin()
	{
		while ( true )
		{
			spinTimer -= Time.deltaTime;
			
			float moveDis = spinSpd * Time.deltaTime;
			
			rillObjs[ moveHeaderIndex ].localPosition -= Vector3.up * moveDis;
			
			moveRillObjs( moveDis );
			
			yield return 0;
		}
	}
	
	/// <summary>
	/// Applies the lead's movement since the last frame to every other object. A fall is positive;
	/// a lift is negative, so the others rise with it. The first frame measures zero.
	/// </summary>
	IEnumerator checkHeaderMoveDis()
	{
		float beforeHeaderY = rillObjs[ moveHeaderIndex ].localPosition.y;
		
		while ( true )
		{
			float headerMoveDis = beforeHeaderY - rillObjs[ moveHeaderIndex ].localPosition.y;
			
			moveRillObjs( headerMoveDis );
			
			beforeHeaderY = rillObjs[ moveHeaderIndex ].localPosition.y;
			
			yield return 0;
		}
	}
	
	private void moveRillObjs( float moveDis )
	{
		for (int i = 0; i < rillObjs.Length; i++)
		{
			// The lead is skipped because the spin or a tween already moved it.
			if ( i != moveHeaderIndex )
			{
				rillObjs[ i ].localPosition -= Vector3.up * moveDis;
			}
		}
		
		checkObjBottom();
	}
	
	/// <summary>
	/// Walks the ring once upward from the lowest object, putting each object below the threshold
	/// one row above its ring predecessor. Several objects crossing in one frame stack in order.
	/// Example: with spacing 150 the threshold is -450, so an object at -460 whose predecessor is
	/// at 3890 moves to 4040.
	/// </summary>
	void checkObjBottom()
	{
		int curBottomIndex = findBottomIndex();
		
		for (int i = 0; i < rillObjs.Length; i++)
		{ 
			if ( rillObjs[ curBottomIndex ].localPosition.y < -rill_ItemYDis * itemBottomCnt )
			{
				int t_bottomUpperIndex = curBottomIndex - 1;
				
				if ( t_bottomUpperIndex < 0 )
				{
					t_bottomUpperIndex = rillObjs.Length - 1;
				}
				
				rillObjs[ curBottomIndex ].localPosition = Vector3.up * ( rillObjs[ t_bottomUpperIndex ].localPosition.y + rill_ItemYDis );
			}
			
			++ curBottomIndex;
			if ( curBottomIndex >= rillObjs.Length)
			{
				curBottomIndex = 0;
			}
		}
	}
	
	/// <summary>
	/// A linear scan for the lowest y; on ties the lower index wins.
	/// </summary>
	int findBottomIndex()
	{
		int t_lowerIndex = 0;
		
		for (int i = 1; i < rillObjs.Length; i++)
		{
			
			if ( rillObjs[ t_lowerIndex ].localPosition.y > rillObjs[ i ].localPosition.y )
			{
				t_lowerIndex = i;
			}
		}
		
		return t_lowerIndex;
	}
	
	/// <summary>
	/// The array keeps the destroyed objects, so initLine must run again before the ring moves.
	/// </summary>
	public void clearRill()
	{
		foreach ( Transform obj in rillObjs )
		{
			Destroy( obj.gameObject );
		}
	}
	
}
