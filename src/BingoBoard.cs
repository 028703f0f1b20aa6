/*
 * Manages one 5x5 bingo board whose centre cell, index 12, is never created and is skipped by
 * every loop. initBoard creates 24 cell buttons that send onClickCell to boardManagerObj, and
 * setBoardData fills their numbers from an MS_BG_GAME or with random values. Line checks take the
 * 13 lines from boardManager.bingoLineMap, store a level per line in isBingoed and spawn a Spine
 * animation for each completed line. Notice methods highlight unsent cells whose number matches a
 * drawn ball. initBoard must run first because it allocates bingoCells and bingoAniObjs.
 */
using UnityEngine;

public class BingoBoard : MonoBehaviour {
	public Transform bingoAniPre;
	public GameObject[] bingoAniObjs;
	/// <summary>
	/// Level per line: 0 is not complete, 1 is a plain line, 2 is three jackpot numbers, 3 is three
	/// jackpot numbers plus the golden one, and 4 is four or more jackpot numbers.
	/// </summary>
	private byte[] isBingoed = new byte[13];

	public Transform bingoBtPre;

	private Transform myTransform;
	public BingoCell[] bingoCells;

	public int boardIndex;

	public GameObject boardManagerObj;
	public BingoBoardManager boardManager;

	public GameObject hasCellNoticeObj;

	void Awake() {
		myTransform = this.transform;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void initBoard() {
		if(myTransform == null) {
			myTransform = this.transform;
		}

		// Cells are placed at (j*98, -i*98); for example, cell 7 (row 1, column 2) sits at (196,
		// -98).
		float margin_X = 98f;
		float margin_Y = 98f;

		bingoCells = new BingoCell[25];

		for(int i=0;i<5;i++) {
			for(int j=0;j<5;j++) {
				int cellIndex = i*5 + j;
				// The centre slot stays null in bingoCells, which is why later loops skip index
				// 12.
				if( cellIndex == 12 ) {
					continue;
				}
				Transform bingoBt = Instantiate(bingoBtPre) as Transform;
				bingoBt.parent = myTransform;
				bingoBt.localPosition = new Vector3( j*margin_X , -i*margin_Y, 0f );

				bingoCells[ cellIndex ] = bingoBt.GetComponent<BingoCell>();
				bingoCells[ cellIndex ].cellIndex = (byte)cellIndex;
				bingoCells[ cellIndex ].boardIndex = (byte)boardIndex;
				bingoCells[ cellIndex ].boardManager = boardManager;

				tk2dUIItem button = bingoBt.GetComponent<tk2dUIItem>(); 
				button.sendMessageTarget = boardManagerObj; 
				button.SendMessageOnClickMethodName = "onClickCell"; 
			}
		}

		bingoAniObjs = new GameObject[13];

		// With null data, cells receive random numbers from 1 to 75, because Random.Range excludes
		// 76.
		setBoardData(null);
	}

	/// <summary>
	/// Clears every line level and destroys line animations before loading numbers. Only the data
	/// path resets isSended; the random path leaves it unchanged.
	/// </summary>
	public void setBoardData(MS_BG_GAME gameInfo) {
		for(int i=0;i<isBingoed.Length;i++) {
			isBingoed[i] = 0;
			if(bingoAniObjs[i] != null) {
				Destroy(bingoAniObjs[i]);
			}
		}

		if(gameInfo != null) {
			for(int i=0;i<25;i++) {
				if(i == 12) {
					continue;
				}
				
				bingoCells[ i ].num = gameInfo.bBoard[boardIndex,i];
				bingoCells[ i ].isSended = false;
			}
		}
		else {
			for(int i=0;i<25;i++) {
				if(i == 12) {
					continue;
				}

				bingoCells[ i ].num = (byte)Random.Range(1,76) ;
			}
		}
	}

	public void showHasCellNotice() {
		hasCellNoticeObj.SetActive(isHasCellNotice());
	}

	public void hideHasCellNotice() {
		hasCellNoticeObj.SetActive(false);
	}

	public bool isHasCellNotice() {
		for(int i=0;i<25;i++) {
			if(i == 12) {
				continue;
			}
			if(bingoCells[ i ].isHasNotice()) {
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Counts the unsent cells on the line. If exactly one is unsent, that cell shows tension; if
	/// any are unsent, the method returns false. When all cells are sent, it counts matches with
	/// jackpotBallNums, counting the last entry as golden. Three jackpot numbers plus golden give
	/// level 3, three jackpot numbers alone give 2, four or more give 4, and anything else gives 1.
	/// Lines through the centre check only four cells.
	/// </summary>
	public bool checkBingo(int p_bingoLine) {
		int cellCnt = 0;
		int jackpotNumberCnt = 0;
		int goldenNumberCnt = 0;
		BingoCell endCell = null;

		for(int i=0;i<5;i++) {
			int cellIndex = boardManager.bingoLineMap[ p_bingoLine , i, 0 ] * 5 + boardManager.bingoLineMap[ p_bingoLine , i, 1 ];

			if(cellIndex == 12) {
				continue;
			}

			if(bingoCells[cellIndex].isSended == false) {
				endCell = bingoCells[cellIndex];
				isBingoed[ p_bingoLine ] = 0;
				cellCnt++;
			}
			else {
				for(int j=0;j<boardManager.jackpotBallNums.Length;j++) {
					if(bingoCells[cellIndex].num == boardManager.jackpotBallNums[j]) {
						if(j < ( boardManager.jackpotBallNums.Length - 1 ) ) {
							jackpotNumberCnt++;
						}
						else {
							goldenNumberCnt++;
						}
					}
				}
			}
		}// for		

		if(cellCnt == 1) {
			endCell.showTension();
		}

		if(cellCnt > 0) {
			return false;
		}
		else {
			if(jackpotNumberCnt == 3 && goldenNumberCnt == 1) {
				isBingoed[ p_bingoLine ] = 3;
			}
			else if(jackpotNumberCnt == 3) {
				isBingoed[ p_bingoLine ] = 2;
			}
			else if(jackpotNumberCnt >= 4) {
				isBingoed[ p_bingoLine ] = 4;
			}
			else {
				isBingoed[ p_bingoLine ] = 1;
			}

			// 빙고 에니메이션을 보여줌
			if(bingoAniObjs[p_bingoLine] == null) {
				Transform bingoAni = Instantiate(bingoAniPre) as Transform;
				bingoAni.parent = myTransform;
				bingoAniObjs[p_bingoLine] = bingoAni.gameObject;
				Spine.Unity.SkeletonAnimation bingoAniAnimator = bingoAni.GetComponent<Spine.Unity.SkeletonAnimation>();
				if(isBingoed[ p_bingoLine ] == 1) {
					bingoAniAnimator.AnimationName = "line_" + (p_bingoLine+1) ;
					bingoAni.localPosition = new Vector3(197.7f, -198.3f, 10);
				}
				else {
					bingoAniAnimator.AnimationName = "jackpot_" + (p_bingoLine+1) ;
					bingoAni.localPosition = new Vector3(197.7f, -198.3f, 9);
				}
				bingoAniAnimator.Reset();
			}

			return true;
		}
	}

	public void checkAllJackpotPlace() {
		for(byte i=0;i<13;i++) {
			checkJackpotPlace(i);
		}
	}

	/// <summary>
	/// Uses the same counting as checkBingo but ignores isSended. When the line qualifies for any
	/// jackpot level, every cell that matched a jackpot ball is told to checkJackpotNum.
	/// </summary>
	public void checkJackpotPlace(int p_bingoLine) {
		int jackpotNumberCnt = 0;
		int goldenNumberCnt = 0;
		System.Collections.Generic.List<BingoCell> bingoedCellList = new System.Collections.Generic.List<BingoCell>();

		for(int i = 0; i<5; i++ ) {
			int cellIndex = boardManager.bingoLineMap[ p_bingoLine , i, 0 ] * 5 + boardManager.bingoLineMap[ p_bingoLine , i, 1 ];

			if(cellIndex == 12) {
				continue;
			}

			for(int j=0;j<boardManager.jackpotBallNums.Length;j++) {
				if(bingoCells[cellIndex].num == boardManager.jackpotBallNums[j]) {
					if(j < ( boardManager.jackpotBallNums.Length - 1 ) ) {
						jackpotNumberCnt++;
					}
					else {
						goldenNumberCnt++;
					}

					bingoedCellList.Add(bingoCells[cellIndex]);
				}
			}
		}

		bool isJackpotPlace = false;
		if(jackpotNumberCnt == 3 && goldenNumberCnt == 1) {
			isJackpotPlace = true;
		}
		else if(jackpotNumberCnt == 3) {
			isJackpotPlace = true;
		}
		else if(jackpotNumberCnt >= 4) {
			isJackpotPlace = true;
		}

		if(isJackpotPlace) {
			foreach (BingoCell iCell in bingoedCellList) {
				iCell.checkJackpotNum();
			}
		}
	}

	public void checkAllCellNotice() {
		// Replays each drawn ball index from 0 up to nowBallIndex minus 1 through checkCellNotice.
		for(byte i = 0;i < boardManager.nowBallIndex;i++) {
			checkCellNotice(i);
		}
	}

	/// <summary>
	/// Only marks cells as sent when their value is above zero; it never clears a cell already
	/// marked.
	/// </summary>
	public void setCellState(byte[,] p_data) {
		for(int i=0; i<25; i++) {
			if(i == 12) {
				continue ;
			}
			if(p_data[boardIndex, i] > 0) {
				bingoCells[ i ].isSended = true;
			}
		}
	}

	public void removeCellNotice(byte p_cellNum) {
		for(int i=0;i<bingoCells.Length;i++) {
			if(i == 12) {
				continue;
			}
			bingoCells[ i ].removeNotice(p_cellNum);		
		}
	}

	public void removeAllNotice() {
		for(int i=0;i<bingoCells.Length;i++) {
			if(i == 12) {
				continue;
			}
			bingoCells[ i ].removeNotice();		
		}
	}

	/// <summary>
	/// Maps the ball index to a list. Indexes 0 to 31 read bNormalNumber, the next getLimitBingoCnt
	/// indexes read bBonusNumber, and later ones read bGoldenNumber. For example, if the limit is
	/// 3, index 34 reads bonus[2] and index 35 reads golden[0].
	/// </summary>
	public void checkCellNotice(byte p_NumIndex) {
		if(p_NumIndex < 32) {
			for(int i=0;i<bingoCells.Length;i++) {
				if(i == 12) {
					continue;
				}
				if(bingoCells[ i ].isSended == false && bingoCells[ i ].num == boardManager.bNormalNumber[p_NumIndex]) {
					bingoCells[ i ].showNotice();
				}
			}
		}
		else if(p_NumIndex < 32 + boardManager.getLimitBingoCnt()) {
			for(int i=0;i<bingoCells.Length;i++) {
				if(i == 12) {
					continue;
				}
				if(bingoCells[ i ].isSended == false && bingoCells[ i ].num == boardManager.bBonusNumber[p_NumIndex-32]) {
					bingoCells[ i ].showNotice();
				}
			}
		}
		else {
			for(int i=0;i<bingoCells.Length;i++) {
				if(i == 12) {
					continue;
				}
				if(bingoCells[ i ].isSended == false && bingoCells[ i ].num == boardManager.bGoldenNumber[p_NumIndex-(32 + boardManager.getLimitBingoCnt())]) {
					bingoCells[ i ].showNotice();
				}
			}
		}
	}

	public void checkAllBingo() {
		// Rechecks all 13 lines, which refreshes the levels that getBingoCnt counts.
		for(int i=0;i<isBingoed.Length;i++) {
			checkBingo(i);
		}
	}

	/// <summary>
	/// Counts the lines with any non-zero level, so jackpot lines count once, the same as plain
	/// ones.
	/// </summary>
	public int getBingoCnt() {
		int bingoCnt = 0;
		for(int i=0;i<isBingoed.Length;i++) {
			if(isBingoed[i] > 0) {
				bingoCnt++;
			}
		}
		return bingoCnt;
	}
}
