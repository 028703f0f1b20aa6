/*
 * Weekly challenge ranking popup with two ranking kinds, BigWin and ChipsWin, over four games.
 * OnToggle reads the toggles and either reuses cached lists or queues a server request;
 * ApiWeeklyEarnChipRankInfoCallback parses the JSON into lMyRank and the per-game lists, and
 * ShowList picks the list for the current toggles, sorts it, sends the player's own rank to
 * goMyRank and fills rankPanel. While a load is in flight, isShowing disables the toggles, and
 * each finishing path clears it. FixedUpdate counts down to the ranking reset, and OnDisable
 * empties every cache so the next opening loads again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class BigWinChallenge : MonoBehaviour {
	public enum eRankType
	{
		BigWin			= 0,
		ChipsWin		= 1
	}

	protected Transform				myTrans;
	public GameObject				goMyRank;
	public UIToggle[]				tgl_Rank;
	public UIToggle[]				tgl_Game;
	public UILabel[]				lbl_Endsin;
	public UIDraggablePanel2		rankPanel;

	protected bool					bTimer		= false;
	protected float					fSpawnTime	= 0.0f;
	public GameObject				goRankingReward;
	protected eGameSelect 			_GameSelect = eGameSelect.Baccarat;

	/// <summary>
	/// Player's own rank entries across both kinds and all games, appended by the callbacks and
	/// searched by rank kind plus API game code (1 Holdem, 2 Baccarat, 3 Slots, 4 Sicbo).
	/// </summary>
	protected List<MyRank>			lMyRank			= new List<MyRank>();
	List<BigWinRank>				lBaccaratRank	= new List<BigWinRank>();
	List<BigWinRank>				lHoldemRank		= new List<BigWinRank>();
	List<BigWinRank>				lSicboRank		= new List<BigWinRank>();
	List<BigWinRank>				lSlotsRank		= new List<BigWinRank>();

	/// <summary>
	/// Lists ending in C hold ChipsWin rankings; the ones above hold BigWin rankings.
	/// </summary>
	List<BigWinRank>				lBaccaratRankC	= new List<BigWinRank>();
	List<BigWinRank>				lHoldemRankC	= new List<BigWinRank>();
	List<BigWinRank>				lSicboRankC		= new List<BigWinRank>();
	List<BigWinRank>				lSlotsRankC		= new List<BigWinRank>();

	List<RankReward>				lReward			= new List<RankReward>();

	/// <summary>
	/// Both start at construction time, so the countdown shows zeros until a response sets them.
	/// </summary>
	DateTime						resetTimeBigWin = DateTime.Now;
	DateTime						resetTimeChipsWin = DateTime.Now;
    /// <summary>
    /// Row is the API game code minus one (Holdem 0, Baccarat 1, Slots 2, Sicbo 3) and column is
    /// grade minus one; setTopRewardsValues writes columns 0 to 3.
    /// </summary>
    long[,]							topRewardValues = new long[4,6];
	/// <summary>
	/// Grade names for grades 1 to 4, shared by all games; ShowList matches the player's grade
	/// against them.
	/// </summary>
	string[]						grand_grade_names = new string[4];

	eGameSelect reqGameType = eGameSelect.Baccarat;
	bool isBigwinChallenge = true;

	private bool _isShowing;

	void Awake()
	{
		myTrans = transform;
	}

	/// <summary>
	/// Clearing everything here means reopening the popup always triggers a fresh request, since
	/// OnToggle only skips loading when caches hold data.
	/// </summary>
	void OnDisable()
	{
		lMyRank.Clear ();
		lBaccaratRank.Clear ();
		lBaccaratRankC.Clear ();
		lHoldemRank.Clear ();
		lHoldemRankC.Clear ();
		lSicboRank.Clear ();
		lSicboRankC.Clear ();
		lSlotsRank.Clear ();
		lSlotsRankC.Clear ();
		lReward.Clear ();
		rankPanel.RemoveAll ();
	}

	public void OnClosePopup()
	{
		// Tells the lobby its base UI changed before hiding; deactivation then runs OnDisable and
		// drops the cached rankings.
		N_LobbyManager uiManager = FindObjectOfType<N_LobbyManager>();
		uiManager.baseUIChanged();
		myTrans.gameObject.SetActive(false);
	}

	/// <summary>
	/// Handles the lowercase-key response form: on proc_stat other than "00" it shows the not-ready
	/// message and unlocks the toggles; otherwise it sets the reset time, appends MY_RANK entries,
	/// stores grand rewards and grand rankings as BigWin, then shows the list.
	/// </summary>
	private void CBApiChallange( string item )
	{
		// A response arriving after the popup closed only unlocks the toggles.
		if (!gameObject.activeSelf) {
			isShowing = false;
			return;
		}
       	JSONNode ZodiacNode = JSON.Parse( item );
		if(ZodiacNode["proc_stat"].Value != "00")
		{
			transform.Find ("ContentsBG/Message").gameObject.GetComponent<N_SysFontText> ().Text = StringPack.STRING_CHALLENGE_NOT_READY;
            transform.Find("ContentsBG/Message").gameObject.SetActive(true);
			isShowing = false;
			return;
		}
		transform.Find ("ContentsBG/Message").gameObject.SetActive(false);

		Debug.Log ("Dana Big Win Challenge Test : " + ZodiacNode.ToString());

		if(isBigwinChallenge == true)
		{
			resetTimeBigWin = DateTime.Now.AddSeconds(ZodiacNode["rank_reset"].AsDouble);
		}
		else
		{
			resetTimeChipsWin = DateTime.Now.AddSeconds(ZodiacNode["rank_reset"].AsDouble);
		}

		bTimer = true;
		Debug.Log ("node[MY_RANK] " + ZodiacNode["MY_RANK"].ToString ());
        for( int i = 0; i < ZodiacNode["MY_RANK"].Count; i++)
		{
			MyRank _MyRank 				= new MyRank();
			_MyRank.iUsn 				= ZodiacNode["MY_RANK"][i]["usn"].AsInt;
			_MyRank.sRankType 			= ZodiacNode["MY_RANK"][i]["rank_type"].Value;
			_MyRank.iGameType 			= int.Parse(ZodiacNode["MY_RANK"][i]["game_type"].Value);
			_MyRank.lRankValue 			= long.Parse(ZodiacNode["MY_RANK"][i]["rank_value"].Value);
			_MyRank.sRankGrade 			= ZodiacNode["MY_RANK"][i]["rank_grade"].Value;
			// The last grade match in lReward wins; with no match lReward stays 0.
			foreach(RankReward _reward in lReward)
			{
				if(_reward.sGrade == ZodiacNode["MY_RANK"][i]["rank_grade"].Value)
				{
					_MyRank.lReward = _reward.lReward;
				}
			}
			Debug.Log("Dana Big Win Challenge My Rank Reward Test : " + _MyRank.lReward);
			if(isBigwinChallenge == true)
			{
				_MyRank.eRankType			= eRankType.BigWin;
			}
			else 
			{
				_MyRank.eRankType			= eRankType.ChipsWin;
			}
			switch(ZodiacNode["MY_RANK"][i]["game_type"].Value)
			{
			case "1":
				_MyRank.eGameType 		= eGameSelect.Holdem;
				break;
			case "2":
				_MyRank.eGameType 		= eGameSelect.Baccarat;
				break;
			case "3":
				_MyRank.eGameType 		= eGameSelect.Slots;
				break;
			case "4":
				_MyRank.eGameType 		= eGameSelect.Sicbo;
				break;
			}
			lMyRank.Add (_MyRank);
		}

		setTopRewardsValues (ZodiacNode);

		// Grand rankings are always stored as BigWin, whatever kind is selected.
		if(ZodiacNode["GRAND_RANK_LIST"].Count>0)
		{
			GetRankList(ZodiacNode["GRAND_RANK_LIST"],eRankType.BigWin);
		}

		ShowList();
	}

	void onDragFinished()
	{
		Debug.Log("onDragFinished : " + lBaccaratRank.Count);

		// Only checks the Baccarat big-win list; the constrain offset of the panel bounds tells
		// whether the drag ended beyond the top (positive y) or the bottom (negative y).
		if(lBaccaratRank.Count < 100)
		{
			var panel 		= rankPanel.transform.gameObject.GetComponent<UIPanel>();
			var constraint 	= panel.CalculateConstrainOffset(rankPanel.bounds.min, rankPanel.bounds.max);

			Debug.Log("constraint.y = " + constraint.y);

			if(constraint.y > 0.0f)
			{
			
			}
			else if(constraint.y < 0.0f)
			{
				Debug.Log("reached to bottom, ...");
			}

		}
	}

	/// <summary>
	/// Each GRAND_RANK_REWARD entry sets one cell: game_type "4" and grade "2" write
	/// topRewardValues[3,1]. Grades outside "1" to "4" are skipped, and Convert.ToInt32 throws on a
	/// non-numeric game_type.
	/// </summary>
	void setTopRewardsValues(JSONNode node)
	{
		JSONNode _React_TopRankReward = node["GRAND_RANK_REWARD"];
		for( int i = 0; i < _React_TopRankReward.Count; i++)
		{
            int tGameType = Convert.ToInt32(_React_TopRankReward[i]["game_type"].Value) - 1;
			Debug.Log("tGameType  " + tGameType);
			switch(_React_TopRankReward[i]["grade"].Value)
			{
			case "1":
				grand_grade_names[0] = _React_TopRankReward[i]["grade_name"].Value;
				topRewardValues[tGameType,0] = Convert.ToInt64(_React_TopRankReward[i]["reward_chip"].Value);
				break;
			case "2":
				grand_grade_names[1] = _React_TopRankReward[i]["grade_name"].Value;
				topRewardValues[tGameType,1] = Convert.ToInt64(_React_TopRankReward[i]["reward_chip"].Value);
				break;
			case "3":
				grand_grade_names[2] = _React_TopRankReward[i]["grade_name"].Value;
				topRewardValues[tGameType,2] = Convert.ToInt64(_React_TopRankReward[i]["reward_chip"].Value);
				break;
			case "4":
				grand_grade_names[3] = _React_TopRankReward[i]["grade_name"].Value;
				topRewardValues[tGameType,3] = Convert.ToInt64(_React_TopRankReward[i]["reward_chip"].Value);
				break;
			}
		}
		Debug.Log("setTopRewardsValues +++++++++++++++++++++++++++++++++++  topRewardValues " + topRewardValues[0,0]);
	}

	/// <summary>
	/// Parses each entry into a BigWinRank and files it by GAME_TYPE and _Type; unknown game codes
	/// are dropped. Empty RANK_VALUE or REWARD_CHIP leave 0, but int.Parse on RANK or PERCENT_RANK
	/// throws if they are empty.
	/// </summary>
	void GetRankList(JSONNode node ,eRankType _Type)
	{
		Debug.Log(" GetRankList " + node.ToString());
		for( int i = 0; i < node.Count; i++)
		{
			BigWinRank _BigWin 		= new BigWinRank();
			_BigWin.usn 			= node[i]["USN"].AsInt;
			_BigWin.iRank			= int.Parse(node[i]["RANK"].Value);
			_BigWin.sAvatar 		= node[i]["AVATAR_URL"].Value;
			_BigWin.iRankPercent	= int.Parse(node[i]["PERCENT_RANK"].Value);
			_BigWin.sLevel 			= node[i]["USER_LEVEL"].Value;
			_BigWin.sNick 			= node[i]["SCREEN_NAME"].Value;
			if(node[i]["RANK_VALUE"].Value != string.Empty)
			{
				_BigWin.lBigwin 		= long.Parse(node[i]["RANK_VALUE"].Value);
			}

			if(node[i]["REWARD_CHIP"].Value != string.Empty)
			{
				_BigWin.lReward 		= long.Parse(node[i]["REWARD_CHIP"].Value);
			}
			switch(node[i]["GAME_TYPE"].Value)
			{
			case "1":
				if(_Type == eRankType.BigWin)
				{
					lHoldemRank.Add(_BigWin);
				}
				else
				{
					lHoldemRankC.Add(_BigWin);
				}
				break;
			case "2":
				if(_Type == eRankType.BigWin)
				{
					lBaccaratRank.Add(_BigWin);
				}
				else
				{
					lBaccaratRankC.Add(_BigWin);
				}
				break;
			case "3":
				if(_Type == eRankType.BigWin)
				{
					lSlotsRank.Add(_BigWin);
				}
				else
				{
					lSlotsRankC.Add(_BigWin);
				}
				break;
			case "4":
				if(_Type == eRankType.BigWin)
				{
					lSicboRank.Add(_BigWin);
				}
				else
				{
					lSicboRankC.Add(_BigWin);
				}
				break;
			}
		}
	}

	void GetRewardList(JSONNode node)
	{
	}

	/// <summary>
	/// Picks rank kind from tgl_Rank[0] and game from tgl_Game (0 Baccarat, 1 Holdem, 3 Slots,
	/// otherwise Sicbo), mirroring the mapping in OnToggle.
	/// </summary>
	public void ShowList()
	{
		eRankType	_SelectType;
		eGameSelect _SelectGame	= eGameSelect.Baccarat;
		if(tgl_Rank[0].value == true)
		{
			_SelectType = eRankType.BigWin;
			goMyRank.transform.Find("Img_Win").GetComponent<UISprite>().spriteName = "popup_challenge_bar_beggistWin";
		}
		else
		{
			_SelectType = eRankType.ChipsWin;
			goMyRank.transform.Find("Img_Win").GetComponent<UISprite>().spriteName = "popup_challenge_bar_chipswin";
		}
		if(tgl_Game[0].value == true)
		{
			_SelectGame = eGameSelect.Baccarat;
		}
		else if(tgl_Game[1].value == true)
		{
			_SelectGame = eGameSelect.Holdem;
		}
		else if(tgl_Game[3].value == true)
		{
			_SelectGame = eGameSelect.Slots;
		}
		else
		{
			_SelectGame = eGameSelect.Sicbo;
		}

		Debug.Log("Dana Callenge Rank Test ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ : " + _SelectType + ", game Type : " +_SelectGame);

		// Assigned a cached list by reference, so the Sort below reorders the cache itself.
		List<BigWinRank> lCommonList = new List<BigWinRank>();

		switch (_SelectGame)
		{
		case eGameSelect.Baccarat:
			if(_SelectType == eRankType.BigWin)
			{
				lCommonList = lBaccaratRank;
			}
			else
			{
				lCommonList = lBaccaratRankC;
			}
			break;
		case eGameSelect.Holdem:
			if(_SelectType == eRankType.BigWin)
			{
				lCommonList = lHoldemRank;
			}
			else
			{
				lCommonList = lHoldemRankC;
			}
			break;
		case eGameSelect.Slots:
			if(_SelectType == eRankType.BigWin)
			{
				lCommonList = lSlotsRank;
			}
			else
			{
				lCommonList = lSlotsRankC;
			}
			break;
		case eGameSelect.Sicbo:
			if(_SelectType == eRankType.BigWin)
			{
				lCommonList = lSicboRank;
			}
			else
			{
				lCommonList = lSicboRankC;
			}
			break;
		}

		// Ascending by iRank, so rank 1 is the first row.
		lCommonList.Sort(rank_list_Sort);

		// Converts to the API code stored in MyRank.iGameType: Sicbo gives 3 + 1 = 4.
		int iGameType = getApiGameType( _SelectGame ) + 1;

		bool bOk = false;
		foreach(MyRank _MyRank in lMyRank)
		{
			Debug.Log("######## myrank " + _MyRank.iGameType + "  select " + _SelectGame);
			if(_MyRank.eRankType == _SelectType && _MyRank.iGameType == iGameType)
			{
				// For Holdem with a grade equal to grand_grade_names[2], the reward becomes
				// topRewardValues[0,2].
				for(int i = 0; i < grand_grade_names.Length; i++)
				{
					Debug.Log ("_MyRank.sRankGrade " + _MyRank.sRankGrade + " grand_grade_names[i] " +grand_grade_names[i]);
					if(grand_grade_names[i] == _MyRank.sRankGrade)
						_MyRank.lReward = topRewardValues[getApiGameType(_SelectGame),i];
				}
				bOk = true;
				goMyRank.SendMessage ("SetMyRank", _MyRank);
				break;
			}
		}
		// With no own entry, a placeholder "NO RANK" row for the logged-in user with value 0 is
		// shown.
		if(!bOk)
		{
			MyRank _MyRank	= new MyRank();
			_MyRank.eRankType					= _SelectType;
			_MyRank.iGameType					= iGameType;
			_MyRank.sRankGrade					= "NO RANK";
			_MyRank.iUsn						= GlobalData.g_iUSN;
			_MyRank.lRankValue					= 0;
			goMyRank.SendMessage ("SetMyRank", _MyRank);
		}

		rankPanel.RemoveAll();
		// Row sprite follows isBigwinChallenge, while the header sprite above follows tgl_Rank[0].
		string bigwinSprite = "popup_challenge_bar_chipswin";
		if(isBigwinChallenge == true)
		{
			bigwinSprite = "popup_challenge_bar_beggistWin";
		}
		// The panel calls this per visible row with its index into the captured list.
		rankPanel.Init(lCommonList.Count, (UIListItem item, int index) => {
			item.Target.SendMessage("SetRankList", lCommonList[index]);
			item.Target.SendMessage("SetBigWinOrChipsWin", bigwinSprite);
		});
		if(lCommonList.Count == 0)
		{
			transform.Find ("ContentsBG/Message").gameObject.GetComponent<N_SysFontText> ().Text = StringPack.STRING_CHALLENGE_NOT_READY;
            transform.Find("ContentsBG/Message").gameObject.SetActive(true);
		}
		// Every successful path ends here, re-enabling the toggles.
		isShowing = false;
	}

	/// <summary>
	/// On failure whatever is cached is shown, which also unlocks the toggles.
	/// </summary>
	private void FailCBApiChallange() 
	{
		ShowList ();
	}

	/// <summary>
	/// Fills rankPanel from the big-win list chosen by _GameSelect; Sicbo matches no case, leaving
	/// an empty list.
	/// </summary>
	private void SetRankList(eGameSelect select)
	{
		List<BigWinRank> lRank = new List<BigWinRank>();

		switch (_GameSelect)
		{
		case eGameSelect.Baccarat:
			lRank = lBaccaratRank;
			break;
		case eGameSelect.Holdem:
			lRank = lHoldemRank;
			break;
		case eGameSelect.Slots:
			lRank = lSlotsRank;
			break;
		}

		string bigwinSprite = "popup_challenge_bar_chipswin";
		if(isBigwinChallenge == true)
		{
			bigwinSprite = "popup_challenge_bar_beggistWin";
		}
		rankPanel.Init(lRank.Count, (UIListItem item, int index) => {
			item.Target.SendMessage("SetRankList", lRank[index]);
			item.Target.SendMessage("SetBigWinOrChipsWin", bigwinSprite);
		});
	}

	/// <summary>
	/// Maps the enum to a zero-based index equal to the API code minus one: Holdem 0, Baccarat 1,
	/// Slots 2, Sicbo 3; anything else gives 0.
	/// </summary>
	int getApiGameType(eGameSelect p_gameSelect) {
		int iGameType = 0;
		Debug.Log ("eGameSelect.Baccarat " + (int)eGameSelect.Baccarat);
		if( p_gameSelect == eGameSelect.Baccarat)
			iGameType = 1;
		else if( p_gameSelect == eGameSelect.Holdem )
			iGameType = 0;
		else if( p_gameSelect == eGameSelect.Slots)
			iGameType = 2;
		else if( p_gameSelect == eGameSelect.Sicbo)
			iGameType = 3;
		
		return iGameType;
	}

	/// <summary>
	/// Comparison for List.Sort ordering by iRank ascending; any CompareTo result other than -1, 0
	/// or 1 falls through to 0.
	/// </summary>
	int rank_list_Sort(BigWinRank _table1, BigWinRank _table2)
	{
		switch ( _table1.iRank.CompareTo(_table2.iRank))
		{
		case -1:	return -1;
		case 0:		return 0;
		case 1:		return 1;
		}		
		return 0;
	}

	/// <summary>
	/// Countdown for the selected kind's reset time. Labels are refreshed once at least one second
	/// of steps has accumulated; inside FixedUpdate Time.deltaTime is the fixed step.
	/// </summary>
	void FixedUpdate()
	{
		bTimer = true;
		DateTime now = DateTime.Now;
		DateTime resetTime = isBigwinChallenge == true? resetTimeBigWin : resetTimeChipsWin;
		if (now >= resetTime) {
			bTimer = false;
			lbl_Endsin [0].text = "0";
			lbl_Endsin [1].text = "0";
			lbl_Endsin [2].text = "0";
		}
		else if (bTimer == true) {
			if (fSpawnTime >= 1.0f) {
				TimeSpan resetSpan = resetTime - now;
				// TotalHours is not capped at 24: 90061 seconds left shows 25, 1, 1.
				lbl_Endsin [0].text = ((int)resetSpan.TotalHours).ToString();
				lbl_Endsin [1].text = resetSpan.Minutes.ToString();
				lbl_Endsin [2].text = resetSpan.Seconds.ToString();
				fSpawnTime = 0.0f;
			} else {
				fSpawnTime += Time.deltaTime;
			}
		}
	}
	
	public void showNotReadyPop()
	{
		PopupManager.Instance.CreatePopup_Ok (StringPack.STRING_CHALLENGE_NOT_READY, null, false);
	}

	public void showRankingReward()
	{
		goRankingReward.SetActive (true);
	}

	/// <summary>
	/// Keeps a single selection per group: if both rank toggles are on only the first stays, and if
	/// all four game toggles are on only Baccarat stays.
	/// </summary>
	void Start()
	{
		if (tgl_Rank [0].value == true && tgl_Rank [1].value == true) {
			tgl_Rank [1].value = false;
		}
		if (tgl_Game [0].value == true && tgl_Game [1].value == true &&
		    tgl_Game [2].value == true && tgl_Game [3].value == true) {
			tgl_Game [1].value = false;
			tgl_Game [2].value = false;
			tgl_Game [3].value = false;
		}
	}

	public void OnStart()
	{
		OnToggle ();
	}

	/// <summary>
	/// Setting true disables both rank toggles and all four game toggles so no second load can
	/// start; setting false re-enables them.
	/// </summary>
	private bool isShowing {
		get {
			return _isShowing;
		}
		set {
			tgl_Rank[0].enabled = !value;
			tgl_Rank[1].enabled = !value;
			tgl_Game[0].enabled = !value;
			tgl_Game[1].enabled = !value;
			tgl_Game[2].enabled = !value;
			tgl_Game[3].enabled = !value;
			_isShowing = value;
		}
	}

	public void OnToggle()
	{
		// In a toggle group both the toggle switched off and the one switched on call this; only
		// the one switched on proceeds.
		if (UIToggle.current != null && !UIToggle.current.value) {
			return;
		}

		if (isShowing) {
			Debug.Log(string.Format("showing ... OnToggle : {0} / {1} / {2} / {3}", tgl_Game[0].value, tgl_Game[1].value, tgl_Game[2].value, tgl_Game[3].value));
			return;
		}

		isShowing = true;

		// With nothing selected there is nothing to load.
		if (tgl_Rank [0].value == false && tgl_Rank [1].value == false &&
		   tgl_Game[0].value == false && tgl_Game[1].value == false &&
		   tgl_Game[2].value == false && tgl_Game[3].value == false) {
			isShowing = false;
			return;
		}

        transform.Find("ContentsBG/Message").gameObject.SetActive(false);

		bool bigwin = tgl_Rank[0].value;
		isBigwinChallenge = bigwin;

		// GameType is the API code for the selected game, default Baccarat (2).
		int GameType = 2;
		reqGameType = eGameSelect.Baccarat;
		if (tgl_Game [1].value == true)
		{
			GameType = 1;
			reqGameType = eGameSelect.Holdem;
		}
		else if (tgl_Game [2].value == true)
		{
			GameType = 4;
			reqGameType = eGameSelect.Sicbo;
		}
		else if (tgl_Game [3].value == true)
		{
			GameType = 3;
			reqGameType = eGameSelect.Slots;
		}
		Debug.Log(string.Format("OnToggle : {0} / {1} / {2} / {3}", tgl_Game[0].value, tgl_Game[1].value, tgl_Game[2].value, tgl_Game[3].value));

		if(bigwin == true)
		{	//BigWin
			for(int i = 0; i < lMyRank.Count; i++)
			{
				if(lMyRank[i].eRankType == eRankType.BigWin && lMyRank[i].iGameType == GameType)
				{
					Debug.Log("already loaded ... ");
					ShowList();
					return;
				}
			}
			// BigWin data arrives for all games in one /WeeklyInfo response, so any non-empty
			// BigWin list means it is already loaded.
			if(lBaccaratRank.Count + lHoldemRank.Count + lSicboRank.Count + lSlotsRank.Count == 0)
			{
				AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
				        .SetController("/WeeklyInfo")
				        .SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
					            // Returns false without adding URI params when there is no user id
					            // or login token.
					            if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) == true) 
					                return false;

					            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
					            return true;
				            }))
				        .SetCallback(ApiWeeklyEarnChipRankInfoCallback)
				        .SetLoadingIndicator(transform.Find("ContentsBG"), false, new Vector3(0, -40, 0)));
			}
			else
			{
				Debug.Log("Big Win already loaded ... ");
				ShowList();
				return;
			}
		}
		else
		{
			// ChipsWin
			for(int i = 0; i < lMyRank.Count; i++)
			{
				if(lMyRank[i].eRankType == eRankType.ChipsWin && lMyRank[i].iGameType == GameType)
				{
					Debug.Log("already loaded ... ");
					ShowList();
					return;
				}
			}
			// ChipsWin data is requested per game, so only the selected game's cache decides
			// whether to fetch.
			List<BigWinRank> lCachedC = GameType == 1 ? lHoldemRankC : GameType == 3 ? lSlotsRankC : GameType == 4 ? lSicboRankC : lBaccaratRankC;
			if(lCachedC.Count > 0)
			{
				Debug.Log("Chips Win already loaded ... ");
				ShowList();
				return;
			}
			isBigwinChallenge = false;
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
			        .SetController("/WeeklyEarnChipRankInfo")
			        .SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
				            if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) == true) 
				                return false;

				            // Path parameters are user id, token, then Kind with the game code and
				            // Page fixed at 1.
				            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam("Kind").AddURiParam(GameType).AddURiParam("Page").AddURiParam(1);
				            return true;
			            }))
			        .SetCallback(ApiWeeklyEarnChipRankInfoCallback)
			        .SetLoadingIndicator(transform.Find("ContentsBG"), false, new Vector3(0, -40, 0)));
		}
	}

	private void FailCBApiChips() 
	{
		ShowList ();
	}

	/// <summary>
	/// Shared callback for both requests: checks Result.PROC_STAT is "00", sets the reset time,
	/// appends MY_RANK entries tagged with the current kind, then stores RANK_LIST into the
	/// ChipsWin lists or else GRAND_RANK_LIST into the BigWin lists, and shows the list.
	/// </summary>
	void ApiWeeklyEarnChipRankInfoCallback(MGASClient.RESULT result, string text)
	{
		if (!gameObject.activeSelf) {
			isShowing = false;
			return;
		}

		// A failed request still shows cached data and unlocks the toggles.
		if(result != MGASClient.RESULT.SUCCESS) {
			FailCBApiChips();
			return;
		}
		JSONNode ZodiacNode = JSON.Parse( text );
		Debug.Log("ApiWeeklyEarnChipRankInfoCallback : " + text);
		if(ZodiacNode["Result"]["PROC_STAT"].Value != "00")
		{
			transform.Find ("ContentsBG/Message").gameObject.GetComponent<N_SysFontText> ().Text = StringPack.STRING_CHALLENGE_NOT_READY;
			transform.Find("ContentsBG/Message").gameObject.SetActive(true);
			isShowing = false;
			return;
		}
		transform.Find ("ContentsBG/Message").gameObject.SetActive(false);

		Debug.Log ("Milo Chips win Test : ");

		if(isBigwinChallenge == true)
		{
			// RANK_RESET is seconds until reset: 3600 puts it one hour from now.
			resetTimeBigWin = DateTime.Now.AddSeconds(ZodiacNode["Result"]["RANK_RESET"].AsDouble);
		}
		else
		{
			resetTimeChipsWin = DateTime.Now.AddSeconds(ZodiacNode["Result"]["RANK_RESET"].AsDouble);
		}
		
		bTimer = true;
		Debug.Log ("node[List][MY_RANK] " + ZodiacNode["List"]["MY_RANK"].ToString ());
		for( int i = 0; i < ZodiacNode["List"]["MY_RANK"].Count; i++)
		{
			MyRank _MyRank 				= new MyRank();
			_MyRank.iUsn 				= ZodiacNode["List"]["MY_RANK"][i]["USN"].AsInt;
			_MyRank.sRankType 			= ZodiacNode["List"]["MY_RANK"][i]["RANK_TYPE"].Value;
			_MyRank.iGameType 			= int.Parse(ZodiacNode["List"]["MY_RANK"][i]["GAME_TYPE"].Value);
			_MyRank.lRankValue 			= long.Parse(ZodiacNode["List"]["MY_RANK"][i]["RANK_VALUE"].Value);
			_MyRank.sRankGrade 			= ZodiacNode["List"]["MY_RANK"][i]["RANK_GRADE"].Value;
			foreach(RankReward _reward in lReward)
			{
				if(_reward.sGrade == ZodiacNode["List"]["MY_RANK"][i]["RANK_GRADE"].Value)
				{
					_MyRank.lReward = _reward.lReward;
				}
			}
			Debug.Log("Milo Chips Win My Rank Reward Test : " + _MyRank.lReward);
			switch(ZodiacNode["List"]["MY_RANK"][i]["GAME_TYPE"].Value)
			{
			case "1":
				_MyRank.eGameType 		= eGameSelect.Holdem;
				break;
			case "2":
				_MyRank.eGameType 		= eGameSelect.Baccarat;
				break;
			case "3":
				_MyRank.eGameType 		= eGameSelect.Slots;
				break;
			case "4":
				_MyRank.eGameType 		= eGameSelect.Sicbo;
				break;
			}
			if(isBigwinChallenge == true)
			{
				_MyRank.eRankType			= eRankType.BigWin;
			}
			else 
			{
				_MyRank.eRankType			= eRankType.ChipsWin;
			}
			lMyRank.Add (_MyRank);
		}

		if(ZodiacNode["List"]["RANK_LIST"].Count > 0)
		{
			// Same parsing as GetRankList minus PERCENT_RANK, always filed as ChipsWin; unknown
			// game codes are dropped.
			for( int i = 0; i < ZodiacNode["List"]["RANK_LIST"].Count; i++)
			{
				BigWinRank _BigWin 		= new BigWinRank();
				_BigWin.usn 			= ZodiacNode["List"]["RANK_LIST"][i]["USN"].AsInt;
				_BigWin.iRank			= int.Parse(ZodiacNode["List"]["RANK_LIST"][i]["RANK"].Value);
				_BigWin.sAvatar 		= ZodiacNode["List"]["RANK_LIST"][i]["AVATAR_URL"].Value;
				_BigWin.sLevel 			= ZodiacNode["List"]["RANK_LIST"][i]["USER_LEVEL"].Value;
				_BigWin.sNick 			= ZodiacNode["List"]["RANK_LIST"][i]["SCREEN_NAME"].Value;
				if(ZodiacNode["List"]["RANK_LIST"][i]["RANK_VALUE"].Value != string.Empty)
				{
					_BigWin.lBigwin 		= long.Parse(ZodiacNode["List"]["RANK_LIST"][i]["RANK_VALUE"].Value);
				}
				if(ZodiacNode["List"]["RANK_LIST"][i]["REWARD_CHIP"].Value != string.Empty)
				{
					_BigWin.lReward 		= long.Parse(ZodiacNode["List"]["RANK_LIST"][i]["REWARD_CHIP"].Value);
				}

				switch(ZodiacNode["List"]["RANK_LIST"][i]["GAME_TYPE"].Value)
				{
				case "1":
					lHoldemRankC.Add(_BigWin);
					break;
				case "2":
					lBaccaratRankC.Add(_BigWin);
					break;
				case "3":
					lSlotsRankC.Add(_BigWin);
					break;
				case "4":
					lSicboRankC.Add(_BigWin);
					break;
				}
			}
			ShowList();
		}
		else if(ZodiacNode["List"]["GRAND_RANK_LIST"].Count>0)
		{
			GetRankList(ZodiacNode["List"]["GRAND_RANK_LIST"],eRankType.BigWin);
			ShowList();
		}
		else
		{
			// Neither list has entries, so the not-ready message is shown over an empty panel.
			transform.Find ("ContentsBG/Message").gameObject.GetComponent<N_SysFontText> ().Text = StringPack.STRING_CHALLENGE_NOT_READY;
			transform.Find("ContentsBG/Message").gameObject.SetActive(true);
			ShowList();
		}
	}
}

/// <summary>
/// One row of a ranking list; lBigwin holds RANK_VALUE and lReward REWARD_CHIP, both 0 when the
/// server sends them empty.
/// </summary>
public class BigWinRank
{
	public int usn;
	public string sAvatar		= string.Empty;
	public string sLevel		= string.Empty;
	public string sNick			= string.Empty;
	public int iRank;
	public int iRankPercent;
	public long lBigwin;
	public long lReward;
}

/// <summary>
/// Reward entry matched to the player's grade by sGrade.
/// </summary>
public class RankReward
{
	public int iSeq;
	public string sGrade		= string.Empty;
	public string sUrl			= string.Empty;
	public string sReward		= string.Empty;
	public long lReward;
}

/// <summary>
/// The player's own standing for one kind and game; iGameType holds the API code 1 to 4, eGameType
/// the matching enum.
/// </summary>
public class MyRank
{
	public BigWinChallenge.eRankType eRankType;
	public int iGameType;
	public string sRankType		= string.Empty;
	public long lRankValue;
	public eGameSelect eGameType = eGameSelect.Baccarat;
	public string sRankGrade 	= string.Empty;
	public string sNIck			= string.Empty;
	public string sAvatar		= string.Empty;
	public int iUsn;
	public long lReward;
}
