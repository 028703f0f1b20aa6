/*
 * Drives one slot reel: a ring of symbol objects scrolls downward, and objects that pass the
 * bottom are moved back to the top. spinLine starts the roll. setResult or setFakeThrillResult
 * then supplies symbols, and a coroutine waits out spinTimer and thrillTime before writing the
 * symbols into the ring around a header object. It then tweens the header to rest while
 * checkHeaderMoveDis drags the rest of the ring along by the same distance. After landing, the
 * mark, box and count methods read objMark and resultSymbols row by row, bottom row first, from
 * the slots centred on the header; bonus, wild and scatter counts build up in static or manager
 * fields shared across reels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// initLine must run before any spin, and rillManager must be assigned before Start, because Start
/// builds the payline boxes from its prefabs.
/// </summary>
public class FSBRillLine : MonoBehaviour {

	/// <summary>
	/// Set in initLine. insertRillObj parents symbols to it, and the bonus and wild checks send
	/// messages to its grandparent.
	/// </summary>
	Transform myTransform;

	public int rillLineIndex;


	/// <summary>
	/// These are coroutine names for the string forms of StartCoroutine and StopCoroutine, so they
	/// must match the method names exactly. Only coroutines started by name can be stopped by name.
	/// </summary>
	private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	private static string INCREASE_SPD = "increaseRollSpd";
	public  tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

	public FSBRillManager rillManager;

	public GameObject[,] symbolBoxArr;

	// Use this for initialization
	void Start () {
		initSymbolBox();
	}

	// Update is called once per frame
	void Update () {



	}

	/// <summary>
	/// Builds a 3x3 grid of payline boxes, all inactive. Row i sits at y -144, 0 or 144, and column
	/// j sits at z -145, -150 or -155.
	/// </summary>
	private void initSymbolBox(){
		symbolBoxArr = new GameObject[3,3];
		for(int i=0; i<3; i++)
		{
			for(int j=0; j<3; j++)
			{
				int index = -1;
				// Column j uses symbolPaylinePre entry 1, 4 or 5. showMark picks the column as
				// boxIndex from the symbol id.
				if (j == 0) {
					index = 1;
				}else if (j == 1) {
					index = 4;
				}else if (j == 2){
					index = 5;
				}



				Transform box = Instantiate(rillManager.symbolPaylinePre[index]) as Transform;
				box.parent = this.transform;
				box.localPosition = new Vector3(0, -144+i*144f, -145-j*5.0f);
				symbolBoxArr[i,j] = box.gameObject;
				symbolBoxArr[i,j].SetActive(false);

			}
		}
	}

	/// <summary>
	/// Seconds of extra roll after spinTimer runs out. The landing coroutines count it down, and
	/// only the last 1.5 s (1.2 s on the fake path) can start the tension sound and thrill box.
	/// </summary>
	public float thrillTime;
	private bool isHasBonus = false;  
	/// <summary>
	/// When this is non-zero, the tension phase asks rillManager to show tension marks for this
	/// line.
	/// </summary>
	private byte lineTensionMark = 0x00;

	public GameObject thrillBoxLine;
	public bool isThrillBoxShow = false;

	/// <summary>
	/// Skips to landing. StopAllCoroutines ends the roll, any running landing coroutine and the
	/// fake sequence, so a pending fake result lands directly on resultSymbols. With both timers at
	/// zero, the restarted coroutine lands at once.
	/// </summary>
	public void stopRill()
	{
		if( resultType == -1 )
			return;

		spinTimer = 0;
		thrillTime = 0;
		StopAllCoroutines ();


		for( int i = 0 ; i < rillTweeners.Length ; ++i )
		{
			if( rillTweeners[i] != null )
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			rillTweeners[i] = null;
		}

		StartCoroutine( HeaderMoveCheckRollTime() );
	}

	bool isTensionSndPlay = false;
	




	/// <summary>
	/// Per-row bit flags, matched against a caller's mask in showAllTensionMark.
	/// </summary>
	byte[] tensionMark = new byte[4]{0x00,0x00,0x00,0x00};
	/// <summary>
	/// Per-row bit flags; index 0 is the bottom row. Different methods read bits 0x01, 0x02, 0x04,
	/// 0x08 and 0x10.
	/// </summary>
	byte[] objMark = new byte[4]{0x00,0x00,0x00,0x00};

	public float spinDelayTime;
	public float spinTimer;
	public byte[] resultSymbols = new byte[3];
	byte[] fakeResultSymbols = new byte[4];
	/// <summary>
	/// -1 means no result is pending or landing has begun, 0 means a normal result and 1 means a
	/// fake thrill. stopRill only acts while it is not -1.
	/// </summary>
	int resultType = -1;
	/// <summary>
	/// Slots 0-3 belong to the fake sequence and slots 4-5 to normal and wild landings. stopRill
	/// destroys all of them.
	/// </summary>
	Tweener[] rillTweeners = new Tweener[10];

	float stopDuration = 0.5f;
	float stopUpDuration = 0.07f;



	/// <summary>
	/// Stores the caller's array references and starts HeaderMoveCheckRollTime. That coroutine
	/// idles until the running spin uses up spinTimer.
	/// </summary>
	public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
	{
		lineTensionMark = p_lineTensionMark;
		resultType = 0;
		objMark = p_objMark;
		tensionMark = p_tensionMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;

		StartCoroutine( HeaderMoveCheckRollTime() );
	}

	byte[] wildSymbolData = new byte[] { 11, 11, 11 };


	public void setFakeThrillResult( byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime )
	{
		resultType = 1;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;

		// If the real row already holds the target symbol, the first, fake stop shows the real
		// row.
		bool isContain = false;
		for( int i = 0 ; i < p_result.Length ; ++i )
		{
			if( p_result[i] == p_targetSymbol )
			{
				isContain = true;
				break;
			}
		}
		
		if( isContain )
			fakeResultSymbols = p_result;
		else
		{
			// Decoy ids are random in 1..9 inclusive. The decoy buffer is sized to p_result's
			// length, so the decoy row is centred like the real result.
			fakeResultSymbols = new byte[p_result.Length];
			for( int i = 0 ; i < p_result.Length ; ++i )
				fakeResultSymbols[i] = (byte)Random.Range (1,9+1);
			fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length-1)] = p_targetSymbol;
			
		}
		
		StartCoroutine( setFakeThrillResultInterval() );
	}
	
	
	/// <summary>
	/// Lands a decoy row holding the target, creeps it down over 1.5 s, rolls again at high speed
	/// and then lands the real row.
	/// </summary>
	IEnumerator setFakeThrillResultInterval()
	{
		while(spinTimer > 0)	yield return 0;
		
		// Time above 1.2 s passes silently; the remainder plays tension.
		while(thrillTime > 1.2f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		while( thrillTime > 0 )
		{
			if( !isTensionSndPlay )
			{
				isTensionSndPlay = true;
				
				if( isThrillBoxShow )
				{
					FSBSlotManager.sndPlayer.playSound(14);
					thrillBoxLine.SetActive(true);
				}
			}
			
			
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		Debug.Log("setFakeThrillResultInterval 1");

		// Setting -1 here makes stopRill ignore the reel from this point on.
		resultType = -1;
		
		insertCurrectSymbol(fakeResultSymbols);
		startCheckHeaderDis();
		
		rillTweeners[0] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis/3f, 0, 1.5f, EaseType.Linear );
		
		yield return new WaitForSeconds( 1.51f );
		

		
		// This 2 s return tween is destroyed at 1.7 s, before it finishes.
		rillTweeners[1] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.zero, 0, 2f, EaseType.Linear );
		
		yield return new WaitForSeconds( 1.7f );

		HotweenAnimation.DestoryAnimation(rillTweeners[1]);

		Debug.Log("setFakeThrillResultInterval 2");

		// With the defaults, this adds 500 per frame for 60/10 = 6 frames, ending at baseSpd +
		// 3000.
		StartCoroutine(increaseRollSpd(spdIncrease*10f, spdUpframe/10));
		startMoveHeaderSpin();

		yield return new WaitForSeconds( 1f );
		
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		
		// The dip is rill_ItemYDis/4, which is 37.5 at the default spacing.
		rillTweeners[2] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis/4f, 0, 0.5f, EaseType.Linear );
		
		yield return new WaitForSeconds( 0.1f );
		
		FSBSlotManager.sndPlayer.playSound(15);



		yield return new WaitForSeconds( 0.41f );
		
		rillTweeners[3] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear );
		
		yield return new WaitForSeconds( stopUpDuration );
		
		Debug.Log("setFakeThrillResultInterval 3");
		
		yield return new WaitForSeconds( 0.1f );

		if( thrillBoxLine )		thrillBoxLine.SetActive(false);
		
		// Counts jackpot and wild symbols only after the real row has settled.
		isRollEnd = true;
		isThrillBoxShow = false;
		
		
		activeCurBonus();
		activeCurWild();
		
		
	}
	
	public void showThrillBox()
	{
		if( thrillBoxLine.activeSelf )	return;
		thrillBoxLine.SetActive(true);
	}

	/// <summary>
	/// Makes the header the slot ten steps above the current bottom object, about 1500 units above
	/// it at the default spacing. The new symbols are written well above the visible rows, and the
	/// landing tween then scrolls them down into place.
	/// </summary>
	void insertCurrectSymbol( byte[] p_symbol )
	{
		
		moveHeaderIndex = N_Utils.makeArrIndex( rillObjs.Length, findBottomIndex() + 10 );
		
		for( int i = 0 ; i < p_symbol.Length ; ++i )
		{
			// Ids in p_symbol are 1-based, hence the minus 1. Three symbols fill slots header-1,
			// header and header+1. Element 0 is lowest, because a wrapped object is always placed
			// above its index-minus-one neighbour.
			insertRillObj( N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length/2 + i), p_symbol[i]-1, i ).GetComponent<FSBSymbol>();
		}
		
		
	}

	/// <summary>
	/// Normal landing. It waits for spinTimer, counts down thrillTime (tension only in the last 1.5
	/// s), then writes the result and tweens the header.
	/// </summary>
	IEnumerator HeaderMoveCheckRollTime()
	{
		while(spinTimer > 0)	yield return 0;


		while( thrillTime > 1.5f )
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		while( thrillTime > 0 )
		{

			if( !isTensionSndPlay )
			{
				isTensionSndPlay = true;
				
				if( isThrillBoxShow )
				{

					checkTentionObj();
					FSBSlotManager.sndPlayer.playSound(14);

					thrillBoxLine.SetActive(true);
				}
			}
			
			
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		
		resultType = -1;

		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		
		// The header dips rill_ItemYDis/3 (50 at the default) below rest over 0.25 s, and the
		// tween at the later step brings it back to zero.
		rillTweeners[4] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis/3f, 0, 0.25f, EaseType.Linear );
		
		FSBSlotManager.sndPlayer.playSound(15);

		// The scatter sound fires 0.1 s into the dip. The scatter and free-spin marks appear at
		// 0.26 s, just after the dip ends.
		yield return new WaitForSeconds( 0.1f );

		activeCurScatterSound();

		yield return new WaitForSeconds( 0.16f );

		activeCurScatter();
		activeCurFreeSpinWild ();
		
		
		rillTweeners[5] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear );
		
		yield return new WaitForSeconds( stopUpDuration );
		
		yield return new WaitForSeconds( 0.1f );
		
		if( thrillBoxLine )		thrillBoxLine.SetActive(false);
		
		isRollEnd = true;
		isThrillBoxShow = false;
		
	}


	void checkTentionObj()
	{
		if( lineTensionMark > 0 )
		{
			rillManager.showAllTensionMarkToLine( rillLineIndex, lineTensionMark );
		}
	}
	
	
	/// <summary>
	/// Adds one to the shared jackpotCnt for every symbol 11 in this reel's result.
	/// </summary>
	void addFindBonusCnt(){
		for(int i=0; i<resultSymbols.Length; i++){
			if(resultSymbols[i] == 11){
				FSBRillManager.jackpotCnt ++;
			}
		}
	}
	
	
	void activeCurBonus()
	{
		int before_wild = FSBRillManager.jackpotCnt;
		addFindBonusCnt();
		if(rillLineIndex == 4 && FSBRillManager.jackpotCnt < 5 || rillLineIndex == 3 && FSBRillManager.jackpotCnt < 4)
		{
			myTransform.parent.parent.SendMessage("hideJackpotMark");
		}
		else if(rillLineIndex == 2 && FSBRillManager.jackpotCnt >= 3){
			showAllJackpotMark2();	
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
		}else if(rillLineIndex >= 3 && FSBRillManager.jackpotCnt >= 4){
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
		}
	}
	
	public void showAllJackpotMark2()
	{
		for(int i=0; i<objMark.Length; i++)
		{
			FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
			row.viewLineIndex = i;
			row.showJackpot(true, i);
		}
	}

	/// <summary>
	/// Rows whose tensionMark shares any bit with the mask show a mark; every other row is hidden.
	/// tensionMark needs at least objMark.Length entries.
	/// </summary>
	public void showAllTensionMark(byte p_tensionMark)
	{
		
		for(int i=0; i<objMark.Length; i++)
		{
			FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
			
			Debug.Log( tensionMark[i] + " tension Mark " + p_tensionMark + "  " + (tensionMark[i] & p_tensionMark) + " index " + i );
			
			if( (tensionMark[i] & p_tensionMark) > 0)
			{
				row.showMark(0, i, false, true, false);
			}
			else
			{
				row.hideMark( -1 );
			}
			
		}
	}

	/// <summary>
	/// A count of -1 switches off wild counting. Ids 16 to 19 each add one.
	/// </summary>
	void addFindWildCnt()
	{
		if (FSBRillManager.wildRillStopCnt == -1)	return;
		for(int i=0; i<resultSymbols.Length; i++)
		{
			if(resultSymbols[i] >= 16 && resultSymbols[i] <=19)
			{
				FSBRillManager.wildRillStopCnt += 1;
			}
		}
	}
	
	void activeCurWild()
	{
		int before_wild = FSBRillManager.wildRillStopCnt;
		addFindWildCnt ();
		
		if(rillLineIndex == 3 && FSBRillManager.wildRillStopCnt < 8)
		{
			myTransform.parent.parent.SendMessage("hideDragonWildMark");
		}
		else
		{
			if(rillLineIndex == 1 && FSBRillManager.wildRillStopCnt >= 4 )
			{
				showAllDragonWildMark2();
			}
			
			if(rillLineIndex == 3 && FSBRillManager.wildRillStopCnt >= 8)
			{
				showAllDragonWildMark2();
			}
		}
	}

	public void showAllDragonWildMark2()
	{
		for(int i=0; i<objMark.Length; i++)
		{
			FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
			
				row.viewLineIndex = i;
				row.showCentralAni(i,true);


		}
	}
	
	/// <summary>
	/// Marks each row whose id is above 12 while rillManager.FreespinCheck is true, playing sound
	/// 21 once per such row.
	/// </summary>
	void activeCurFreeSpinWild()
	{
		for(int i=0; i<objMark.Length; i++)
		{
			if(resultSymbols[i] > 12 && rillManager.FreespinCheck()){

				FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
				row.viewLineIndex = i;
				row.showMark(0, i, true, true, false);
				FSBSlotManager.sndPlayer.playSound( 21 );

				
			}
		}
	}

	void activeCurScatter()
	{

		for(int j=0; j<resultSymbols.Length; j++)
		{
			if(resultSymbols[j] == 12)
			{
				rillManager.addedScatterCnt += 1;
			}
		}
		
		if (rillLineIndex < 3)
		{
			bool showScatter = false;
			
			for(int i=0; i<objMark.Length; i++)
			{
				if(resultSymbols[i] == 12){
					
					FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
					row.viewLineIndex = i;
					row.showMark(0, i, true, false, false);
					
				}
			}
		}
		else
		{
			if(rillManager.addedScatterCnt < 2)
			{
				rillManager.hideScatterMark();
			}
		}
		
	}

	/// <summary>
	/// Plays sound 3 once for each scatter row, so two scatters start it twice.
	/// </summary>
	void activeCurScatterSound()
	{
		
		if (rillLineIndex < 3)
		{
			bool showScatter = false;
			
			for(int i=0; i<objMark.Length; i++)
			{
				if(resultSymbols[i] == 12)
				{
					FSBSlotManager.sndPlayer.playSound( 3 );
				}
			}
		}
	}


	/// <summary>
	/// A row is marked if any of bits 0x01, 0x02, 0x04 or 0x10 is set. Bit 0x08 alone is left out.
	/// </summary>
	public void showMark(bool p_isLoopAni = false, bool p_isSymbolLine = false)
	{
		
		for(int i=0; i<objMark.Length; i++)
		{
			if((objMark[i] & 0x01) > 0 ||
			   (objMark[i] & 0x02) > 0 || 
			   (objMark[i] & 0x10) > 0 || 
			   (objMark[i] & 0x04) > 0 )
			{
				FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
				row.viewLineIndex = i;
				
				int boxIndex = -1;
				// Ids below 10 use box column 0, ids 10 and 11 use column 1, and ids above 11 use
				// column 2.
				if(row.symbolId < 10) 	{	boxIndex = 0;	}
				else if(row.symbolId == 11 || row.symbolId == 10){	boxIndex = 1;	}
				else if(row.symbolId > 11){	boxIndex = 2;	}
				
				if(p_isSymbolLine)
				{
					row.showMark(0, i, p_isLoopAni, false, p_isSymbolLine);
					// symbolBoxArr has three rows, so this branch needs objMark to have at most
					// three entries.
					symbolBoxArr[i,boxIndex].SetActive(true);
				}
				else
				{
					row.showMark(0, i, p_isLoopAni, false, false);
				}

			}

		}


	}



	/// <summary>
	/// Returns the rows with bit 0x02, giving them tDepth 0, 1.2 or 2.4 for rows 0 to 2.
	/// </summary>
	public List<FSBSymbol> getVariableWildSymbol()
	{
		Debug.LogWarning("ScatterParticle   start   3333");
		
		List<FSBSymbol> wilds = new List<FSBSymbol>();
		
		
		for(int i=0; i<objMark.Length; i++)
		{
			FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
			
			if( (objMark[i] & 0x02) > 0 )
			{
				Debug.LogWarning("ScatterParticle   start   44444");
				row.tDepth = i * 1.2f;
				wilds.Add(row);
			}
			
			
		}


		return wilds;
	}

	/// <summary>
	/// Same as getVariableWildSymbol, but for bit 0x04.
	/// </summary>
	public List<FSBSymbol> getVariableSymbol()
	{

		Debug.LogWarning("ScatterParticle   start   3333");


		List<FSBSymbol> wilds = new List<FSBSymbol>();


		for(int i=0; i<objMark.Length; i++)
		{
			FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();

			if( (objMark[i] & 0x04) > 0 )
			{
				Debug.LogWarning("ScatterParticle   start   44444");
				row.tDepth = i * 1.2f;
				wilds.Add(row);
			}
			

		}


		return wilds;
	}




	public bool WildCheck()
	{
		bool isWild = false;
		for(int i=0; i<objMark.Length; i++)
		{
			if( (objMark[i] & 0x02) > 0 )
			{
				Debug.LogWarning ("clone Wild firstLionWild44444444 : ");
				isWild = true;
			}
		}

		Debug.LogWarning ("clone Wild firstLionWild44444444 : " + isWild);
		return isWild;
	}



	/// <summary>
	/// Scales up each 0x02 row and turns on its box in column 2.
	/// </summary>
	public void ScaleUpWild(int rillLineNum)
	{
		
		for(int i=0; i<objMark.Length; i++)
		{
			
			if( (objMark[i] & 0x02) > 0 )
			{
				FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
				row.viewLineIndex = i;
				row.showScaleMark(0,i, false, false, true);
				symbolBoxArr[i,2].SetActive(true);
			}
			
			
		}
	}


	public void FreeSpinWild(int rillLineNum)
	{
		
		for(int i=0; i<objMark.Length; i++)
		{
			
			if( (objMark[i] & 0x02) > 0 )
			{
				FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
				row.viewLineIndex = i;
				row.showMark(0, i, false, false, true);
			}
			
			
		}
	}
	
	
	/// <summary>
	/// Any non-zero mark gets the mode-1 mark.
	/// </summary>
	public void showStickyMark()
	{
		for(int i=0; i<objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if(objMark[i] > 0 ){
				
				FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
				
				row.viewLineIndex = i;
				
				row.showMark(1, i, false, false, false);
			}
		}
	}

	/// <summary>
	/// Reads the TOTSymbol component instead of FSBSymbol.
	/// </summary>
	public void showAllTOTMark()
	{

		for(int i=0; i<objMark.Length; i++)
		{
			
			if( (objMark[i] & 0x08) > 0 )
			{
				TOTSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<TOTSymbol>();
				
				row.viewLineIndex = i;
				row.showMark(0, i, false);
			}
			
		}
	}
	
	public void showAllBonusMark(bool p_isScale)
	{
		
		for(int i=0; i<objMark.Length; i++)
		{
			
			if( (objMark[i] & 0x08) > 0 )
			{
				FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
				
				row.viewLineIndex = i;
			}
			
		}
	}

	public void showBox()
	{
		for(int i=0; i<objMark.Length; i++)
		{
			Debug.Log("objMark[i] " + objMark[i]);
			if(objMark[i] > 0 ){

				rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].SendMessage("showBox");
			}
		}
	}
	
	
	/// <summary>
	/// Sends showMark only when objMark[p_index] shares a bit with p_extra.
	/// </summary>
	public void showMarkWithIndex(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra) );
		if( (objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + p_index)].SendMessage("showMark", p_extra);
		}
	}


	public void showMarkWithIndexScaleUp(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra) );
		if( (objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + p_index)].SendMessage("showMarkScale", p_extra);
		}
	}


	public void playAllSymbolSnd()
	{
		for(int i=0; i<objMark.Length; i++)
		{
			
			FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
			
			row.playSymbolSound( 9 );
			row.playSymbolSound( 10 );
		}
	}
	
	/// <summary>
	/// Replaces the marks and results without starting any motion or changing resultType.
	/// </summary>
	public void setSymbolMark(byte[] p_objMark, byte[] p_result)
	{
		objMark = p_objMark;
		resultSymbols = p_result;
	}

	/// <summary>
	/// Also covers one extra slot above and below the result rows. With 3 marks that is 5 slots,
	/// header-2 to header+2. Only -1 also turns off the payline boxes.
	/// </summary>
	public void hideMark( int p_symbol = -1 )
	{
		
		int totalSymbolCnt = objMark.Length + 2;
		
		for(int i=0; i<totalSymbolCnt; i++)
		{
			rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - totalSymbolCnt/2 + i)].SendMessage("hideMark", p_symbol);
		}
		
		
		if( p_symbol == -1 ){
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 3; j++) {
					symbolBoxArr[i,j].SetActive(false);
				}
			}
		}
		
	}

	public void hideWildBoxAniMark()
	{
		int totalSymbolCnt = objMark.Length + 2;
		
		for(int i=0; i<totalSymbolCnt; i++)
		{
			rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - totalSymbolCnt/2 + i)].SendMessage("hideWildBoxAniMark");
		}
	}


	public void hideThrillBox()
	{
		for( int i = 0 ; i < isThrillActive.Length ; ++i )
			isThrillActive[i] = false;
		thrillBoxLine.SetActive(false);
	}

	/// <summary>
	/// False from spinLine until a landing sequence finishes.
	/// </summary>
	public bool isRollEnd = true;
	public bool[] isThrillActive = new bool[3];
	public float spinTime = 2;

	/// <summary>
	/// Resets the tension flag, speed and marks. It then sets spinTimer, which moveHeaderSpin
	/// counts down, to the roll length plus the start delay.
	/// </summary>
	public void spinLine()
	{
		if( thrillBoxLine )		thrillBoxLine.SetActive(false);


		isTensionSndPlay = false;
		
		spinSpd = 0;
		hideMark();
		isRollEnd = false;
		
		spinTimer = spinTime + spinDelayTime;
		StartCoroutine(spinInterval());
	}
	
	IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		// A wind-up that lifts the header by rill_ItemYDis/3 before the roll.
		Tweener tTweener = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis/3, 0, 0.2f, EaseType.Linear );
		yield return new WaitForSeconds( 0.2f );
		
		HotweenAnimation.DestoryAnimation(tTweener);
		
		// spdUpframe/1000 is integer division. At the default of 60 it is 0, so the loop never
		// runs and the speed stays at baseSpd.
		StartCoroutine(increaseRollSpd(spdIncrease*1000f, spdUpframe/1000));
		startMoveHeaderSpin();
		yield return new WaitForSeconds(0.1f);
		BroadcastMessage("hideWildMark");
		
	}

	/// <summary>
	/// This pair of methods keeps only one of the two motion coroutines running at a time.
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
	

	
	public Transform[] rillMarkEffPre;
	
	public Transform makeRillMarkEff( int p_id )
	{
		
		return rillManager.getSymbolMark( p_id );
	}
	
	
	public Transform rillPreFab;
	public Transform[] symbolMarkEffPre;

	public Transform makeSymbolMarkEff( int p_id )
	{
		Transform temp = Instantiate(symbolMarkEffPre[p_id]) as Transform;
		return temp;
	}


	
	/// <summary>
	/// Replaces rillObjs with p_rillSize fresh symbols with random ids in 0 to symbolNumSize-1.
	/// Random.Range with ints excludes the maximum.
	/// </summary>
	public void initLine(Transform p_rillPrefab, int symbolNumSize, int p_rillSize = 30)
	{
		
		if( p_rillPrefab != null )
		{
			rillPreFab = p_rillPrefab;	
		}

		if( myTransform == null )
		{
			myTransform = transform;
		}
		
		rillObjs = new Transform[p_rillSize];
		rillSize = p_rillSize;
		
		for( int i = 0 ; i < rillObjs.Length ; ++i )
		{
			
			int temp = UnityEngine.Random.Range(0,symbolNumSize);
			
			insertRillObj( i, temp );
		}
		
		moveHeaderIndex = 0;

		
	}
	
	int moveHeaderIndex;
	public int rillSize;
	
	/// <summary>
	/// Reuses an occupied slot's position and destroys the old object. An empty slot is placed by
	/// index: at the defaults, index 0 sits at y -450 and index 3 at 0.
	/// </summary>
	public Transform insertRillObj( int p_index, int p_id, int p_viewLine = -1)
	{
		Vector3 pos = Vector3.zero;
		if(rillObjs[p_index] == null )
		{
			pos = Vector3.up * (rill_ItemYDis*p_index - rill_ItemYDis * itemBottomCnt);
		}
		else
		{
			pos = rillObjs[p_index].localPosition;
			rillObjs[p_index].GetComponent<FSBSymbol>().changeCentralSymbolToNomal( p_viewLine );
			Destroy(rillObjs[p_index].gameObject);
		}
		
		rillObjs[p_index] = Instantiate(rillPreFab) as Transform;
		rillObjs[p_index].parent = myTransform;
		
		
		rillObjs[p_index].name = p_index.ToString();
		
		rillObjs[p_index].localPosition = pos;
		rillObjs[p_index].localScale = Vector3.one;
		rillObjs[p_index].GetComponent<FSBSymbol>().rillLine = this;
		rillObjs[p_index].GetComponent<FSBSymbol>().changeSpr(p_id);
		
		return rillObjs[p_index];
	}
	
	/// <summary>
	/// Units per second; moveHeaderSpin multiplies it by the frame time.
	/// </summary>
	public float spinSpd;
	public float baseSpd;
	public float rill_ItemYDis = 150;
	public  int itemBottomCnt = 3;
	
	public float spdIncrease = 50;
	public int spdUpframe = 60;
	
	/// <summary>
	/// Resets to baseSpd, then adds p_increase once per frame for p_frame frames.
	/// </summary>
	IEnumerator increaseRollSpd(float p_increase, int p_frame)
	{
		spinSpd = baseSpd;
		for(int i=0; i<p_frame; i++)
		{
			yield return 0;
			spinSpd += p_increase;
		}
	}
	
	/// <summary>
	/// Runs until stopped by name, moving the header itself and the others by the same distance. It
	/// is the only place spinTimer decreases.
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
	/// Each frame, moves every other object by however far the header moved since the last frame,
	/// so tweens on the header carry the whole ring.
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
		for( int i = 0 ; i < rillObjs.Length ; ++i )
		{
			if(i == moveHeaderIndex)
				continue;
			
			rillObjs[i].localPosition -= Vector3.up * moveDis;
		}
		checkObjBottom();
	}
	
	/// <summary>
	/// Walks every slot once, starting from the lowest and going upward in cyclic index order. Any
	/// object below -rill_ItemYDis*itemBottomCnt (-450 at the defaults) goes one spacing above its
	/// index-minus-one neighbour. Because that neighbour may itself have just moved, several
	/// objects can wrap in one frame.
	/// </summary>
	void checkObjBottom()
	{
		int bottomIndex = findBottomIndex();
		for ( int i = 0; i < rillObjs.Length; i++)
		{
			if( rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis*itemBottomCnt )
			{
				int top = bottomIndex - 1;
				if(top < 0)	top = rillObjs.Length - 1;
				rillObjs[bottomIndex].localPosition = Vector3.up * ( rillObjs[top].localPosition.y + rill_ItemYDis );
			}
			
			bottomIndex++;
			if(bottomIndex >= rillObjs.Length)	bottomIndex = 0;
		}
	}
	
	/// <summary>
	/// On equal heights, the earlier index wins.
	/// </summary>
	int findBottomIndex()
	{
		int bottomIndex = 0;
		for(int i=1; i<rillObjs.Length; i++)
		{
			if(rillObjs[bottomIndex].localPosition.y > rillObjs[i].localPosition.y)
				bottomIndex = i;
		}
		return bottomIndex;
	}
	
	public void clearRill()
	{
		foreach(Transform tTransform in rillObjs)	Destroy(tTransform.gameObject);
	}
	
	public Transform getRillObj(int p_index)
	{
		return rillObjs[p_index];
	}

	/// <summary>
	/// Returns the first visible row with id 11, or null if there is none. It sets depth on each
	/// row it checks.
	/// </summary>
	public FSBSymbol getFSBDragonBallSymbol()
	{
		for( int i = 0 ; i < objMark.Length ; ++i )
		{
			FSBSymbol temp = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
			temp.depth = i;
			if( temp.symbolId == 11 )
			{
				return temp;
			}
		}
		return null;
	}
	
	
	Transform[] rillObjs;

	public void showAllVarialbleMarks(bool p_isLoop)
	{
		for(int i=0; i<objMark.Length; i++ )
		{
		}
	}

	public void changeObjToWild()
	{
		StartCoroutine(changeObjToWildInterval());
	}
	
	/// <summary>
	/// Rolls for 1.25 s, then lands three id-11 symbols, which become sprite 10. The second MoveTo
	/// gets 0.26 where the other calls pass 0, so it lines up after the 0.25 s dip.
	/// </summary>
	IEnumerator changeObjToWildInterval()
	{
		thrillBoxLine.SetActive(true);
		hideMark ();
		startMoveHeaderSpin();
		yield return new WaitForSeconds(1.25f);
		
		insertCurrectSymbol(wildSymbolData);
		startCheckHeaderDis();
		
		rillTweeners[4] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis/3f, 0, 0.25f, EaseType.Linear );
		rillTweeners[5] = HotweenAnimation.MoveTo( rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear );
		
		// This is set before either tween has run.
		isRollEnd = true;

	}


	/// <summary>
	/// Shows the plain mark on every visible row, whatever its objMark.
	/// </summary>
	public void showAllSymbolAni()
	{
		for(int i=0; i<objMark.Length; i++)
		{
			FSBSymbol row = rillObjs[N_Utils.makeArrIndex( rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i)].GetComponent<FSBSymbol>();
			
			row.viewLineIndex = i;
			row.showMark(0, i, false, false, false);

		}
	}

}
