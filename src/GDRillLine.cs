/*
 * Drives one vertical reel of a slot machine: a ring of symbol objects that scrolls downward and
 * lands on a given set of symbols. initLine builds the ring, spinLine starts the roll, and
 * setResult, setFakeThrillResult or stopRill start a coroutine that waits out spinTimer and
 * thrillTime before inserting the result and tweening it into place. While the reel moves, exactly
 * one of two coroutines drives it: moveHeaderSpin moves the header at spinSpd, or
 * checkHeaderMoveDis lets tweens move the header. Either way, every other object copies the
 * header's motion and wraps to the top when it falls off the bottom. After a stop, objMark and
 * moveHeaderIndex pick out the landed symbols for the mark, jackpot and wild calls.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;

public class GDRillLine : MonoBehaviour 
{
	Transform myTransform;
	
	public int rillLineIndex;
	public float spinTime = 2.0f;
	public float thrillTime = 0;
	/// <summary>
	/// Stop state: 0 after setResult, 1 after setFakeThrillResult, -1 once the final symbols are
	/// being inserted, which makes stopRill return early.
	/// </summary>
	private int resultType = 0;
	
	private bool isHasBonus;
	
	public UnityEngine.GameObject thrillBoxLine = null;
	public bool isThrillBoxShow;
	
	
//16 dragonWild11
//17 dragonWild12
//18 dragonWild21
//19 dragonWild22
	
	
	private byte[] objMark = new byte[4];
	/// <summary>
	/// Default lengths only; setResult and setSymbolMark replace both arrays, and objMark's length
	/// sets how many landed slots the show methods read.
	/// </summary>
	public byte[] resultSymbols = new byte[3];
	private byte[] fakeResultSymbols = new byte[4];
	/// <summary>
	/// Slots 0-3 hold tweens from the fake-thrill stop and 4-5 from the normal stop; stopRill
	/// destroys all of them.
	/// </summary>
	private Tweener[] rillTweeners = new Tweener[10];
	private float stopDuration = 0.5f;
	private float stopUpDuration = 0.07f;
	
	public bool isRollEnd = true;
	private bool isTensionSndPlay;
	
	public bool[] isThrillActive = new bool[3];
	
	/// <summary>
	/// Vertical spacing between neighbouring symbols; itemBottomCnt spacings below zero is the line
	/// where an object wraps to the top.
	/// </summary>
	public float rill_ItemYDis = 150;
	public int itemBottomCnt = 3;
	
	public float spinDelayTime;
	public float spinTimer;
	
	[SerializeField] private Transform[] rillObjs;
	public Transform[] rillMarkEffPre;
	
	public GDRillManager rillManager;
	public Transform rillPreFab;
	
	/// <summary>
	/// Index of the object whose position drives the whole strip; the landed symbols are read from
	/// the slots around it.
	/// </summary>
	private int moveHeaderIndex;
	
	public int rillSize;
	public float spinSpd;
	public float baseSpd;
	public float spdIncrease = 50;
	public int spdUpframe = 60;
	
	/// <summary>
	/// These strings name coroutines started by name, so that StopCoroutine(string) can stop them.
	/// </summary>
	private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
	private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
	private static string INCREASE_SPD = "increaseRollSpd";
	
	public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Stops a roll at once, unless a stop is already inserting symbols. Zeroing both timers makes
	/// the restarted HeaderMoveCheckRollTime skip its waits and land straight away.
	/// </summary>
	public void stopRill()
	{
		if(resultType == -1) return;
		
		spinTimer = 0;
		thrillTime = 0;
		// This also ends moveHeaderSpin, increaseRollSpd and any stop coroutine already waiting,
		// so only the one restarted below runs.
		this.StopAllCoroutines();
		
		for(int i=0;i<rillTweeners.Length;i++)
		{
			if(rillTweeners[i] != null ) HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			rillTweeners[i] = null;
		}
		
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	
	/// <summary>
	/// Stores a real result and starts the stop sequence. The sequence waits until the spin has
	/// used up spinTimer, so this can be called while the reel is still rolling.
	/// </summary>
	public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime) 
	{
		isHasBonus = false;
		foreach(byte s in p_result)
		{
			
			if(s == 21) isHasBonus = true;
		}
		
		
		resultType = 0;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		StartCoroutine(HeaderMoveCheckRollTime());
	}
	
	/// <summary>
	/// Stages a near-miss: the reel first shows a set that holds p_targetSymbol, rolls on, then
	/// lands on p_result. If p_result already holds the target, it is reused as the staged set.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
	{
		resultType = 1;
		objMark = p_objMark;
		resultSymbols = p_result;
		thrillTime = p_thrillTime;
		
		bool setTarget = false;
		for(int i=0;i<p_result.Length;i++)
		{
			if(p_result[i] == p_targetSymbol) 
			{
				setTarget = true;
				break;
			}
		}
		
		if(setTarget) fakeResultSymbols = p_result;
		else
		{
			fakeResultSymbols = new byte[p_result.Length];
			for(int i=0;i<p_result.Length;i++)
			{
				// Random.Range with ints excludes the upper bound, so filler ids are 1 to 9. The
				// staged set has its own array, as long as p_result.
				fakeResultSymbols[i] = (byte)Random.Range(1, 10);
			}
			// The integer upper bound is excluded, so the target goes at an index from 0 to
			// Length-2; with four slots it lands in slot 0, 1 or 2, never the last.
			fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length - 1) ] = p_targetSymbol;
		}
		
		StartCoroutine(setFakeThrillResultInterval());
	}
	
	/// <summary>
	/// Runs the same wait and tension phase as HeaderMoveCheckRollTime, then shows the staged
	/// symbols before spinning again and landing on resultSymbols.
	/// </summary>
	private IEnumerator setFakeThrillResultInterval()
	{
		while(spinTimer > 0) yield return 0;
		
		// Counts thrillTime down quietly until only 1.2 s is left. For example, a thrillTime of 3
		// gives 1.8 s of silent roll, then 1.2 s with the tension sound and thrill box.
		while(thrillTime > 1.2f)
		{
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		while(thrillTime > 0)
		{
			if(!isTensionSndPlay)
			{
				isTensionSndPlay = true;
				
				if(isThrillBoxShow)
				{
					GDSlotManager.sndPlayer.playSound(3);
					thrillBoxLine.SetActive(true);
				}
			}
			
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		
		Debug.Log("setFakeThrillResultInterval 1");
		
		// From here on stopRill returns early, so this landing cannot be restarted partway.
		resultType = -1;
		insertCurrectSymbol(fakeResultSymbols);
		this.startCheckHeaderDis();
		rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3,0,1.5f,EaseType.Linear, null);
		
		yield return new WaitForSeconds(1.51f);
		
		// This 2.0 s tween is destroyed after 1.7 s, so the header stops short of its target
		// before the speed ramp takes over.
		rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero ,0,2.0f,EaseType.Linear, null);
		
		yield return new WaitForSeconds(1.7f);
		
		HotweenAnimation.DestoryAnimation(rillTweeners[1]);
		
		Debug.Log("setFakeThrillResultInterval 2");
		
		// Ten times the step for a tenth of the frames. With the defaults (50, 60) that is 500 per
		// frame for 6 frames, the same 3000 total gain as spinInterval's 250 for 12 frames, just
		// reached faster.
		StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10) );
		
		this.startMoveHeaderSpin();
		
		yield return new WaitForSeconds(1.0f);
		
		// Inserting again moves moveHeaderIndex, so the tweens below act on a new header.
		insertCurrectSymbol(resultSymbols);
		this.startCheckHeaderDis();
		
		
		rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4,0,0.5f,EaseType.Linear, null);
		yield return new WaitForSeconds(0.1f);
		
		GDSlotManager.sndPlayer.playSound(2);
		
		yield return new WaitForSeconds(0.41f);
		
		rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero ,0,stopUpDuration,EaseType.Linear, null);
		
		yield return new WaitForSeconds(stopUpDuration);
		
		Debug.Log("setFakeThrillResultInterval 3");
		yield return new WaitForSeconds(0.1f);
		if(thrillBoxLine) thrillBoxLine.SetActive(false);
		
		isRollEnd = true;
		
		activeCurBonus();
		activeCurWild();
	}
	
	public void showThrillBox()
	{
		if(thrillBoxLine.activeSelf) return;
		thrillBoxLine.SetActive(true);
		GDSlotManager.sndPlayer.playSound(21);
	}
	
	/// <summary>
	/// Rebuilds the slots around a new header with the given symbols. The header is ten slots above
	/// the current lowest object, so the result is placed in the strip above the visible bottom.
	/// </summary>
	private void insertCurrectSymbol(byte[] p_symbol)
	{
		moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, (this.findBottomIndex() + 10) );
		
		for(int i=0;i<p_symbol.Length;i++)
		{
			// Ids are 1-based in result arrays, hence the -1. Each index sits one spacing above
			// the index before it, so p_symbol[0] ends up lowest. With 3 symbols the slots are
			// header-1, header and header+1, and the header holds the middle one.
			GDSymbol sTemp = this.insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1, i).GetComponent<GDSymbol>();
			sTemp.viewLineIndex = i;
			sTemp.changeSymbolToUnVeiw();
		}
	}
	
	
	
	/// <summary>
	/// Normal stop sequence. It waits while spinTimer is positive, which moveHeaderSpin counts
	/// down, runs the thrill countdown, then inserts resultSymbols and tweens the header so the
	/// strip settles.
	/// </summary>
	private IEnumerator HeaderMoveCheckRollTime()
	{
		while(spinTimer > 0) yield return 0;
		
		while(thrillTime > 1.2f)
		{
			
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		// The tension sound plays only once per spin, because spinLine clears isTensionSndPlay. A
		// thrillTime of 1.2 or less starts this phase right away, and 0 skips it.
		while(thrillTime > 0)
		{
			if(!isTensionSndPlay)
			{
				isTensionSndPlay = true;
				
				if(isThrillBoxShow)
				{
					GDSlotManager.sndPlayer.playSound(3);
					thrillBoxLine.SetActive(true);
				}
			}
			
			
			thrillTime -= Time.deltaTime;
			yield return 0;
		}
		
		resultType = -1;
		insertCurrectSymbol(resultSymbols);
		this.startCheckHeaderDis();
		// checkHeaderMoveDis is running now, so this tween of the header also moves every other
		// object.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3,0,0.25f,EaseType.Linear, null);
		
		GDSlotManager.sndPlayer.playSound(2);
		
		yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForSeconds(0.16f);
		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero ,0,stopUpDuration,EaseType.Linear, null);
		
		yield return new WaitForSeconds(stopUpDuration);
		
		yield return new WaitForSeconds(0.1f);
		if(thrillBoxLine) thrillBoxLine.SetActive(false);
		
		isRollEnd = true;
		
		activeCurBonus();
		activeCurWild();
	}
	
	private void addFindBonusCnt()
	{
		for(int i=0;i<resultSymbols.Length;i++)
		{
			if(resultSymbols[i] == 11) GDRillManager.jackpotCnt++;
		}
	}
	
	/// <summary>
	/// Adds this reel's symbol-11 results to the shared jackpotCnt. Reel 2 shows jackpot marks at 3
	/// or more, and reels 3 and up at 4 or more. Reel 3 below 4, or reel 4 below 5, hides them
	/// through the grandparent object.
	/// </summary>
	private void activeCurBonus()
	{
		int tmpRillJackpotCnt = GDRillManager.jackpotCnt;
		addFindBonusCnt();
		
		// && binds tighter than ||, so this is (reel 4 and count < 5) or (reel 3 and count < 4).
		// Reel 4 with 5 or more falls through to the last branch.
		if(rillLineIndex == 4 && GDRillManager.jackpotCnt < 5 || 
			rillLineIndex == 3 && GDRillManager.jackpotCnt < 4) 
		{
			myTransform.parent.parent.SendMessage("hideJackpotMark");
		}
		else if(rillLineIndex == 2 && GDRillManager.jackpotCnt >= 3)
		{
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
		}
		else if(rillLineIndex >= 3 && GDRillManager.jackpotCnt >= 4)
		{
			showAllJackpotMark2();
			myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
		}
	}
	
	public void showAllJackpotMark2()
	{
		for(int i=0;i<objMark.Length;i++)
		{
			GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
			sTemp.viewLineIndex = i;
			sTemp.showJackpot(true, i);
			
		}
	}
	
	
	
	private void addFindWildCnt()
	{
		// -1 in the shared counter turns wild counting off. In that case reel 3 still takes the
		// hide branch below, since -1 < 8.
		if(GDRillManager.wildRillStopCnt == -1) return;
		
		for(int i=0;i<resultSymbols.Length;i++)
		{
			
			if(resultSymbols[i] >= 16 && resultSymbols[i] <= 19) GDRillManager.wildRillStopCnt++;
		}
	}
	
	/// <summary>
	/// Symbols 16-19 are the dragon wild parts listed with the fields. Reel 1 shows wild animations
	/// at 4 or more counted so far, and reel 3 at 8 or more; reel 3 below 8 hides them through the
	/// grandparent object.
	/// </summary>
	private void activeCurWild()
	{
		int tmp = GDRillManager.wildRillStopCnt;
		addFindWildCnt();
		
		if(rillLineIndex == 3 && GDRillManager.wildRillStopCnt < 8)
		{
			myTransform.parent.parent.SendMessage("hideDragonWildMark");
		}
		else
		{
			if(rillLineIndex == 1 && GDRillManager.wildRillStopCnt >= 4)
			{
				showAllDragonWildMark2();
			}
			
			if(rillLineIndex == 3 && GDRillManager.wildRillStopCnt >= 8)
			{
				showAllDragonWildMark2();
			}
		}
	}
	
	public void showAllDragonWildMark2()
	{
		
		for(int i=0;i<objMark.Length;i++)
		{
			GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
			sTemp.viewLineIndex = i;
			
			sTemp.showCentralAni(i, true);
		}
	}
	
	
	#region ==== show ====
	/// <summary>
	/// Marks each landed slot whose mark has bit 0x01, 0x02 or 0x10 set. Central symbols play their
	/// central animation instead of a normal mark, and bit 0x10 adds a box.
	/// </summary>
	public void showMark(bool p_isLoopAni = false)
	{
		
		
		for(int i=0;i<objMark.Length;i++)
		{
			if((objMark[i] & 0x01) > 0 ||
				(objMark[i] & 0x02) > 0 ||
				(objMark[i] & 0x10) > 0
			) //normal jackpot
			{
				GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
				sTemp.viewLineIndex = i;
				
				if( sTemp.isCentralSymbol() ) sTemp.showCentralAni(i, false);
				else sTemp.showMark(0,i, p_isLoopAni);
				
				if((objMark[i] & 0x10) > 0)
				{
					sTemp.showBox();
				}
			}
		}
	}
	
	/// <summary>
	/// Sticky marks go on any slot with a non-zero mark, whatever its bits.
	/// </summary>
	public void showStickyMark()
	{
		for(int i=0;i<objMark.Length;i++)
		{
			Debug.Log("objMark[i] "+objMark[i]);
			if(objMark[i] > 0) 
			{
				GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
				sTemp.viewLineIndex = i;
				sTemp.showMark(1,i, false);
			}
		}
	}

	public void showAllTOTMark()
	{
		for(int i=0;i<objMark.Length;i++)
		{
			if((objMark[i] & 0x08) > 0) //totBonus
			{
				TOTSymbol sTmp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i) ].GetComponent<TOTSymbol>();
				sTmp.viewLineIndex = i;
				sTmp.showMark(0,i, false);
			}
		}
	}
	
	public void showAllBonusMark(bool p_isScale)
	{
		for(int i=0;i<objMark.Length;i++)
		{
			if((objMark[i] & 0x08) > 0) //bonus
			{
				GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i) ].GetComponent<GDSymbol>();
				sTemp.viewLineIndex = i;
			}
		}
	}
	
	public void showBox()
	{
		for(int i=0;i<objMark.Length;i++)
		{
			Debug.Log("objMark[i] "+objMark[i]);
			if(objMark[i] > 0) 
			{
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].SendMessage("showBox");
			}
		}
	}
	
	/// <summary>
	/// p_extra is a bit mask tested against the mark at p_index; the same mask is passed on to the
	/// symbol's showMark handler.
	/// </summary>
	public void showMarkWithIndex(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndex mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
		
		if((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index) ].SendMessage("showMark", p_extra);
		}
	}
	
	public void showMarkWithIndexScaleUp(int p_index, int p_extra)
	{
		Debug.Log("showMarkWithIndexScaleUp mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
		
		if((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index) ].SendMessage("showMarkScale", p_extra);
		}
	}
	
	public void playAllSymbolSnd()
	{
		for(int i=0;i<objMark.Length;i++)
		{
			GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();

			sTemp.playSymbolSound(9);
			sTemp.playSymbolSound(10);
		}
	}
	#endregion
	
	
	public void setSymbolMark(byte[] p_objMark, byte[] p_result)
	{
		objMark = p_objMark;
		resultSymbols = p_result;
	}
	
	/// <summary>
	/// Clears marks on the landed window plus one slot above and below it. With 4 marks that is 6
	/// slots, from header-3 to header+2.
	/// </summary>
	public void hideMark(int p_symbol = -1)
	{
		int symbolMaxCount = objMark.Length + 2;
		for(int i=0;i<symbolMaxCount;i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - symbolMaxCount/2 + i)].SendMessage("hideMark", p_symbol);
		}
	}
	
	public void hideWildBoxAniMark()
	{
		int symbolMaxCount = objMark.Length + 2;
		for(int i=0;i<symbolMaxCount;i++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - symbolMaxCount/2 + i)].SendMessage("hideWildBoxAniMark");
		}
	}
	
	//thrill
	public void hideThrillBox()
	{
		for(int i=0;i< isThrillActive.Length;i++)
		{
			isThrillActive[i] = false;
		}
		
		thrillBoxLine.SetActive(false);
	}
	
	
	/// <summary>
	/// Starts a roll. spinTimer is set to spinTime plus spinDelayTime, for example 2.0 + 0.3 = 2.3
	/// s, but only moveHeaderSpin counts it down. The roll therefore lasts that long after the
	/// delay and the 0.2 s wind-up, not from this call.
	/// </summary>
	public void spinLine()
	{
		if(thrillBoxLine) thrillBoxLine.SetActive(false);
		
		isTensionSndPlay = false;
		
		spinSpd = 0;
		
		hideMark();
		
		isRollEnd = false;
		spinTimer = spinTime + spinDelayTime;
		StartCoroutine(spinInterval());
	}
	
	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(spinDelayTime);
		startCheckHeaderDis();
		// Wind-up: the header is tweened a third of a spacing up over 0.2 s, and
		// checkHeaderMoveDis carries the rest of the strip with it.
		Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3,0,0.2f,EaseType.Linear, null);
		
		yield return new WaitForSeconds(0.2f);
		HotweenAnimation.DestoryAnimation(tTweener);
		
		StartCoroutine( increaseRollSpd(spdIncrease * 5, spdUpframe / 5) );
		
		startMoveHeaderSpin();
		
		yield return new WaitForSeconds(0.1f);
		this.BroadcastMessage("hideWildMark");
	}
	
	/// <summary>
	/// The two movement coroutines must not run together, because each one moves the non-header
	/// objects and both would move them twice per frame.
	/// </summary>
	public void startMoveHeaderSpin()
	{
		base.StopCoroutine(CHECK_HEADER_MOVEDIS);
		base.StopCoroutine(MOVE_HEADER_SPIN);
		base.StartCoroutine(MOVE_HEADER_SPIN);
	}
	
	public void startCheckHeaderDis()
	{
		base.StopCoroutine(MOVE_HEADER_SPIN);
		base.StopCoroutine(CHECK_HEADER_MOVEDIS);
		base.StartCoroutine(CHECK_HEADER_MOVEDIS);
	}
	
	public Transform makeRillMarkEff(int p_id)
	{
		Transform eff = Transform.Instantiate(rillMarkEffPre[p_id]) as Transform;
		
		return eff;
	}
	
	/// <summary>
	/// Builds a fresh ring of p_rillSize objects with random ids from 0 to symbolNumSize-1. Index i
	/// is placed at spacing*(i - itemBottomCnt); with 150 and 3, index 0 starts at -450 and index 3
	/// at 0.
	/// </summary>
	public void initLine(Transform p_rillPrefab, int symbolNumSize, int p_rillSize = 30)
	{
		if(p_rillPrefab != null) rillPreFab = p_rillPrefab;
		
		if(myTransform == null) myTransform = transform;
		rillObjs = new Transform[p_rillSize];
		rillSize = p_rillSize;
		
		for(int i=0;i<rillObjs.Length;i++)
		{
			int rand = Random.Range(0, symbolNumSize);
			
			insertRillObj(i, rand, -1);
		}
		
		moveHeaderIndex = 0;
	}
	
	
	
	
	/// <summary>
	/// Replaces or creates the object at p_index. A replacement keeps its old local position, so
	/// swapping symbols does not disturb the strip's spacing.
	/// </summary>
	public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
	{
		Vector3 localPos = Vector3.zero;
		if(rillObjs[p_index] == null) 
		{
			localPos = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
		}
		else
		{
			// The old object is returned to a normal symbol for its view line before it is
			// destroyed.
			localPos = rillObjs[p_index].localPosition;
			
			rillObjs[p_index].GetComponent<GDSymbol>().changeCentralSymbolToNomal(p_viewLine);
			Destroy(rillObjs[p_index].gameObject);
		}
		
		rillObjs[p_index] = Transform.Instantiate(rillPreFab) as Transform;
		rillObjs[p_index].parent = myTransform;
		rillObjs[p_index].name = p_index.ToString();
		rillObjs[p_index].localPosition = localPos;
		rillObjs[p_index].localScale = Vector3.one;
		rillObjs[p_index].GetComponent<GDSymbol>().rillLine = this;
		
		rillObjs[p_index].GetComponent<GDSymbol>().changeSpr(p_id);
		return rillObjs[p_index];
	}
	
	/// <summary>
	/// Resets the speed to baseSpd, then adds p_increase once per frame for p_frame frames.
	/// </summary>
	private IEnumerator increaseRollSpd(float p_increase, int p_frame)
	{
		spinSpd = baseSpd;
		for(int i=0;i<p_frame;i++)
		{
			yield return 0;
			spinSpd += p_increase;
		}
	}
	
	/// <summary>
	/// Spinning mode: each frame it moves the header by spinSpd*deltaTime, moves the others by the
	/// same amount, and uses up spinTimer.
	/// </summary>
	private IEnumerator moveHeaderSpin()
	{
		while(true)
		{
			spinTimer -= Time.deltaTime;
			
			float moveDis = spinSpd * Time.deltaTime;
			rillObjs[moveHeaderIndex].localPosition -= Vector3.up*moveDis;
			
			moveRillObjs(moveDis);
			
			yield return 0;
		}
	}
	
	/// <summary>
	/// Tween mode: each frame it measures how far the header moved since the last frame and moves
	/// every other object by that distance.
	/// </summary>
	private IEnumerator checkHeaderMoveDis()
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
	
	private void moveRillObjs(float moveDis)
	{
		for(int i=0;i<rillObjs.Length;i++)
		{
			if(i != moveHeaderIndex) rillObjs[i].localPosition -= Vector3.up*moveDis;
		}
		
		checkObjBottom();
	}
	
	/// <summary>
	/// Starts at the lowest object and walks every index in cyclic order. Any object below
	/// -spacing*itemBottomCnt (-450 with the defaults) is placed one spacing above its predecessor,
	/// so several wraps in one frame chain correctly.
	/// </summary>
	private void checkObjBottom()
	{
		int bottomIndex = findBottomIndex();
		
		for(int j=0;j<rillObjs.Length;j++)
		{
			if(rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis*itemBottomCnt)
			{
				int obtainIndex = bottomIndex - 1;
				if(obtainIndex < 0) obtainIndex = rillObjs.Length -1;
				
				// Only y is set, so x and z return to 0.
				rillObjs[bottomIndex].localPosition = Vector3.up * (rillObjs[obtainIndex].localPosition.y + rill_ItemYDis);
			}
			
			
			bottomIndex++;
			if(bottomIndex >= rillObjs.Length) bottomIndex = 0;
		}
	}
	
	/// <summary>
	/// Returns the lowest object; on a tie the lower index wins.
	/// </summary>
	private int findBottomIndex()
	{
		int result = 0;
		
		for(int i=1;i<rillObjs.Length;i++)
		{
			if(rillObjs[result].localPosition.y > rillObjs[i].localPosition.y) result = i;
		}
		
		return result;
	}
	
	
	public void clearRill()
	{
		foreach(Transform t in rillObjs)
		{
			Destroy(t.gameObject);
		}
	}
	
	
	public Transform getRillObj(int p_index)
	{
		return rillObjs[p_index];
	}
	
	/// <summary>
	/// Returns the first landed slot with symbol id 11, or null. Every slot checked before it has
	/// its depth set as a side effect.
	/// </summary>
	public GDSymbol getGDDragonBallSymbol()
	{
		GDSymbol sTemp = null;
		for(int i=0;i<objMark.Length;i++)
		{
			sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
			sTemp.depth = i;
			if(sTemp.symbolId == 11) return sTemp;
		}
		
		return null;
	}
	
	public void showAllVarialbleMarks(bool p_isScale)
	{
		for(int i=0;i<objMark.Length;i++)
		{
			
			if((objMark[i] & 0x04) > 0) 
			{
				GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
				sTemp.viewLineIndex = i;
				sTemp.depth = i;
				if(p_isScale) sTemp.changeVariableMark(true);
				else sTemp.changeVariableMark(false);
			}
		}
	}
	
	public void variableSymbolScaleDown(bool p_isAni)
	{
		for(int i=0;i<objMark.Length;i++)
		{
			if((objMark[i] & 0x04) > 0) 
			{
				GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
				sTemp.scaleDown(p_isAni);
			}
		}
	}
	
	/// <summary>
	/// Collects the landed symbols whose mark has bit 0x04 set, giving slot i a tDepth of i*1.2 (0,
	/// 1.2, 2.4 ...).
	/// </summary>
	public System.Collections.Generic.List<GDSymbol> getVariableSymbol()
	{
		System.Collections.Generic.List<GDSymbol> tList = new System.Collections.Generic.List<GDSymbol>();
		
		for(int i=0;i<objMark.Length;i++)
		{
			GDSymbol sTemp = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i) ].GetComponent<GDSymbol>();
			if((objMark[i] & 0x04) > 0) 
			{
				sTemp.tDepth = i * 1.2f;
				tList.Add(sTemp);
			}
		}
		
		return tList;
	}
}
