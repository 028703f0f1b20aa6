/*
 * Shows weekly ranking lists in a popup, with four lists picked by two tab groups: the first tab
 * group chooses types 0-1 or 2-3, and the second adds 0 or 1. setRankList maps the tabs to
 * rankType, and initList shows that list's object and, only the first time for that type, queues a
 * /WeeklyRankInfo request. The callback builds the rows, the player's own row and the reset time
 * for whatever rankType is current when it runs. FixedUpdate counts down to the reset time of the
 * current pair, and onScroll wakes the rows in view.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class N_ChallangePop : CPopupBase {

	public tk2dSpriteCollectionData vipSprCollection;
	/// <summary>
	/// Rows per rank type, indexed [rankType, position], with room for 100 positions per type;
	/// onScroll never looks past index 99.
	/// </summary>
	private N_ChallangeListItem[,] listItems = new N_ChallangeListItem[4,100];
	private int rankType = 0;
	public tk2dUIScrollableArea[] rankScrollAreas;
	public N_TkScrollAdd[] scrollAdds;
	public Transform[] contents;
	public Transform rankListItem;
	/// <summary>
	/// Row height in local units, used to place rows, size the content, shift the own-rank row, and
	/// turn a scroll offset into a row index.
	/// </summary>
	private float oneItemDis = 85.0f;
	public GameObject[] rankObjs;
	/// <summary>
	/// Set before the reply arrives, so a type whose request fails is not requested again while
	/// this popup lives.
	/// </summary>
	private bool[] isInited = new bool[4];
	public Transform[] topMasks;
	public N_ChallangeListItem[] myRanks;
	public tk2dUIToggleButtonGroup[] rankTabs;
	public GameObject loadingBlock;

	public tk2dTextMesh[] lbl_Endsin;

	/// <summary>
	/// Both reset times start at the moment of creation, so the countdown shows zeros until a
	/// callback sets the real time.
	/// </summary>
	private DateTime resetTimeExpWin = DateTime.Now;
	private DateTime resetTimeChipsWin = DateTime.Now;
	protected bool bTimer = false;
	protected float fSpawnTime = 0f;

	protected override void onShow(){

		vipSprCollection = AndroidManager.Instance.bundleManager.Load("manager/VipIconSprCollection").GetComponent<tk2dSpriteCollectionData>();
		this.setRankList ();
		base.onShow ();
	}

	public void onScroll(){
		int tabIndex = 0;
		// Turns the content offset into the first visible row; for example y = 170 gives 170 / 85
		// = 2, so rows 2 to 6 get onItemView.
		tabIndex = (int)(contents[rankType].localPosition.y / oneItemDis);

		for (int i=0; i<5; i++) {
			// Returns at the first index out of range instead of skipping it, which also covers a
			// negative offset.
			if(tabIndex + i > 99 || tabIndex < 0){return;}
			if(listItems[rankType, tabIndex + i] != null){
				listItems[rankType,tabIndex + i].onItemView();
			}
		}
	}

	public void setFirstView(int p_type){
		// A type of 0 leaves the first tab as it is.
		if (p_type > 0) {
			rankTabs [0].SelectedIndex = p_type;
		}
	}
	public void setRankList(){

		// For example, first tab 1 and second tab 1 give 2 + 1 = rankType 3.
		if (rankTabs [0].SelectedIndex == 1) {
			rankType = 2;
		}else{
			rankType = 0;
		}
		rankType += rankTabs [1].SelectedIndex;
		this.initList (rankType);
	}

	public void showRewards () {

		RankingReward pop = CPopupManager.Instance.ShowChallangeRewardPop ();
		if (pop != null) {
			pop.setView (rankTabs [0].SelectedIndex);
		}
	}

	public void initList(int p_type){

		N_Utils.setObjActiveInArr (rankObjs, p_type);
		if (isInited [p_type]) {
			return;
		}

		// The block stays up until the callback hides it.
		loadingBlock.SetActive (true);
		isInited [p_type] = true;

		int gameKind = 1;
		// The Kind parameter is 1, or 3 when the second tab index is 1.
		if (rankTabs [1].SelectedIndex == 1) {
			gameKind = 3;
		}

		AndroidManager.Instance.mgasclient.Enq (
			MGASClient.MGASElement.Create ().SetController ("/WeeklyRankInfo").SetParam (
				new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
				// Returning false here when there is no login number or token.
				if (GlobalData.g_iUSN == 0 || GlobalData.g_strLoginToken == null || GlobalData.g_strLoginToken == "") {
					return false;
				}			
				// The Rank parameter is the first tab index plus 2, so 2 or 3; only page 1 is
				// requested.
				el.AddURiParam (GlobalData.g_iUSN).AddURiParam (GlobalData.g_strLoginToken).AddURiParam ("Kind").AddURiParam (gameKind).AddURiParam ("Rank").AddURiParam ((object)(rankTabs [0].SelectedIndex + 2)).AddURiParam ("Page").AddURiParam (1);

				return true;
			})).SetCallback (new MGASClient.MGASCallback (ApiWeeklyEarnChipRankInfoCallback)
				)
				.SetLoadingIndicator(base.transform.Find("window/bg"), true, new Vector3(0f, -40f, 0f))
		);

	}


	void FixedUpdate()
	{
		//타이머 표시
		bTimer = true;
		DateTime dt = DateTime.Now;

		// Types 2 and 3 share resetTimeExpWin; types 0 and 1 share resetTimeChipsWin.
		DateTime dtRank = rankType >= 2 ? resetTimeExpWin : resetTimeChipsWin;

		if (dt >= dtRank) { 		// 제한시간이 지남
			bTimer = false;
			
			lbl_Endsin [0].text = "0";
			lbl_Endsin [1].text = "0";
			lbl_Endsin [2].text = "0";
		} else if (bTimer == true) {
			// Labels refresh once fSpawnTime passes a second; a span of 1 day 2 h 5 min 9 s shows
			// 26, 5, 9, because TotalHours is truncated and not split into days.
			if (fSpawnTime >= 1) {						
				TimeSpan span = dtRank - dt;
				lbl_Endsin [0].text = ((int)span.TotalHours).ToString ();
				lbl_Endsin [1].text = span.Minutes.ToString ();
				lbl_Endsin [2].text = span.Seconds.ToString ();
				fSpawnTime = 0;
			} else {				
				fSpawnTime += Time.deltaTime;
			}
		}
		
	}

	private void ApiWeeklyEarnChipRankInfoCallback(MGASClient.RESULT result, string text){

		// Hidden before any branch, so every outcome releases the block.
		loadingBlock.SetActive (false);
		if (result == MGASClient.RESULT.SUCCESS) {
			JSONNode json = JSONNode.Parse(text);
			Debug.Log("ApiWeeklyEarnChipRankInfoCallback : " + text);
			
			if("00".Equals(json["Result"]["PROC_STAT"].Value)){

				if(rankType >= 2){
					// RANK_RESET is read as seconds from now.
					resetTimeExpWin = DateTime.Now.AddSeconds(json["Result"]["RANK_RESET"].AsDouble);
				}else{
					resetTimeChipsWin = DateTime.Now.AddSeconds(json["Result"]["RANK_RESET"].AsDouble);
				}
				bTimer = true;
				ChallangeListItemData myData = new ChallangeListItemData();
				myData.userId = GlobalData.g_iUSN;
				myData.winType = rankType >= 2?1:0;
				// A rank of 10000 or more is shown as "-", while rankNum keeps the number.
				int rank = int.Parse(json["List"]["MY_RANK"][0]["RANK"].Value);
				myData.rankNum = rank;
				if(rank >= 10000){
					myData.rank = "-";
				}else{
					myData.rank = json["List"]["MY_RANK"][0]["RANK"].Value;
				}
				myData.score = long.Parse(json["List"]["MY_RANK"][0]["RANK_VALUE"].Value);
				myData.reward = long.Parse(json["List"]["MY_RANK"][0]["REWARD_CHIP"].Value);
				myData.name = GlobalData.g_UserNick;
			
				int count = json["List"]["RANK_LIST"].Count;


				if(count > 0){

					// With rank under 100 the own row is hidden; otherwise it is shown above the
					// list, and the mask and scroll area move down one row while the visible
					// length shrinks by 85.
					if(rank < 100){
						myRanks[rankType].gameObject.SetActive(false);
					}else{
						myRanks[rankType].gameObject.SetActive(true);
						myRanks[rankType].challangePop = this;
						myRanks[rankType].setItem(myData);
						topMasks[rankType].localPosition += Vector3.down * oneItemDis;
						rankScrollAreas[rankType].transform.localPosition += Vector3.down * oneItemDis;
						rankScrollAreas[rankType].VisibleAreaLength -= oneItemDis;
		
					}

					int selected = 0;
					// For example, 10 rows give 85 * 9 + 42.5 = 807.5.
					rankScrollAreas[rankType].ContentLength = oneItemDis * (count - 1) + oneItemDis/2;
					for(int i = 0; i < count; i++){
						ChallangeListItemData itemData = new ChallangeListItemData();
						itemData.userId = json["List"]["RANK_LIST"][i]["USN"].AsInt;
						itemData.score = long.Parse(json["List"]["RANK_LIST"][i]["RANK_VALUE"].Value);
						itemData.rank = json["List"]["RANK_LIST"][i]["RANK"].Value;
						itemData.rankNum = int.Parse(json["List"]["RANK_LIST"][i]["RANK"].Value);
						itemData.photoUrl = json["List"]["RANK_LIST"][i]["AVATAR_URL"].Value;
						itemData.level = int.Parse(json["List"]["RANK_LIST"][i]["USER_LEVEL"].Value);
						itemData.vipLevel = int.Parse(json["List"]["RANK_LIST"][i]["VIP_LEVEL"].Value);
						itemData.name = json["List"]["RANK_LIST"][i]["SCREEN_NAME"].Value;
						itemData.reward = long.Parse(json["List"]["RANK_LIST"][i]["REWARD_CHIP"].Value);
						itemData.winType = myData.winType;

						// selected keeps the last row whose USN matches the player, or 0 if none
						// matches.
						if(itemData.userId == GlobalData.g_iUSN){
							selected = i;
						}

						Transform tr = GameObject.Instantiate(rankListItem) as Transform;
						tr.parent = contents[rankType];
						// Rows are stacked downward, 85 units apart.
						tr.localPosition = new Vector3(0, -oneItemDis*i, 0);
						listItems[rankType, i] = tr.GetComponent<N_ChallangeListItem>();
						listItems[rankType, i].challangePop = this;
						listItems[rankType, i].setItem(itemData);
						
						
					}

					if(rank < 100){
						// Scrolls so the player's row offset is taken as a share of the scrollable
						// range, without firing scroll events.
						rankScrollAreas[rankType].SetScrollPercentWithoutEvent(oneItemDis * selected/(rankScrollAreas[rankType].ContentLength - rankScrollAreas[rankType].VisibleAreaLength));
					}
					
					// Wakes the rows visible at the start position, since no scroll event has
					// fired yet.
					onScroll();


				}else{
					// The list came back empty, so the own row is hidden and the not-ready message
					// is shown.
					myRanks[rankType].gameObject.SetActive(false);
					(rankObjs[rankType].transform.Find("msg").gameObject).GetComponent<SysFontText>().Text = StringPack.STRING_CHALLENGE_NOT_READY;
				}
				
			}else{


				(rankObjs[rankType].transform.Find("msg").gameObject).GetComponent<SysFontText>().Text = StringPack.STRING_CHALLENGE_NOT_READY;
			}
			
		}else{
			// The request failed, so the own row is hidden and the not-ready message is shown.
			myRanks[rankType].gameObject.SetActive(false);
			(rankObjs[rankType].transform.Find("msg").gameObject).GetComponent<SysFontText>().Text = StringPack.STRING_CHALLENGE_NOT_READY;
		}

	}

}
