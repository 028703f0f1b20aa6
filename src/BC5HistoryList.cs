/*
 * Shows a baccarat result history. Each result is forwarded to oneHistory, counted through
 * properties whose setters refresh their labels, and drawn as a sprite cell in an 11 by 6 grid.
 * The grid fills each column top to bottom, then moves to the next column. Once every column is
 * full, the oldest column is destroyed and the rest shift one column left.
 */
using UnityEngine;

public class BC5HistoryList : MonoBehaviour {
	[SerializeField]
	private GameObject prefab;
	protected int accumulatedTie;

	/// <summary>
	/// Next free cell; cursorX is the column (0 to 10, or 11 when full) and cursorY is the row (0
	/// to 5).
	/// </summary>
	private int cursorX = 0;
	private int cursorY = 0;
	[SerializeField]
	private tk2dTextMesh lblBanker;
	[SerializeField]
	private tk2dTextMesh lblPlayer;
	[SerializeField]
	tk2dTextMesh lblTie;
	
    private int _iBanker;
    private int _iPlayer;
    private int _iTie;
    public BaccaraOneHistory oneHistory;
	public GameObject[,] historyArray = new GameObject[11,6];

	/// <summary>
	/// The setter also writes the label, which is why ResetHistory assigns zero through the
	/// property.
	/// </summary>
	public int iBanker
	{
		get { return _iBanker; }
		set { 
			_iBanker = value;
			lblBanker.text = _iBanker.ToString();
		}
	}
	
	public int iPlayer
	{
		get { return _iPlayer; }
		set { 
			_iPlayer = value;
			lblPlayer.text = _iPlayer.ToString();
		}
	}
	
	public int iTie
	{
		get { return _iTie; }

		set { 
			_iTie = value;
			lblTie.text = _iTie.ToString();
		}
	}

	public void AddHistoryItem(int result, bool isPP, bool isBP){
		oneHistory.AddHistoryItem(result, isPP, isBP);
		string resultString = string.Empty;

		// Results 2, 4 and 1 count banker, player and tie. Any other value counts nothing and
		// leaves the sprite name empty.
		switch (result) {
		case 2:
			iBanker++;
			resultString = "room_history_B";
			break;
		case 4:
			iPlayer++;
			resultString = "room_history_P";
			break;
		case 1:
			iTie++;
			resultString = "room_history_T";
			break;	
		default:
			break;
		}

		// Example: the 66th item fills (10, 5) and moves cursorX to 11, so the 67th item shifts
		// the grid and lands at (10, 0).
		if (cursorX == 11) {
			RePositionHistoryItem ();
			cursorX = 10;
			cursorY = 0;
		}
		GameObject g;
		g = NGUITools.AddChild (gameObject, prefab);
		g.name = cursorX.ToString () + " , " + cursorY.ToString ();
		// Cells are 20 units apart, with rows going downward.
		g.transform.localPosition = new Vector3 (cursorX * 20, -cursorY * 20, 0);

		tk2dSprite bankerSprite = g.GetComponent<tk2dSprite> ();
		bankerSprite.SetSprite (resultString);

		// Both pairs share one combined marker; a single pair gets its own marker, and no pair
		// leaves pairBg as the prefab set it.
		if (isPP == true && isBP == true) {

			g.transform.Find ("pairBg").gameObject.SetActive (true);
			tk2dSprite pairSprite = g.transform.Find ("pairBg").GetComponent<tk2dSprite> ();
			pairSprite.SetSprite ("room_history_3");

		} else if(isPP == true && isBP == false) {
			// P 페어.
			g.transform.Find ("pairBg").gameObject.SetActive (true);

			tk2dSprite pairSprite = g.transform.Find ("pairBg").GetComponent<tk2dSprite> ();
			pairSprite.SetSprite ("room_history_PP");
			

		}else if(isPP == false && isBP == true) {
			// B 페어
			g.transform.Find ("pairBg").gameObject.SetActive (true);
			
			tk2dSprite pairSprite = g.transform.Find ("pairBg").GetComponent<tk2dSprite> ();
			pairSprite.SetSprite ("room_history_BP");

		}

		historyArray [cursorX, cursorY] = g;

		if (cursorY == 5) {			
			cursorX++;
			cursorY = 0;
		} else {
			cursorY++;
		}
	}
	
	/// <summary>
	/// Requires all 66 cells to be filled, which holds because this runs only when cursorX reaches
	/// 11. Column 10 still points at the moved objects until new items overwrite it.
	/// </summary>
	void RePositionHistoryItem(){
		GameObject[] destroyObjs = new GameObject[6];
		for(int i = 0; i < 6; i++){
			destroyObjs[i] = historyArray[0, i];
		}


		// 히스토리 포지션 다시 잡는다.
		for (int i = 1; i < 11; i++) {
			for (int j = 0; j < 6; j++) {
				historyArray [i-1, j] = historyArray [i, j];
				historyArray [i-1, j].transform.localPosition += new Vector3 (-20, 0, 0);
				historyArray[i-1, j].gameObject.name = (i-1).ToString() + " , " +j.ToString(); 
			}
		}

		for(int i = 0; i < 6; i++){
			DestroyObject(destroyObjs[i].gameObject);
		}
	}
	
	public void ResetHistory(){
		oneHistory.ResetHistory ();
		cursorX = 0;
		cursorY = 0;
		iBanker = 0;
		iPlayer = 0;
		iTie = 0;
		// Destroys every child cell, then replaces the array so no stale references remain.
		foreach (Transform transform in this.transform) {
			DestroyObject(transform.gameObject);
		}
		
		historyArray = new GameObject[11,6];
	}
}
