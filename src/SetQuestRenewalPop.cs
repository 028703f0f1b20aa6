/*
 * Quest popup with a main tab and a daily tab, each backed by its own UITable of QuestItem rows.
 * Awake opens the daily tab and asks the server how long the daily period has left; the reply sets
 * the countdown and calls refreshList. refreshList shows a loading indicator and starts
 * RefreshQuestList, which clears both tables and passes this object to QuestManager.
 * ResetQuestList builds rows for one tab from QuestManager data, sets the "new" icons, and then
 * removes the indicator or turns it into a no-quest message. The loadingIndicator field and
 * bNoQuestMessage together mark whether a load is running, and refreshList and Update both check
 * that before starting another.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections;

public class SetQuestRenewalPop : MonoBehaviour {

	public GameObject[] goQuestList;
	public GameObject goReward;
	public Transform myTrans;

	int iSelectQuest = 0;
	bool bSelete;

	public Transform transActive;
	public GameObject goQuest; //퀘스트 오브젝트

	public UILabel labelActiveCnt;

	private GameObject goMainQuestTable;
	private GameObject goDailyQuestTable;

	private UIToggle mainQuestTab;
	private UIToggle dailyQuestTab;

	private GameObject goDailyTimer;

	private GameObject goMainNewCompleteIcon;
	private GameObject goDailyNewCompleteIcon;

	/// <summary>
	/// Set by UpdateAfterReward and cleared at the end of ResetQuestList.
	/// </summary>
	bool bSendQuestListToGameServerAfterUpdateQuestList = false;

	/// <summary>
	/// End of the daily period in local time. It starts at construction time, so Update treats the
	/// period as expired until the server-time reply moves it forward.
	/// </summary>
	System.DateTime timeout = System.DateTime.Now;
	/// <summary>
	/// Seconds gathered since the last once-per-second check in Update.
	/// </summary>
	float t = 0;
	/// <summary>
	/// Rows built by the last ResetQuestList; Reposition reads it to decide whether to snap the
	/// list back.
	/// </summary>
	int cnt = 0;

	//새로고침도중 다른 탭 클릭했을 시 버그 방지
	private LoadingIndicator loadingIndicator;
	// True while loadingIndicator only shows the empty-list message and no load is running.
	private bool bNoQuestMessage = false;

	void Awake(){
		myTrans = this.transform;
		goMainQuestTable = this.transform.Find ("QuestPanel/mainQuest").gameObject;
		goDailyQuestTable = this.transform.Find ("QuestPanel/dailyQuest").gameObject;

		mainQuestTab = this.transform.Find("mainBt").gameObject.GetComponent<UIToggle>();
		dailyQuestTab = this.transform.Find("dailyBt").gameObject.GetComponent<UIToggle>();

		goDailyTimer = this.transform.Find("Daily_Timer").gameObject;
		goDailyTimer.SetActive (false);

		goMainNewCompleteIcon = this.transform.Find("mainBt/newIcon").gameObject;
		goDailyNewCompleteIcon = this.transform.Find ("dailyBt/newIcon").gameObject;

		goMainNewCompleteIcon.SetActive (false);
		goDailyNewCompleteIcon.SetActive (false);

		// The reply arrives in ApiRemainServerTimeCallback, which also starts the first list load.
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
		                                       .SetController ("/RemainServerTime")
		                                       .SetParam (new MGASClient.MGASSetParam( el=> {
			if((GlobalData.g_iUSN == 0) || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				return false;
			el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(4);
			
			return true;
		}))
		                                       .SetCallback (ApiRemainServerTimeCallback));

		PopupManager.Instance.RemoveQuestCompleteNotice();

		goMainQuestTable.SetActive (false);
		// The active tab's button is disabled and the other enabled, the same pairing the tab
		// click handlers use.
		goDailyQuestTable.SetActive(true); //일일 먼저 보는 상태.
		goDailyTimer.SetActive (true);

		mainQuestTab.gameObject.GetComponent<UIToggle> ().value = false;
		dailyQuestTab.gameObject.GetComponent<UIToggle> ().value = true;
		
		mainQuestTab.gameObject.GetComponent<UIButton> ().enabled = true;
		dailyQuestTab.gameObject.GetComponent<UIButton> ().enabled = false;
	}

	/// <summary>
	/// Non-success results are ignored, so neither the timeout nor the list changes in that case.
	/// </summary>
	void ApiRemainServerTimeCallback(MGASClient.RESULT result, string text){
		switch (result) {
		case MGASClient.RESULT.SUCCESS: {
			Debug.Log ("### ### ApiRemainServerTimeCallback " + text );
			JSONNode jsonNode = JSON.Parse(text);
			if(jsonNode != null){
				string code  = string.Empty;
				JSONNode procStat = jsonNode["Result"]["PROC_STAT"];
				if (procStat != null)
					code = procStat.Value;

				Debug.Log(string.Format("CBApiQuestList 결과 에러코드 => {0}", code));
				if ( "00".Equals(code) ) {
					// A REMAIN_SECOND of 3725 puts the timeout 1h 2m 5s ahead, which Update shows
					// as 01:02:05.
					timeout =  System.DateTime.Now.AddSeconds(jsonNode["List"]["REMAIN_SECOND"].AsDouble);
				}
				else {
					// Unity defers Destroy to the end of the frame, so refreshList below still
					// runs for this object.
					Destroy(gameObject);
				}

				refreshList();
			}
			break;
		}
		default: {
			break;
		}
		}
	}
	
	void Update(){
		t += Time.deltaTime;
		System.DateTime currentTime = System.DateTime.Now;

		// While the period is running, the label is rewritten at most once a second with the time
		// left as hh:mm:ss.
		if (t >= 1f && currentTime <= timeout) {
			t = 0;
			System.TimeSpan tt = timeout - currentTime;
			goDailyTimer.transform.Find ("value").gameObject.GetComponent<UILabel> ().text = string.Format ("{0:00}:{1:00}:{2:00}", tt.Hours, tt.Minutes, tt.Seconds);
		}else if(t >= 1f && currentTime > timeout){
			t = 0;

			// A loading indicator that is not just the empty-list message means a load is running,
			// so no new request is sent; t is already reset, so the check repeats a second later.
			if(this.loadingIndicator != null && !bNoQuestMessage)
			{
				//. 이미 불러오는 중이면 멈춤.
				return;
			}

			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
			                                       .SetController ("/RemainServerTime")
			                                       .SetParam (new MGASClient.MGASSetParam( el=> {
				if((GlobalData.g_iUSN == 0) || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					return false;
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(4);
				
				return true;
			}))
			                                       .SetCallback (ApiRemainServerTimeCallback));
		}
	}

	void OnEnable(){

		// With no quests held yet, the load starts here directly rather than through refreshList,
		// and the VIP bonus shows "+ 0%".
		if(QuestManager.Instance.QuestCount == 0)
		{
			this.loadingIndicator = LoadingIndicator.Create(this.transform.Find ("QuestPanel"),false,new Vector3(0,70,0));
			bNoQuestMessage = false;
			StartCoroutine("RefreshQuestList");

			this.transform.Find ("VIP_Bonus/value").gameObject.GetComponent<UILabel>().text = "+ 0%";
		}
		else
		{
			//. 이미 패킷을 받아온 상황이다.
			if(goMainQuestTable.transform.childCount == 0 || goDailyQuestTable.transform.childCount == 0)
			{
				//. 이런데 아이템이 없다는영...
				refreshList();
			}
			else
			{
				// Both branches reload the list the same way.
				refreshList();
			}
		}
	}
	

	public void refreshList(){
		// Stops a second load while one is running; the empty-list message alone does not block,
		// and is replaced below.
		if(this.loadingIndicator != null && !bNoQuestMessage)
		{
			//. 이미 로드 중인데 로드되는 것 막는다.
			return;
		}
		if(this.loadingIndicator != null)
		{
			Destroy(this.loadingIndicator.gameObject);
		}

		this.loadingIndicator = LoadingIndicator.Create(this.transform.Find ("QuestPanel"),false,new Vector3(0,70,0));
		bNoQuestMessage = false;
		StartCoroutine("RefreshQuestList");

		// The bonus ratio is looked up for userVipLv + 1 and shown with group separators, for
		// example 15 gives "+ 15%".
		this.transform.Find ("VIP_Bonus/value").gameObject.GetComponent<UILabel> ().text = string.Format("+ {0:#,###0}%", AndroidManager.Instance.sqlitemanager.GetVIPQuestBonusRatio( GlobalData.userVipLv + 1 ));
	}
	
	/// <summary>
	/// The short wait comes before the tables are cleared. Rows are built later by ResetQuestList,
	/// which OnUpdateQuestList starts.
	/// </summary>
	IEnumerator RefreshQuestList(){
		yield return new WaitForSeconds(0.1f);

		RemoveList();
		QuestManager.Instance.RecvQuestList (gameObject);
	}
	
	/// <summary>
	/// Builds rows only for the tab given by isMainQuest, but sets the "new" icons of both tabs
	/// from every quest.
	/// </summary>
	IEnumerator ResetQuestList(bool isMainQuest){
		Transform trsQuestTable = null;
		if(isMainQuest) trsQuestTable = goMainQuestTable.transform;
		else trsQuestTable = goDailyQuestTable.transform;

		//completed.지리나도록 알림표시, 처리는 여기서!!
		goMainNewCompleteIcon.SetActive (false);
		goDailyNewCompleteIcon.SetActive (false);

		int iQuestCnt = QuestManager.Instance.QuestCount;
		UITable tbl = trsQuestTable.gameObject.GetComponent<UITable>();
		UIPanel qp = this.transform.Find("QuestPanel").gameObject.GetComponent<UIPanel>();
		// If the panel has been scrolled away from its rest y of -98, it waits 0.7s before
		// snapping back to that position and clearing the clip offset.
		if(qp.transform.localPosition.y != -98)
		{
			yield return new WaitForSeconds(0.7f);
		}
		qp.transform.localPosition = new Vector3(-9, -98, 0);
		qp.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);
		qp.clipOffset = Vector2.zero;
		tbl.direction = UITable.Direction.Down;

		bool showButtonIcon = false;
		cnt = 0;
		for( int i=0; i<iQuestCnt; i++)
		{
			// Quest indexes run from 1 to QuestCount, and null entries are skipped.
			QuestList ql = QuestManager.Instance.FindQuestIndex( (i+1) );
			if(ql!= null){
				// A quest with a positive game type whose game name is empty is skipped entirely:
				// it gets no row and sets no icon.
				if (StringPack.GetGameName((MD_CLIENTTYPE_ID)ql.iGameType) == string.Empty && ql.iGameType > 0)
						continue;
				if(ql.isMain == isMainQuest){
					GameObject quest = Instantiate(goQuest) as GameObject;
					quest.transform.parent = trsQuestTable;
					if(ql.bComplete){
						if(ql.isMain==true){
							goMainNewCompleteIcon.SetActive (true);
						}else{
							goDailyNewCompleteIcon.SetActive (true);
						}
						showButtonIcon = true;
					}
					quest.transform.localScale = Vector3.one;
					quest.transform.position = Vector3.zero;
					quest.GetComponent<QuestItem>().setQuestRenewalPop = this;
					quest.GetComponent<QuestItem>().SetQuest(ql);
					cnt++;
				}else{
					// Completed quests of the other tab still light that tab's icon and the
					// top-menu marker.
					if(ql.bComplete){
						if(ql.isMain==true){
							goMainNewCompleteIcon.SetActive (true);
						}else{
							goDailyNewCompleteIcon.SetActive (true);
						}
						showButtonIcon = true;
					}
				}
			}
		}
		tbl.repositionNow = true;

		if(showButtonIcon){
			// Any completed quest in either tab turns on the top-menu marker at index 0; otherwise
			// it is hidden.
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(0); //QUEST가 0번이에요~
		}else{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(0); //QUEST가 0번이에요~
		}
		// Waits briefly after requesting the table reposition, then moves the table to local y
		// 300.
		yield return new WaitForSeconds(0.01f);
		tbl.transform.localPosition = new Vector3(tbl.transform.localPosition.x, 300, tbl.transform.localPosition.z);

		if( bSendQuestListToGameServerAfterUpdateQuestList == true )
		{
			bSendQuestListToGameServerAfterUpdateQuestList = false;
		}

		// Find returns null if no child of that name exists, and reading gameObject from it then
		// throws.
		myTrans.Find("colliderBlock(Clone)").gameObject.layer = 17;

		// When rows were built, the indicator is destroyed and cleared. When none were built, it
		// stays as the no-quest message with bNoQuestMessage set, so later refreshList or Update
		// calls are not blocked.
		if(loadingIndicator != null)
		{
			//. 데이터를 하나라도 불러왔다면 닫는다.
			if(this.cnt > 0)
			{
				Destroy(this.loadingIndicator.gameObject);
				this.loadingIndicator = null;
			}
			else
			{
				//. 데이터가 하나도 없으니, 퀘스트 정보가 없습니다라는 걸 띄운다.
				this.loadingIndicator.Text = StringPack.STRING_NO_QUEST_AVAILABLE;			
				bNoQuestMessage = true;
			}
		}
		else
		{
			//. 혹시 로딩인디케이터가 없다면 만들어 준다.
			if(this.cnt == 0)
			{
				//. 데이터가 하나도 없으니, 퀘스트 정보가 없습니다라는 걸 띄운다.
				this.loadingIndicator = LoadingIndicator.Create(this.transform.Find ("QuestPanel"),false,new Vector3(0,70,0));
				this.loadingIndicator.Text = StringPack.STRING_NO_QUEST_AVAILABLE;		
				bNoQuestMessage = true;
			}
		}
	}

	public void CheckReposition(){
		StartCoroutine("Reposition");
	}

	/// <summary>
	/// Only lists of 7 rows or fewer are snapped back to the rest position; longer lists keep their
	/// scroll. The table that is moved is the active one, checking main before daily.
	/// </summary>
	IEnumerator Reposition(){
		yield return new WaitForSeconds(0.2f);
		if(cnt<=7){
			UITable tbl = null;
			UIPanel qp=this.transform.Find("QuestPanel").gameObject.GetComponent<UIPanel>();
			qp.transform.localPosition = new Vector3(-9, -98, 0);
			qp.clipOffset = Vector2.zero;
			if(goMainQuestTable.activeSelf){
				tbl = goMainQuestTable.GetComponent<UITable>();
			}else if(goDailyQuestTable.activeSelf){
				tbl = goDailyQuestTable.GetComponent<UITable>();
			}
			if(tbl != null)
				tbl.transform.localPosition = new Vector3(tbl.transform.localPosition.x, 300, tbl.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Does not clear the tables itself; each caller in this class runs RemoveList first, and
	/// without that the rows would be appended to the old ones.
	/// </summary>
	public void OnUpdateQuestList(){
		if(goMainQuestTable.activeSelf){
			StartCoroutine (ResetQuestList (true));
		}else{
			StartCoroutine (ResetQuestList (false));
		}
	}
	
	/// <summary>
	/// Rebuilds from quest data QuestManager already holds, with no server request, behind a fresh
	/// loading indicator.
	/// </summary>
	public void OnClickMainQuestTab(){
		RemoveList();
		
		if(this.loadingIndicator != null)
		{
			Destroy(this.loadingIndicator.gameObject);
		}

		this.loadingIndicator = LoadingIndicator.Create(this.transform.Find ("QuestPanel"),false,new Vector3(0,70,0));
		bNoQuestMessage = false;

		goMainQuestTable.SetActive (true);
		goDailyQuestTable.SetActive(false);
		goDailyTimer.SetActive (false);

		mainQuestTab.gameObject.GetComponent<UIButton> ().enabled = false;
		dailyQuestTab.gameObject.GetComponent<UIButton> ().enabled = true;

		OnUpdateQuestList ();
	}

	public void OnClickDailyQuestTab(){
		RemoveList();
		
		if(this.loadingIndicator != null)
		{
			Destroy(this.loadingIndicator.gameObject);
		}

		this.loadingIndicator = LoadingIndicator.Create(this.transform.Find ("QuestPanel"),false,new Vector3(0,70,0));
		bNoQuestMessage = false;

		goMainQuestTable.SetActive (false);
		goDailyQuestTable.SetActive(true);

		// The countdown is shown only while the daily period has time left.
		if (timeout > System.DateTime.Now) {
			goDailyTimer.SetActive (true);
		} else {
			goDailyTimer.SetActive (false);
		}
		mainQuestTab.gameObject.GetComponent<UIButton> ().enabled = true;
		dailyQuestTab.gameObject.GetComponent<UIButton> ().enabled = false;

		OnUpdateQuestList ();
	}

	/// <summary>
	/// Clears and re-requests the list at once, without RefreshQuestList's delay or a new loading
	/// indicator.
	/// </summary>
	public void UpdateAfterReward(bool bSendQuestListToGameServerAfterUpdateQuestList = false)
	{
		this.bSendQuestListToGameServerAfterUpdateQuestList = bSendQuestListToGameServerAfterUpdateQuestList;
		
		RemoveList();
		QuestManager.Instance.RecvQuestList (gameObject);
	}

	public void UpdateQuestItem(QuestManager.RewardData data){
		Transform trsQuestTable = null;
		if(goMainQuestTable.activeSelf) trsQuestTable = goMainQuestTable.transform;
		else trsQuestTable = goDailyQuestTable.transform;
		// This local cnt hides the field. Rows of the active table are offered the reward in
		// order, stopping at the first whose UpdateItem returns true.
		int cnt = trsQuestTable.childCount;
		for(int i=0; i<cnt; i++){
			if(trsQuestTable.GetChild(i).GetComponent<QuestItem>().UpdateItem(data)){
				break;
			}
		}
	}
	private void RemoveList(){
		Transform trsQuestTable = goMainQuestTable.transform;
		// Runs backwards because each child is detached while looping. Detaching makes childCount
		// drop at once, while the deferred Destroy would leave the dying rows counted until the
		// end of the frame.
		for(int i=trsQuestTable.childCount-1;i>=0;i--){
			Transform child = trsQuestTable.GetChild(i);
			child.parent = null;
			Destroy(child.gameObject);
		}

		trsQuestTable = goDailyQuestTable.transform;
		for(int i=trsQuestTable.childCount-1;i>=0;i--){
			Transform child = trsQuestTable.GetChild(i);
			child.parent = null;
			Destroy(child.gameObject);
		}
	}
	public void ShowReward(GameObject go){
		// Re-enables every list button, then disables the clicked one so only the selected entry
		// is inactive.
		for(int i=0;i<goQuestList.Length;i++){
			goQuestList[i].GetComponent<UIButton>().isEnabled = true;
		}
		go.GetComponent<UIButton>().isEnabled = false;
		// The button's name must be a quest index; ushort.Parse throws on a name that is not a
		// number.
		QuestList ql = QuestManager.Instance.FindQuestIndex(ushort.Parse(go.name));
		goReward.SendMessage("ShowReward",ql);
	}

	public void ClosePopUp()
	{
		PopupManager.Instance.ClosePanelPopup(myTrans.gameObject);
	}

	/// <summary>
	/// Every child of both tables must carry a QuestItem, or the call on a null item throws.
	/// </summary>
	public void CloseDetail()
	{
		Transform trsQuestTable = goMainQuestTable.transform;
		for(int i=trsQuestTable.childCount-1;i>=0;i--){
			QuestItem item = trsQuestTable.GetChild(i).gameObject.GetComponent<QuestItem>();
			item.CloseDetail(false);
		}
		
		trsQuestTable = goDailyQuestTable.transform;
		for(int i=trsQuestTable.childCount-1;i>=0;i--){
			QuestItem item = trsQuestTable.GetChild(i).gameObject.GetComponent<QuestItem>();
			item.CloseDetail(false);
		}
	}

	/// <summary>
	/// Recomputes both tab icons from all quests like ResetQuestList, but without its game-type
	/// filter and without building rows.
	/// </summary>
	private void CheckCompleteIcon(){
		goMainNewCompleteIcon.SetActive (false);
		goDailyNewCompleteIcon.SetActive (false);
		int iQuestCnt = QuestManager.Instance.QuestCount;
		for( int i=0; i<iQuestCnt; i++)
		{
			QuestList ql = QuestManager.Instance.FindQuestIndex( (i+1) );
			if(ql!= null){
				if(ql.bComplete==true){
					if(ql.isMain==true){
						goMainNewCompleteIcon.SetActive (true);
					}else{
						goDailyNewCompleteIcon.SetActive (true);
					}
				}
			}
		}
	}

}
