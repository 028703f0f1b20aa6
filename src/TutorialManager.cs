/*
 * Runs the lobby tutorial. showFirstTutorialUI sets the static flag and shows the slot-or-board
 * choice step. onChoiceSlotGame or onChoiceBoardGame then records the step in nowTutotype, scrolls
 * the game list, and dims the other group's buttons. While a mask step is active, the scroll
 * callbacks pull the list back inside that step's limit; hideAllTutorialItem clears the step.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public GameObject[] tutorial3X4ObjArr;
	public GameObject[] tutorialObjArr;

	public static bool lobbyTutorialActived = false;


	TutorialItem nowTutotype = TutorialItem.SLOT_OR_BOARD;

	public GameObject nguiBlock;

	N_LobbyManager nLobbyManager;

	/// <summary>
	/// Scroll limits on the list's x; 4:3 screens change only boardPos.
	/// </summary>
	float slotPos = -2194.05f;
	float boardPos = -608.3f;

	public GameObject blindArrowObj;

	void Awake()
	{
		nLobbyManager = FindObjectOfType<N_LobbyManager>();

		if ( N_Utils.is4x3Resolution() )
		{
			this.slotPos = -2194.05f;
			this.boardPos = -1036.86f;
		}

		blindArrowObj.transform.localPosition = new Vector3(blindArrowObj.transform.localPosition.x, blindArrowObj.transform.localPosition.y, -5.1f);
	}
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void showFirstTutorialUI()
	{
		lobbyTutorialActived = true;
		blindArrowObj.SetActive(true);
		
		this.showTutorialItem(TutorialItem.SLOT_OR_BOARD);
	}

	public void onChoiceSlotGame()
	{
		this.showTutorialItem(TutorialItem.SLOT_MASK);
		this.nowTutotype = TutorialItem.SLOT_MASK;
		// The move target is the negated limit, here 2194.05.
		this.nLobbyManager.slotListScrollAdd.slotListMoveTo( - this.slotPos );

		Transform[] gameBts = this.nLobbyManager.getGameBts();
		tk2dRadialSprite[] downBgs = this.nLobbyManager.getDownBgs();
		// The slot step handles buttons 0 to tableGameInfo.Length - 1; the board step handles the
		// rest, up to gameKindCnt - 1.
		for(int i = 0; i < N_LobbyManager.tableGameInfo.Length; i++ )
		{
			try{
				// The child named by its index is renamed "dim"; if the lookup fails, the
				// exception is swallowed and downBgs is still zeroed.
				gameBts[i].Find(""+ i).name = "dim";
			}
			catch (System.Exception)
			{}
			
			downBgs[i].Value = 0f;
		}
	}

	public void onScrollRelease(float p_xPos)
	{
		Debug.Log("onSlotScrollRelease " + p_xPos + " " + this.nowTutotype.ToString());
		// No limit applies during the choice step.
		if( this.nowTutotype != TutorialItem.SLOT_OR_BOARD )
		{
			if( this.nowTutotype == TutorialItem.SLOT_MASK )
			{
				// Example: in the slot step a release at -1500 is above -2194.05, so the list is
				// sent back. In the board step on a 16:9 screen, -700 is below -608.3 and is sent
				// back.
				if( p_xPos > this.slotPos  )
				{
					this.nLobbyManager.slotListScrollAdd.slotListMoveTo( - this.slotPos );
				}
			}
			else
			{
				if( p_xPos < this.boardPos )
				{
					this.nLobbyManager.slotListScrollAdd.slotListMoveTo( - this.boardPos );
				}
			}
		}
	}
	public void onScroll(Transform p_listTran)
	{
		// Same limits as onScrollRelease, but checked against the list transform's x while
		// scrolling.
		if( this.nowTutotype != TutorialItem.SLOT_OR_BOARD )
		{
			if( this.nowTutotype == TutorialItem.SLOT_MASK )
			{
				if( p_listTran.localPosition.x > this.slotPos  )
				{
					this.nLobbyManager.slotListScrollAdd.slotListMoveTo( - this.slotPos );
				}
			}
			else
			{
				if( p_listTran.localPosition.x < this.boardPos )
				{
					this.nLobbyManager.slotListScrollAdd.slotListMoveTo( - this.boardPos );
				}
			}
		}
	}

	public TutorialItem getNowTutorialType()
	{
		return this.nowTutotype;
	}

	public void onChoiceBoardGame()
	{
		this.showTutorialItem(TutorialItem.BOARD_MASK);
		this.nowTutotype = TutorialItem.BOARD_MASK;
		this.nLobbyManager.slotListScrollAdd.slotListMoveTo( 0 );


		Transform[] gameBts = this.nLobbyManager.getGameBts();
		tk2dRadialSprite[] downBgs = this.nLobbyManager.getDownBgs();


		for(int i = N_LobbyManager.tableGameInfo.Length; i < nLobbyManager.gameKindCnt; i++ )
		{
			try{
				gameBts[i].Find(""+ i).name = "dim";
			}
			catch (System.Exception)
			{}

			downBgs[i].Value = 0f;
		}
	}

	public void showTutorialItem(TutorialItem p_item)
	{
		if( N_Utils.is4x3Resolution() )
		{
			// The enum value is the array index; each aspect ratio has its own array.
			N_Utils.setObjActiveInArr( tutorial3X4ObjArr , (int)p_item);
		}
		else
		{
			N_Utils.setObjActiveInArr( tutorialObjArr , (int)p_item);
		}

		this.nguiBlock.SetActive(true);
	}

	public void hideAllTutorialItem()
	{
		nguiBlock.SetActive(false);
		
		if( N_Utils.is4x3Resolution() )
		{
			// -1 is passed for every item.
			N_Utils.setObjActiveInArr( tutorial3X4ObjArr , -1);
		}
		else
		{
			N_Utils.setObjActiveInArr( tutorialObjArr , -1);
		}
		
		// Resetting the step stops the scroll limits; lobbyTutorialActived is left as it was.
		this.nowTutotype = TutorialItem.SLOT_OR_BOARD;
	}
}
