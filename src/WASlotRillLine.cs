/*
 * Drives one scrolling column of slot symbols: a ring of symbol objects stacked rill_ItemYDis
 * apart that moves down, sends objects that drop below the window back to the top with newly drawn
 * symbols, and stops on a given result. All motion goes through one header object at
 * moveHeaderIndex. Either moveHeaderSpin moves it at spinSpd, or a tween moves it while
 * checkHeaderMoveDis copies its per-frame shift to the rest of the ring. The expected order is
 * initLine, then spinLine, then setResult or setFakeThrillResult. Their coroutine waits for
 * spinTimer to run out and for the thrill countdown, plants the result around the header and
 * tweens it to rest, then sets isRollEnd. Afterwards the objMark bit flags and tensionMark choose
 * which visible symbols get marks, wild swaps or tension highlights.
 */
using System.Collections;
using UnityEngine;

public class WASlotRillLine : MonoBehaviour {
	/// <summary>
	/// Set in initLine. insertRillObj parents new symbols to it and activeCurBonus messages its
	/// grandparent, so initLine must run before either of them.
	/// </summary>
	Transform myTransform;
	public int rillLineIndex;
	
	public float thrillTime;
	
	/// <summary>
	/// Derived from the result in setResult: 0 by default, 1 or 2 when symbol 12 or 10 appears.
	/// </summary>
	byte reelStopType;
	/// <summary>
	/// Bit mask handed to rillManager by checkTentionObj, and only when it is above zero.
	/// </summary>
	byte lineTensionMark;
		
	public GameObject thrillBoxLine;
	public bool isThrillBoxShow;
	
	public bool[] isThrillActive = new bool[3];
	
	/// <summary>
	/// Set on the first frame of the final thrill phase so that sound 4 and the box fire once per
	/// spin. spinLine clears it.
	/// </summary>
	bool isTensionSndPlay;
	
	public float spinDelayTime = 0f;
	/// <summary>
	/// Only moveHeaderSpin counts this down, so it measures time actually spent spinning. Both stop
	/// coroutines wait until it reaches zero or below.
	/// </summary>
	public float spinTimer;
	public float spinTime = 2f;
	
	public Transform[] rillMarkEffPre;
	public Transform rillPreFab;
	public Transform symbolMarkEffPre;
	
	/// <summary>
	/// Spacing between neighbouring symbols. With itemBottomCnt 3 and the default 150, an object is
	/// recycled once its y drops below -450.
	/// </summary>
	public float rill_ItemYDis = 150f;
	public int itemBottomCnt = 3;
	
	public float baseSpd;
	public float spdIncrease = 50f;
	public int spdUpframe = 60;
	
	/// <summary>
	/// Ring of symbol transforms. Each index sits one spacing above the index before it, with index
	/// 0 following the last one, and checkObjBottom keeps that order when it recycles.
	/// </summary>
	Transform[] rillObjs;
	
	public WASlotRillManager rillManager;
	
	/// <summary>
	/// The only object driven directly. Every other object is moved by the same distance each
	/// frame.
	/// </summary>
	int moveHeaderIndex;
	
	public int rillSize;
	
	/// <summary>
	/// Symbol id the generator places next. ranCnt is how many more copies of id 9 a run may still
	/// place.
	/// </summary>
	byte ranSymbol;
	byte ranCnt;
	public float spinSpd;
	
	public byte minSymbolLinCnt = 3;
	public byte maxSymbolLinCnt = 7;
	public byte symbolNumSize = 8;
	
	/// <summary>
	/// Last id placed by checkObjBottom, used to keep the same id other than 9 from landing twice
	/// in a row.
	/// </summary>
	int checkSymbols;
	
	/// <summary>
	/// Names for the string overloads of StartCoroutine and StopCoroutine, which can only stop
	/// coroutines that were started by name.
	/// </summary>
	static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	static string INCREASE_SPD = "increaseRollSpd";
	
	byte[] tensionMark = new byte[4];
	/// <summary>
	/// Per visible slot bit flags: 1 or 8 for showMark, 2 for the wild routines, 4 for the scatter
	/// checks. Its length also sets how many slots around the header count as visible.
	/// </summary>
	public byte[] objMark = new byte[4];
	public byte[] resultSymbols = new byte[3];
	
	byte[] fakeResultSymbols = new byte[4];
	
	/// <summary>
	/// -1 means no result is pending, 0 follows setResult and 1 follows setFakeThrillResult.
	/// stopRill does nothing while it is -1.
	/// </summary>
	int resultType = -1;
	
	public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

	/// <summary>
	/// Three copies of id 11, planted by changeObjToWildInterval.
	/// </summary>
	byte[] wildSymbolData = new byte[]{11, 11, 11};
	
	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Fixed slots for stop tweens so stopRill can destroy whatever is still live: 0 to 3 for the
	/// fake stop, 4 and 5 for the real stop and the wild change.
	/// </summary>
	Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];
	
	public void stopRill()
	{
		// Zeroing both timers makes HeaderMoveCheckRollTime go straight to placing the result.
		// StopAllCoroutines first ends the spin, the follow loop and any stop already running,
		// including a fake one, so resultSymbols is planted directly.
		if(resultType == -1)
		{
			return;
		}
		spinTimer = 0;
		thrillTime = 0f;
		StopAllCoroutines();
		for(int i = 0;i<rillTweeners.Length;i++)
		{
			if(rillTweeners[i]!=null)
			{
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			}
			rillTweeners[i] = null;
			
		}
		StartCoroutine(HeaderMoveCheckRollTime());
	}


	
	float stopDuration = 0.5f;
	float stopUpDuration = 0.14f;
	
	public bool isRollEnd = true;
	
	public float speedValue = 0.4f;


	
	/// <summary>
	/// Restarts from baseSpd and adds p_increase once per frame for p_frame frames, leaving the
	/// final speed. spinInterval's call with defaults adds 500 for 6 frames, ending 3000 above
	/// baseSpd.
	/// </summary>
	IEnumerator increaseRollSpd(float p_increase,int p_frame)
	{
		spinSpd = baseSpd;
		for(int i =0;i<p_frame;i++)
		{
			yield return 0;
			spinSpd+=p_increase;
		}
	}
	
	public void setResult(byte[] p_result,byte[] p_objMark,float p_thrillTime,byte[] p_tensionMark,byte p_lineTensionMark)
	{
		reelStopType = 0;
		
		// Later matches override earlier ones: {12, 3, 10} ends at 2, and {5, 6, 7} stays 0.
		foreach(byte element in p_result)
		{
			if(element == 12)
			{
				reelStopType = 1;
			} else if(element == 10)
			{
				reelStopType = 2;
			}
		}
		lineTensionMark = p_lineTensionMark;
		resultType = 0;
		
		// The arrays are stored by reference, so later changes by the caller show here.
		objMark = p_objMark;
		tensionMark = p_tensionMark;
		
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		Debug.Log("rillIndex "+rillLineIndex+"thrillTime "+thrillTime);
	
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	
	/// <summary>
	/// Near miss: the column first settles on a set containing p_targetSymbol, then spins again and
	/// settles on p_result.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result,byte[] p_objMark,byte p_targetSymbol,float p_thrillTime)
	{
		resultType = 1;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		bool isTargetIn = false;
		for(int i = 0; i< p_result.Length;i++)
		{
			if(p_result[i] == p_targetSymbol)
			{
				isTargetIn = true;
				break;
			}
		}
		
		// If the target is already in the result, the first stop shows the result itself.
		if(isTargetIn)
		{
			fakeResultSymbols = p_result;
		}
		else
		{
			fakeResultSymbols = new byte[p_result.Length];
			for(int i = 0; i< p_result.Length;i++)
			{
				// Range with int bounds excludes the max, so the filler ids are 1 to 9.
				fakeResultSymbols[i] = (byte)Random.Range(1,10);
			}
		
			// The excluded max keeps the target off the last index. For three entries it lands at
			// 0 or 1.
			fakeResultSymbols[Random.Range(0,fakeResultSymbols.Length-1)] = p_targetSymbol;
		}
		
		StartCoroutine(setFakeThrillResultInterval());
	}
	
	IEnumerator setFakeThrillResultInterval()
	{
		while(spinTimer > 0)
		{
			yield return 0;
		}		
		
		// Counts down silently until 1.2 seconds remain. The next loop spends those last 1.2
		// seconds with the box and sound.
		while(thrillTime > 1.2f)
		{
			thrillTime-=Time.deltaTime;
			yield return 0;
		}
		
		while(thrillTime > 0f)
		{
			if(!isTensionSndPlay)
			{
				isTensionSndPlay = true;
				if(isThrillBoxShow)
				{

					WASlotManager.sndPlayer.playSound(4);
					thrillBoxLine.SetActive(true);
		
				}
			}

			thrillTime-=Time.deltaTime;
			yield return 0;
		}
		
		
		Debug.Log("setFakeThrillResultInterval 1");
		// From here on stopRill returns early.
		resultType = -1;
		
		// fakeResultSymbols holds exactly p_result.Length entries, all refreshed above.
		insertCurrectSymbol(fakeResultSymbols);
		startCheckHeaderDis();
		
		// First stop: the header eases to a third of an item below zero over 1.5 seconds while the
		// ring follows it.
		rillTweeners[0] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down*rill_ItemYDis/3f,0,1.5f,Holoville.HOTween.EaseType.Linear,null);

		yield return new WaitForSeconds(1.5f+0.01f);
		// This tween runs 2 seconds but is destroyed after 1.7, and the column starts spinning
		// again at 100 per frame for 30 frames with defaults.
		rillTweeners[1] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,2f,Holoville.HOTween.EaseType.Linear,null);

		yield return new WaitForSeconds(1.5f+0.2f);
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		
		Debug.Log("setFakeThrillResultInterval 2");
		
		StartCoroutine(increaseRollSpd(spdIncrease*2,spdUpframe/2));
		startMoveHeaderSpin();
		
		yield return new WaitForSeconds(1f);
		
		// After one second of the second spin, the real result is planted ten slots up and brought
		// down with a shorter dip and return.
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		
		rillTweeners[2] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down*rill_ItemYDis/4f,0,0.5f,Holoville.HOTween.EaseType.Linear,null);
		
		yield return new WaitForSeconds(0.1f);
		WASlotManager.sndPlayer.playSound(3);
		
		yield return new WaitForSeconds(0.31f+0.1f);
		rillTweeners[3] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,stopUpDuration,Holoville.HOTween.EaseType.Linear,null);
		
		yield return new WaitForSeconds(stopUpDuration);
		
		Debug.Log("setFakeThrillResultInterval 3");
		
		yield return new WaitForSeconds(0.1f);
		if(thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}

		// Both flags reset only at the very end, after the box is hidden.
		isRollEnd = true;
		isThrillBoxShow = false;
	}
	
	public void showThrillBox()
	{
		// A second call while the box is showing changes nothing.
		if(thrillBoxLine.activeSelf)
		{
			return;
		}
				
		thrillBoxLine.SetActive(true);
		
	}
	
	
	void insertCurrectSymbol(byte[] p_symbol)
	{
		// The new header is ten ring slots above the current lowest object, so the stop tween has
		// that distance to carry it down.
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length,findBottomIndex()+10);
		for(int i =0;i<p_symbol.Length;i++)
		{

			// Entries are centred on the header: three entries go to header-1, header and
			// header+1. Each value is lowered by one before it is used as the sprite id.
			WASlotSymbol symbolObj = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-p_symbol.Length/2+i),p_symbol[i]-1,i).GetComponent<WASlotSymbol>();

		}
	}
	
	/// <summary>
	/// Real stop. It waits for the spin time, runs the thrill countdown, plants the result and
	/// plays a damped bounce.
	/// </summary>
	IEnumerator HeaderMoveCheckRollTime()
	{
		while(spinTimer > 0)
		{
			yield return 0;
		}
		
		// For example, thrillTime 3 gives 1.5 silent seconds, then 1.5 seconds with the box. At
		// 1.5 or less the box appears at once, and at 0 both loops are skipped.
		while(thrillTime > 1.5f)
		{
			thrillTime-=Time.deltaTime;
			yield return 0;
		}
		
		while(thrillTime > 0f)
		{
			if(!isTensionSndPlay)
			{
				isTensionSndPlay = true;
				if(isThrillBoxShow)
				{
					checkTentionObj();
					WASlotManager.sndPlayer.playSound(4);
					thrillBoxLine.SetActive(true);
				}
			}

			thrillTime-=Time.deltaTime;
			yield return 0;
		}
		
		resultType = -1;
		
		insertCurrectSymbol(resultSymbols);
		// Must follow insertCurrectSymbol: restarting the follow loop reads the new header's
		// height as its starting point.
		startCheckHeaderDis();
		
		// The bounce goes down a sixth of an item (25 at the default spacing), up a twelfth
		// (12.5), down a twenty-fourth (6.25) and then to zero.
		rillTweeners[4] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down*rill_ItemYDis/6f,0,0.5f,Holoville.HOTween.EaseType.Linear,null);
		
			
		yield return new WaitForSeconds(0.5f+0.01f);
		WASlotManager.sndPlayer.playSound(3);
		if(thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		
		
		rillTweeners[5] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.up*rill_ItemYDis/12f,0,0.2f,Holoville.HOTween.EaseType.Linear,null);
		// The waits of stopUpDuration plus 0.01, 0.15 seconds, are shorter than the 0.2 second
		// tweens they follow.
		yield return new WaitForSeconds(stopUpDuration+0.01f);
		
		rillTweeners[5] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down*rill_ItemYDis/24f,0,0.2f,Holoville.HOTween.EaseType.Linear,null);
		yield return new WaitForSeconds(stopUpDuration+0.01f);
		
		rillTweeners[5] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,stopUpDuration,Holoville.HOTween.EaseType.Linear,null);
		
		yield return new WaitForSeconds(stopUpDuration+0.01f);
		
		yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForSeconds(0.1f+0.06f);
		
		// Comes after 0.36 seconds of pauses and sends the header to zero once more before the
		// column reports it has stopped.
		rillTweeners[5] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0,stopUpDuration,Holoville.HOTween.EaseType.Linear,null);
		yield return new WaitForSeconds(stopUpDuration);
		
		
		yield return new WaitForSeconds(0.1f);
	
		isRollEnd = true;
		isThrillBoxShow = false;
	}

	void checkTentionObj()
	{
		Debug.LogWarning("checkTentionObj -> lineTensionMark : "+lineTensionMark+" / rillLineIndex : "+rillLineIndex);
		// Marks on the whole line are shown through the manager only when this line was given a
		// nonzero mask.
		if(lineTensionMark > 0)
		{
			rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
		}
	}
	
	public bool LastRillScatter()
	{
		bool isresult = false;
		// True if any slot has bit 4, checked over every slot without stopping early.
		for(int i = 0; i < objMark.Length; i++)
		{
			if((objMark[i] & 4) > 0)
			{
				isresult = true;
			}
		}
		return isresult;
	}
	
	/// <summary>
	/// Runs until startCheckHeaderDis or StopAllCoroutines stops it. Each frame it moves the header
	/// down spinSpd times the frame time, moves the others by the same amount and recycles.
	/// </summary>
	IEnumerator moveHeaderSpin()
	{
		while(true)
		{
			spinTimer -= Time.deltaTime;
			float moveDis = spinSpd*Time.deltaTime;
			rillObjs[moveHeaderIndex].localPosition-=Vector3.up*moveDis;
			moveRillObjs(moveDis);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Copies the header's tweened motion to the rest of the ring. If the header goes from 300 to
	/// 280, every other object also moves down 20.
	/// </summary>
	IEnumerator checkHeaderMoveDis()
	{
		float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
		while(true)
		{
			float headerMoveDis = beforeHeaderY-rillObjs[moveHeaderIndex].localPosition.y;
			moveRillObjs(headerMoveDis);
			
			beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
			yield return 0;
		}		
	}
	
	void moveRillObjs(float moveDis)
	{
		for(int i = 0; i < rillObjs.Length;i++)
		{
			// The header is skipped because its own mover has already shifted it.
			if(i!=moveHeaderIndex)
			{
				rillObjs[i].localPosition-=Vector3.up*moveDis;
			}
		}
		checkObjBottom();
	}
	
	
	void checkObjBottom()
	{
		int bottomIndex = findBottomIndex();
		if (rillLineIndex == 0 || rillLineIndex == 4) {
			symbolNumSize = 12;
		}

		// Up to rillObjs.Length checks per call, so objects that fell several slots in one frame
		// are all recycled.
		for (int i = 0; i < rillObjs.Length; i++) {
			// Recycles the lowest object once it falls below itemBottomCnt spacings under the
			// origin.
			if (rillObjs [bottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt) {
				int beforeI = bottomIndex - 1;
				if (beforeI < 0)
					beforeI = rillObjs.Length - 1;
				// The object before the lowest one in the ring is the highest, so the recycled
				// object lands one spacing above the top.
				rillObjs [bottomIndex].localPosition = Vector3.up * (rillObjs [beforeI].localPosition.y + rill_ItemYDis);
				
				// Id 9 is placed in runs: a run of 3 places three 9s. With ranCnt already 0, the
				// object moves without a new symbol and without advancing.
				if(ranSymbol == 9)
				{
					
					if(ranCnt > 0)
					{
						ranCnt--;
						insertRillObj(bottomIndex,ranSymbol,-1);
						checkSymbols = ranSymbol;
						bottomIndex++;
						if(bottomIndex >= rillObjs.Length)
						{
							bottomIndex = 0;
						}
					}
				}
				else
				{
					// Any other id is placed only if it differs from the last one placed.
					if(checkSymbols != ranSymbol)
					{
						insertRillObj(bottomIndex,ranSymbol,-1);
						checkSymbols = ranSymbol;
						ranCnt =0;
						bottomIndex++;
						if(bottomIndex>=rillObjs.Length)
						{
							bottomIndex = 0;
						}
				 
					}
					else
					{
						// A repeat is replaced by a single 9, and ranCnt 0 forces a new draw next.
						ranSymbol = 9;
						
						insertRillObj(bottomIndex,ranSymbol,-1);
                    
	
						checkSymbols =ranSymbol; 
						
						ranCnt =0;
						
						bottomIndex++;
						
						if(bottomIndex>=rillObjs.Length)
						{
							bottomIndex = 0;
						}
				 
					}
				}
				
				
				
				

			}
            
            // Draws the next id and run length once the current run is used up.
            if(ranCnt <= 0)
            {
				resetSymbolLineCnt();
            }
		}
	}
	
	/// <summary>
	/// Lowest localPosition.y. On a tie the earlier index wins.
	/// </summary>
	int findBottomIndex()
	{
		int minIndex = 0;
		for(int i = 1;i<rillObjs.Length;i++)
		{
			if(rillObjs[minIndex].localPosition.y > rillObjs[i].localPosition.y)
			{
				minIndex = i;
			}
		}
		return minIndex;
	}
	
	public void clearRill()
	{
		// The array still holds the destroyed entries afterwards. initLine builds a new one.
		foreach(Transform element in rillObjs)
		{
			Destroy(element.gameObject);
		}
	}
	
	public Transform getRillObj(int p_index)
	{
		// The index is used as given, without wrapping.
		return rillObjs[p_index];
	}
	
	public WASlotSymbol getSGDragonBallSymbol()
	{
		// Scans the objMark.Length slots centred on the header and sets depth on each one it
		// checks. Returns the first with symbolId 11, or null.
		for(int i = 0; i<objMark.Length;i++)
		{
			WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
			symbolObj.depth = i;
			if(symbolObj.symbolId == 11)
			{
				return symbolObj;
			}
		}
		return null;
	}

	public void changeObjToWild()
	{
		StartCoroutine(changeObjToWildInterval());
	}
	
	IEnumerator changeObjToWildInterval()
	{
		// The box is shown and marks hidden before the header spins for 1.25 seconds.
		thrillBoxLine.SetActive(true);
		hideMark();
		startMoveHeaderSpin();
		
		yield return new WaitForSeconds(1.25f);
		
		insertCurrectSymbol(wildSymbolData);
		startCheckHeaderDis();
		
		rillTweeners[4] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.down*rill_ItemYDis/3f,0,0.25f,Holoville.HOTween.EaseType.Linear,null);
		// The 0.26 passed where the other calls pass 0 is just past the 0.25 second drop, so the
		// return to zero follows it.
		rillTweeners[5] =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],Vector3.zero,0.26f,stopUpDuration,Holoville.HOTween.EaseType.Linear,null);
		
		// Set as soon as the tweens start, not when they finish.
		isRollEnd = true;
	}
	
	public void showAllSymbolAni()
	{
		for(int i =0;i<objMark.Length;i++)
		{
			WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
			symbolObj.viewLineIndex = i;
			symbolObj.showMark(0,i,false);
		}
	}

	void addFindBonusCnt() {
		for (int i = 0; i < resultSymbols.Length; i++) {
			if (resultSymbols [i] == 11) {
				WASlotRillManager.jackpotCnt++;
			}
		}
	}

	void activeCurBonus() {
		int preCnt = WASlotRillManager.jackpotCnt;
		addFindBonusCnt ();
		
		if (rillLineIndex == 4 && WASlotRillManager.jackpotCnt < 5) {
			myTransform.parent.parent.SendMessage ("hideJackpotMark");
		} else if (rillLineIndex == 3 && WASlotRillManager.jackpotCnt < 4) {
			myTransform.parent.parent.SendMessage ("hideJackpotMark");
		} else if (rillLineIndex == 2 && WASlotRillManager.jackpotCnt >= 3) {
            showAllJackpotMark2();
			myTransform.parent.parent.SendMessage ("showAllJackpotMarkToLine", rillLineIndex);
		} else if (rillLineIndex >= 3 && WASlotRillManager.jackpotCnt >= 4) {
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage ("showAllJackpotMarkToLine", rillLineIndex);
		}
	}
    
    public void showAllJackpotMark2()
    {
        for (int i =0;i<objMark.Length;i++)
        {
            WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
            symbolObj.viewLineIndex = i;
            symbolObj.showJackpot(true,i);
        }
    }
    
    public void showAllWhale()
    {
        for (int i =0;i<objMark.Length;i++)
        {
            WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
            symbolObj.viewLineIndex = i;
            symbolObj.showAllWhale(i);
        }
    }
    
    public void CloneWild(int rillLineNum){
        
        // Only slots with bit 2 change.
        for(int i = 0;i<objMark.Length;i++)
        {
            Debug.Log("objMark[i] "+objMark[i]);
            if((objMark[i] & 2)>0)
            {
                Debug.LogWarning("WildLionIncrease "+rillLineNum+"///   firstLionWild : "+rillManager.firstLionWild);
                // The first flagged slot records rillLineNum, so later flagged slots, even on the
                // same line, take the clone branch. With rillLineNum 0 the value stays 0, and
                // every slot takes the first branch.
                if(rillManager.firstLionWild == 0){
                    rillManager.firstLionWild = rillLineNum;
                    WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
                    symbolObj.viewLineIndex = i;
                    symbolObj.showMark(0,i,false);
                    symbolObj.showFirstWildLion();
                }
                else{
                    Debug.Log("CloneWildCloneWildCloneWildCloneWild "+objMark[i]);
                    WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
                    symbolObj.changeTheSymbolId();
                    symbolObj.viewLineIndex = i;
                    symbolObj.showMark(0,i,true);
                    WASlotManager.sndPlayer.playSound(9);
                }
            } 
        }
        // The quest is checked once per call, even if no slot was flagged.
        QuestManager.Instance.CheckCompleteQuest(UIQuest.QuestID.SLOT_RELEASE_SPECIALSYM, 1);
    }

    public void skipWild(){
        for (int i = 0; i < objMark.Length; i++) {
            Debug.Log("objMark[i] " + objMark[i]);
            // Same id swap as the clone branch of CloneWild, without marks or sound.
            if ((objMark [i] & 2) > 0) {
                Debug.Log ("skipWildskipWildskipWildskipWild " + objMark [i]);
                WASlotSymbol symbolObj = rillObjs [N_Utils.makeArrIndex (rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<WASlotSymbol> ();
                symbolObj.changeTheSymbolId ();
            }
        }
        QuestManager.Instance.CheckCompleteQuest(UIQuest.QuestID.SLOT_RELEASE_SPECIALSYM, 1);
    }

	public bool WildCheck(){
		bool isresult = false;
		for (int i = 0; i <objMark.Length; i++) {
			if	((objMark [i] & 2)>0) {
				isresult = true;
			}
		}
		return isresult;
	}
    
    /// <summary>
    /// tensionMark needs at least objMark.Length entries. tensionMark 5 with mask 4 shows the mark,
    /// and 2 with mask 4 hides it.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
		for(int i =0;i<objMark.Length;i++)
		{
			WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
			Debug.Log(tensionMark[i]+" tension Mark "+p_tensionMark+"  "+(tensionMark[i] & p_tensionMark)+" index "+i);
			if((tensionMark[i] & p_tensionMark)>0)
			{
					
				symbolObj.showMark(0,i,false,true);
					
			} else
			{
				symbolObj.hideMark(-1);	
			}
		}
    }
    
    
    void addFindWildCnt(){
		
		// -1 turns counting off. Otherwise ids 16 to 19 each add one.
		if(WASlotRillManager.wildRillStopCnt == -1)
		{
			return;
		}
		
		for(int i = 0; i<resultSymbols.Length;i++)
		{
			if(resultSymbols[i] == 16
			  || resultSymbols[i] == 17
			  || resultSymbols[i] == 18
			  || resultSymbols[i] == 19)
			{
				WASlotRillManager.wildRillStopCnt++;
			}
		}
	}
    
    public void showMark(bool p_isLoopAni=false){
		for(int i = 0; i<objMark.Length; i++) {
			// Bits 1 and 8 both select the normal mark.
			if((objMark[i] & 1) > 0 || (objMark[i] & 8) > 0) {
				WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
				symbolObj.viewLineIndex = i;
				symbolObj.showMark(0, i, p_isLoopAni);
				
			}
		}
	}

	    
    
    public void showScatter(bool p_isLoopAni=false)
    {
        for(int i = 0; i<objMark.Length;i++)
        {
            if((objMark[i] & 4)>0)
            {
                WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
                symbolObj.viewLineIndex = i;
				symbolObj.showMark(0, i, p_isLoopAni);
					
			}
		}
        

	}
    
    
    public void showStickyMark()
    {
		for(int i = 0; i<objMark.Length; i++) {
			Debug.Log("objMark[i] "+objMark[i]);
			// Any nonzero flag gets mark style 1.
			if(objMark[i] > 0) {
				WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
				symbolObj.viewLineIndex = i;
				symbolObj.showMark(1, i);
			}
		}
    }
    
    public void showBox()
    {
		for(int i = 0; i<objMark.Length; i++) {
			Debug.Log("objMark[i] "+objMark[i]);
			if(objMark[i] > 0) {
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].SendMessage("showBox");
			}
		}
    }

    
    public void showMarkWithIndex(int p_index,int p_extra){
		Debug.Log("showMarkWithIndex mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
		// objMark 6 with p_extra 2 sends the message. With p_extra 1 it does not.
		if((objMark[p_index] & p_extra)>0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+p_index)].SendMessage("showMark",p_extra);			
		}
    }
    
    
    public void showMarkWithIndexScaleUp(int p_index , int p_extra){
		Debug.Log("showMarkWithIndexScaleUp mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
		if((objMark[p_index] & p_extra)>0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+p_index)].SendMessage("showMarkScale",p_extra);			
		}
    }
    
	public void playAllSymbolSnd()
	{
		for(int i =0;i<objMark.Length;i++)
		{
			WASlotSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-objMark.Length/2+i)].GetComponent<WASlotSymbol>();
			symbolObj.playSymbolSound(9);
			symbolObj.playSymbolSound(10);
		}
	}
    
    /// <summary>
    /// Replaces the marks and result without starting a stop.
    /// </summary>
    public void setSymbolMark(byte[] p_objMark, byte[] p_result){
		objMark = p_objMark;
		resultSymbols = p_result;
    }
    
    public void hideMark(int p_symbol=-1)
    {
		// Covers objMark.Length plus 2 slots, one beyond each end of the visible window. For 4
		// flags the offsets run from -3 to 2.
		for(int i = objMark.Length+2, li= 0 ;li<i;li++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-i/2+li)].SendMessage("hideMark",p_symbol);
		}
    }

	public void hideMarkExceptWith(int p_symbol=-1)
	{
		for(int i = objMark.Length+2, li= 0 ;li<i;li++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-i/2+li)].SendMessage("hideMarkExceptWith",p_symbol);
		}
	}
	
	public void hideWildBoxAniMark()
	{
		for(int i = objMark.Length+2, li= 0 ;li<i;li++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length,moveHeaderIndex-i/2+li)].SendMessage("hideWildBoxAniMark");
		}
	}
    
    public void hideThrillBox()
    {
		// Clears every flag as well as hiding the box.
		for(int i = 0 ; i < isThrillActive.Length; i ++)
		{
			isThrillActive[i] = false;
		}

		
		thrillBoxLine.SetActive(false);
    }
    
	public void spinLine()
	{
		if(thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		// Lets the tension sound and box fire again on this spin.
		isTensionSndPlay = false;
		resetSymbolLineCnt();
		spinSpd = 0;
		hideMark();
		isRollEnd = false;
		// moveHeaderSpin counts this down only while spinning. With spinTime 2 and a delay of 0.3,
		// about 2.3 seconds of spinning follow the wait and the 0.2 second wind-up.
		spinTimer = spinTime+spinDelayTime;
		StartCoroutine(spinInterval());
	}

	IEnumerator spinInterval()
	{

		yield return new WaitForSeconds(spinDelayTime);
		
		startCheckHeaderDis();
		// Wind-up: the header rises a third of an item over 0.2 seconds, measured from where it is
		// now, with the ring following.
		Holoville.HOTween.Tweener tTweener =HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex],rillObjs[moveHeaderIndex].localPosition+Vector3.up*rill_ItemYDis/3f,0,0.2f,Holoville.HOTween.EaseType.Linear,null);
		yield return new WaitForSeconds(0.2f);
		
		HotweenAnimation.DestoryAnimation(tTweener);

		// A steep ramp: 500 per frame for 6 frames with defaults.
		StartCoroutine(increaseRollSpd(spdIncrease*10,spdUpframe/10));
		startMoveHeaderSpin();

		yield return new WaitForSeconds(0.1f);
		BroadcastMessage("hideWildMark");
	}


	public void startMoveHeaderSpin()
	{
		// The two drivers exclude each other, so only one of them moves the ring at a time.
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StopCoroutine(MOVE_HEADER_SPIN);
		StartCoroutine (MOVE_HEADER_SPIN);
	}
	
	public void startCheckHeaderDis()
	{
		StopCoroutine(MOVE_HEADER_SPIN);
		StopCoroutine(CHECK_HEADER_MOVEDIS);
		StartCoroutine (CHECK_HEADER_MOVEDIS);
	}
	
	
	public Transform makeRillMarkEff(int p_id)
	{
		return rillManager.getSymbolMark(p_id);
	}
	
	/// <summary>
	/// Each call makes a new instance owned by the caller.
	/// </summary>
	public Transform makeSymbolMarkEff()
	{
		
		Transform eff = Instantiate(symbolMarkEffPre) as Transform;
		
		
		
		return eff; 
	}
    
    

	void resetSymbolLineCnt()
	{
		// Range excludes the int max, so ids run from 0 to symbolNumSize-1 and run lengths from
		// min to max inclusive (3 to 7 by default).
		ranSymbol = (byte)UnityEngine.Random.Range(0, symbolNumSize);
		ranCnt = (byte)UnityEngine.Random.Range(minSymbolLinCnt, maxSymbolLinCnt + 1);
	}

	public void initLine(Transform p_rillPrefab, int p_symbolNumSize, int p_rillSize = 30)
	{
		if (rillLineIndex == 0 || rillLineIndex == 4)
		{
			p_symbolNumSize = 12;
		}
		symbolNumSize = (byte)p_symbolNumSize;

		resetSymbolLineCnt();
		if(p_rillPrefab!=null)
		{
			rillPreFab = p_rillPrefab;
		}
		if (myTransform == null)
		{
			myTransform = transform;
		}
		
		rillObjs = new Transform[p_rillSize];
		rillSize = p_rillSize;
		
		int index;
		int beforeSymbol=0;
		
		// Builds the ring in order with the same run rules as checkObjBottom.
		for(int i = 0; i<rillObjs.Length;i++)
		{
			index = ranSymbol;
			insertRillObj(i,index);
			
			// If the id just placed matches the previous run's id, i steps back and the slot is
			// overwritten next pass. For example, 4 after a run of 4 is replaced by the next draw.
			if(beforeSymbol == ranSymbol)
			{
				i--;
			}
			
			if(index == 9)
			{
				ranCnt--;
			} 
			else
			{
				ranCnt = 0;
			}
			
			if(ranCnt == 0)
			{
				beforeSymbol = index;
				resetSymbolLineCnt();
			}
		}
		
		// The header starts at index 0, the bottom object.
		moveHeaderIndex = 0;
	}
    
    

	public Transform insertRillObj(int p_index, int p_id, int p_viewLine=-1)
	{
		Vector3 pos = Vector3.zero;
		// A new slot is placed by index: y equals spacing times (index minus itemBottomCnt), so
		// index 0 sits at -450 and index 5 at 300 with defaults. An occupied slot keeps its
		// position and its old object is destroyed.
		if(rillObjs[p_index] == null)
		{

			pos = Vector3.up*(rill_ItemYDis*p_index-rill_ItemYDis*(itemBottomCnt));

		} else
		{
			pos =rillObjs[p_index].localPosition;
			Destroy(rillObjs[p_index].gameObject);
		}
		rillObjs[p_index] = Instantiate(rillPreFab) as Transform;
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name = p_index.ToString();
		rillObjs[p_index].localPosition = pos;
		rillObjs[p_index].localScale = Vector3.one;

	
		// Each symbol gets a link back to this line before its sprite is set.
		rillObjs[p_index].GetComponent<WASlotSymbol>().rillLine = this;

		

		rillObjs[p_index].GetComponent<WASlotSymbol>().changeSpr(p_id);

		
		return rillObjs[p_index];
	}
}
