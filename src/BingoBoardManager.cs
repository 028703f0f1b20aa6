using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the bingo cards of one game: it fills the cards from the server's game, calls the balls
/// one by one (the 32 normal balls, then the bonus balls the bingos have earned, then the golden
/// balls if bought), takes the player's taps on called numbers, sends them, and counts the bingos.
/// </summary>
public class BingoBoardManager : MonoBehaviour {

	// Ball order in checkCellNotice: normal balls first, then bonus, then golden.
	const int NORMAL_BALL_CNT = FPDefineBG.BG_MAX_NORMAL_NUMBER;

	public BingoBoard[] boards;
	public tk2dUIItem goldenBallBt;
	// The called ball's number.
	public tk2dTextMesh ballNumTxt;
	public Transform jackpotBallEffPre;
	// Seconds between two balls.
	public float ballInterval = 3f;

	public byte[] bNormalNumber;
	public byte[] bBonusNumber;
	public byte[] bGoldenNumber;
	// The jackpot numbers; the last one is the golden jackpot number.
	public byte[] jackpotBallNums = new byte[0];
	// [line, cell of the line, row/column]: 5 rows, 5 columns, 2 diagonals, and the four corners
	// with the centre.
	public byte[,,] bingoLineMap = new byte[FPDefineBG.BG_BINGO_LINE, FPDefineBG.BG_MAX_COLUMNS, 2];
	// Number of balls called so far.
	public byte nowBallIndex;
	public byte lastExtraTime;

	BingoManager bingoManager;
	BingoObjManager objManager;
	bool isPaused;
	bool isBallEnded;
	int usedBoardCnt;

	void Awake()
	{
		makeBingoLineMap();
	}

	void Start()
	{
		bingoManager = FindObjectOfType<BingoManager>();
		objManager = FindObjectOfType<BingoObjManager>();
		goldenBallBt.OnClick += onClickGoldenBall;
	}

	void makeBingoLineMap()
	{
		int line = 0;
		for (int r = 0; r < FPDefineBG.BG_MAX_ROWS; r++, line++)
		{
			for (int c = 0; c < FPDefineBG.BG_MAX_COLUMNS; c++)
				setLineCell(line, c, r, c);
		}
		for (int c = 0; c < FPDefineBG.BG_MAX_COLUMNS; c++, line++)
		{
			for (int r = 0; r < FPDefineBG.BG_MAX_ROWS; r++)
				setLineCell(line, r, r, c);
		}
		int last = FPDefineBG.BG_MAX_ROWS - 1;
		for (int i = 0; i < FPDefineBG.BG_MAX_ROWS; i++)
		{
			setLineCell(line, i, i, i);
			setLineCell(line + 1, i, i, last - i);
		}
		line += 2;
		setLineCell(line, 0, 0, 0);
		setLineCell(line, 1, 0, last);
		setLineCell(line, 2, last / 2, last / 2);
		setLineCell(line, 3, last, 0);
		setLineCell(line, 4, last, last);
	}

	void setLineCell(int p_line, int p_index, int p_row, int p_col)
	{
		bingoLineMap[p_line, p_index, 0] = (byte)p_row;
		bingoLineMap[p_line, p_index, 1] = (byte)p_col;
	}

	public void initBoard()
	{
		StopCoroutine("ballGetInterval");
		nowBallIndex = 0;
		isPaused = false;
		isBallEnded = false;
		goldenBallBt.gameObject.SetActive(false);
		for (int i = 0; i < boards.Length; i++)
		{
			boards[i].boardIndex = i;
			boards[i].boardManager = this;
			boards[i].boardManagerObj = gameObject;
			if (boards[i].bingoCells == null || boards[i].bingoCells.Length == 0)
				boards[i].initBoard();
			else
				boards[i].setBoardData(null);
			boards[i].removeAllNotice();
		}
	}

	// Only the boards the player bought stay on the table.
	public void hideNotUserBoards()
	{
		usedBoardCnt = objManager.getBoardCnt();
		for (int i = 0; i < boards.Length; i++)
		{
			boards[i].gameObject.SetActive(i < usedBoardCnt);
		}
	}

	public void setJackpotBall(byte[] p_jackpotBall)
	{
		jackpotBallNums = p_jackpotBall;
	}

	public void setBoardsData(MS_BG_GAME p_game)
	{
		usedBoardCnt = p_game.bBoardsCnt;
		bNormalNumber = p_game.bNormalNumber;
		bBonusNumber = p_game.bBonusNumber;
		for (int i = 0; i < boards.Length; i++)
		{
			boards[i].gameObject.SetActive(i < usedBoardCnt);
			if (i < usedBoardCnt)
			{
				boards[i].setBoardData(p_game);
				boards[i].checkAllJackpotPlace();
			}
		}
	}

	/// <summary>
	/// A game left unfinished goes on from where it was: the marked cells, the bingos and the
	/// balls already called.
	/// </summary>
	public void setContinueGame(MS_BG_GAME_PROCESS p_process)
	{
		nowBallIndex = p_process.bUsedBallCnt;
		for (int i = 0; i < usedBoardCnt && i < boards.Length; i++)
		{
			boards[i].setCellState(p_process.bResultBoard);
			boards[i].checkAllBingo();
			boards[i].checkAllCellNotice();
			boards[i].showHasCellNotice();
		}
		startCheckBalls();
	}

	// Each bingo on the table earns one bonus ball, up to the number of bonus balls.
	public int getLimitBingoCnt()
	{
		int bingoCnt = 0;
		for (int i = 0; i < usedBoardCnt && i < boards.Length; i++)
		{
			bingoCnt += boards[i].getBingoCnt();
		}
		int maxBonus = bBonusNumber != null ? bBonusNumber.Length : 0;
		return Mathf.Min(bingoCnt, maxBonus);
	}

	int getCallableBallCnt()
	{
		int cnt = NORMAL_BALL_CNT + getLimitBingoCnt();
		if (bGoldenNumber != null)
			cnt += bGoldenNumber.Length;
		return cnt;
	}

	byte getBallNumber(int p_index)
	{
		if (p_index < NORMAL_BALL_CNT)
			return bNormalNumber[p_index];
		if (p_index < NORMAL_BALL_CNT + getLimitBingoCnt())
			return bBonusNumber[p_index - NORMAL_BALL_CNT];
		return bGoldenNumber[p_index - NORMAL_BALL_CNT - getLimitBingoCnt()];
	}

	public void startBallGet()
	{
		nowBallIndex = 0;
		startCheckBalls();
	}

	// Goes on calling balls from nowBallIndex, e.g. after the golden balls have arrived.
	public void startCheckBalls()
	{
		isBallEnded = false;
		isPaused = false;
		StopCoroutine("ballGetInterval");
		StartCoroutine("ballGetInterval");
	}

	IEnumerator ballGetInterval()
	{
		while (nowBallIndex < getCallableBallCnt())
		{
			while (isPaused)
				yield return 0;

			byte ballNum = getBallNumber(nowBallIndex);
			ballNumTxt.text = ballNum.ToString();
			for (int i = 0; i < usedBoardCnt && i < boards.Length; i++)
			{
				boards[i].checkCellNotice(nowBallIndex);
				boards[i].showHasCellNotice();
			}
			nowBallIndex++;
			yield return new WaitForSeconds(ballInterval);
		}
		onBallEnd();
	}

	/// <summary>
	/// With no golden balls yet, the player may buy them; otherwise the game is over and the last
	/// count of used balls tells the server so.
	/// </summary>
	void onBallEnd()
	{
		if (bGoldenNumber == null && !isBallEnded)
		{
			isBallEnded = true;
			goldenBallBt.gameObject.SetActive(true);
			goldenBallBt.GetComponent<Collider>().enabled = true;
			if (bingoManager.isHasExtraItem)
				return;
			StartCoroutine(goldenWaitInterval());
			return;
		}
		goldenBallBt.gameObject.SetActive(false);
		sendSelectCells(new List<MS_BG_SELECT_CELL>());
	}

	// The golden offer stays up for one ball's time unless the player opens it.
	IEnumerator goldenWaitInterval()
	{
		yield return new WaitForSeconds(ballInterval);
		while (isPaused)
			yield return 0;
		if (bGoldenNumber == null)
		{
			goldenBallBt.gameObject.SetActive(false);
			sendSelectCells(new List<MS_BG_SELECT_CELL>());
		}
	}

	// A bought golden item is used at once; otherwise the offer is shown.
	void onClickGoldenBall()
	{
		if (bingoManager.isHasExtraItem)
		{
			goldenBallBt.GetComponent<Collider>().enabled = false;
			MPCS_BGIDX_USE_GOLDEN_BALL pck = new MPCS_BGIDX_USE_GOLDEN_BALL();
			pck.HWord = FPPacketBG.HPD_BG;
			pck.LWord = FPPacketBG.MPCS_BGIDX_USE_GOLDEN_BALL_TAG;
			pck.bItemIdx = (byte)objManager.boardBetSelectGroup.SelectedIndex;
			pck.dwItemNo = bingoManager.getPurchasedProductId();
			bingoManager.addSendPackQueue(pck);
		}
		else
		{
			bingoManager.showGoldenBuyUI();
		}
	}

	public void onClickPause()
	{
		isPaused = true;
	}

	public void onClickUnPause()
	{
		isPaused = false;
	}

	bool isBallCalled(int p_num)
	{
		for (int i = 0; i < nowBallIndex; i++)
		{
			if (getBallNumber(i) == p_num)
				return true;
		}
		return false;
	}

	/// <summary>
	/// A tap on a cell whose number has been called marks it, sends it and checks the bingos.
	/// </summary>
	void onClickCell(tk2dUIItem p_item)
	{
		BingoCell cell = p_item.GetComponent<BingoCell>();
		if (cell == null || cell.isSended || !isBallCalled(cell.num))
			return;

		cell.isSended = true;
		BingoBoard board = boards[cell.boardIndex];
		board.removeCellNotice((byte)cell.num);
		board.checkAllBingo();
		board.showHasCellNotice();

		MS_BG_SELECT_CELL selectCell = new MS_BG_SELECT_CELL();
		selectCell.bBoardIdx = cell.boardIndex;
		selectCell.bSelectIdx = cell.cellIndex;
		List<MS_BG_SELECT_CELL> cells = new List<MS_BG_SELECT_CELL>();
		cells.Add(selectCell);
		sendSelectCells(cells);
	}

	void sendSelectCells(List<MS_BG_SELECT_CELL> p_cells)
	{
		MPCS_BGIDX_SELECT_CELL pck = new MPCS_BGIDX_SELECT_CELL();
		pck.HWord = FPPacketBG.HPD_BG;
		pck.LWord = FPPacketBG.MPCS_BGIDX_SELECT_CELL_TAG;
		pck.bUsedBallCnt = nowBallIndex;
		pck.bSelectCnt = (byte)p_cells.Count;
		pck.lpSelectCell = p_cells.ToArray();
		bingoManager.addSendPackQueue(pck);
	}

	// A marked jackpot number flashes on the called-ball spot.
	public void showJackpotBallEff(int p_num)
	{
		Transform eff = Instantiate(jackpotBallEffPre) as Transform;
		eff.parent = ballNumTxt.transform.parent;
		eff.localPosition = ballNumTxt.transform.localPosition + Vector3.back;
		eff.localScale = Vector3.one;
		Destroy(eff.gameObject, ballInterval);
	}
}
