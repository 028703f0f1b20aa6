using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using SimpleJSON;
using Spine.Unity;
using System;



public class N_LobbyManager : MonoBehaviour
{
	/// <summary>
	/// Sum of table and slot entries, set in Start; with the tables below it is 8 + 31 = 39.
	/// </summary>
	public int gameKindCnt;
	/// <summary>
	/// Game level per lobby button index, filled by setGameLv from the server's GAME_LEVEL_LIST.
	/// </summary>
	int[] gameLvs;

	public GameObject[] tutorialCoinObjs;

	public Transform boardGameTran;
	public Transform slotGameListTran;
	public Transform rightSlotMaskTran;

	public Transform[] listShadowTran;
	public Transform boardGameBts;

	public GameObject FBBonusSpr;

	/// <summary>
	/// Scroll stops used on 4:3 screens; Awake puts them in place of gameScrollPosArr, and they
	/// then drive getNowIndex and the arrow moves.
	/// </summary>
	private float[] gameScrollPos4X3					 = new float[] { 0f, 1076.249f,2196.879f,3276.154f, 4363.733f, 5436f, 6200f };
	private int[] hotGame 							 = new int[]{6};
	private int newGame															= 8;
	private int eventGame														= 14;

	int gameItemIndex;
	int scrollListItemIndex;
	
	public Transform gameListPartBar;
	public tk2dUIScrollableArea slotListArea;
	public tk2dUIScrollableArea boardListArea;

	public Transform slotListContent;
	public Transform slotGameItem;
	public Transform boardGameItem;
	public Transform boardListContent;

	int smallItemNameIndex;

	public Transform newGameEff;

	public N_tk2dSpriteFader whiteFader;

	System.DateTime pressTime;
	float pressXPos;
	Vector2 pressTouchPos;
	Vector2 releaseTouchPos;
	string pressedItemName													= string.Empty;
	string pressedBoardItemName											= string.Empty;
	float pressYPos;
	
	public GameObject leftArr;
	public GameObject rightArr;
	public GameObject upArr;
	public GameObject downArr;
	
	float gameListPartDis 											= 40f;
	float slotListOneItemWidth                  = 270f;

	public N_TkScrollAdd slotListScrollAdd;

	/// <summary>
	/// Only firstListPos among these is read in the shown code, as the default scroll offset when
	/// no earlier position is saved. Awake overrides the others for screens that are not 4:3.
	/// </summary>
	float galaxySlotListPos					= 1281.381f;
	float wildWestSlotListPos					= 1043.27f;
	float nomalSlotListPos						= 649.6f;
	float vegasSlotListPos						= 86.62076f;
	float pangSlotListPos						= 317.0445f;
	float eqSlotListPos							= 565.0445f;
	float pirateSlotListPos						= 798.8545f;
	float firstListPos							= 1619.426f;
	
	/// <summary>
	/// Static, so the slot list's scroll offset outlasts scene reloads; a negative value means no
	/// saved position. Start resets it to -1 when coming from the login scene.
	/// </summary>
	public static float beforeListPos = -1f;
	/// <summary>
	/// Allocated with 50 entries in Start when coming from login or when still null.
	/// </summary>
	public static bool[] lobbyEventCalled;
	public static int lobbyEventCalledVipLv = -1;
	
	public GameObject casinoLobby;

	public GameObject[] newIcons;


	/// <summary>
	/// Runs before Start, so the 4:3 scroll stops are already in place before the list is built or
	/// scrolled.
	/// </summary>
	void Awake()
	{
		// Caches the CasinoLobby object; later code sends it messages and passes it to scene
		// loads.
		casinoLobby		 = FindObjectOfType<CasinoLobby>().gameObject;

		if (!N_Utils.is4x3Resolution())
		{
			nomalSlotListPos							= 297f;
			galaxySlotListPos							= 945.2689f;
			wildWestSlotListPos							= 699.8731f;
			vegasSlotListPos							= 0;
			pangSlotListPos								= 0;
			eqSlotListPos								= 216.96f;
			pirateSlotListPos							= 462.8445f;
		}
		else
		{
			// Field initializers run before Awake, so on 4:3 screens this replaces the six default
			// stops with the seven 4:3 stops.
			gameScrollPosArr							= gameScrollPos4X3;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		PopupManager.Instance.fgBlockObj.SetActive(false);

		// Counts every game kind; the button arrays below must also leave room for the placeholder
		// cells that the slot list adds.
		gameKindCnt = tableGameInfo.Length + slotGameInfo.Length;

		gameLvs = new int[gameKindCnt];

		int goodCnt = 0;

		// goodCnt is reset by each big slot, so at the end it holds only the length of the last
		// run of small slots. With the current table that run is dfslot and ninjaslot, so goodCnt
		// is 2.
		foreach (GameInfo slotInfo in slotGameInfo)
		{
			if (slotInfo.isBig)
			{
				goodCnt = 0;
			}
			else
			{
				goodCnt++;
			}
		}

		// An odd run leaves one empty cell in its last pair, and that cell becomes a placeholder,
		// so one extra button is reserved; an even run reserves two. The two added after this
		// cover the trailing placeholder column. Example: 39 + 2 + 2 = 43.
		if (goodCnt % 2 != 0)
		{
			allBtCnt = gameKindCnt + 1;
		}
		else
		{
			allBtCnt = gameKindCnt + 2;
		}

		allBtCnt += 2;

		Debug.Log("allBtCnt " + allBtCnt);

		gameBts = new Transform[allBtCnt];
		btPlayAni = new GameObject[allBtCnt];
		btCoinAni = new GameObject[allBtCnt];
		isHaveDownReward = new bool[allBtCnt];
		btDownAni = new GameObject[allBtCnt];
		btUpdateAni = new GameObject[allBtCnt];

		downBgs = new tk2dRadialSprite[allBtCnt];

		// Coming from the login scene starts a fresh session, so the saved scroll position and the
		// lobby event flags are cleared.
		if (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login)
		{
		beforeListPos = -1.0f;

			lobbyEventCalledVipLv = -1;
			lobbyEventCalled = new bool[50];
		}

		if (lobbyEventCalled == null)
		{
			lobbyEventCalled = new bool[50];
		}

		checkInAppOrder();
		// Must come after the arrays above are allocated, because setBigInnerItem and
		// setSmallInnerItem write into them by gameItemIndex.
		initBts();
		initGameBtPosScale();

		UnityEngine.PlayerPrefs.SetInt("LoginType", N_GData.instance.LoginType);

		if (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login || SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.CasinoLobby)
		{
			// Money info is requested only when arriving from login or the casino lobby.
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().getUserMoneyInfo(casinoLobby);
		}

		// setGameLv runs as an asynchronous callback and writes into gameBts, which initBts has
		// already filled by this point.
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().getUserProfileGameLvInfo(setGameLv);

		beginnerAttendanceBt.gameObject.SetActive(false);

		AndroidManager.Instance.NSLog("Vungle Init~~~~   Test mode~~  Start..");
		Vungle.init("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID", "");

		AndroidManager.Instance.NSLog("Vungle Init~~~~   Test mode~~ End");
     
		Debug.LogWarning("~~~~~~~~~~~~~~~~~~~~~~~~~");
		// Asks the lobby server whether the ad event is active; the answer arrives elsewhere,
		// presumably through ActiveTopupFreeButton.
		NetworkManager.SendPacketToLobby( new LMCS_ADEVENT_CHECK_REQ() { HWord = FPPacket_LSMC.HPD_LOBBY_SYS, LWord = FPPacket_LSMC.LMCS_ADEVENT_CHECK_REQ_TAG } );

		// A pending ad reward of kind 1 or 2 is passed on to AndroidManager once, then cleared to
		// 0 so it is not granted again.
		if (N_GData.instance.adVungle == 1 || N_GData.instance.adVungle == 2)
		{
			AndroidManager.Instance.AdRewardVungle(N_GData.instance.adVungle);
			N_GData.instance.adVungle = 0;
			
			Debug.Log("usn Set in adVungle init : [" + N_GData.instance.adVungle + "] // AdmobFreeEvent Value : [" + N_GData.instance.AdmobFreeEvent + "]");
		}

		// Started by name; it loops for as long as this component runs.
		StartCoroutine("checkTournamentActive");
	}

	void setTutorialIcon()
	{
	}

	/// <summary>
	/// Parses the profile reply and writes "LEVEL n" on each listed game's button. Game types that
	/// don't map to a lobby button are skipped. Nothing happens unless the request succeeded and
	/// PROC_STAT is "00".
	/// </summary>
	void setGameLv(MGASClient.RESULT result, string text)
	{
		Debug.Log("setGameLv p_data " + text);
		if (result == MGASClient.RESULT.SUCCESS)
		{
			JSONNode root = JSON.Parse(text);
			if (root == null) return;
			
			if ("00".CompareTo(root["Result"]["PROC_STAT"].Value) == 0)
			{				
				JSONNode list = root["List"]["GAME_LEVEL_LIST"];

				for (int i = 0; i < list.Count; i++)
				{
					int lobbyIndex = getLobbyGameIndexByGameType(list[i]["GAME_TYPE"].AsInt);

					if (lobbyIndex == -1) continue;

					gameLvs[lobbyIndex] = list[i]["GAME_LEVEL"].AsInt;
					
					// The child path starts with the button index because setBigInnerItem and
					// setSmallInnerItem renamed the button object to gameItemIndex.
					gameBts[lobbyIndex].Find(lobbyIndex + "/ButtonGraphic/gameLv").GetComponent<tk2dTextMesh>().text = "LEVEL " + gameLvs[lobbyIndex];
				}
			}

			Debug.LogWarning("N_LobbyManager::setGameLv : point = " + GlobalData.g_lFPPoint + " : tutorial Actived = " + TutorialManager.lobbyTutorialActived + " : text = " + text);
		}
	}

	/// <summary>
	/// Only a "00" proc_stat is handled; any other status leaves the coins as they are.
	/// </summary>
	void tutorialInfoResult(string p_result)
	{
		JSONNode root = JSON.Parse(p_result);
		if (root == null)
			return;

		string proc_stat = root["proc_stat"].Value;

		switch (proc_stat)
		{
			case "00":
				// Checks tutorial codes 5 and 6 (i = 4 gives "tutorial_code05"). A positive value
				// marks that coin as done and hides tutorialCoinObjs[i - 4]; otherwise the coin is
				// shown.
				for(int i = 4; i < 6; i++)
				{
					if (root["TUTORIAL_INFO"]["tutorial_code0" + (i + 1)].AsInt > 0)
					{
						N_GData.instance.TUTORIAL_COIN_DONE[i] = true;
						tutorialCoinObjs[i - 4].SetActive(false);
					}
					else
					{
						tutorialCoinObjs[i - 4].SetActive(true);
					}
				}
			break;
		}
	}

	/// <summary>
	/// Maps a game type to a lobby button index: table games take 0..7 and slot games take 8 +
	/// their slot position, because i equals tableGameInfo.Length once the first loop finishes.
	/// Example: 12 gives 5, 75 gives 8, 89 gives 9. A type found in neither table returns -1, and
	/// callers treat that as "no button".
	/// </summary>
	public static int getLobbyGameIndexByGameType(int gameType)
	{
		int i = 0;

		for (; i < tableGameInfo.Length; i++)
		{
			if (tableGameInfo[i].gameNo == gameType)
			{
				return i;
			}
		}

		for (int j = 0; j < slotGameInfo.Length; j++)
		{
			if (slotGameInfo[j].gameNo == gameType)
			{
				return i + j;
			}
		}

		return -1;
	}
	
	/// <summary>
	/// Table games in list order. The button index is the array position, so reordering entries
	/// changes indices held elsewhere. The fourth argument is read as the hot/new mark and the
	/// fifth as isBig.
	/// </summary>
	public static GameInfo[] tableGameInfo = new GameInfo[]
	{
		new GameInfo( 1, "holdem", 0, 0, true),
		new GameInfo( 2, "quickholdem", 0, 0, true),
		new GameInfo( 14, "roulette", 0, 0, true),
		new GameInfo( 11, "sicbo", 0, 0, true),
		new GameInfo( 51, "baccarat", 0, 0, true),
		new GameInfo( 12, "blackjack", 0, 0, true),
		new GameInfo(15, "videopoker", 0, 2, true),
		new GameInfo(13, "bingo", 0, 1, true),		
	};

	//老虎机
	public static GameInfo[] slotGameInfo = new GameInfo[] {
		new GameInfo(75, "bestslot", 0, 3, true),
		new GameInfo(89, "kongslot", 0, 0, false),
		new GameInfo(63, "socialslot", 0, 0, false),
		new GameInfo(64, "pangslot", 0, 0, false),
		new GameInfo(84, "cosmic", 0, 0, false),
		new GameInfo(88, "blazingslot", 0, 0, false),
		new GameInfo(83, "fsbslot", 0, 0, false),
		new GameInfo(90, "newslot", 0, 2, true),
		new GameInfo(69, "candybreak", 0, 0, false ),
		new GameInfo(85, "derbyslot", 0, 0, false ),
		new GameInfo(80, "waslot", 0, 0, false ),
		new GameInfo(62, "clslot", 0, 0, false),
		new GameInfo(66, "pirate", 0, 0, false),
		new GameInfo(72, "tmslot", 0, 0, false),
		new GameInfo(81, "pandaslot", 0, 0, true),
		new GameInfo(79, "seaslot", 0, 0, false),
		new GameInfo(52, "heroslot", 0, 0, false ),
		new GameInfo(70, "trickortreat", 0, 0, false),
		new GameInfo(71, "bbslot", 0, 0, false ),
		new GameInfo(65, "eqslot", 0, 0, false ),
		new GameInfo(68, "galaxyslot", 0, 0, false),
		new GameInfo(86, "zeusslot", 0, 0, true),
		new GameInfo(67, "westernslot", 0, 0, false ),
		new GameInfo(76, "jwslot", 0, 0, false),
		new GameInfo(87, "kittiesslot", 0, 0, false),
		new GameInfo(82, "Aliceslot", 0, 0, false),
		new GameInfo(77, "sgslot", 0, 0, false),
		new GameInfo(78, "jbslot", 0, 0, false),
		new GameInfo(74, "gdslot", 0, 0, true),
		new GameInfo(73, "dfslot", 0, 0, false),
		new GameInfo( -1, "ninjaslot", 0, 0, false ),
	};

	#region private method

	/// <summary>
	/// Inverse of the button numbering: 0..7 return table games and 8..38 return slotGameInfo[index
	/// - 8], so 10 gives socialslot. Negative indices and placeholder indices past the slots return
	/// null.
	/// </summary>
	public GameInfo getGameInfoByGameButtonIndex(int gameButtonIndex)
	{
		if (gameButtonIndex < 0) return null;

		if (gameButtonIndex < tableGameInfo.Length) return tableGameInfo[gameButtonIndex];

		gameButtonIndex -= tableGameInfo.Length;

		if (gameButtonIndex < slotGameInfo.Length) return slotGameInfo[gameButtonIndex];

		return null;
	}

	void Update()
	{}

	/// <summary>
	/// On screens that are not 4:3, the board buttons and the slot list shrink to 0.74 scale and
	/// move. The slot list's collider, its right mask, its visible length and its edge shadows are
	/// refitted to match. A negative x scale mirrors the left shadow.
	/// </summary>
	private void initGameBtPosScale()
	{
		if (!N_Utils.is4x3Resolution())
		{
			boardGameBts.localPosition					= new Vector3(-450.7f,120f, boardGameBts.localPosition.z);
			boardGameBts.localScale						= new Vector3(0.74f,0.74f,1f);
			
			slotGameListTran.localPosition				= new Vector3(-528.35f, -30.9f, 1f);
			slotGameListTran.localScale					= new Vector3(0.74f, 0.74f, 1f);
			
			BoxCollider bc								= slotGameListTran.GetComponent<BoxCollider>();
			
			bc.size										= new Vector3( 1532.6f , 597.32f , 0.02f );
			bc.center									= new Vector3( 640.45f , -1f , 0.01f );
			
			rightSlotMaskTran.localPosition				= new Vector3(1449.5f, rightSlotMaskTran.localPosition.y, rightSlotMaskTran.localPosition.z);
			slotListArea.VisibleAreaLength				= 1396.6f;
			listShadowTran[0].localScale				= new Vector3(-0.74f, 0.74f, 1f);
			listShadowTran[1].localScale				= new Vector3(0.74f, 0.74f, 1f);
			listShadowTran[0].localPosition				= new Vector3(32.3f, listShadowTran[0].localPosition.y, listShadowTran[0].localPosition.z);
			listShadowTran[1].localPosition				= new Vector3(-32.12f, listShadowTran[0].localPosition.y, listShadowTran[0].localPosition.z);
		}
	}

	//按钮初始化
	private void initBts()
	{
		gameItemIndex = 0;
		initBoardGameList();

		FBBonusSpr.SetActive(LobbyManager.Instance.bGuest);

		initSlotGameList();
	}

	/// <summary>
	/// Places each table game as a big item in the same scroll content, one column of 270 each. If
	/// any slot games exist, a separator bar is added and the content length is set to reach it.
	/// </summary>
	private void initBoardGameList()
	{
		scrollListItemIndex = 0;

		for (int i = 0; i < tableGameInfo.Length; i++)
		{
			setBigInnerItem(tableGameInfo[i]);
			gameItemIndex++;
			scrollListItemIndex++;
		}

		if (slotGameInfo.Length > 0)
		{
			Transform partBar = Instantiate(gameListPartBar) as Transform;
			partBar.parent = slotListContent;

			// The bar sits half a column plus half the gap to the left of the first slot column.
			// Example: 8*270 + 40 - (40 + 270)/2 = 2045.
			partBar.localPosition = new Vector3(scrollListItemIndex * slotListOneItemWidth + gameListPartDis, 0f, 0f) + Vector3.left * (gameListPartDis + slotListOneItemWidth) / 2f;

			// Example with 8 table games: 7*270 + 135 + 40 = 2065. initSlotGameList then adds the
			// slot columns.
			slotListArea.ContentLength = (tableGameInfo.Length - 1) * slotListOneItemWidth + slotListOneItemWidth / 2f + gameListPartDis;
		}
		else
		{
			slotListArea.ContentLength = (tableGameInfo.Length - 1) * slotListOneItemWidth + slotListOneItemWidth / 2f;
		}

		StartCoroutine( initSlotSetpos() );
	}

	/// <summary>
	/// Waits one frame so the scroll area has its final lengths, then restores the saved offset as
	/// a fraction of the scrollable range. Example: 1619.426 / (7195 - 1396.6) ≈ 0.279.
	/// </summary>
	private IEnumerator initSlotSetpos()
	{
		yield return 0;

		if (beforeListPos >= 0.0f)
		{
			slotListArea.SetScrollPercentWithoutEvent(
				beforeListPos / (slotListArea.ContentLength - slotListArea.VisibleAreaLength));
		}
	}

	/// <summary>
	/// Registers slotListOnScroll for scroll events, then lays out slot columns: a big slot takes a
	/// whole column, and small slots go two to a column. Once slotGameInfo runs out, columns hold
	/// "comsoon" placeholders.
	/// </summary>
	private void initSlotGameList()
	{
		leftArr.SetActive(true);
		rightArr.SetActive(true);

		slotListArea.SendMessageTarget = this.gameObject;
		slotListArea.SendMessageOnScrollMethodName = "slotListOnScroll";

		// Counts columns. It starts at 1 for the trailing placeholder column, and a small slot
		// skips its pair partner. With the current table the loop finds 18 columns, so listCnt is
		// 19.
		int listCnt = 1;

		for (int i = 0; i < slotGameInfo.Length; i++)
		{
			listCnt ++;
			if (!slotGameInfo[i].isBig)
				i ++;
		}

		for (int j = 0; j < listCnt; j++) //글로벌 슬롯
		{
			// smallItemNameIndex walks slotGameInfo. setBigInnerItem moves it on by one for a slot
			// game, and each setSmallInnerItem moves it on by one, so a small column takes two
			// entries whatever their isBig flag.
			if (slotGameInfo.Length > smallItemNameIndex)
			{
				if (slotGameInfo[smallItemNameIndex].isBig)
				{
					setBigInnerItem( slotGameInfo[smallItemNameIndex] );
				}
				else
				{	
					Transform partItem	= Instantiate(slotGameItem) as Transform;
					partItem.parent = slotListContent;
				
					partItem.localPosition = new Vector3(scrollListItemIndex * slotListOneItemWidth + gameListPartDis, 0f, 0f);
				
					// The second cell of a pair may fall past the end of slotGameInfo;
					// setSmallInnerItem then fills it with a placeholder.
					setSmallInnerItem(partItem.Find("lobbySmallGameItem0"));
					setSmallInnerItem(partItem.Find("lobbySmallGameItem1"));
				}
			}
			else
			{
				Transform smallGameItem = Instantiate(slotGameItem) as Transform;

				smallGameItem.parent 					= slotListContent;

				smallGameItem.localPosition 			= new Vector3(scrollListItemIndex * slotListOneItemWidth + gameListPartDis, 0f, 0f);

				setSmallInnerItem( smallGameItem.Find ("lobbySmallGameItem0") );
				setSmallInnerItem( smallGameItem.Find ("lobbySmallGameItem1") );
			}

			scrollListItemIndex ++;
		}

		// Example: 2065 + 19*270 = 7195.
		slotListArea.ContentLength += listCnt * slotListOneItemWidth;
	}

	/// <summary>
	/// Instantiates a large button in the scroll content and records it and its animation objects
	/// at gameItemIndex. Slot games advance both counters here; for table games the caller advances
	/// gameItemIndex.
	/// </summary>
	private void setBigInnerItem(GameInfo info)
	{
		Transform bigGameItem						= (Transform)Instantiate(boardGameItem);
		bigGameItem.parent 							= slotListContent;
		
		//mark hot new
		SkeletonAnimation hotAni					= bigGameItem.Find("hotAni").GetComponent<SkeletonAnimation>();

		// Mark 0 hides the hot/new animation; any other mark plays the animation named "0" plus
		// the mark, so mark 3 plays "03".
		if (info.mark == 0)
		{
			hotAni.gameObject.SetActive(false);
		}
		else
		{
			hotAni.AnimationName = "0" + info.mark;

			hotAni.Reset();
		}
		
		gameBts[gameItemIndex] 						= bigGameItem;

		tk2dSprite sprite							= bigGameItem.Find("gameBt")				.Find("ButtonGraphic")		.GetComponent<tk2dSprite>();
		tk2dUIItem btnItem							= bigGameItem.Find("gameBt")				.GetComponent<tk2dUIItem>();
		
		btnItem.sendMessageTarget 					= this.gameObject;

		float yPos = 0f;

		// Table games and slot games report to different press and release handlers, because the
		// button sits at a different depth in the hierarchy. Slot games also shift right by the
		// 40-unit gap so they clear the separator bar.
		if (!FPDefine.IsSlotGame((MD_CLIENTTYPE_ID)info.gameNo))
		{
			btnItem.SendMessageOnDownMethodName     = "onPressBoardItem";
			btnItem.SendMessageOnReleaseMethodName  = "onReleaseBoardItem";
		}
		else
		{
			btnItem.SendMessageOnDownMethodName     = "onPressItem";
			btnItem.SendMessageOnReleaseMethodName  = "onReleaseItem";

			yPos = gameListPartDis;
		}

		sprite.spriteId 							= sprite.GetSpriteIdByName(info.sprName);

		// The button's name becomes its lobby index. Taps parse it back, and the Find for downBgs
		// below depends on this rename coming first.
		btnItem.name								= gameItemIndex.ToString();

		// Example: bestslot sits at column 8, so it is placed at 8*270 + 40 = 2200.
		bigGameItem.localPosition					= new Vector3(scrollListItemIndex * slotListOneItemWidth + yPos, 0f, 0f);

		btPlayAni[gameItemIndex] = bigGameItem.Find("playAni").gameObject;
		btCoinAni[gameItemIndex] = bigGameItem.Find("coinAni").gameObject;
		btDownAni[gameItemIndex] = bigGameItem.Find("downAni").gameObject;
		btUpdateAni[gameItemIndex] = bigGameItem.Find("update").gameObject;

		btPlayAni[gameItemIndex].SetActive( true );
		btCoinAni[gameItemIndex].SetActive( false );
		btDownAni[gameItemIndex].SetActive( false );
		btUpdateAni[gameItemIndex].SetActive(  false );

		downBgs[gameItemIndex]									= bigGameItem.Find(btnItem.name)				.Find("ButtonGraphic")		.Find("downBg")				.GetComponent<tk2dRadialSprite>();
		downBgs[gameItemIndex].spriteId							= downBgs[gameItemIndex]									.GetSpriteIdByName(info.sprName);
		// The radial sprite starts full at 1.0, and the button is passed to the scene loader as
		// downBgs[index].
		downBgs[gameItemIndex].Value							= 1.0f;

		// Big items always start unlocked; refreshVipGameLock decides the lock later.
		bigGameItem.Find("VipLimit").gameObject.SetActive(false);
	    
		if (FPDefine.IsSlotGame((MD_CLIENTTYPE_ID)info.gameNo))
		{
			smallItemNameIndex ++;
			gameItemIndex ++;
		}
	}

	/// <summary>
	/// Fills one half of a small column from slotGameInfo[smallItemNameIndex], or with a "comsoon"
	/// placeholder once the slots run out. It then advances both counters.
	/// </summary>
	private void setSmallInnerItem(Transform gameItemObj)
	{
		GameInfo info;

		if (slotGameInfo.Length > smallItemNameIndex)
		{
			info 								= slotGameInfo[smallItemNameIndex];
		}
		else
		{
			info 								= new GameInfo( -1,"comsoon", 0, 0, false);
		}

		Debug.Log("gameItemIndex "+ gameItemIndex);

		gameBts[gameItemIndex]               = gameItemObj;

		//mark hot new
		SkeletonAnimation hotAni			= gameItemObj.Find("hotAni").GetComponent<SkeletonAnimation>();
		
		if (info.mark == 0)
		{
			hotAni.gameObject.SetActive(false);
		}
		else
		{
			hotAni.AnimationName = "0" + info.mark;

			hotAni.Reset();
		}

		tk2dSprite sprite                    = gameItemObj.Find("gameBt/ButtonGraphic").GetComponent<tk2dSprite>();
		tk2dUIItem btnItem                   = gameItemObj.Find("gameBt").GetComponent<tk2dUIItem>();
		
		btnItem.sendMessageTarget            = this.gameObject;
		btnItem.SendMessageOnDownMethodName 	= "onPressItem";
		btnItem.SendMessageOnReleaseMethodName 	= "onReleaseItem";

		sprite.spriteId                      = sprite.GetSpriteIdByName(info.sprName);
		
		
		// A gameNo of -1, whether a placeholder or an entry such as ninjaslot, names the button
		// "-1". A tap on it then reaches the "coming soon" toast, and its play animation is hidden
		// below.
		if (info.gameNo == -1)
		{
			btnItem.name = "-1";
		}
		else
		{
			btnItem.name                         = gameItemIndex.ToString();
		}

		btPlayAni[gameItemIndex] = gameItemObj.Find("playAni").gameObject;
		btCoinAni[gameItemIndex] = gameItemObj.Find("coinAni").gameObject;
		btDownAni[gameItemIndex] = gameItemObj.Find("downAni").gameObject;
		btUpdateAni[gameItemIndex] = gameItemObj.Find("update").gameObject;

		btPlayAni[gameItemIndex].SetActive(true);
		btCoinAni[gameItemIndex].SetActive(false);
		btDownAni[gameItemIndex].SetActive(false);
		btUpdateAni[gameItemIndex].SetActive(false);

		downBgs[gameItemIndex]               = gameItemObj.Find(btnItem.name).Find("ButtonGraphic")
			.Find("downBg").GetComponent<tk2dRadialSprite>();
		downBgs[gameItemIndex].spriteId      = downBgs[gameItemIndex].GetSpriteIdByName(info.sprName);
		downBgs[gameItemIndex].Value         = 1.0f;

		// A small item's lock is hidden only when its level is 0 or less; otherwise it stays as
		// the prefab has it until refreshVipGameLock runs.
		if (info.level <= 0)
			gameItemObj.Find("VipLimit").gameObject.SetActive(false);
		
		if (info.gameNo == -1)
		{
			btPlayAni[gameItemIndex].SetActive(false);
		}
		else if (info.sprName.CompareTo("zeusslot") == 0)
		{
			btPlayAni[gameItemIndex].SetActive(false);
		}
		
		gameItemIndex++;
		smallItemNameIndex ++;
	}

	/// <summary>
	/// Makes sure the level-unlock list is loaded, downloading it once from the FTP URL and caching
	/// it in N_GData. It then applies the locks and restores the scroll position. If the download
	/// fails, nothing else happens.
	/// </summary>
	public void refreshGameVipLimit()
	{
		if (N_GData.instance.gameOpenConditionByUserLv == null)
		{
			AndroidManager.Instance.simplewebclient.Enq(SimpleWebClient.Element.Create()
			 .SetURL(string.Format("{0}/assetbundle/globalinfo/ug2.txt", GlobalDefine._szFtpUrl))
				.SetCallback((SimpleWebClient.RESULT result2, JSONNode response2)=>{
					if (result2 == SimpleWebClient.RESULT.SUCCESS)
					{
						N_GData.instance.gameOpenConditionByUserLv = response2.AsArray;

						refreshVipGameLock();

						if (beforeListPos >= 0.0f)
						{
							slotListArea.SetScrollPercentWithoutEvent(
								beforeListPos / (slotListArea.ContentLength - slotListArea.VisibleAreaLength));
						}
						else
						{
							// With no saved position, firstListPos becomes the saved position and
							// the list scrolls there.
							beforeListPos = firstListPos;
							slotListArea.SetScrollPercentWithoutEvent(
								firstListPos / (slotListArea.ContentLength - slotListArea.VisibleAreaLength));
						}
					}
				})
			);
		}
		else
		{
			refreshVipGameLock();

			if (beforeListPos >= 0.0f)
			{
				slotListArea.SetScrollPercentWithoutEvent(
					beforeListPos / (slotListArea.ContentLength - slotListArea.VisibleAreaLength));
			}
			else
			{
				beforeListPos = firstListPos;
				slotListArea.SetScrollPercentWithoutEvent(
					firstListPos / (slotListArea.ContentLength - slotListArea.VisibleAreaLength));
			}
		}
	}

	/// <summary>
	/// For each entry in the unlock list, shows the lock with the required level when the user's
	/// level is below usrLv, and hides it otherwise. Entries whose gameType has no lobby button are
	/// skipped. Example: usrLv 15 with user level 10 shows "15".
	/// </summary>
	public void refreshVipGameLock()
	{
		Debug.LogWarning("refreshVipGameLock!!!!");

		foreach (JSONNode event_item in N_GData.instance.gameOpenConditionByUserLv)
		{
			int lobbyIndex = getLobbyGameIndexByGameType(event_item["gameType"].AsInt);

			if (lobbyIndex == -1) continue;

			if (GlobalData.g_bLevel < event_item["usrLv"].AsInt)
			{
				gameBts[lobbyIndex].Find("VipLimit").gameObject.SetActive(true);
				gameBts[lobbyIndex].Find("VipLimit/vipLv").GetComponent<tk2dTextMesh>().text = event_item["usrLv"].Value;
			}
			else
			{
				gameBts[lobbyIndex].Find("VipLimit").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Scans the unlock list from its end for the first entry that the latest level-up crossed,
	/// with prevLevel &lt; usrLv &lt;= level. The loop stops at that entry, so at most one effect
	/// plays. Example: prev 9, level 10, usrLvs 5, 10, 15 → the scan skips 15 and picks 10.
	/// </summary>
	public void showOpenGameEff()
	{
		for (int i = N_GData.instance.gameOpenConditionByUserLv.Count - 1; i >= 0 ; i--)
		{
			Debug.LogWarning("N_NewSlotOpen::Start() - " + i + " - prevLv." + GlobalData.g_bPrevLevel + "< openLv." + N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt + " <= userLv." + GlobalData.g_bLevel );

			if (N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt <= GlobalData.g_bLevel &&
			    N_GData.instance.gameOpenConditionByUserLv[i]["usrLv"].AsInt > GlobalData.g_bPrevLevel)
			{
				int lobbyIndex = getLobbyGameIndexByGameType(N_GData.instance.gameOpenConditionByUserLv[i]["gameType"].AsInt);

				// The effect starts only when the game's play animation is active, meaning the
				// game is shown as ready to play.
				if (lobbyIndex >= 0 && btPlayAni[lobbyIndex].activeSelf)
				{
					StartCoroutine( newGameOpenEffInterval(gameBts[lobbyIndex]) );
					
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Waits half a second, then refreshes the locks so the game's lock disappears, then plays the
	/// unlock effect on its button.
	/// </summary>
	IEnumerator newGameOpenEffInterval(Transform p_targetObj)
	{
		openNewGame();

		yield return new WaitForSeconds(0.5f);
		refreshVipGameLock();
		makeNewGameEff(p_targetObj);
	}
	
	/// <summary>
	/// Attaches a temporary effect under the button, at 194.27 below its origin, one unit toward
	/// the camera and at double scale. It flashes the white fader and destroys the effect after
	/// 0.33 seconds.
	/// </summary>
	public void makeNewGameEff(Transform p_targetObj)
	{
		//승급시 생기는 슬롯들에 셋업.
		Transform etc										= (Transform)Instantiate(newGameEff);
		
		etc.parent											= p_targetObj;
		etc.localPosition									= Vector3.up * -194.27f + Vector3.back * 1f;
		etc.localScale										= Vector3.one * 2f;

		whiteFader.setFadeAni(1, 10);

		Destroy(etc.gameObject, 0.33f);
	}

	public void openNewGame()
	{
	}

	/// <summary>
	/// Length of every per-button array; computed in Start.
	/// </summary>
	int allBtCnt;

	/// <summary>
	/// Records where the press started. pressXPos holds the x of the scroll content, which sits
	/// three parents up for a small item and two for a big item whose grandparent is named
	/// "Content". onReleaseItem compares against it to tell a tap from a drag.
	/// </summary>
	public void onPressItem(tk2dUIItem p_item)
	{
		pressTouchPos											= p_item.Touch.position;
		pressTime												= System.DateTime.Now;
		pressedItemName                                         = p_item.name;
		pressXPos                                               = p_item.transform.parent.parent.parent.localPosition.x;

		if (p_item.transform.parent.parent.name.CompareTo("Content") == 0)
		{
			pressXPos											= p_item.transform.parent.parent.localPosition.x;
		}

		StartCoroutine("OnLongTouch");
	}

	/// <summary>
	/// Counts as a tap only when the release is on the same button and both the content and the
	/// finger moved less than 10 units horizontally. touchOffsetY holds the content's horizontal
	/// shift. Any release clears pressedItemName, so a later release without a new press is
	/// ignored.
	/// </summary>
	public void onReleaseItem(tk2dUIItem p_item)
	{
		if (pressedItemName == p_item.name)
		{
			releaseTouchPos										= p_item.Touch.position;
			float touchOffsetY                                  = pressXPos - p_item.transform.parent.parent.parent.localPosition.x;

			if (p_item.transform.parent.parent.name.CompareTo("Content") == 0)
			{
				touchOffsetY                                    = pressXPos - p_item.transform.parent.parent.localPosition.x;
			}

			StopCoroutine("OnLongTouch");

			if (Mathf.Abs(touchOffsetY) < 10f &&
			    Mathf.Abs(pressTouchPos.x - releaseTouchPos.x) < 10f)
			{
				AudioManager.Instance.SetSound(63);

				OnCasinoButtons(p_item);
			}
		}
		pressedItemName = string.Empty;
	}

	/// <summary>
	/// Board-item version of onPressItem, with the content always two parents up.
	/// </summary>
	public void onPressBoardItem(tk2dUIItem p_item)
	{
		pressTouchPos											= p_item.Touch.position;
		pressTime												= System.DateTime.Now;
		pressedBoardItemName                                    = p_item.name;
		pressXPos                                               = p_item.transform.parent.parent.localPosition.x;
		
		StartCoroutine("OnLongTouch");
	}

	/// <summary>
	/// Same tap test as onReleaseItem, using the board-item press state.
	/// </summary>
	public void onReleaseBoardItem(tk2dUIItem p_item)
	{
		if (pressedBoardItemName == p_item.name)
		{
			releaseTouchPos										= p_item.Touch.position;
			float touchOffsetY                   				= pressXPos - p_item.transform.parent.parent.localPosition.x;
			
			StopCoroutine("OnLongTouch");
			
			if (Mathf.Abs(touchOffsetY) < 10f &&
			    Mathf.Abs(pressTouchPos.x - releaseTouchPos.x) < 10f)
			{
				AudioManager.Instance.SetSound(63);
			
				OnCasinoButtons(p_item);
			}
		}
		pressedBoardItemName = string.Empty;
	}

	IEnumerator OnLongTouch()
	{
		yield break;
	}
	
	/// <summary>
	/// Saves the scroll offset as a positive distance (content x of -500 gives 500) and forwards
	/// scrolls to the tutorial while it is active, finding the TutorialManager on first use.
	/// </summary>
	private void slotListOnScroll(tk2dUIScrollableArea p_scrollArea)
	{
		beforeListPos = -slotListContent.localPosition.x;
		
		if (TutorialManager.lobbyTutorialActived)
		{
			if (tutoManager == null)
			{
				tutoManager = FindObjectOfType<TutorialManager>();
			}
			
			tutoManager.onScroll(slotListContent);
		}		
	}

	/// <summary>
	/// Scroll stops for the arrow buttons on screens that are not 4:3; Awake replaces them on 4:3.
	/// </summary>
	float[] gameScrollPosArr                             = new float[] { 0f, 1342.051f, 2732.424f, 4074f, 5500f, 5793f };

	/// <summary>
	/// Returns the last stop at or before beforeListPos. A negative position breaks at once and
	/// returns 0. Example: 3000 with the default stops returns 2.
	/// </summary>
	int getNowIndex()
	{
		int index = 0;
		for (int i = 0; i < gameScrollPosArr.Length; i ++)
		{
			if (beforeListPos < gameScrollPosArr[i])
				break;

			index = i;
		}

		return index;
	}

	//단위 걸음 이동 
	public void slotListMoveLeft()
	{
		AudioManager.Instance.SetSound(63);

		// One stop to the left, clamped at 0. Example: from 3000 (stop 2) it moves to 1342.051.
		int leftIndex = getNowIndex() - 1;
		if (leftIndex < 0)
			leftIndex = 0;

		beforeListPos = gameScrollPosArr[leftIndex];
		slotListScrollAdd.slotListMoveTo(beforeListPos);
	}

	public void slotListMoveRight()
	{
		AudioManager.Instance.SetSound(63);

		// One stop to the right, clamped at the last stop. Example: from 3000 it moves to 4074.
		int rightIndex = getNowIndex() + 1;
		if (rightIndex >= gameScrollPosArr.Length)
			rightIndex = gameScrollPosArr.Length - 1;

		beforeListPos = gameScrollPosArr[rightIndex];
		slotListScrollAdd.slotListMoveTo(beforeListPos);
	}

	#endregion private method

	#region public method

	public void clickBaccarat()
	{
	}

	#region invite
	/// <summary>
	/// Loads the game for an invite through the invite path, passing the radial sprite of the given
	/// button.
	/// </summary>
	public void downloadForInvite(int gameType, int gameButtonIndex)
	{
		SceneManager.Instance.StartInvitedSceneWithLoadFromCacheOrDownload(gameType, casinoLobby, "tempCallBack", downBgs[gameButtonIndex]);
	}

	/// <summary>
	/// Maps a tapped button to its game by parsing the button's name as the lobby index;
	/// placeholder buttons named "-1" give a null info and game type -1.
	/// </summary>
	public void downLoadOrSetGame(tk2dUIItem item)
	{
		int gameButtonIndex;
		int.TryParse(item.name, out gameButtonIndex);

		GameInfo info = getGameInfoByGameButtonIndex(gameButtonIndex);

		Debug.Log("gameBtId "+item.name);

		CasinoLobby.isForBlindType = 0;

		downLoadOrSetGame(info != null ? info.gameNo : -1, gameButtonIndex);
	}

	/// <summary>
	/// Index -1 shows the coming-soon toast. A visible lock blocks the game unless the game has a
	/// positive attendance-event code, and the toast then shows the level written on the lock.
	/// Otherwise the game type is stored as a byte and the scene is loaded from cache or
	/// downloaded.
	/// </summary>
	public void downLoadOrSetGame(int gameType, int gameButtonIndex)
	{
		if (gameButtonIndex == -1)
		{
			PopupManager.Instance.showToastMsg(StringPack.STRING_COMMINGSOON, 1f, 1000);
			
			return;
		}

		Transform pressedItemObj = gameBts[gameButtonIndex];

		if (pressedItemObj.Find("VipLimit").gameObject.activeSelf &&
			N_GData.instance.getAttGameEventCode(gameType) <= 0)
		{
			PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_LOW_USER_LEVEL, pressedItemObj.Find("VipLimit/vipLv").GetComponent<tk2dTextMesh>().text), 1f, 1000);
			
			return;
		}
		
		LobbyManager.Instance.bGameType = (byte)gameType;

		
		SceneManager.Instance.StartInGameSceneWithLoadFromCacheOrDownload(gameType, casinoLobby, "tempCallBack", downBgs[gameButtonIndex]);
	}

	/// <summary>
	/// Entry point by game type; an unknown type maps to index -1 and so ends in the coming-soon
	/// toast.
	/// </summary>
	public void downLoadOrSetGame(int gameType)
	{
		int gameButtonIndex = getLobbyGameIndexByGameType(gameType);

		downLoadOrSetGame(gameType, gameButtonIndex);
	}

	#endregion invite



	#region TopupFreeMethod

	/// <summary>
	/// Hides the free top-up button and restores its graphic to full white, undoing the dimming
	/// from showTopupFree.
	/// </summary>
	public void TopupFreeEventRunOut()
	{
		topupFreeButton.gameObject.SetActive(false);
		topupFreeButton.FindChild("ButtonGraphic").transform.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, 1f);
	}

	#endregion



	/// <summary>
	/// Index 2 returns before anything is changed, so only the other indices toggle newIcons. Index
	/// 1 also shows or hides image 1 in the top menu.
	/// </summary>
	public void showNewIcon(int p_index, bool p_isShow = true)
	{
		if (p_index == 2) return;

		newIcons[p_index].SetActive(p_isShow);

		//alram top icon
		if (p_index == 1 )
		{
			if (p_isShow)
			{
				AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(1);
			}
			else
			{
				AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(1);
			}

		}
		else if (p_index == 2)
		{
			if (p_isShow)
			{
				AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(3);
			}
			else
			{
				AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(3);
			}
		}
	}

	public void OnCasinoButtons(tk2dUIItem tItem)
	{
		downLoadOrSetGame(tItem);
	}

	/// <summary>
	/// Goes to blackjack (game type 12, lobby index 5) after closing the event check popup.
	/// </summary>
	public void clickBJEventBt()
	{
		isBJEventClick = true;
		
		casinoLobby.GetComponent<CasinoLobby>().closeEventGameCheckpop();

		downLoadOrSetGame(12);
	}

	/// <summary>
	/// Looks at the stored order count, then resets the monthly package globals to not bought, now
	/// and empty before asking AndroidManager to release the premium alarms and check the monthly
	/// payment.
	/// </summary>
	public void checkInAppOrder()
	{
		int isOrderBefore                         = UnityEngine.PlayerPrefs.GetInt("isOrderBefore", 0);

		if (isOrderBefore != 0)
		{
			checkShopNewIcon();
		}
		
		GlobalData.g_bMonthlyPackageBoughtUser = false;
		GlobalData.g_spanMonthlyPackageTimeOut = DateTime.Now;
		GlobalData.g_strMonthlyPackageOrderId = string.Empty;
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().SetMonthlyPaymentUserEffect(false);
		AndroidManager.Instance.realeseAllPremiumAlram();
		AndroidManager.Instance.PaymentMonthCheck();
	}
	
	/// <summary>
	/// Polls every 0.1 seconds until a USN and a login token exist; each retry starts a new
	/// coroutine and ends the current one. It then queues the /OrderCount request. The parameter
	/// callback checks both values again and returns false without them.
	/// </summary>
	private IEnumerator CallOrderCount() {
		if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) ) {
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(CallOrderCount());
			yield break;
		}

		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create()
				.SetController("/OrderCount")
				.SetParam( new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>{
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )
					{
						return false;			
					}
					el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
					return true;
				}))
				.SetCallback(new MGASClient.MGASCallback(ApiOrderCountCallback))
		);
	}

	/// <summary>
	/// Stores the pre-order seq and key when present. On "00" it sums ORDER_CNT over the list and
	/// saves the total as isOrderBefore; any other status saves -1. A failed request changes
	/// nothing.
	/// </summary>
	public void ApiOrderCountCallback(MGASClient.RESULT result, string text) {
		if (result == MGASClient.RESULT.SUCCESS)
		{
			JSONNode N = JSONNode.Parse(text);
			if (N != null)
			{
				string procStat = string.Empty;
				JSONNode JASON_PROC_STAT = N["Result"]["PROC_STAT"];

				if (JASON_PROC_STAT != null)
				{
					procStat = JASON_PROC_STAT.Value;
				}
				JSONNode JASON_PRE_ORDER_SEQ = N["Result"]["PRE_ORDER_SEQ"];
				if (JASON_PRE_ORDER_SEQ != null) {
					AndroidManager.Instance._pre_order_seq = JASON_PRE_ORDER_SEQ.Value;
				}
				JSONNode JASON_PRE_ORDER_KEY = N["Result"]["PRE_ORDER_KEY"];
				if (JASON_PRE_ORDER_KEY != null) {
					AndroidManager.Instance._pre_order_key = JASON_PRE_ORDER_KEY.Value;
				}
				Debug.Log("결과 에러코드 => " + procStat);
				if (procStat.Equals("00")) {		//결제과정 통과

					int count 									= 0;
					int cnt = 0;

					JSONNode JASON_LIST                         = N["List"];

					if (JASON_LIST != null)
					{
						cnt = JASON_LIST.Count;
					}

					for(int i=0; i<cnt; i++){
						count 									+= JASON_LIST [i]["ORDER_CNT"].AsInt;

						Debug.Log("Jason Order Count Test : " + JASON_LIST[i]["ORDER_CNT"].AsInt);
					}

					PlayerPrefs.SetInt("isOrderBefore", count);
				} else { // token error

					PlayerPrefs.SetInt("isOrderBefore", -1);

				}
			}

			checkShopNewIcon();
		}
	}

	/// <summary>
	/// Calls showNewIcon(2) only when the stored count is 0 or -1.
	/// </summary>
	public void checkShopNewIcon() {

		int isOrderBefore                         = UnityEngine.PlayerPrefs.GetInt("isOrderBefore", 0);

		if (isOrderBefore == 0 || isOrderBefore == -1)
		{
			showNewIcon(2, true);
		}
	}

	/// <summary>
	/// A shown coin hides both the play and download markers. Without a coin, a cached game shows
	/// play and one that isn't cached shows download. Indices with no game info are ignored.
	/// </summary>
	public void showCoinObj(int gameButtonIndex, bool p_isCoinShow)
	{
		GameInfo info = getGameInfoByGameButtonIndex(gameButtonIndex);

		if (info == null)
		{
			return;
		}

		bool cached = SceneManager.Instance.IsCachedScene(info.gameNo);

		if (p_isCoinShow)
		{
			btPlayAni[gameButtonIndex].SetActive(false);
			btDownAni[gameButtonIndex].SetActive(false);

		}
		else if (cached)
		{
			btPlayAni[gameButtonIndex].SetActive(true);
			btDownAni[gameButtonIndex].SetActive(false);
		}
		else
		{
			btPlayAni[gameButtonIndex].SetActive(false);
			btDownAni[gameButtonIndex].SetActive(true);
		}

		isHaveDownReward[gameButtonIndex] = p_isCoinShow;
		btCoinAni[gameButtonIndex].SetActive(p_isCoinShow);
	}

	public bool isCoinObjActive(int gameButtonIndex)
	{
		return btCoinAni[gameButtonIndex].activeSelf;
	}

	/// <summary>
	/// Static so that getIsHaveDownReward can read it without an instance; Start allocates it with
	/// allBtCnt entries.
	/// </summary>
	static public bool[] isHaveDownReward;

	public static bool getIsHaveDownReward(int gameButtonIndex)
	{
		return isHaveDownReward[gameButtonIndex];
	}

	[SerializeField]
	public bool isBJEventClick 							= false;
	
	public Transform baseUITran;
	public Transform buddyListUITran;
	
	public GameObject buddyListHideBt;
	
	/// <summary>
	/// Created on first need in showBuddyListUI; set back to null whenever it is destroyed.
	/// </summary>
	LoadingIndicator loadingIndicator					= null;
	public GameObject uiBlock;
	public GameObject nguiBlock;
	
	public Transform topupFreeButton;

	/// <summary>
	/// Blocks input while the base UI slides back to 0 over 0.3 seconds and the buddy list moves
	/// down to -180. baseUIChanged removes the block when the tween ends.
	/// </summary>
	public void showBaseUI()
	{
		uiBlock.SetActive(true);

		buddyListHideBt.SetActive(false);

		HotweenAnimation.MoveTo(baseUITran, new Vector3(0f, 0f, 0f), 0f, 0.3f, EaseType.Linear, baseUIChanged);
		HotweenAnimation.MoveTo(buddyListUITran, new Vector3(0f, -180f, -1f), 0f, 0.3f);
		AndroidManager.Instance.mgasclient.RestartLoadTextureThread();

	}

	/// <summary>
	/// Guests get the indicator with the no-friends text and a guest prompt, and no slide. Other
	/// users get their friends loaded if the count is still -1, or listed directly. The base UI
	/// then slides down while the buddy list slides in, with input blocked until
	/// buddyListUIChanged.
	/// </summary>
	public void showBuddyListUI()
	{
		if (LobbyManager.Instance.bGuest)
		{
			if (loadingIndicator == null)
			{
				loadingIndicator = LoadingIndicator.Create(buddyListUITran.Find("bg"), true, new Vector3(50f, 83.83f, -1f));
			}
			
			loadingIndicator.Text				= StringPack.STRING_NO_FACEBOOK_FRIEND;
			
			ButtonManager.Instance.GeustPeristalsis(null);
		}
		else
		{
			if (loadingIndicator == null)
			{
				loadingIndicator				= LoadingIndicator.Create(buddyListUITran.Find ("bg"), true, new Vector3(50f, 83.83f, -1f));
			}
			else
			{
				loadingIndicator.Text			= string.Empty;
			}
		
			if (LobbyManager.Instance.fbFriendsManager != null)
			{
				if (LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == -1)
				{
					LobbyManager.Instance.fbFriendsManager.LoadNextGameFriends(FB_FriendsListCallback);
				}
				else
				{
					buddyListUITran.GetComponent<N_lobbyBuddyList>().setBuddyList();

					Destroy(loadingIndicator.gameObject);
					loadingIndicator                = null;
				}
			}

			uiBlock.SetActive(true);

			HotweenAnimation.MoveTo(baseUITran, new Vector3(0f, -180f, 0f), 0f, 0.3f);
			HotweenAnimation.MoveTo(buddyListUITran, new Vector3(0f, 0f, -1f), 0f, 0.3f, EaseType.Linear, buddyListUIChanged);

			showNewIcon(0, false);
		}
	}
	
	/// <summary>
	/// Expects loadingIndicator to still exist, because showBuddyListUI creates it before
	/// requesting friends. With no friends loaded, the indicator stays and shows the no-friends
	/// text.
	/// </summary>
	private void FB_FriendsListCallback(bool isSuccessed)
	{
		Debug.Log("load friends result is " +  isSuccessed);
		if (isSuccessed && LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() > 0)
		{
			buddyListUITran.GetComponent<N_lobbyBuddyList>().setBuddyList();
			
			Destroy(loadingIndicator.gameObject);
			loadingIndicator                = null;	
		}
		else
		{
			loadingIndicator.Text			= StringPack.STRING_NO_FACEBOOK_FRIEND;
		}
	}

	//블럭용
	public void baseUIChanged()
	{
		uiBlock.SetActive(false);
	}

	public void setBaseUI()
	{
		uiBlock.SetActive(true);
	}

	public void buddyListUIChanged()
	{
		uiBlock.SetActive(false);

		buddyListHideBt.SetActive(true);
	}

	public void showStore()
	{
		AudioManager.Instance.SetSound(63);

		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().showStore();

		showNewIcon(2, false);
	}

	public void showGiftBox()
	{
		AudioManager.Instance.SetSound(63);
		
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().showGiftBox();
		
		showNewIcon(1, false);
	}

	/// <summary>
	/// A non-empty blocked text shows a message popup and stops before any sound or input block.
	/// Otherwise input is blocked until the popup calls onHideRank.
	/// </summary>
	public void showRanking()
	{
		if (!string.IsNullOrEmpty(StringPack.STRING_RANKING_BLOCKED))
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_RANKING_BLOCKED, null, 32);
			return ;
		}

		AudioManager.Instance.SetSound(63);

		setBaseUI();
		
		CPopupManager.Instance.ShowChallangePop(onHideRank, -1);
	}
	
	/// <summary>
	/// Disables the button's collider and dims its graphic to 0.4 grey so it can't be pressed
	/// again, then requests the ad event with the stored event sequence.
	/// </summary>
	public void showTopupFree()
	{
		topupFreeButton.GetComponent<BoxCollider>().enabled = false;
		topupFreeButton.FindChild("ButtonGraphic").transform.GetComponent<tk2dSprite>().color = new Color(0.4f,0.4f,0.4f, 1f);

		Debug.LogWarning("~~~2~~~~~~~~~2~~~~2~~~~~2~~~~");
		NetworkManager.SendPacketToLobby( new LMCS_ADEVENT_GET_REQ() { HWord = FPPacket_LSMC.HPD_LOBBY_SYS, LWord = FPPacket_LSMC.LMCS_ADEVENT_GET_REQ_TAG, nEventSeq = N_GData.instance.AdmobFreeEvent });
	}
	public void onShowTopUpFree()
	{
		AudioManager.Instance.SetSound(63);
		
		setBaseUI();
		
		CPopupManager.Instance.ShowTopupFreePop(onHideRank);
	}
	
	/// <summary>
	/// Stores both keys, then shows the button only when the switch key is 0; any other value hides
	/// it.
	/// </summary>
	public void ActiveTopupFreeButton(int p_switchKey, int p_EventKey)
	{
		N_GData.instance.AdmobFreeEvent = p_EventKey;
		N_GData.instance.AdmobEventActive = p_switchKey;
		
		if(p_switchKey == 0)
		{
			topupFreeButton.gameObject.SetActive(true);
		}
		else
		{
			topupFreeButton.gameObject.SetActive(false);
		}
	}


		/// <summary>
		/// Popup-close callback that removes the input block set by setBaseUI.
		/// </summary>
		void onHideRank(CPopupBase me)
		{
			baseUIChanged();
		}

	public Transform[] getGameBts()
	{
		return gameBts;
	}

	public tk2dRadialSprite[] getDownBgs()
	{
		return downBgs;
	}

	#endregion public method
	
	/// <summary>
	/// Parallel arrays indexed by lobby button index and sized allBtCnt in Start.
	/// </summary>
	Transform[] gameBts;
	GameObject[] btPlayAni;
	GameObject[] btCoinAni;
	GameObject[] btDownAni;
	GameObject[] btUpdateAni;

	tk2dRadialSprite[] downBgs;

	/// <summary>
	/// Found lazily while the lobby tutorial is active.
	/// </summary>
	TutorialManager tutoManager							= null;
	
	/// <summary>
	/// Once set, sendLobbyPopCheckReq no longer sends and goes to the lucky chip box check instead.
	/// </summary>
	public bool isLoginPopChkReqSended					= false;
	
	public Transform beginnerAttendanceBt;
	
	public void onSlotScrollRelease()
	{
		if (TutorialManager.lobbyTutorialActived)
		{
			if (tutoManager == null)
			{
				tutoManager = FindObjectOfType<TutorialManager>();
			}

			tutoManager.onScrollRelease(slotListContent.localPosition.x);
		}
	}
	
	/// <summary>
	/// The first call from a fresh login sends the popup-check packet with the friend count and the
	/// two event ids. Returning from the casino lobby only marks it as sent. Calls after that run
	/// ShowLuckyChipBoxSelection.
	/// </summary>
	public void sendLobbyPopCheckReq()
	{
		if (isLoginPopChkReqSended)
		{
			ShowLuckyChipBoxSelection();
			return;
		}

		if (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.CasinoLobby)
		{
			isLoginPopChkReqSended =true;
			return;
		}

		isLoginPopChkReqSended = true;
		Debug.Log("LMCS_LOGIN_POPUP_CHK_REQ send ");
		NetworkManager.SendPacketToLobby( new LMCS_LOGIN_POPUP_CHK_REQ() { HWord = FPPacket_LSMC.HPD_MOBILE, LWord = FPPacket_LSMC.LMCS_LOGIN_POPUP_CHK_REQ_TAG, nBuddyCount = N_GData.instance.facebookFriendsCount, nEventSeq = (int)casinoLobby.GetComponent<CasinoLobby>().getLaunchGameEvtId(), nEventSeq2 = (int)casinoLobby.GetComponent<CasinoLobby>().getSecEventGameEvtId() });
	}

	/// <summary>
	/// Sends the same popup-check packet with none of the guards above.
	/// </summary>
	public void sendLobbyPopCheckReq2()
	{
		isLoginPopChkReqSended = true;
		Debug.Log("LMCS_LOGIN_POPUP_CHK_REQ send ");
		NetworkManager.SendPacketToLobby( new LMCS_LOGIN_POPUP_CHK_REQ() { HWord = FPPacket_LSMC.HPD_MOBILE, LWord = FPPacket_LSMC.LMCS_LOGIN_POPUP_CHK_REQ_TAG, nBuddyCount = N_GData.instance.facebookFriendsCount, nEventSeq = (int)casinoLobby.GetComponent<CasinoLobby>().getLaunchGameEvtId(), nEventSeq2 = (int)casinoLobby.GetComponent<CasinoLobby>().getSecEventGameEvtId() });
	}

	//팝보기 확인
	public GameObject luckyChipBoxSelection;
	/// <summary>
	/// Guards against overlapping checks. Only ApiLuckyChipBoxCheckCallback clears it, and only
	/// when no box was shown and popupChkPck.bResult is not 0.
	/// </summary>
	public bool isCheckingChipBoxSelection;
	public bool isVisibleLuckyChipBoxConditional;	//조건적 럭키칩팩 노출 여부
	
	/// <summary>
	/// Does nothing while AndroidManager is waiting on its lucky popup or a check is already
	/// running. Otherwise it queues the LuckyChipBoxCheck request with the USN and login token as
	/// URI parameters.
	/// </summary>
	public void ShowLuckyChipBoxSelection()
	{
		if (AndroidManager.Instance.isWaitingLuckyWaitingPop() == true)
		{
			return;
		}
		
		if (isCheckingChipBoxSelection)
		{
			Debug.Log("ShowLuckyChipBoxSelection checking!!!!!!!!!!!!!!!!!");
			return;
		}

		isCheckingChipBoxSelection = true;		
		Debug.Log("ShowLuckyChipBoxSelection check start!!!!!!!!!!!!!!!!!");
		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create()
				.SetController("Payment/LuckyChipBoxCheck")
				.SetParam( new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )
				{
					return false;			
				}
				el.AddURiParam(GlobalData.g_iUSN)
					.AddURiParam(GlobalData.g_strLoginToken);
				return true;
				}))
				.SetCallback(new MGASClient.MGASCallback(ApiLuckyChipBoxCheckCallback))
		);
	}

	/// <summary>
	/// ORDER_STATUS 0 opens the selection with the three chip amounts and the order id. A PAYCOUNT
	/// of 0, or a status of "22", marks the conditional box as eligible.
	/// initVisibleLuckyChipBoxConditional then applies its time limit.
	/// </summary>
	public void ApiLuckyChipBoxCheckCallback(MGASClient.RESULT result, string text)
	{
		bool isvVisibleLuckyChipBox = false;				// 이번에 럭키칩팩이 보이는지
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log("ApiLuckyChipBoxCheckCallback :: ResponseApi => " + text);
			JSONNode N = JSONNode.Parse(text);
			if (N != null)
			{
				string procStat = string.Empty;
				JSONNode JASON_PROC_STAT = N["Result"]["PROC_STAT"];
				if (JASON_PROC_STAT != null)
				{
					procStat = JASON_PROC_STAT.Value;
				}
				Debug.Log("ApiLuckyChipBoxCheckCallback :: Result Code => " + procStat);
				if(procStat.Equals("00"))
				{
					if(N["List"] != null)
					{
						
						//0:미구매   1:구매했지만 아직 안받음    2:구매+받음
						if(N["List"]["ORDER_STATUS"].AsInt==0)
						{

							// Multiplies the tutorial camera's depth by 100, so repeated calls
							// compound: a depth of 1 becomes 100, then 10000.
							GameObject.Find("tutorialCamera").GetComponent<tk2dCamera>().GetComponent<Camera>().depth *= 100;
							isvVisibleLuckyChipBox = true;
							
							luckyChipBoxSelection.SetActive(true);
							
							long[] chipArr = new long[3];
							chipArr[0] = N["List"]["CHIP1"].AsLong;
							chipArr[1] = N["List"]["CHIP2"].AsLong;
							chipArr[2] = N["List"]["CHIP3"].AsLong;
							
							luckyChipBoxSelection.GetComponent<LuckyChipBoxSelection>().Set(0, chipArr, N["List"]["ORDER_ID"].Value);
						}
						
						if (N["List"]["PAYCOUNT"] != null)	//구매횟수 확인
						{
							if(N["List"]["PAYCOUNT"].AsInt == 0)
							{
								isVisibleLuckyChipBoxConditional = true;
							}
						}
					}
				}
				else if("22".Equals(procStat))
				{
					isVisibleLuckyChipBoxConditional = true;
				}
			}
		}
		else	//통신장애
		{
			//띄우지말자
		}
		
		initVisibleLuckyChipBoxConditional();
		
		// Only when no box was shown and bResult is not 0 does the check end here and hand over to
		// CasinoLobby's daily flow.
		if(!isvVisibleLuckyChipBox	//럭키칩팩 안떳 &&	
			&& casinoLobby.GetComponent<CasinoLobby>().popupChkPck.bResult != 0)	// 모자라면 괘니 띄우지 말자
		{
			isCheckingChipBoxSelection = false;
			casinoLobby.SendMessage("checkFacebookShareRewardKeyAndCallDaily");
		}
	}
	
	/// <summary>
	/// Opens the selection in mode 0 with the given amounts and order id, raising the tutorial
	/// camera the same way.
	/// </summary>
	public void showLuckyChipSelectByPck(long[] monies, string p_orderId)
	{
		GameObject.Find("tutorialCamera").GetComponent<tk2dCamera>().GetComponent<Camera>().depth *= 100;
		

		
		luckyChipBoxSelection.SetActive(true);

		luckyChipBoxSelection.GetComponent<LuckyChipBoxSelection>().Set(0, monies, p_orderId);
	}
	
	/// <summary>
	/// Applies only while the flag is set and a last-show time is stored for this USN. A last show
	/// 2880 minutes (two days) ago or more leaves the flag as it is. A more recent one keeps the
	/// flag only if that show came before the current month's day 1 at 00:00 UTC plus 8 hours.
	/// </summary>
	public void initVisibleLuckyChipBoxConditional()
	{
		if(isVisibleLuckyChipBoxConditional)
		{
			//마지막에 띄운 시간 불러와서, 지금이랑 비교하기
			if(PlayerPrefs.HasKey("LuckyChipBoxLastShow" + GlobalData.g_iUSN))
			{
				// The stored string holds DateTime ticks; the DateTime built from them has no
				// kind, so ToUniversalTime below treats it as local time.
				Int64 longTime = Convert.ToInt64(PlayerPrefs.GetString("LuckyChipBoxLastShow" + GlobalData.g_iUSN));
				Int64 curLongTime = DateTime.Now.Ticks;

				//분으로 바꾼다
				if ( ((curLongTime - longTime) / TimeSpan.TicksPerMinute) < 2880)
				{
					DateTime my = DateTime.UtcNow;
					// Rolls back to day 1 at midnight UTC, then adds 8 hours. Example: the 15th at
					// 10:30 UTC gives the 1st at 08:00.
					my = my.AddDays(-my.Day +1).AddHours(-my.Hour).AddMinutes(-my.Minute).AddSeconds(-my.Second).AddMilliseconds(-my.Millisecond).AddHours(8);
					DateTime lastShowDate = (new DateTime(longTime)).ToUniversalTime().AddHours(8);

					if (lastShowDate < my)
					{
						isVisibleLuckyChipBoxConditional = true;
					}
					else
					{
						isVisibleLuckyChipBoxConditional = false;
					}
				}
			}
		}
	}
	
	//별생각없이 들어와서 사면 바로 사라지는 럭키칩팩 처리를 위함.
	public void showLuckyChipBox(long[] p_monies)
	{
		// Opens the selection in mode 1 with the given amounts and no order id.
		GameObject.Find("tutorialCamera").GetComponent<tk2dCamera>().GetComponent<Camera>().depth *= 100;
		
		luckyChipBoxSelection.SetActive(true);
		
		long[] chipArr = p_monies;
		
		luckyChipBoxSelection.GetComponent<LuckyChipBoxSelection>().Set(1, chipArr, string.Empty) ;
	}

	#region tournamentRegion

	public SkeletonAnimation tournamentBtAni;
	bool isNowTournaActive = false;


	public void onClickTournament()
	{
		AudioManager.Instance.SetSound(63);

		CPopupManager.Instance.showTournamentListPop();
	}

	/// <summary>
	/// Changes the animation only when the state flips: "on" loops and "off" plays once.
	/// </summary>
	public void setTournamentAni(bool p_isActive)
	{
		if(isNowTournaActive == p_isActive) return;

		isNowTournaActive = p_isActive;

		if(p_isActive)
		{
			tournamentBtAni.state.SetAnimation(0, "on", true);
		}
		else
		{
			tournamentBtAni.state.SetAnimation(0, "off", false);
		}
	}

	/// <summary>
	/// Starts in "off", which matches isNowTournaActive's initial false, then polls the tournament
	/// list once a second for as long as the component runs.
	/// </summary>
	IEnumerator checkTournamentActive()
	{
		tournamentBtAni.state.SetAnimation(0, "off", false);

		while(true)
		{
			yield return new WaitForSeconds(1.0f);
		

			setTournamentAni(N_TournamentListPop.isTournaActived());
		}
	}
	#endregion tournamentRegion

}
