/*
 * Draws a baccarat result history as a grid of sprite points, 100 columns by 6 rows, and keeps a
 * scroll view aimed at the newest column. AddHistoryItem turns each result into a HistoryType and
 * decides whether it continues the previous streak. A new streak opens the first column whose top
 * cell is empty; a continuing one goes to drawStratePoint, which moves down the current column or
 * turns right. drawPoint spawns the sprite, records it in historyTable and preHistoryType, and
 * grows the scroll content, and moveScrollTargetLine then scrolls. ResetHistory clears the sprites
 * and all of this state, so the next result starts at column 0, row 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0618
public class BaccaraOneHistory : MonoBehaviour {

	[SerializeField]
	GameObject hisPointPre;
	public GameObject pointContent;
	Transform pointContentTran;
	bool isArrowShowed = false;
	float maxXPos = 0;
	/// <summary>
	/// Type of the last drawn point, which drives tie handling and streak detection in
	/// AddHistoryItem; it is empty before the first point and after ResetHistory.
	/// </summary>
	HistoryType preHistoryType = HistoryType.empty;

	/// <summary>
	/// Column and row of the last drawn point; drawStratePoint moves on from here, and drawPoint
	/// places both the sprite and the table entry here.
	/// </summary>
	int pointXIndex = 0;
	int pointYindex = 0;
	/// <summary>
	/// Rightmost column used so far; it only grows until ResetHistory.
	/// </summary>
	int maxXIndex = 0;
	/// <summary>
	/// Last line given to moveScrollTargetLine, after snapping, so moveNowLine can apply it again.
	/// </summary>
	int nowScrollLine = 0;

	int lineCnt = 30;
	/// <summary>
	/// Columns below this index keep the view scrolled to the start; from this index on, the view
	/// follows the column.
	/// </summary>
	int lineCap = 10;


	/// <summary>
	/// Cell [column,row] holds the byte value of a HistoryType, with 0 for empty; a 0 in row 0
	/// marks a column that AddHistoryItem may open, and the six rows are the column height
	/// isNextPosOK enforces.
	/// </summary>
	byte[,] historyTable = new byte[100,6];

	enum HistoryType {
		empty = 0,
		banker = 1,
		player = 2,
		bankerTie = 3,
		playerTie = 4,
		tie = 5,
	}

	enum PairType {
		banker = 0,
		player = 1,
		both = 2,
		none =3,
	}

	public N_TkScrollAdd scrollAdd;
	public tk2dUIScrollableArea scrollArea;

	/// <summary>
	/// Column width in local units for moveScrollTargetLine, setPoint and autoScroll; drawPoint
	/// uses its own gap of the same value.
	/// </summary>
	float pointGap = 20;
	float startXPos = 0;
	float startYPos = 0;

	public GameObject leftArr;
	public GameObject rightArr;
	
	// Use this for initialization
	void Start () {
		
		pointContentTran = pointContent.transform;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable() {
	}

	public void moveNowLine() {
		// Start may not have run yet when this is called, so the transform is cached here as well.
		if (pointContentTran == null) {
			pointContentTran =  pointContent.transform;
		}
		moveScrollTargetLine(nowScrollLine);
	}

	public void setBankerWin() {
		// Plain wins carry no pair flags.
		AddHistoryItem((int)Common.Baccarat.Result.BankerWin,false ,false );
	}

	public void setPlayerWin() {
		AddHistoryItem((int)Common.Baccarat.Result.PlayerWin,false ,false );
	}

	public void setTie() {
		AddHistoryItem((int)Common.Baccarat.Result.Tie,false ,false );
	}

	public void AddHistoryItem(int result,bool isPP ,bool isBP ) {
		HistoryType hType = HistoryType.empty;
		PairType pType = PairType.none;
		// isPP alone maps to PairType.player, isBP alone to PairType.banker, and both together to
		// PairType.both.
		if (isPP == true && isBP == true) {
			pType = PairType.both;
		} else if (isPP == true) {
			pType = PairType.player;
		} else if (isBP == true) {
			pType = PairType.banker;
		} else {
			pType = PairType.none;
		}


		// Ties take the side of the previous point: after banker or bankerTie they become
		// bankerTie, and after player or playerTie they become playerTie. Otherwise, for the first
		// point or after a plain tie, they stay tie. Any other result leaves hType empty.
		switch(result) {
			case (int)Common.Baccarat.Result.BankerWin :
				hType = HistoryType.banker;
				break;
			case (int)Common.Baccarat.Result.PlayerWin:
				hType = HistoryType.player;
				break;
			case (int)Common.Baccarat.Result.Tie:

				if (preHistoryType == HistoryType.banker || preHistoryType == HistoryType.bankerTie) {
					hType = HistoryType.bankerTie;
				} else if (preHistoryType == HistoryType.player || preHistoryType == HistoryType.playerTie) {
					hType = HistoryType.playerTie;
				} else {
					hType = HistoryType.tie;
				}
				break;
		} 
		// isStateOut is true when the new point continues the previous one: the same side, with
		// ties counting for their side, or anything after a plain tie. Example: Banker, Banker,
		// Tie, Player draws (0,0), then (0,1), then bankerTie at (0,2); Player breaks the streak
		// and opens column 1 at (1,0).
		bool isStateOut = false;

		if (preHistoryType == HistoryType.banker || preHistoryType == HistoryType.bankerTie) {
			if (hType == HistoryType.banker || hType == HistoryType.bankerTie) {
				isStateOut = true;
			}

		} else if (preHistoryType == HistoryType.player || preHistoryType == HistoryType.playerTie) {
			if (hType == HistoryType.player || hType == HistoryType.playerTie) {
				isStateOut = true;
			}
		} else if (preHistoryType == HistoryType.tie ) {
			isStateOut = true;
		}

		// A new streak starts at the top of the first column whose row 0 is empty, which can lie
		// left of pointXIndex when an earlier streak turned right along a lower row. If every
		// column's row 0 is filled, nothing is drawn.
		if (isStateOut == false) {
			for (int i = 0 ; i < historyTable.GetLength(0) ; i ++) {
				if (historyTable[i,0] == 0) {
					pointXIndex = i;
					pointYindex = 0;
					drawPoint(hType, pType);

					// 해당라인 중앙에 표시
					moveScrollTargetLine(pointXIndex);

					break;
				}
			}
		} else {
			drawStratePoint(hType,pType);

			// 해당라인 중앙에 표시
			moveScrollTargetLine(pointXIndex);
		}

		
	}

	/// <summary>
	/// Continues a streak one row down in the same column when isNextPosOK allows it; otherwise it
	/// goes one column right on the same row, so a blocked streak runs sideways.
	/// </summary>
	void drawStratePoint(HistoryType historyType,PairType pairType) {
		int checkXIndex = pointXIndex;
		int checkYIndex = pointYindex + 1;
		if(isNextPosOK(historyType, checkXIndex, checkYIndex) == true) {
			pointYindex ++;
			drawPoint(historyType, pairType);
		} else {
			// Nothing checks whether the cell to the right is free; past the last of the 100
			// columns nothing is drawn.
			if (pointXIndex + 1 >= historyTable.GetLength(0)) {
				return;
			}
			pointXIndex ++;
			drawPoint(historyType, pairType);
		}
	}

	void drawPoint(HistoryType historyType,PairType pairType) {
		float gapFieldX = 20;
		float gabFieldY = 0;

		string spriteName = string.Empty;
		string pairSName = string.Empty;

		switch(historyType) {
			case HistoryType.banker:
				spriteName = "room_history_BW";
				break;
			case HistoryType.player:
				spriteName = "room_history_PW";
				break;
			// All three tie types share one sprite; the side a tie belongs to is kept only in
			// historyTable and preHistoryType.
			case HistoryType.bankerTie:
			case HistoryType.playerTie:
			case HistoryType.tie:
				spriteName = "room_history_tie";
				break;
		}

		switch(pairType) {
			case PairType.banker:
				pairSName = "room_history_BP";
				break;
			case PairType.player:
				pairSName = "room_history_PP";
				break;
			case PairType.both:
				pairSName = "room_history_3";
				break;
		}

		// Marks that this point opened a new rightmost column, which is the only case where
		// drawPoint scrolls by itself.
		bool isMaxIndexRes = false;
		if (maxXIndex < pointXIndex) {
			maxXIndex = pointXIndex;
			isMaxIndexRes = true;
		}

	
		GameObject point = NGUITools.AddChild(pointContent, hisPointPre);
		tk2dSprite pointSprite = point.GetComponent<tk2dSprite>();

		pointSprite.SetSprite(spriteName);

		if (pairType != PairType.none) {
			point.transform.Find("pairBg").gameObject.SetActive(true);
			tk2dSprite pairMarkSprite = point.transform.Find("pairBg").GetComponent<tk2dSprite>();
			pairMarkSprite.SetSprite(pairSName);
		}

		// From lineCap columns on, the view follows the newest column; for example, maxXIndex 12
		// scrolls to 240. The scroll is skipped while the scroll object's parent is inactive.
		if (maxXIndex >= lineCap) {
			maxXPos = startXPos + (maxXIndex - lineCap -1) * gapFieldX;
			if (isMaxIndexRes == true) {
				if(scrollAdd.transform.parent.gameObject.activeSelf == true) {
					scrollAdd.slotListMoveTo(maxXIndex*gapFieldX);
				}


			} 
		} else {
			maxXPos = 9999999;
		}
		// Rows step downward by the same 20 units as columns: point (3,2) lands at startXPos+60,
		// startYPos-40.
		point.transform.localPosition = new Vector3(startXPos + pointXIndex * gapFieldX, startYPos - pointYindex * gapFieldX  , 0);
		
		// Writing the type and the table entry here lets AddHistoryItem and isNextPosOK see this
		// point on the next call.
		preHistoryType = historyType;
		historyTable[pointXIndex, pointYindex] = (byte)historyType;

		// Content spans up to the rightmost column plus one and a half gaps: maxXIndex 12 gives
		// 270.
		scrollArea.ContentLength = maxXIndex * gapFieldX + gapFieldX*1.5f;
	}

	void moveScrollTargetLine(int p_line) {
		if (p_line < lineCap) {
			p_line = 0;
		}

		// While the scroll's parent is inactive, only nowScrollLine changes, and moveNowLine can
		// apply it later.
		if(scrollAdd.transform.parent.gameObject.activeSelf == true) {
			scrollAdd.slotListMoveTo(p_line*pointGap);
		}



		nowScrollLine = p_line;
	}

	/// <summary>
	/// Rejects a cell past the six rows or already filled. For banker and player types from column
	/// 1 on, it also rejects a cell whose left neighbour or cell below holds the same side (1 or 3
	/// for banker, 2 or 4 for player), so streak paths don't touch. Plain ties skip those side
	/// checks.
	/// </summary>
	bool isNextPosOK(HistoryType p_Htype, int p_xIndex, int p_yIndex) {
		if (historyTable.GetLength(1)-1 < p_yIndex) {
			return false;
		}

		if (historyTable[p_xIndex, p_yIndex] != 0) {
			return false;
		}
	
		if (p_Htype == HistoryType.banker || p_Htype == HistoryType.bankerTie) {
			if (p_xIndex > 0) {
				if (historyTable[p_xIndex - 1, p_yIndex] == (byte)HistoryType.banker || historyTable[p_xIndex - 1, p_yIndex] == (byte)HistoryType.bankerTie) {
					return false;
				}
				if (p_yIndex + 1 <= historyTable.GetLength(1)-1) {
					if (historyTable[p_xIndex, p_yIndex + 1] ==1 || historyTable[p_xIndex, p_yIndex + 1] ==3) {
						return false;
					}
				}
			}
		}
		if (p_Htype == HistoryType.player || p_Htype == HistoryType.playerTie) {
			if (p_xIndex > 0) {
				if (historyTable[p_xIndex - 1, p_yIndex] == (byte)HistoryType.player || historyTable[p_xIndex - 1, p_yIndex] == (byte)HistoryType.playerTie) {
					return false;
				}
				if (p_yIndex + 1 <= historyTable.GetLength(1)-1) {
					if (historyTable[p_xIndex, p_yIndex + 1] == 2 || historyTable[p_xIndex, p_yIndex + 1] == 4) {
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Places lineCnt (30) prefab copies in one row at pointGap spacing, with no sprite names or
	/// table entries.
	/// </summary>
	void setPoint() {
		for (int i = 0 ; i < lineCnt ; i ++) {
			GameObject point = NGUITools.AddChild(pointContent, hisPointPre);
			if (i >= lineCap) {
				maxXPos = startXPos + (i-lineCap -2) * pointGap;
			} else {
				maxXPos = 9999999;
			}
			point.transform.localPosition = new Vector3(startXPos + i*pointGap, startYPos, 0);
		}
	}


	IEnumerator autoScroll(int p_line) {
		float targetXPos = startXPos + (p_line-lineCap-2)*pointGap;
		if (p_line == 0) {
			targetXPos = 0;
		}
		int moveFrame = 10;
		float moveGap = pointContentTran.localPosition.x + targetXPos;
		for (int i = 0 ; i < moveFrame ; i ++) {
			pointContentTran.localPosition +=Vector3.left*(moveGap/moveFrame);
		
			yield return 0;
		}
		pointContentTran.localPosition =Vector3.left*targetXPos;
		if (isArrowShowed == false) {
			if (p_line == 0 && (maxXIndex > lineCap)) {
				isArrowShowed = true;
			} else if (p_line != 0 && p_line != maxXIndex) {
				isArrowShowed = true;
			} else if (p_line != 0 && p_line == maxXIndex) {
				isArrowShowed = true;
			}
		}
		

	}
	/// <summary>
	/// Stops any running autoScroll and destroys every child of the content, gathering them into a
	/// list first and destroying them afterwards. It then replaces the table and zeroes the
	/// indices, so the next AddHistoryItem opens column 0 at row 0.
	/// </summary>
	public void ResetHistory() {
		StopAllCoroutines();

		if (pointContentTran) {
			List<GameObject> removeList = new List<GameObject>();
			foreach (Transform tran in pointContentTran.transform) {
				removeList.Add(tran.gameObject);
			}
			foreach (GameObject obj in removeList) {
				Destroy(obj);
			}

			pointContentTran.localPosition = Vector3.zero;
		}
	
		maxXPos = 0;
		
		historyTable = new byte[100,6];
		preHistoryType = HistoryType.empty;

		pointXIndex = 0;
		pointYindex = 0;
		maxXIndex = 0;
		nowScrollLine = 0;
		scrollArea.ContentLength = 0;
	
	}
}
