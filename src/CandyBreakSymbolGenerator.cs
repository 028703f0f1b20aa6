/*
 * Runs a grid of candy symbols five columns wide and four visible rows high. It spawns symbol
 * objects, breaks the cells a server result marks, refills and drops the columns, and in a bonus
 * mode lets the player click linked groups. For normal play, setSymbolData(MS_SL69_RESULT[])
 * queues the cascade steps, and startBreak or skipAni run showBreakAni. That loop dequeues one
 * step at a time and destroys its marked cells, then checkPlace fills the gaps from the next
 * queued step and moveAllLine animates the drop. For bonus play, setSymbolData(byte[,]) stacks
 * symbols above the grid, and checkPlace2 packs the board down and left, then marks clickable
 * groups found with findLinked. ClickSymbol and BreakCandy remove a clicked group and run that
 * pass again, with bBreakingLock allowing one click at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine.Unity;
using System.Globalization;

public class CandyBreakSymbolGenerator : MonoBehaviour 
{
	/// <summary>
	/// BreakCandy clears a clicked group locally only when findLinked returns at least this many
	/// cells; a smaller result is still reported to the server.
	/// </summary>
	private const int MINIMUM_LINKED_COUNT_FOR_BREAK = 2;
	private Transform myTransform;
	public Transform[] Symbols;
	/// <summary>
	/// Indexed [column, row]. Rows 0-3 are the visible cells and higher rows hold symbols waiting
	/// to fall in; the row count comes from whichever method last rebuilt the array.
	/// </summary>
	private CandyBreakSymbolMover[,] candies;

	private CandyBreakSlotManager slotManager;
	private CandyBreakSlotObjManager objManager;
	/// <summary>
	/// Payout multipliers per candy colour, read from the paytable in Awake and indexed by
	/// SL69_CONVERT_SAME_COLOR(symbol) - 1.
	/// </summary>
	public float[] dividendRate;

	/// <summary>
	/// Local-space spacing between columns and rows, used to place spawned symbols and to aim the
	/// tutorial hand.
	/// </summary>
	private float oneXDis = 145.0f;
	private float oneYDis = 120.0f;

	/// <summary>
	/// 1 means the visible cell holds a symbol; 0 means it was broken or cleared and checkPlace
	/// must refill it.
	/// </summary>
	public int[,] symbolPlace = new int[5,4];
	/// <summary>
	/// In bonus mode, true marks a cell that belonged to a group in the last checkPlace2Enum scan;
	/// BreakCandy acts only on marked cells.
	/// </summary>
	private bool[,] breakPoint = new bool[5, 4];
	/// <summary>
	/// Cascade steps in server order; showBreakAni dequeues the current step, and checkPlace peeks
	/// at the next one to choose refill symbols.
	/// </summary>
	private Queue<MS_SL69_RESULT> resultQueue = new Queue<MS_SL69_RESULT>();
	/// <summary>
	/// Seconds waited after each refill before the next cascade step is processed.
	/// </summary>
	public static float dropWaitTime = 1.6f;

	/// <summary>
	/// True from bonus setup until the first valid click; while set, the tutorial stays visible and
	/// the shaking hint is withheld.
	/// </summary>
	bool isFirstBreak;
	/// <summary>
	/// Largest group found by the last checkPlace2Enum scan; it drives the shaking hint and the
	/// tutorial hand position.
	/// </summary>
	List<CandyBreakSlotCoord> maxLinked;
	public Transform trsBonusGameTutorial;
	/// <summary>
	/// Set by ClickSymbol and cleared when a click is rejected or when checkPlace2Enum finishes, so
	/// clicks are ignored during the whole break, fall and rescan.
	/// </summary>
	bool bBreakingLock;

	void Awake()
	{
		myTransform = transform;
		slotManager = FindObjectOfType<CandyBreakSlotManager>();
		objManager = FindObjectOfType<CandyBreakSlotObjManager>();

		// Parsed with the invariant culture so a decimal point in the paytable reads the same
		// under any device locale.
		dividendRate = new float[7];
		dividendRate[0] = float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_candy", "0"), CultureInfo.InvariantCulture);
		dividendRate[1] = float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_candy", "1"), CultureInfo.InvariantCulture);
		dividendRate[2] = float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_candy", "2"), CultureInfo.InvariantCulture);
		dividendRate[3] = float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_candy", "3"), CultureInfo.InvariantCulture);
		dividendRate[4] = float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_candy", "4"), CultureInfo.InvariantCulture);
		dividendRate[5] = float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_candy", "5"), CultureInfo.InvariantCulture);
		dividendRate[6] = float.Parse(DataManager.Instance.getPayIndexValue("paytable", "table_candy", "6"), CultureInfo.InvariantCulture);
	}

	void Start()
	{
		makeFirstSymbols ();
	}

	/// <summary>
	/// Makes first symbols. In minigame mode all symbol types are used, otherwise only the first half.
	/// </summary>
	/// <param name="minigameMode">If set to <c>true</c> minigame mode.</param>
	public void makeFirstSymbols(bool minigameMode = false)
	{
		// All visible cells are marked filled because every one gets a fresh symbol below.
		for(int i=0; i<5; i++)
		{
			for(int j=0; j<4; j++)
			{
				symbolPlace[i, j] = 1;
			}
		}

		// Old symbol objects are destroyed before the array is replaced, otherwise they would stay
		// in the scene with no reference.
		if(candies != null && candies.Length > 0)
		{
			foreach (CandyBreakSymbolMover rm in candies)
			{
				if(rm != null)
				{
					Destroy (rm.gameObject);
				}
			}    
		}

		candies = new CandyBreakSymbolMover[5, 12];

		// The right shift halves the prefab count: with 14 prefabs, normal mode picks indices 0-6.
		// The upper bound of Random.Range with ints is exclusive.
		int randMax = (minigameMode) ? Symbols.Length : (Symbols.Length >> 1);

		for (byte i = 0; i < 5; i++)
		{
			for (byte j = 0; j < 4; j++)
			{
				Transform selectedSymbol = Instantiate(Symbols[Random.Range(0, randMax)]) as Transform;
				selectedSymbol.parent = myTransform;
				candies[i, j] = selectedSymbol.gameObject.GetComponent<CandyBreakSymbolMover>();
				candies[i, j].Set(i, j, false);
			}
		}
	}

	/// <summary>
	/// Drops all symbols down.
	/// </summary>
	public void dropAllSymbol()
	{
		Debug.Log("dropAllSymbols !!!");
		for (byte i = 0; i < 5; i++)
		{
			for (byte j = 0; j < 4; j++)
			{
				if (candies[i, j] != null)
				{
					// Each cell waits 0.05 s more per column and per row, so cell (4,3) starts
					// 0.35 s after (0,0). Clearing the slot and symbolPlace lets checkPlace treat
					// every cell as empty.
					candies[i, j].dropObj ((float)i * 0.05f + 0.05f * (float)j);
					candies[i, j] = null;
					symbolPlace[i, j] = 0;
				}
			}    
		}
	}

	/// <summary>
	/// Cancels the running cascade and jumps ahead. If the current step has not flagged its
	/// explosion yet, every mover gets showDestroyDirect and the wait is 1.333 s; otherwise there
	/// is no wait. freespinExtraBreakDelay is added in both cases.
	/// </summary>
	public void skipAni()
	{
		StopAllCoroutines ();

		float timeDelay = 1.333f;
		if (!isAlreadyExplosioned)
		{
			myTransform.BroadcastMessage ("showDestroyDirect");
		}
		else
		{
			timeDelay = 0f;
		}

		StartCoroutine(skipAniEnum (timeDelay + freespinExtraBreakDelay));
	}

	/// <summary>
	/// After the wait, refills from the next queued step, then resumes the cascade loop after
	/// dropWaitTime.
	/// </summary>
	IEnumerator skipAniEnum(float waittime)
	{
		yield return new WaitForSeconds(waittime);
		checkPlace ();
		StartCoroutine(showBreakAni(dropWaitTime));
	}

	/// <summary>
	/// Bonus setup: data is [column, row] with 1-based symbol indices and needs 12 rows per column.
	/// Every symbol is spawned in rows 4-15 above the visible grid, so all of symbolPlace is zeroed
	/// first.
	/// </summary>
	public void setSymbolData(byte[,] data)
	{
		for (byte i=0; i<5; i++)
		{
			for (byte j=0; j<4; j++)
				symbolPlace[i, j] = 0;
		}

		if(candies != null && candies.Length > 0)
		{
			foreach (CandyBreakSymbolMover rm in candies)
			{
				if(rm != null)
				{
					Destroy(rm.gameObject);
				}
			}    
		}

		isFirstBreak = true;

		candies = new CandyBreakSymbolMover[5, 16];
			
		for (byte i = 0; i < 5; i++)
		{
			for (byte j = 4; j < 16; j++)
			{
				// Subtracting 4 maps staging row 4 to data row 0; for example, data[2,0] lands at
				// candies[2,4], placed at x = 290, y = 480.
				byte symbolIndex = data[i, j - 4];

				Debug.Log("bonus game : (" + i + "," + (j-4) + ") : " + symbolIndex);

				// Prefabs are 0-based while symbol indices start at 1.
				Transform selectedSymbol = Instantiate(Symbols[symbolIndex - 1]) as Transform;
				selectedSymbol.parent = myTransform;
				selectedSymbol.localPosition  = new Vector3(oneXDis * i, oneYDis * j, 0);

				candies[i, j] = selectedSymbol.GetComponent<CandyBreakSymbolMover>();
				candies[i, j].col = i;
				candies[i, j].row = j;
				candies[i, j].symbolIndex = symbolIndex;
				candies[i, j].ClearCollider ();
			}
		}
	}

	public void checkPlace2() {
		Debug.Log("checkPlace 2 !!!!     ");
		StartCoroutine(checkPlace2Enum());
	}

	/// <summary>
	/// Each fall coroutine is awaited in turn, so the group scan below sees final positions; the
	/// down pass must run first because the left pass looks only at row 0.
	/// </summary>
	public IEnumerator checkPlace2Enum() {
		yield return StartCoroutine(FallDownForBonusGame());
		yield return StartCoroutine(FallLeftForBonusGame());

		byte cnt = 0;
		byte i, j;

		// Clears last scan's marks and counts symbols left in the visible rows, which decides
		// Perfect against NoWay.
		for (i = 0; i < 5; i++)
		{
			for (j = 0; j < 4; j++)
			{
				breakPoint[i, j] = false;
				if (candies[i, j] != null) {
					candies[i, j].ClearCollider ();
					cnt++;
				}
			}
		}
		// Each unmarked cell starts a flood fill. A count of 1 or more means at least one
		// neighbour matched, and the list then also holds the start cell. Every cell in the group
		// is marked so it is not scanned again.
		maxLinked = null;
		bool breakable = false;
		for (i=0; i<5; i++)
		{
			for (j = 0; j < 4; j++)
			{
				if(candies[i, j] != null)
				{
					if (breakPoint[i, j])
						continue;

					List<CandyBreakSlotCoord> linked = new List<CandyBreakSlotCoord>();
					findLinked (i, j, linked);

					if(linked.Count >= 1)
					{
						Debug.Log("(" + i + ", " + j +") - " + candies[i, j].symbolIndex + " - linked : " + linked.Count);

						// Strictly greater keeps the first group found when sizes tie, in
						// column-then-row scan order.
						if(maxLinked == null || linked.Count > maxLinked.Count)
						{
							maxLinked = linked;
						}

						foreach(CandyBreakSlotCoord symbol in linked)
						{
							breakPoint[symbol.col, symbol.row] = true;
							candies[symbol.col, symbol.row].SetBonusGameButton();
						}

						breakPoint[i, j] = true;
						candies[i, j].SetBonusGameButton();
						breakable = true;
					}
				}
			}
		}

		// With no group left, an empty board plays Perfect and reports progress on quest 132;
		// otherwise NoWay plays. After 2 s the bonus reward is requested.
		if(!breakable)
		{
			if (cnt == 0)
			{
				Debug.Log("Perfect !!!!");
				objManager.PlayPerfect();
				QuestManager.Instance.CheckCompleteQuest(132, 1);
			}
			else
			{
				Debug.Log ("Noway !!!!");
				objManager.PlayNoWay();
			}
			yield return new WaitForSeconds(2);
			slotManager.SendBonusReward();
		}
		else
		{
			// The shaking hint starts only after the first click; before that the tutorial hand
			// points at the group.
			if (!isFirstBreak)
			{
				foreach(CandyBreakSlotCoord coord in maxLinked)
				{
					candies [coord.col, coord.row].ShowShaking ();
				}
			}
		}

		bBreakingLock = false;
	}

	/// <summary>
	/// Linear search over the list, comparing column and row fields.
	/// </summary>
	bool isAddedToList(byte col, byte row, List<CandyBreakSlotCoord> linked)
	{
		if (linked.Count > 0) 
		{
			foreach (CandyBreakSlotCoord coord in linked)
			{
				if (coord.col == col && coord.row == row)
				{
					return true;
				}	
			}
		}
		return false;
	}

	/// <summary>
	/// Recursive flood fill over orthogonal neighbours within the visible rows that share
	/// symbolIndex. Each neighbour is appended before recursing, which stops revisits. The start
	/// cell is not added first, so it returns only through a matching neighbour: for a lone pair A,
	/// B started at A the list ends as [B, A], and a cell with no match gives an empty list.
	/// </summary>
	void findLinked(byte col, byte row, List<CandyBreakSlotCoord> linked)
	{
		if (row >= 1)
			if (candies[col, row-1] != null)
				if (candies[col, row-1].symbolIndex == candies[col, row].symbolIndex && !isAddedToList(col, (byte)(row-1), linked) == true)
				{
					linked.Add (new CandyBreakSlotCoord (col, (byte)(row - 1)));
					findLinked (col, (byte)(row - 1), linked);
				}

		if (row + 1 < 4) 
			if (candies[col, row+1] != null)
				if (candies[col, row+1].symbolIndex == candies[col, row].symbolIndex && !isAddedToList(col, (byte)(row+1), linked) == true)
				{
					linked.Add (new CandyBreakSlotCoord (col, (byte)(row + 1)));
					findLinked (col, (byte)(row + 1), linked);
				}

		if (col >= 1)
			if (candies[col-1, row] != null)
				if (candies[col-1, row].symbolIndex == candies[col, row].symbolIndex && !isAddedToList((byte)(col-1), row, linked) == true)
				{
					linked.Add (new CandyBreakSlotCoord ((byte)(col - 1), row));
					findLinked ((byte)(col - 1), row, linked);
				}

		if (col + 1 < 5)
			if (candies[col+1, row] != null)
				if (candies[col+1, row].symbolIndex == candies[col, row].symbolIndex && !isAddedToList((byte)(col+1), row, linked) == true)
				{
					linked.Add (new CandyBreakSlotCoord ((byte)(col + 1), row));
					findLinked ((byte)(col + 1), row, linked);
				}
	}

	/// <summary>
	/// Per column, counts gaps met so far from the bottom and shifts each symbol down by that
	/// count, storing moveCount for the animation. For example, column [X, null, null, Y] moves Y
	/// from row 3 to row 1 with moveCount 2. All 16 rows are scanned so staged symbols drop into
	/// view; the 1.333 s wait happens only if something moved.
	/// </summary>
	IEnumerator FallDownForBonusGame()
	{
		bool isGened = false;
		for (byte col = 0; col < 5; col++)
		{
			byte moveCnt = 0;
			for (byte row = 0; row < 16; row++)
			{
				if (candies[col, row] == null) {
					moveCnt++;
					continue;
				}

				if (moveCnt > 0)
				{
					isGened = true;
					candies[col, row - moveCnt] = candies[col, row];
					candies[col, row - moveCnt].row = (byte)(row - moveCnt);
					candies[col, row - moveCnt].moveCount = moveCnt;
					candies[col, row] = null;
				}
			}
		}
		if (isGened)
		{
			moveAllLine();
			yield return new WaitForSeconds( 1.333f);
		}
		yield return 0;
	}

	/// <summary>
	/// A column whose bottom cell is empty counts as empty after the down pass. moveCnt builds up
	/// across columns, so each later column slides left by the number of empty columns before it:
	/// with columns 1 and 2 empty, column 3 moves to 1 and column 4 to 2, both with moveCount 2.
	/// </summary>
	IEnumerator FallLeftForBonusGame()
	{
		byte moveCnt = 0;
		bool isGened = false;

		for (byte col = 0; col < 5; col++)
		{
			if (candies[col, 0] == null) {
				moveCnt++;
				continue;
			}

			if (moveCnt > 0)
			{
				isGened = true;
				for (byte row = 0; row < 12; row++)
				{
					if (candies[col, row] == null)
						continue;

					candies[col - moveCnt, row] = candies[col, row];
					candies[col - moveCnt, row].col = (byte)(col - moveCnt);
					candies[col - moveCnt, row].moveCount = moveCnt;
					candies[col, row] = null;
				}
			}
		}

		if (isGened)
		{
			moveAllLeft();
			yield return new WaitForSeconds(0.7f);
		}
		yield return 0;
	}

	/// <summary>
	/// Starts every mover's leftward slide, staggered 0.05 s per column and per row; each mover
	/// carries the moveCount set by FallLeftForBonusGame.
	/// </summary>
	void moveAllLeft()
	{
		for (byte row = 0; row < 12; row++)
		{
			for (byte col = 0; col < 5; col++)
			{
				if (candies[col, row] != null)
				{
					candies[col, row].moveLeft(3000, (float)col * 0.05f + (float)row * 0.05f);
				}
			}
		}

		for (byte col = 0; col < 4; col++)
		{
			CandyBreakSlotManager.sndPlayer.playSound(SND_IDX.SL_MOVE, (float)col * 0.05f);
		}
	}

	/// <summary>
	/// Replaces any queued steps with the new results, keeping server order.
	/// </summary>
	public void setSymbolData(MS_SL69_RESULT[] result)
	{
		resultQueue.Clear ();

		for(int i=0; i<result.Length; i++)
		{
			resultQueue.Enqueue(result[i]);
		}
	}

	public void ClickSymbol(byte col, byte row)
	{
		if (bBreakingLock)
		{
			return;
		}

		bBreakingLock = true;

		StartCoroutine(BreakCandy (col, row));
	}

	/// <summary>
	/// Acts only on a cell flagged by the last scan that still holds a symbol; otherwise the lock
	/// is released at once. The first valid click stops the tutorial hand and its tween. The pick
	/// goes to the server before the local clear, and the group cleared locally comes from the
	/// local flood fill.
	/// </summary>
	IEnumerator BreakCandy(byte col, byte row)
	{
		if (breakPoint [col, row] && candies [col, row] != null) 
		{
			if (isFirstBreak)
			{
				isFirstBreak = false;

				StopCoroutine ("MoveHandToBreakable");
				if (moveHandTweener != null)
				{
					moveHandTweener.Pause ();
					moveHandTweener = null;
				}
				trsBonusGameTutorial.gameObject.SetActive (false);
			}

			Debug.Log("Clicked symbol : " + col + ", " + row + " : " + candies[col, row].symbolIndex + " " + breakPoint[col, row]);
			BroadcastMessage ("StopShaking");

			//Send to server!
			slotManager.SendPickSymbol (col, row);

			//Clear Local!
			List<CandyBreakSlotCoord> linked = new List<CandyBreakSlotCoord>();
			// Read before the loop below nulls the clicked cell.
			byte symbolIndex = (byte)candies [col, row].symbolIndex;
			findLinked (col, row, linked);

			// find same candies
			if(linked.Count >= MINIMUM_LINKED_COUNT_FOR_BREAK)
			{
				foreach(CandyBreakSlotCoord symbol in linked)
				{
					// Every cell in the group shows the same amount: colour rate times selected
					// lines times bet chip, rounded. For example, rate 0.5, 20 lines and chip 100
					// give 1000, shown as "$1K".
					showGainMoney ((long) Mathf.Round(dividendRate [FPDefineSL69.SL69_CONVERT_SAME_COLOR(symbolIndex) - 1] * objManager.getSelectedLine() * objManager.getBetChip()), candies [symbol.col, symbol.row].transform);

					candies [symbol.col, symbol.row].showDestroyShortAni (0);
					candies [symbol.col, symbol.row].isCanDirectDestroy = true;
					candies [symbol.col, symbol.row] = null;
				}

				CandyBreakSlotManager.sndPlayer.playSound(SND_IDX.SL_BONUS_MATCH);
				yield return new WaitForSeconds( 0.5f );
			}
			// Runs even for a group too small to clear, so the board is rescanned and the lock is
			// released either way.
			checkPlace2 ();
		}
		else
		{
			Debug.Log("Clicked symbol is not breakable !!!!  : " + col + ", " + row +" : " + (candies[col, row] != null) + " " + breakPoint [col, row]);
			bBreakingLock = false;
		}

	}

	/// <summary>
	/// Refills empty visible cells from the next queued step without dequeuing it; showBreakAni
	/// dequeues it on its next pass, and an empty queue leaves the gaps unfilled. Per column,
	/// needInsertSymbolCnt starts at the number of gaps and drops after each fill, so result rows
	/// 4-n through 3 are used in order. Each cell from the first gap upward gets moveCount equal to
	/// the gaps found so far. trimAll then packs the columns.
	/// </summary>
	public void checkPlace()
	{
		Debug.Log("checkPlace !!!!    " + resultQueue.Count);
		if (resultQueue.Count <= 0)
			return;

		MS_SL69_RESULT result = resultQueue.Peek ();
		bool isSomeSymbolPlacedAtFirstLine = false;

		for (byte i=0; i<5; i++)
		{
			int insertCnt = 0;
			int needInsertSymbolCnt = 0;

			for (byte j = 0; j < 4; j++)
			{
				if (symbolPlace[i, j] == 0)
				{
					needInsertSymbolCnt++;
				}
			}
			for (byte j = 0; j < 4; j++)
			{
				if (symbolPlace[i, j] == 0)
				{
					isSomeSymbolPlacedAtFirstLine = true;
					insertCnt++;
					symbolPlace[i, j] = 1;
					insertSymbol (i, j, result, needInsertSymbolCnt);
					needInsertSymbolCnt--;
				}

				if (insertCnt > 0) {
					setLineMoveCnt (i, j, insertCnt);
				}
			}
		}
		trimAll ();

		if(isSomeSymbolPlacedAtFirstLine)
		{
			moveAllLine();
		}
	}
	
	/// <summary>
	/// Values outside 1-14 at this cell skip the insert. The loop looks from row 11 down to row 5
	/// for the highest filled staging row, and the new symbol goes one row and oneYDis above it. If
	/// rows 5-11 are empty, it goes to row 4, or to row 5 when row 4 is taken.
	/// </summary>
	void insertSymbol(byte col, byte row, MS_SL69_RESULT result, int breakCnt)
	{
		if (result.bSymbols [col, row] < 1 || result.bSymbols [col, row] > 14) {
			Debug.Log ("insertSymbol out of range : " + result.bSymbols [col, row]);
			return;
		}

		int insertPos = 0;
		for (insertPos = 11; insertPos > 4; insertPos--) {
			if (candies [col, insertPos] != null)
				break;
		}

		Transform selectedSymbol = Instantiate(Symbols[result.bSymbols[col, 4 - breakCnt] - 1]) as Transform;
		selectedSymbol.parent = myTransform;
		if (insertPos == 4 && candies[col, insertPos] == null) {
			selectedSymbol.localPosition  = new Vector3(oneXDis * col, oneYDis * 4, 0);
			candies [col, insertPos] =  selectedSymbol.GetComponent<CandyBreakSymbolMover> ();
			candies [col, insertPos].symbolIndex = result.bSymbols [col, 4 - breakCnt];
			candies[col, insertPos].ClearCollider ();
		} else {
			selectedSymbol.localPosition  = new Vector3(candies [col, insertPos].transform.localPosition.x, candies [col, insertPos].transform.localPosition.y + oneYDis, 0);

			candies [col, insertPos + 1] =  selectedSymbol.GetComponent<CandyBreakSymbolMover> ();
			candies [col, insertPos + 1].symbolIndex = result.bSymbols [col, 4 - breakCnt];
			candies[col, insertPos].ClearCollider ();
		}
	}

	/// <summary>
	/// Stamps moveCount and current column and row on every mover from p_offset up to row 11.
	/// </summary>
	void setLineMoveCnt(byte col, byte p_offset, int p_moveCnt)
	{
		for (byte row = p_offset; row < 12; row++)
		{
			if (candies[col, row] != null)
			{
				candies[col, row].moveCount = p_moveCnt;
				candies[col, row].col = col;
				candies[col, row].row = row;
			}
		}
	}

	void trimAll()
	{
		for (byte i = 0; i < 5; i++)
		{
			trimLine (i);
		}
	}

	/// <summary>
	/// Packs the column's movers to the bottom in their existing order and renumbers their rows, so
	/// broken cells disappear and staged symbols enter the visible rows. For example, [null, A,
	/// null, B, C] becomes [A, B, C]. The visual drop follows in moveAllLine.
	/// </summary>
	void trimLine(byte col)
	{
		List<CandyBreakSymbolMover> temp = new List<CandyBreakSymbolMover>();

		for (byte i = 0; i < 12; i++)
		{
			if (candies[col, i] != null)
			{
				temp.Add(candies[col, i]);
			}

		}

		for (byte i = 0; i < 12; i++)
		{
			if (temp.Count > i)
			{
				candies[col, i] = temp[i];
				candies[col, i].col = col;
				candies[col, i].row = i;
				continue;
			}
			candies[col, i] = null;
		}
	}


	/// <summary>
	/// Starts every mover's downward slide, staggered 0.05 s per column and per row, then plays
	/// five move sounds 0.05 s apart.
	/// </summary>
	void moveAllLine()
	{
		for (byte col = 0; col < 5; col++)
		{
			for (byte row = 0; row < 12; row++)
			{
				if (candies[col, row] != null)
				{
					candies[col, row].moveDown(3000, (float)col * 0.05f + (float)row * 0.05f);
				}
			}
		}

		for (byte col = 0; col < 5; col++)
		{
			CandyBreakSlotManager.sndPlayer.playSound(SND_IDX.SL_MOVE, (float)col * 0.05f);
		}
	}

	/// <summary>
	/// Reset to false at the start of each cascade step; skipAni reads it to decide whether to
	/// force destruction and wait for it.
	/// </summary>
	public static bool isAlreadyExplosioned = false;
	/// <summary>
	/// Set to 1 s when a free-spin step has a single-break mark (bit 4), and reset at each step;
	/// skipAni also adds it.
	/// </summary>
	public static float freespinExtraBreakDelay = 0.0f;
	public Transform gainMoneyPre;

	public void startBreak()
	{
		Debug.Log ("startBreak!!!!!");
		StopAllCoroutines ();
		StartCoroutine(showBreakAni (0));
	}

	/// <summary>
	/// Cascade loop: for each queued step, destroys marked cells, reports continuation, plays any
	/// combo, waits, refills and waits dropWaitTime. A step with no marked cell ends the loop
	/// before onBreakContinue; onBreakEnd is called once the loop ends either way.
	/// </summary>
	IEnumerator showBreakAni(float p_delay = 0)
	{
		yield return new WaitForSeconds(p_delay);

		int cascadedCnt = 0;

		while (resultQueue.Count > 0)
		{
			MS_SL69_RESULT result = resultQueue.Dequeue ();

			Debug.Log("PHASE :::::::::::::::::: " + cascadedCnt);
			isAlreadyExplosioned = false;

			bool isBreakEnd = true;
			bool isBreakCanceled = false;

			float jackpotInterval = 0;

			freespinExtraBreakDelay = 0;
			// base game
			if(!objManager.isEnteredFreeSpinMode)
			{
				bool markedSpecial = false;
				for (byte col = 0; col < 5; col++)
				{
					for (byte row = 0; row < 4; row++)
					{
						// Base game: any nonzero mark breaks the cell. Bit 2 also chooses the
						// special animation, option 1, but only while that colour's special symbol
						// is not yet collected.
						if (result.bMarkedSymbols[col, row] > 0)
						{
							int option = 0;
							if ((result.bMarkedSymbols[col, row] & 2) > 0 && !objManager.specialSymbols[FPDefineSL69.SL69_CONVERT_SAME_COLOR(result.bSymbols[col, row]) - 1].GetComponent<CandyBreakSpecialSymbolAnimator>().isCollected())
							{
								markedSpecial = true;
								option = 1;
							}

							if(!isBreakCanceled)
							{
								candies[col, row].showDestroyAni(option);
								showGainMoney((long) Mathf.Round(dividendRate [FPDefineSL69.SL69_CONVERT_SAME_COLOR(result.bSymbols[col, row]) - 1] * objManager.getSelectedLine() * objManager.getBetChip()), candies[col, row].transform);
							}

							candies[col, row].isCanDirectDestroy = true;
							symbolPlace[col, row] = 0;
							candies[col, row] = null;
							isBreakEnd = false;
						}
					}
				}

				if (markedSpecial)
				{
					CandyBreakSlotManager.sndPlayer.playSound(SND_IDX.SL_SPECIAL);
				}
			}
			// free game
			else
			{
				// Free spins: mark bits are tested in the order 8, 4, 2 (only for special
				// symbols), 1, and the first match wins. Bit 8 cells use animation 3 and start 0.5
				// s apart: three such cells start at 0, 0.5 and 1.0 s, and the loop then waits 2.5
				// s.
				for (byte col = 0; col < 5; col++)
				{
					for (byte row = 0; row < 4; row++)
					{
						if ((result.bMarkedSymbols[col, row] & 8) > 0)
						{
							Debug.Log("* col, row, symbol, marked : " + col + ", " + row + ", " + result.bSymbols[col, row] + ", " + result.bMarkedSymbols[col, row] + " is JACKPOT?");

							if(!isBreakCanceled)
							{
								candies[col, row].showDestroyAni(3, jackpotInterval);
								showGainMoney((long) Mathf.Round(dividendRate [FPDefineSL69.SL69_CONVERT_SAME_COLOR(result.bSymbols[col, row]) - 1] * objManager.getSelectedLine() * objManager.getBetChip()), candies[col, row].transform);
								jackpotInterval += 0.5f;
							}

							candies[col, row].isCanDirectDestroy = true;
							symbolPlace[col, row] = 0;
							candies[col, row] = null;
							isBreakEnd = false;
						}
						else if ((result.bMarkedSymbols[col, row] & 4) > 0)
						{
							freespinExtraBreakDelay = 1.0f;

							Debug.Log("* col, row, symbol, marked : " + col + ", " + row + ", " + result.bSymbols[col, row] + ", " + result.bMarkedSymbols[col, row] + " is SINGLE?");

							if(!isBreakCanceled)
							{
								Debug.Log("* col, row, symbol, marked : " + col + ", " + row + ", " + result.bSymbols[col, row] + ", " + result.bMarkedSymbols[col, row] + " is SINGLE & SPECIAL?");

								if ((result.bMarkedSymbols[col, row] & 2) > 0)
								{
									candies[col, row].showDestroyAni(2, 1);
								}
								else{
									candies[col, row].showDestroyAni(0, 1);
								}
								showGainMoney((long) Mathf.Round(dividendRate [FPDefineSL69.SL69_CONVERT_SAME_COLOR(result.bSymbols[col, row]) - 1] * objManager.getSelectedLine() * objManager.getBetChip()), candies[col, row].transform);
							}

							candies[col, row].isCanDirectDestroy = true;
							symbolPlace[col, row] = 0;
							candies[col, row] = null;
							isBreakEnd = false;
						}
						else if ((result.bMarkedSymbols[col, row] & 2) > 0 && FPDefineSL69.SL69_IS_SPECIAL_MARK(result.bSymbols[col, row]))
						{
							Debug.Log("* col, row, symbol, marked : " + col + ", " + row + ", " + result.bSymbols[col, row] + ", " + result.bMarkedSymbols[col, row] + " is SPECIAL?");

							if(!isBreakCanceled)
							{
								candies[col, row].showDestroyAni(2);
								showGainMoney((long) Mathf.Round(dividendRate [FPDefineSL69.SL69_CONVERT_SAME_COLOR(result.bSymbols[col, row]) - 1] * objManager.getSelectedLine() * objManager.getBetChip()), candies[col, row].transform);
							}

							candies[col, row].isCanDirectDestroy = true;
							symbolPlace[col, row] = 0;
							candies[col, row] = null;
							isBreakEnd = false;
						}
						else if ((result.bMarkedSymbols[col, row] & 1) > 0)
						{
							Debug.Log("* col, row, symbol, marked : " + col + ", " + row + ", " + result.bSymbols[col, row] + ", " + result.bMarkedSymbols[col, row] + " is NORMAL? ");

							if(!isBreakCanceled)
							{
								candies[col, row].showDestroyAni(0);
								showGainMoney((long) Mathf.Round(dividendRate [FPDefineSL69.SL69_CONVERT_SAME_COLOR(result.bSymbols[col, row]) - 1] * objManager.getSelectedLine() * objManager.getBetChip()), candies[col, row].transform);
							}

							candies[col, row].isCanDirectDestroy = true;
							symbolPlace[col, row] = 0;
							candies[col, row] = null;
							isBreakEnd = false;
						}
					}
				}

				if (jackpotInterval != 0)
				{
					yield return new WaitForSeconds(jackpotInterval + 1f);
				}
			}

			if(!isBreakCanceled)
			{
				if(isBreakEnd)
				{
					break;
				}

				slotManager.onBreakContinue();
			}

			// The combo index is bCombo minus one, capped at 6, so bCombo 2 plays combo_1 and 9
			// plays combo_6.
			if (result.bCombo >= 2)
			{
				yield return new WaitForSeconds(0.25f);
				PlayCombo(Mathf.Min(6, result.bCombo - 1));
			}

			// Jackpot steps already waited above; other steps wait a quarter of the destroy effect
			// time plus the extra break delay.
			if (jackpotInterval == 0)
			{
				yield return new WaitForSeconds( CandyBreakSymbolMover.destroyEffTime / 4 + freespinExtraBreakDelay );
			}

			// After the dequeue above, the following step is at the head of the queue, so the
			// refill uses its symbols.
			checkPlace ();
			yield return new WaitForSeconds (dropWaitTime);

			cascadedCnt++;
		}

		slotManager.onBreakEnd ();
	}

	void showGainMoney(long p_GainMoney, Transform trs, float interval = 0)
	{
		// Zero payouts show no popup.
		if(p_GainMoney == 0)
		{
			return;
		}

		StartCoroutine(showGainMoneyInterval(p_GainMoney, trs, interval));
	}

	/// <summary>
	/// The popup is parented to the symbol to take a spot 160 units in front of it, then unparented
	/// so it outlives the symbol. Its target is 50 units up. It stays hidden 0.3 s, then fades,
	/// drifts over 1.5 s and is destroyed 1.8 s later. Amounts of 1000 or more show in thousands
	/// with up to two decimals, for example 1500 as "$1.5K".
	/// </summary>
	IEnumerator showGainMoneyInterval(long p_GainMoney, Transform trs, float interval = 0)
	{
		if (interval > 0) {
			yield return new WaitForSeconds (interval);
		}

		Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
		gainMoneyObj.parent = trs; 
		gainMoneyObj.localPosition = Vector3.back * 160;
		gainMoneyObj.parent = null; 
		Vector3 pos = gainMoneyObj.localPosition;
		pos += Vector3.up * 50 + Vector3.back;

		gainMoneyObj.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		
		gainMoneyObj.gameObject.SetActive (true);
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);

		string strMoney = string.Empty;
		if (p_GainMoney >= 1000)
		{
			strMoney = string.Format("${0:0.##}K", p_GainMoney / 1000f);
		}
		else
		{
			strMoney = string.Format("${0:0}", p_GainMoney);
		}
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = strMoney;

		HotweenAnimation.MoveTo(gainMoneyObj, pos, 0f, 1.5f, EaseType.Linear, null);
		Destroy (gainMoneyObj.gameObject, 1.8f);
		yield return 0;
	}

	public SkeletonAnimation comboAni;

	/// <summary>
	/// The sound is offset from SL_COMBO_1 by comboCnt. The handler is removed before it is added,
	/// so repeated combos never stack subscriptions.
	/// </summary>
	private void PlayCombo(int comboCnt)
	{
		CandyBreakSlotManager.sndPlayer.playSound(SND_IDX.SL_COMBO_1 + comboCnt);

		comboAni.gameObject.SetActive(true);
		comboAni.AnimationName = "combo_" + comboCnt;
		comboAni.loop = false;
		comboAni.timeScale = 1.5f;
		comboAni.Reset();
		comboAni.state.Complete -= onPlayCombo;
		comboAni.state.Complete += onPlayCombo;
	}

	/// <summary>
	/// Unsubscribes itself and hides the combo object once the animation completes.
	/// </summary>
	private void onPlayCombo(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		state.Complete -= onPlayCombo;
		comboAni.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Checks a raw symbol grid without touching candies; noWay turns false once any cell has an
	/// equal orthogonal neighbour.
	/// </summary>
	public bool fastCheckNoway(byte[,] symbols)
	{
		bool noWay = true;
		byte col, row;
		byte[,] passPos = new byte[5, 4];

		for(col = 0; col < 5; col++)
		{
			for(row = 0; row < 4; row++)
			{
				List<byte> linked = new List<byte>();
				findLinked(col, row, symbols, linked);

				if(linked.Count >= 1)
				{
					noWay = false;
					break;
				}
			}
		}

		return noWay;
	}

	/// <summary>
	/// Same flood fill as above on a byte grid, storing positions as col * 10 + row, so (3,2)
	/// becomes 32; this decodes back correctly because rows stay below 10.
	/// </summary>
	void findLinked(byte col, byte row, byte[,] symbols, List<byte> linked)
	{
		if (row >= 1)
		{
			if (symbols[col, row-1] == symbols[col, row] && isAddedToList(col, (byte)(row-1), symbols, linked) == false)
			{
				linked.Add((byte)(col * 10 + row - 1));
				findLinked(col, (byte)(row - 1), symbols, linked);
			}
		}

		if (row + 1 < 4) 
		{
			if (symbols[col, row+1] == symbols[col, row] && isAddedToList(col, (byte)(row+1), symbols, linked) == false)
			{
				linked.Add((byte)(col * 10 + row + 1));
				findLinked(col, (byte)(row + 1), symbols, linked);
			}
		}

		if (col >= 1)
		{
			if (symbols[col-1, row] == symbols[col, row] && isAddedToList((byte)(col-1), row, symbols, linked) == false)
			{
				linked.Add((byte)((col - 1) * 10 + row));
				findLinked((byte)(col - 1), row, symbols, linked);
			}
		}

		if (col + 1 < 5)
		{
			if (symbols[col+1, row] == symbols[col, row] && isAddedToList((byte)(col+1), row, symbols, linked) == false)
			{
				linked.Add((byte)((col + 1) * 10 + row));
				findLinked((byte)(col + 1), row, symbols, linked);
			}
		}
	}

	bool isAddedToList(byte col, byte row, byte[,] symbols, List<byte> linked)
	{
		if (linked.Count > 0) 
		{
			foreach (byte addedIndex in linked)
			{
				if ((addedIndex/10) == col && (addedIndex%10) == row)
				{
					return true;
				}	
			}
		}
		return false;
	}

	/// <summary>
	/// Tween moving the tutorial hand, kept so the first valid click can pause it.
	/// </summary>
	Tweener moveHandTweener;
	public void showTouchHandInit()
	{
		trsBonusGameTutorial.localPosition = new Vector3 (0, -60, -152);
		trsBonusGameTutorial.gameObject.SetActive (true);
	}

	/// <summary>
	/// Started by name so BreakCandy can stop it with StopCoroutine using the same string.
	/// </summary>
	public void moveHandToBreakable()
	{
		StartCoroutine ("MoveHandToBreakable");
	}

	/// <summary>
	/// Aims at the middle entry of maxLinked by list order, not geometric centre: x = start x - 310
	/// + col * 145 and y = start y - 120 + row * 120, tweened over 1 s. From (0, -60), a target at
	/// (2,1) gives (-20, -60).
	/// </summary>
	IEnumerator MoveHandToBreakable()
	{
		if ((maxLinked == null) || (maxLinked.Count == 0)) {
			Debug.Log ("does not found move hand ... ");
			yield break;
		}


		Debug.Log("move hand to col : " + maxLinked[maxLinked.Count/2].col + " row : " + maxLinked[maxLinked.Count/2].row);
		Vector3 pos = new Vector3 (trsBonusGameTutorial.localPosition.x - 310 + maxLinked[maxLinked.Count/2].col * oneXDis, trsBonusGameTutorial.localPosition.y - 120 + maxLinked[maxLinked.Count/2].row * oneYDis, trsBonusGameTutorial.localPosition.z);
		TweenParms parm = new TweenParms ().Prop ("localPosition", pos).Ease (EaseType.Linear).Delay (0);
		moveHandTweener = HOTween.To (trsBonusGameTutorial, 1, parm);
		moveHandTweener.Play ();

		yield return new WaitForSeconds (1);

		if (moveHandTweener != null)
		{
			moveHandTweener.Pause ();
			moveHandTweener = null;
		}
	}

	/// <summary>
	/// Column and row pair used in flood fill lists; it is a class, so isAddedToList compares
	/// fields rather than references.
	/// </summary>
	public class CandyBreakSlotCoord
	{
		public byte col;
		public byte row;

		public CandyBreakSlotCoord(byte col, byte row)
		{
			this.col = col;
			this.row = row;
		}
	}
}
