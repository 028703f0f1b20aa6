/*
 * Runs the cascading symbol grid of a slot round. The grid has five columns, each with three
 * visible rows and six staging slots above them. startPang takes a list of result steps, and
 * showPayLineAni walks them in order: it removes the cells each step flags, sums winnings, and
 * tells PangSlotManager and PangSlotObjManager whether to continue or end. After each removal,
 * checkPlace refills the emptied rows from the column queues that setSymbolData fills, compacts
 * each column, and slides symbols down through PangSymbolMover. symbolPlace and pangLines must
 * agree: a 0 in symbolPlace pairs with a null visible cell until checkPlace refills it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PangSymboGenerator : MonoBehaviour {
	public Transform[] Symbols;
	Transform myTransform;
	private PangSlotManager slotManager;
	private PangSlotObjManager objManager;

	/// <summary>
	/// Indexed [column, slot]. Slots 0 to 2 are the visible rows from bottom to top, and slots 3 to
	/// 8 hold new symbols waiting above the grid; empty slots are null.
	/// </summary>
	public PangSymbolMover[,] pangLines = new PangSymbolMover[5,9];
	private const int maxLineCnt = 9;

	/// <summary>
	/// 1 marks the visible cell [column, row] as occupied; 0 means it was cleared and checkPlace
	/// must refill it.
	/// </summary>
	public int[,] symbolPlace = new int[5,3];

	float oneXDis = 128f;
	float oneYDis = 128f;

	MS_SL64_RESULT[] sl64ResultData;
	/// <summary>
	/// One queue of upcoming symbol indices per column. Each refill dequeues one entry, so a column
	/// needs at least as many entries as cells removed from it, because Dequeue on an empty queue
	/// throws.
	/// </summary>
	private Queue<byte>[] symbolData = new Queue<byte>[5];

	long tGainTotalMoney = 0;
	/// <summary>
	/// Static so PangSymbolMover can read it when choosing a destroy sound; it points at the next
	/// result step to play.
	/// </summary>
	public static int resultIndex = 0;

	public static float dropWaitTime = 1.7f;
	/// <summary>
	/// Reset at the start of each step and set by PangSymbolMover once any symbol starts exploding;
	/// skipAni reads it to decide whether pending destroys must be forced.
	/// </summary>
	public static bool isAlreadyExplosioned = false;

	public Transform snowPaticle;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
		slotManager = FindObjectOfType<PangSlotManager> ();
		objManager = FindObjectOfType<PangSlotObjManager> ();
		isAlreadyExplosioned = false;

		makeFirstSymbols ();
	}

	void Start () {
	
	}

	/// <summary>
	/// Repeating test loop: every three seconds it clears the bottom and top rows of every column
	/// and refills them, then clears one random row per column and refills again.
	/// </summary>
	IEnumerator testRanDestroy() {
		while(true) {
			yield return new WaitForSeconds(3);

			int[] ranXIndex = N_Utils.getRandomNumsArr(5);
			int[] ranYIndex = N_Utils.getRandomNumsArr(3);

			for(int i=0; i<5; i++) {
				symbolPlace[i,0] = 0;
				Destroy(pangLines[i, 0].gameObject);
				pangLines[i, 0] = null;
			}
			for(int i=0; i<5; i++) {
				symbolPlace[i,2] = 0;
				Destroy(pangLines[i, 2].gameObject);
				pangLines[i, 2] = null;
			}

			yield return new WaitForSeconds(0.1f);

			checkPlace();

			yield return new WaitForSeconds(3);

			ranXIndex = N_Utils.getRandomNumsArr(5);
			ranYIndex = N_Utils.getRandomNumsArr(3);

			for(int i=0; i<5; i++) {
				int ranIndex = Random.Range(0, 3);
				symbolPlace[i,ranYIndex[ranIndex]] = 0;
				Destroy(pangLines[i, ranYIndex[ranIndex]].gameObject);
				pangLines[i, ranYIndex[ranIndex]] = null;
			}

			yield return new WaitForSeconds(0.1f);
			
			checkPlace();
		}
	}

	/// <summary>
	/// Awake calls this so pangLines is valid before any round. It fills all fifteen visible cells
	/// with random prefabs from the first twelve Symbols, marks them occupied and creates empty
	/// column queues.
	/// </summary>
	void makeFirstSymbols() {
		for(int x=0; x<5; x++) {
			for(int y=0; y<3; y++) {
				symbolPlace[x,y] = 1;
			}
		}

		for(int x=0; x<5; x++) {
			for(int y=0; y<3; y++) {
				Transform symbolObj = (Transform)Instantiate(Symbols[Random.Range(0, 12)]);
				symbolObj.parent = myTransform;
				symbolObj.localScale = Vector3.one * 0.69f;
				// Visible rows sit below the generator's origin, 128 units apart: row 0 at y -384,
				// row 1 at -256 and row 2 at -128.
				symbolObj.localPosition = new Vector3(oneXDis*x, oneYDis*y - oneYDis*3, 0);
				pangLines[x, y] = symbolObj.GetComponent<PangSymbolMover>();
			}
		}

		for(int i=0; i<symbolData.Length; i++) {
			symbolData[i] = new Queue<byte>();
		}
	}

	/// <summary>
	/// Replaces each column's queue with p_dataLength entries and subtracts 1 from each, so a value
	/// of 1 selects Symbols[0].
	/// </summary>
	public void setSymbolData(byte[,] p_data, int p_dataLength) {
		for(int i=0; i<symbolData.Length; i++) {
			symbolData[i].Clear();
			for(int j=0; j<p_dataLength; j++) {
				symbolData[i].Enqueue((byte)(p_data[i, j]-1));
			}
		}
	}
	
	/// <summary>
	/// Sends every symbol in all nine slots falling off-screen, staggered by 0.07 s per column and
	/// per slot, and marks each cleared cell empty so the next checkPlace refills it.
	/// </summary>
	public void dropAllSymbol() {
		for(int x=0; x<5; x++) {
			for(int y=0; y<9; y++) {
				if(pangLines[x,y] != null) {
					pangLines[x, y].dropObj(x*0.07f + 0.07f*y);
					pangLines[x, y] = null;
					symbolPlace[x, y] = 0;
				}
			}
		}

		for(int i=0; i<5; i++)
			PangSlotManager.sndPlayer.playSound(1, i*0.07f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Example: rows 0 and 2 are empty and row 1 is filled. Row 0 inserts a symbol at slot 3 (y 0)
	/// and gives slots 1 and 3 a count of 1. Row 2 inserts at slot 4 (y 128) and raises slots 3 and
	/// 4 to 2. After trimming, the old row 1 falls from -256 to -384, and the new symbols land at
	/// -256 and -128.
	/// </summary>
	public void checkPlace() {
		bool isBlank = false;
		for(int x=0; x<5; x++) {
			int moveCnt = 0;
			for(int y=0; y<3; y++) {
				if(symbolPlace[x, y] == 0) {
					isBlank = true;
					moveCnt++;
					symbolPlace[x, y] = 1;
					insertSymbol(x);
				}

				// Runs for every row once a blank has been found, so each symbol ends with the
				// number of blank rows at or below its own row.
				if(moveCnt > 0)
					setLineMoveCnt(x, y, moveCnt);
			}
		}

		// Compaction closes the nulls so each pangLines index matches the row its symbol will land
		// in after falling.
		trimAll();

		// Nothing moves when no row was empty.
		if(isBlank)
			moveAllLine();
	}

	/// <summary>
	/// Stops any running sequence and replays from the first result step, with resultIndex and the
	/// running total back at zero.
	/// </summary>
	public void startPang(MS_SL64_RESULT[] p_sl64ResultData) {
		StopAllCoroutines();

		resultIndex = 0;
		tGainTotalMoney = 0;
		sl64ResultData = p_sl64ResultData;

		StartCoroutine(showPayLineAni());
	}

	/// <summary>
	/// Plays one result step per pass. It stops when every step is consumed, when a step removes
	/// nothing, or after a step with jackpot money; p_delay lets skipAni resume after the refill
	/// drop.
	/// </summary>
	IEnumerator showPayLineAni(float p_delay = 0) {
		yield return new WaitForSeconds(p_delay);

		while(sl64ResultData.Length > resultIndex) {
			isAlreadyExplosioned = false;

			// bEventMark is indexed [column, row]: bit value 1 flags a cell for removal, and bit
			// value 16 adds a gauge point and an ice particle.
			byte[,] bEventMark = sl64ResultData[resultIndex].bEventMark;

			for(int i=0; i<sl64ResultData[resultIndex].bPayLine_Result.Length; i++) {
				if(sl64ResultData[resultIndex].bPayLine_Result[i] > 0) {
					objManager.payLineNumObjs[i].SetActive(true);
				}
			}

			// If any flagged cell holds symbol index 9 or 10, the whole step uses the longer
			// expanded destroy timing.
			bool isExpendAni = false;
			for(int i=0; i<5; i++) {
				for(int j=0; j<3; j++) {
					if((bEventMark[i, j]&1) > 0) {
						if(pangLines[i, j].symbolIndex == 9 || pangLines[i, j].symbolIndex == 10) {
							isExpendAni = true;
						}
					} else if((bEventMark[i, j]&16) > 0) {
						if(pangLines[i, j].symbolIndex == 9 || pangLines[i, j].symbolIndex == 10) {
							isExpendAni = true;
						}
					}
				}
			}

			bool isPangEnd = true;

			int freeSpinGageValue = 0;

			// A step with jackpot money still shows its win animations but skips the destroy
			// animations. The sequence then stops after this step without refilling or calling
			// onPangEnd.
			bool isPangBreak = false;
			if(sl64ResultData[resultIndex].n64JackpotMoney > 0)
				isPangBreak = true;

			bool isPaticlemaked = false;
			bool isScattor = false;
			bool noScattorMoney = false;

			for(int i=0; i<5; i++) {
				for(int j=0; j<3; j++) {
					if((bEventMark[i, j]&1) > 0) {
						if(pangLines[i, j].symbolIndex == 11)
							isScattor = true;
						else
							noScattorMoney = true;

						if((bEventMark[i, j]&16) > 0) {
							Debug.Log("#######make paticle! ");
							if(PangSlotPenguinMover.isThisActive) {
								isPaticlemaked = true;
								makeIcePaticle(pangLines[i, j].transform);
							}
						}

						if(isExpendAni) {
							pangLines[i, j].showAni(2);
							if(!isPangBreak)
								pangLines[i, j].showDestroyExpendAni();
						}
						else {
							pangLines[i, j].showAni(2);
							if(!isPangBreak)
								pangLines[i, j].showDestroyAni();
						}

						// Lets a later showDestroyDirect broadcast explode this symbol at once.
						// The cell is released here so checkPlace can refill it while the old
						// object finishes its own animation.
						pangLines[i, j].isCanDirectDestroy = true;
						symbolPlace[i, j] = 0;
						pangLines[i, j] = null;

						// Any removed cell means another cascade step follows.
						isPangEnd = false;
					}
					else if((bEventMark[i, j]&16) > 0) {
						Debug.Log("#######make paticle! ");
						if(PangSlotPenguinMover.isThisActive) {
							isPaticlemaked = true;
							makeIcePaticle(pangLines[i, j].transform);
						}
					}
					else
						pangLines[i, j].showAni(1);

					// Example: three cells with bit value 16 add 3 to objManager.freeSpinPoint for
					// the gauge.
					if((bEventMark[i, j]&16) > 0)
						freeSpinGageValue++;
				}
			}

			if(isPaticlemaked)
				PangSlotManager.sndPlayer.playSound(10);

			if(freeSpinGageValue > 0) {
				objManager.setFreeSpinGage((byte)(freeSpinGageValue + objManager.freeSpinPoint));
				objManager.freeSpinGageUpTxt((byte)freeSpinGageValue);
			}

			if(isScattor)
				PangSlotManager.sndPlayer.playSound(9);

			if(sl64ResultData[resultIndex].n64GainMoney > 0) {
				// isUpper includes the current step in the total, because resultIndex has not
				// advanced yet.
				setGainMoney(true);
				objManager.winchipUpdater.setLabelLongTextTween(tGainTotalMoney, 0, PangSymbolMover.destoryEffTime, true);

				if(noScattorMoney)
					PangSlotManager.sndPlayer.playSound(8);

				// The first step gets no light animation; later steps time it to finish after the
				// destroy and explosion delays.
				if(resultIndex > 0) {
					if(isExpendAni)
						objManager.showLightAni(PangSymbolMover.destroyTime/2 + PangSymbolMover.destroyExpendTime + PangSymbolMover.explosionTime);
					else
						objManager.showLightAni(PangSymbolMover.destroyTime + PangSymbolMover.explosionTime);
				}
			}

			// Advanced before the waits below, so skipAni and setGainMoney already count this
			// step.
			resultIndex++;

			if(!isPangBreak) {
				// A step that removed nothing ends the round. It resets the gauge, shows the coin
				// effect if anything was won and no big win is pending, then hands control back
				// with onPangEnd.
				if(isPangEnd) {
					objManager.setFreeSpinGage(slotManager.freeSpinGage);

					if(tGainTotalMoney > 0) {
						slotManager.onPangSkipDim();

						if(!N_AchieveManager.Instance.isHasBigWin()) {
							slotManager.showCointEffect(tGainTotalMoney);
							
							yield return new WaitForSeconds(1f);
						}
					}

					hideAllPayNums();
					yield return new WaitForSeconds(0.5f);
					slotManager.onPangEnd();

					yield break;
				}
				else
					slotManager.onPangContinue();
			}

			// These waits match PangSymbolMover, which explodes a symbol destroyTime after
			// showDestroyAni, or destroyTime/2 + destroyExpendTime on the expanded path. Refilling
			// therefore starts once the old symbols are exploding.
			yield return new WaitForSeconds(PangSymbolMover.destoryEffTime);

			hideAllPayNums();

			if(isExpendAni)
				yield return new WaitForSeconds(PangSymbolMover.destroyTime/2 + PangSymbolMover.destroyExpendTime);
			else
				yield return new WaitForSeconds(PangSymbolMover.destroyTime);

			if(!isPangBreak)
				objManager.setIglooAni(resultIndex);

			if(isPangBreak)
				yield break;

			// Refill and drop, then wait for the falling symbols before judging the next step.
			checkPlace();

			yield return new WaitForSeconds(dropWaitTime);
		}

		// Reached when every result step has been played.
		objManager.setFreeSpinGage(slotManager.freeSpinGage);
		hideAllPayNums();

		if(tGainTotalMoney > 0) {
			slotManager.onPangSkipDim();

			if(!N_AchieveManager.Instance.isHasBigWin()) {
				slotManager.showCointEffect(tGainTotalMoney);

				yield return new WaitForSeconds(1f);
			}
		}

		yield return new WaitForSeconds(0.5f);
		slotManager.onPangEnd();
	}

	/// <summary>
	/// Parenting the particle to the symbol at local zero places it on the symbol. Reparenting to
	/// the penguin's parent keeps that world position, and N_Follow receives the penguin as its
	/// target. The particle is destroyed after two seconds.
	/// </summary>
	public void makeIcePaticle(Transform symbolObj) {
		Transform snow = (Transform)Instantiate(snowPaticle);
		snow.parent = symbolObj;
		snow.localPosition = Vector3.zero;

		snow.parent = objManager.penguin.parent;

		snow.GetComponent<N_Follow>().targetPos = objManager.penguin;

		Destroy(snow.gameObject, 2);
	}

	void hideAllPayNums() {
		for(int i=0; i<objManager.payLineNumObjs.Length; i++) {
			objManager.payLineNumObjs[i].SetActive(false);
		}
	}

	/// <summary>
	/// Jumps to the state after the current step: the win label shows the total through the last
	/// started step, and the loop restarts after a refill. If no symbol has started exploding yet,
	/// the broadcast first makes every mover flagged isCanDirectDestroy explode immediately.
	/// </summary>
	public void skipAni() {
		StopAllCoroutines();

		hideAllPayNums();

		setGainMoney();
		objManager.winchipUpdater.setLabelLongWithOrigin(tGainTotalMoney);

		objManager.setIglooAni(resultIndex);

		if(isAlreadyExplosioned) {
			checkPlace();
			StartCoroutine(showPayLineAni(dropWaitTime));
		}
		else {
			myTransform.BroadcastMessage("showDestroyDirect");

			if(resultIndex > 1)
				objManager.showLightAni(0);

			checkPlace();
			StartCoroutine(showPayLineAni(dropWaitTime));
		}
	}

	/// <summary>
	/// Sums positive n64GainMoney over the steps before tIndex, capped at the array length. Example
	/// with gains 100, 0, 50: resultIndex 1 gives 100, and resultIndex 2 with isUpper covers all
	/// three steps for 150.
	/// </summary>
	void setGainMoney(bool isUpper = false) {
		tGainTotalMoney = 0;

		int tIndex = resultIndex;

		if(isUpper)
			tIndex = resultIndex+1;

		for(int i=0; i<sl64ResultData.Length && i< tIndex; i++) {
			if(sl64ResultData[i].n64GainMoney > 0)
				tGainTotalMoney += sl64ResultData[i].n64GainMoney;
		}
	}

	/// <summary>
	/// Waits the explosion time, refills the grid, and resumes the result loop after the drop
	/// delay.
	/// </summary>
	IEnumerator skipInterval() {
		if(resultIndex > 0) {
			objManager.showLightAni(PangSymbolMover.explosionTime);
		}
			
		yield return new WaitForSeconds(PangSymbolMover.explosionTime);
		
		checkPlace();
		
		StartCoroutine(showPayLineAni(dropWaitTime));
	}

	/// <summary>
	/// Only symbols given a positive moveCount actually fall. Delays grow by 0.07 s per column and
	/// per slot, so the drop ripples across and upward.
	/// </summary>
	void moveAllLine() {
		for(int x=0; x<5; x++) {
			for(int y=0; y<9; y++) {
				if(pangLines[x, y] != null) {
					pangLines[x ,y].moveDown(3000, (x*0.07f + y*0.07f));
					pangLines[x, y].approachSndIndex = x + 2;
				}
			}
		}

		for(int i=0; i<5; i++)
			PangSlotManager.sndPlayer.playSound(1, i*0.07f);
	}

	/// <summary>
	/// Sets the fall distance of every symbol at slot p_offset and above in one column; later calls
	/// overwrite earlier ones.
	/// </summary>
	void setLineMoveCnt(int p_line, int p_offset, int p_moveCnt) {
		for(int i=p_offset; i<9; i++) {
			if(pangLines[p_line, i] != null) {
				pangLines[p_line, i].moveCount = p_moveCnt;
			}
		}
	}

	void trimAll() {
		for(int i=0; i<5; i++) {
			trimLine(i);
		}
	}

	/// <summary>
	/// Packs a column's non-null entries toward slot 0, keeping their order, and nulls the rest;
	/// for example null, A, null, B becomes A, B, null, null.
	/// </summary>
	void trimLine(int p_line) {
		List<PangSymbolMover> tempLines = new List<PangSymbolMover>();
		for(int i=0; i<9; i++) {
			if(pangLines[p_line, i] != null) {
				tempLines.Add(pangLines[p_line, i]);
			}
		}

		for(int i=0; i<9; i++) {
			if(tempLines.Count > i)
				pangLines[p_line, i] = tempLines[i];
			else
				pangLines[p_line, i] = null;
		}
	}

	/// <summary>
	/// Takes the column's next queued symbol and stacks it 128 units above the highest filled
	/// staging slot, or at y 0 in slot 3 when staging is empty. Several inserts in one pass
	/// therefore line up one row apart.
	/// </summary>
	void insertSymbol(int p_line) {
		byte tSymIndex = symbolData[p_line].Dequeue();
		if(tSymIndex < 0)
			return;

		int posStandard = 0;
		
		posStandard = 8;
		
		for(; posStandard>3; posStandard--) {
			if(pangLines[p_line, posStandard] != null)
				break;
		}
		
		Transform symbolObj = (Transform)Instantiate(Symbols[(int)tSymIndex]);
		symbolObj.parent = myTransform;
		symbolObj.localScale = Vector3.one * 0.69f;

		// Slot 3 at y 0 is one row above the top visible row at -128.
		if(posStandard == 3 && pangLines[p_line, posStandard] == null) {
			symbolObj.localPosition = new Vector3(oneXDis*p_line, 0, 0);
			pangLines[p_line, posStandard] = symbolObj.GetComponent<PangSymbolMover>();
			pangLines[p_line, posStandard].symbolIndex = tSymIndex;
		}
		else {
			symbolObj.localPosition = new Vector3(pangLines[p_line, posStandard].transform.localPosition.x, pangLines[p_line, posStandard].transform.localPosition.y + oneYDis, 0);
			pangLines[p_line, posStandard+1] = symbolObj.GetComponent<PangSymbolMover>();
			pangLines[p_line, posStandard+1].symbolIndex = tSymIndex;
		}
	}
}
