/*
 * Keeps an in-memory table of the player's quests, keyed by quest number, and moves it between the
 * web API, a local quest text database and the game server. RecvQuestList downloads a per-language
 * quest file and opens it in the sqlite manager. RecvQuestList3 then asks the API for the player's
 * progress. ApiQuestListCallback rebuilds the table by joining each server row with its text from
 * the local database, then sends "OnUpdateQuestList" to the stored target object.
 * CheckCompleteQuest reports progress, ApiDailyQuestCallback marks a quest complete, and
 * ReqQuestReward claims a completed one. The table, goEventTarget and nextQuestNumArr are state
 * shared across these queued callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using static MGASClient;

/// <summary>
/// One quest: progress fields come from the server list row, and name, detail, reward and game type
/// come from the local database row with the same quest number.
/// </summary>
public class QuestList {
	/// <summary>
	/// 1-based position of the quest in the server list, set as loop index + 1 when the table is
	/// rebuilt.
	/// </summary>
	public int			iIndex				= 0;
	public int			iUsn				= 0;
	/// <summary>
	/// True when the local row's REPEAT_YN is 0.
	/// </summary>
	public bool			isMain				= false;
	public int			iQuestNum			= 0;			// 리스트 번호
	public string		sQuestName			= null;			// 퀘스트 제목
	public string		sQuestContents		= null;			// 퀘스트 내용
	public int			iCompleteCnt		= 0;			// 전체 완료 숫자
	public int			iAchieveCnt			= 0;			// 진행을 몇개나 달성했느냐?
	public bool			bComplete			= false;		// 퀘스트 완료 여부
	public int			iRewardType			= 0;			// 보상 타입
	/// <summary>
	/// For reward type 2 this holds REWARD_AMOUNT divided by 1000 with integer division, e.g. 5000
	/// gives 5 and 1500 gives 1.
	/// </summary>
	public int			iRewardCnt			= 0;			// 보상 수령 금액 or 개수
	public bool			bList				= false;
	public int			iGameType			= 0;
	/// <summary>
	/// Holds NEXT_QUEST when the local row's NESTED_YN is 1, otherwise -1.
	/// </summary>
	public int			linked				= -1;
}


public class QuestManager : MonoBehaviour {
	// Quest numbers (quest_seq) that callers hand uncast to CheckCompleteQuest. No file shows the
	// server's numbers for them, so they follow the highest one the game's files use (575), in order.
	public class QUEST_KINDTYPE
	{
		public const int TYPE_PANDA_BONUSPERFECT = 582;
	}

	public class QUEST_SPECIFIC_TYPE
	{
		public const int Q_INVITE_FRIENDS = 583;
		public const int Q_DIRECT_INVITE_FRIENDS_1 = 584;
		public const int Q_DIRECT_INVITE_FRIENDS_2 = 585;
	}

	public class RewardData
	{
		public QuestList ql;
		public int reward_type;
        public int reward_cnt;
		public int next_quest;
		public bool levelup_yn;
		public bool vip_levelup_yn;
		public int user_level;
        public int vip_level;
		public int levelup_bonus;
		public long level_point;
        public string share_auth_key;
		public int all_quest_seq = 0;
		public int all_complete_cnt = 0;
		public QuestItem qi;
		public N_QuestPopItem nQI;
	}
	
	/// <summary>
	/// Set by RecvQuestList2 and RecvQuestList3, and told "OnUpdateQuestList" after each rebuild;
	/// ApiQuestListCallback also compares it with this object's gameObject.
	/// </summary>
	private GameObject				goEventTarget;
	private JSONArray				questdata;		// 퀘스트 용 Json 데이터

	/// <summary>
	/// Keyed by iQuestNum through AddQuest, so FindQuestSeqNum and the ContainsKey checks all look
	/// up by quest number.
	/// </summary>
	private Dictionary<int, QuestList>	dtQuest			= new Dictionary<int, QuestList>();
	/// <summary>
	/// Read and emptied by IEShowCompleteQuest.
	/// </summary>
	private List<int> listComplete = new List<int>();
	/// <summary>
	/// Quest numbers waiting to be sent one by one to the game server once they appear in a rebuilt
	/// list; matched entries are set to -1 and then removed.
	/// </summary>
	public List<int> nextQuestNumArr = new List<int>();


	static		QuestManager		_instance		= null;
	public static QuestManager	 Instance{
		
		get{
			// Unity's overloaded bool test also treats a destroyed instance as missing, so the
			// scene is searched again; the result is null when no QuestManager exists.
			if (!_instance) {
				_instance = FindObjectOfType(typeof(QuestManager)) as QuestManager;
			}
			return _instance;
		}
	}
	public int QuestCount{
		get{
			return dtQuest.Count;
		}
	}
	
	// DataTable 관련 Method{
	public void AddQuest(QuestList questInfo){
		// Dictionary.Add throws on a duplicate quest number; inside ApiQuestListCallback's loop
		// that throw is swallowed, so the later duplicate row is dropped.
		dtQuest.Add(questInfo.iQuestNum, questInfo);
	}
	
	public void ClearQuest(){
		dtQuest.Clear();
	}
	
	public void DeleteQuest(int uSeqNum){
		dtQuest.Remove(uSeqNum);
	}
	
	/// <summary>
	/// Linear scan that returns the first quest whose list position matches, or null.
	/// </summary>
	public QuestList FindQuestIndex(int uIndex){
		foreach(KeyValuePair<int, QuestList> kQuest in dtQuest){
			if(kQuest.Value.iIndex == uIndex){
				return kQuest.Value;
			}
		}
		return null;
	}
	
	public QuestList FindQuestSeqNum(int uSeqNum){
		if(dtQuest.ContainsKey(uSeqNum)){
			return dtQuest[uSeqNum];
		}
		return null;
	}
	/// <summary>
	/// Scans values rather than using the key, giving the same result as FindQuestSeqNum for
	/// entries added through AddQuest.
	/// </summary>
	public QuestList FindQuestQuestNum(int questNum){
		foreach(KeyValuePair<int, QuestList> kQuest in dtQuest){
			if (kQuest.Value.iQuestNum == questNum)
				return kQuest.Value;
		}
		return null;
	}
	//-------------------------------------------------------}
	
	public void CheckCompleteQuest (int nSeqNum, int nProCnt = 1)
	{
		// Only quests held in the table and not yet complete are reported; any other number is
		// just logged.
		if (dtQuest.ContainsKey(nSeqNum) && !dtQuest[nSeqNum].bComplete)
		{
			Debug.Log("CheckCompleteQuest nSeqNum:" + nSeqNum);
			// The lambda is handed to the client rather than run here. It returns false without
			// adding fields when USN is 0 or the token is empty.
			AndroidManager.Instance.mgasclient.Enq(
				MGASElement.Create().SetController("/DailyQuest").SetParam(
				new MGASSetParam((MGASElement el) => {
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
						return false;
					el
					.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam("quest_seq", nSeqNum)
					.AddBodyParam("proc_cnt", nProCnt);
					return true;
				})).SetCallback(ApiDailyQuestCallback));
		}
		else
		{
			Debug.Log("CheckCompleteQuest nSeqNum:" + nSeqNum + " not found");
		}
	}

	public void RecvQuestList(GameObject goTarget)
	{
		// The URL is "<ftp url>/assetbundle/globalinfo/<language>_gtql2.bin". The sqlite database
		// is opened and progress requested only on SUCCESS, so on failure goEventTarget is not
		// updated and no list request is made.
		AndroidManager.Instance.simplewebclient.Enq(
			SimpleWebClient.Element.Create()
			.SetURL(string.Format("{0}/assetbundle/globalinfo/{1}_gtql2.bin", GlobalDefine._szFtpUrl, ClientInfo.Instance.GetLanguageName()))
			.CachingKey(string.Format("{0}_gtql2", ClientInfo.Instance.GetLanguageName()))
			.SetCallback((SimpleWebClient.RESULT result, JSONNode node) =>
			{
				if (result == SimpleWebClient.RESULT.SUCCESS)
				{
					AndroidManager.Instance.sqlitemanager.Init($"{ClientInfo.Instance.GetLanguageName()}_gtql2");
					RecvQuestList3(goTarget);
				}
			}));
	}

	private void RecvQuestList3(GameObject goTarget)
	{
		// Stored before queuing so the list callback can notify this target.
		goEventTarget = goTarget;
		AndroidManager.Instance.mgasclient.Enq(
			MGASElement.Create().SetController("/DailyQuestComplete")
			.SetParam(new MGASSetParam((MGASElement el) =>
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					return false;
				// Unlike the other requests, login values go as URI parameters, not body fields.
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
				return true;
			})).SetCallback(ApiQuestListCallback));
	}

	public void RecvQuestList2(GameObject goTarget)
	{
		goEventTarget = goTarget;
		// Skips all network calls and only notifies the target about the table as it stands.
		goEventTarget.SendMessage("OnUpdateQuestList");
	}
	
	public void RegisterCompleteQuest(int nSeqNum)
	{
		Debug.Log("----------------------------------RegisterCompleteQuest nSeqNum:" + nSeqNum);

		QuestList targetQL = FindQuestSeqNum(nSeqNum);
		// Unknown quest numbers are ignored.
		if (targetQL != null)
		{
			targetQL.bComplete = true;
		}
	}
	
	public void ReqQuestReward(int nSeqNum, MGASCallback callback)
	{
		Debug.LogWarning("usn = " + GlobalData.g_iUSN);
		Debug.LogWarning("g_strLoginToken = " + (string.IsNullOrEmpty(GlobalData.g_strLoginToken) ? "empty" : "set"));
		Debug.LogWarning("nSeqNum = " + nSeqNum);
		// Rewards are only claimed for held quests already marked complete; the caller's callback
		// handles the response.
		if (dtQuest.ContainsKey(nSeqNum) && dtQuest[nSeqNum].bComplete)
		{
			Debug.Log("ReqQuestReward nSeqNum:" + nSeqNum);
			AndroidManager.Instance.mgasclient.Enq(
				MGASElement.Create().SetController("/QuestRewardComplete").SetParam(
					new MGASSetParam((MGASElement el) => {
						if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
							return false;
						el
						.AddBodyParam("usn", GlobalData.g_iUSN)
						.AddBodyParam("login_token", GlobalData.g_strLoginToken)
						.AddBodyParam("quest_seq", nSeqNum);
						return true;
					})).SetCallback(callback));
		}
	}

	// 튜토리얼 퀘스트에 해당하는 퀘스트 리스트가 있는지 체크
	public bool CheckAllTutorialQuest()
	{
		// True only if quest number 1 is in the table.
		return dtQuest.ContainsKey(1);
	}

	// 메인 로비에서 퀘스트 체크
	public bool CheckShowCompleteQuest ()
	{
		foreach (var quest in dtQuest)
		{
			// Stops at the first completed quest, so at most one notice is shown per call.
			if (quest.Value.bComplete)
			{
				PopupManager.Instance.ShowQuestCompleteNotice();
				return true;
			}
		}

		return false;
	}
	
	// 게임 결과창에서 퀘스트 체크
	// 게임 결과창에서 체크, 결과 메세지 출력 0.5초 딜레이 적용
	private IEnumerator IEShowCompleteQuest ()
	{
		yield return new WaitForSeconds(0.5f);

		if (listComplete.Count > 0)
		{
			// Builds e.g. "3, 7, 12, " and then cuts the trailing two characters; the Count check
			// means there is always a trailing ", " to cut.
			string strCompleteList = string.Empty;
			foreach (int iIndex in listComplete)
			{
				strCompleteList += iIndex.ToString() + ", ";
			}
			
			// 마지막에 [, ] 제거
			strCompleteList = strCompleteList.Substring(0, strCompleteList.Length - 2);
				
			PopupManager.Instance.ShowCompleteBox(strCompleteList);
				
			// Emptied so the next run lists only newly added numbers.
			listComplete.Clear();
		}
	}

	// 완료되지 않은 미션을 게임서버에 등록
	// p_isClear는 접속 이후 기존 퀘스트 진행도 클리어
	public void SendQuestListToGameServer (bool p_isClear = false)
	{
        Debug.Log("SendQuestListToGameServer ");
		List<ushort> listQuestNum = new List<ushort>();
		foreach (var kList in dtQuest)
		{
			// 보상 처리 완료 되지 않은 미션들 서버에 등록
			if (!kList.Value.bComplete && kList.Value.iAchieveCnt < kList.Value.iCompleteCnt)
				listQuestNum.Add((ushort)kList.Value.iQuestNum);
		}
		if (listQuestNum.Count > 0)
		{
			MPCS_QUEST_ADD packet = new MPCS_QUEST_ADD();
			packet.HWord = FPPacket.HPD_EVENT;
				packet.LWord = FPPacket.MPCS_QUEST_ADD_TAG;
			packet.bAddCount = (byte) listQuestNum.Count;
			// bType carries p_isClear: 1 when set, otherwise 0.
			if (p_isClear)
                packet.bType = 1;
            else packet.bType = 0;
			packet.array = listQuestNum;
			
		    // Nothing is sent when no quest qualifies.
		    NetworkManager.SendPacketToGame(packet);
				Debug.Log("send quest list packet !" + packet.wKeyIndex + " " + packet.array.Count);
		}
	}
    
    
    /// <summary>
    /// Sends one quest number with bType 0, without checking it against the table.
    /// </summary>
    public void SendQuestListToGameServer (ushort questSeq)
    {
        Debug.Log("SendQuestListToGameServer ");
        List<ushort> listQuestNum = new List<ushort>();
        listQuestNum.Add(questSeq);
        MPCS_QUEST_ADD packet = new MPCS_QUEST_ADD();
        packet.HWord = FPPacket.HPD_EVENT;
        packet.LWord = FPPacket.MPCS_QUEST_ADD_TAG;
        packet.bAddCount = (byte) listQuestNum.Count;
        packet.bType = 0;
        packet.array = listQuestNum;
        
        NetworkManager.SendPacketToGame(packet);
        Debug.Log("send quest list packet !" + questSeq);
    }

    // 퀘스트 완료
    private void ApiDailyQuestCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode jsonData = JSON.Parse(text);
            if (jsonData != null)
            {
                string strResultCode = string.Empty;
				JSONNode textchk = jsonData["Result"]["PROC_STAT"]; if (textchk != null) { strResultCode = textchk.Value; }
			Debug.Log( string.Format("CBApiQuestComplete 결과 에러코드 => {0}", strResultCode) );
                // Only PROC_STAT "00" is accepted; a missing node leaves the empty string, which
                // fails this test.
                if (strResultCode.Equals("00"))
                {
					JSONNode list = jsonData["List"];
					if(list != null)
					{
						Debug.Log(string.Format("ReceiveApi_Text {0}", list["COMPLETE_YN"].Value));
						// Both flags must be the exact string "true".
						if (list["CUR_COMPLETE_YN"].Value == "true" 
                            && list["COMPLETE_YN"].Value == "true")
                        {
							int questNum =  int.Parse(list["QUEST_SEQ"].Value);
							if(dtQuest.ContainsKey(questNum) && !dtQuest[questNum].bComplete)
	                        {
								dtQuest[questNum].bComplete = true;
								// Setting achieve equal to the total also keeps the quest out of
								// SendQuestListToGameServer's list.
								dtQuest[questNum].iAchieveCnt = dtQuest[questNum].iCompleteCnt;
								PopupManager.Instance.ShowQuestCompleteNotice();
							}
						}
					}
				
				}
            }
        }
    }
	// 퀘스트 리스트 가져오는 부분
	private void ApiQuestListCallback(MGASClient.RESULT result, string text)
	{
		Debug.Log("+++++++++--------------퀘스트리스트 갱신--------------------+++++++++++");
		if (result == MGASClient.RESULT.SUCCESS)
	{

		JSONNode jsonData = JSON.Parse(text);
		if (jsonData != null)
		{
		Debug.Log("ApiQuestListCallback " + text);
		string strResultCode = string.Empty;
		JSONNode textchk;
		textchk = jsonData["Result"]["PROC_STAT"]; if (textchk != null) { strResultCode = textchk.Value; }
		Debug.Log( string.Format("CBApiQuestList 결과 에러코드 => {0} ", strResultCode) );

		    bool isResetYn = false;
		
		   if (strResultCode.Equals("00"))
		   {
			   // The table is only cleared on a "00" result, so a failed response keeps the old
			   // quests.
			   ClearQuest();
			
			   for (int i = 0; i < jsonData["List"].Count; i++)
			   {
				   // Any parse error drops just that row and the loop goes on.
				   try
				   {
					   QuestList questInfo = new QuestList();
					
				       questInfo.iIndex = int.Parse((i + 1).ToString());
					   JSONNode list = jsonData["List"][i];
					   if (list != null)
					   {
						   questInfo.iUsn = int.Parse(list["USN"].Value);
						   questInfo.iQuestNum = int.Parse(list["QUEST_SEQ"].Value);
						   questInfo.iCompleteCnt = int.Parse(list["COMPLETE_CNT"].Value);
						   questInfo.iAchieveCnt = int.Parse(list["ACHIEVE_CNT"].Value);

						   // Once any row reports RESET_CHK true, the flag stays true for the rest
						   // of the list.
						   if (!isResetYn)
							   isResetYn = bool.Parse(list["RESET_CHK"].Value);
						
						   questInfo.bComplete = bool.Parse(list["COMPLETE_YN"].Value);
						   // The list variable is reused for the local database row. A quest
						   // missing there is skipped and never added, leaving a gap in iIndex
						   // positions.
						   list = AndroidManager.Instance.sqlitemanager.GetQuest(questInfo.iQuestNum);
							if (list == null)
							{
								Debug.Log($"QuestManager::ApiQuestListCallback() - not found - {questInfo.iQuestNum}");
								continue;
							}
							Debug.Log($"QuestManager::ApiQuestListCallback() - {questInfo.iQuestNum}");
							questInfo.sQuestName				= list["QUEST_NAME"].Value;			// 퀘스트 제목
					        questInfo.sQuestContents			= list["QUEST_DETAIL"].Value;			// 퀘스트 내용
							questInfo.iRewardType				= list["REWARD_TYPE"].AsInt;
							if (questInfo.iRewardType == 2)
								questInfo.iRewardCnt = list["REWARD_AMOUNT"].AsInt / 1000;
							else
							questInfo.iRewardCnt				= list["REWARD_AMOUNT"].AsInt;
							questInfo.iGameType					= list["GAME_TYPE"].AsInt;
							
							questInfo.isMain					= list["REPEAT_YN"].AsInt == 0;
							questInfo.linked					= list["NESTED_YN"].AsInt == 1?list["NEXT_QUEST"].AsInt:-1;
							
							// Added only after both server and local fields are filled.
							AddQuest(questInfo);
					   }
				    }
				   catch
				   {
				   }
			   }

			   try
				{
					if(nextQuestNumArr.Count > 0)
					{
						Debug.Log("nextQuestNumArr count## " + nextQuestNumArr.Count);
						// Positions run 1..server list count because iIndex is the 1-based server
						// list position; a quest skipped for missing text leaves a gap, so its
						// position returns null and is passed over.
						for(int i = 0, ii = jsonData["List"].Count; i < ii; i++)
						{
							QuestList findQL = Instance.FindQuestIndex(i + 1);
							if(findQL != null)
							{
								for (int j = 0; j < nextQuestNumArr.Count; j++)
								{
									if (findQL.iQuestNum == nextQuestNumArr[j])
									{
										Instance.SendQuestListToGameServer((ushort)nextQuestNumArr[j]);
										// Marked rather than removed here so the j loop's indexes
										// stay valid.
										nextQuestNumArr[j] = -1;
									}
								}
							}
						}
						
						int listCount = nextQuestNumArr.Count - 1;
						// Walks backwards so RemoveAt does not shift entries not yet checked.
						for (int i = listCount; i >= 0; i--)
						{
							if (nextQuestNumArr[i] == -1)
								nextQuestNumArr.RemoveAt(i);
						}
						Debug.Log("nextQuestNumArr count@@ " + nextQuestNumArr.Count);
					}
					// The target is notified even when nothing was pending; an exception here,
					// such as a null target, is only logged.
					goEventTarget.SendMessage("OnUpdateQuestList");
				}
				catch(Exception e)
				{
					Debug.LogError("ApiQuestListCallback Error " + e.Message);
				}

		        // When the target is this object, OnUpdateQuestList has already sent the list with
		        // the clear flag, so the reset resend only happens for other targets.
		        if (goEventTarget != gameObject && isResetYn)
		           {
			           SendQuestListToGameServer(true);
			           isResetYn = false;
		           }
		   }
		}
		}
	}


	/// <summary>
	/// Reached through SendMessage when the target is this object. It sends the full list with the
	/// clear flag, then shows or hides top-menu badge 0 depending on whether any quest is complete.
	/// </summary>
	private void OnUpdateQuestList()
	{
		SendQuestListToGameServer(true);

		bool isComplete = false;
		// Every held quest is visited; positions can have gaps, so 1..QuestCount would miss some.
		foreach (QuestList ql in dtQuest.Values)
		{
			if(ql != null)
			{

				if (ql.bComplete)
				{
					isComplete = true;
					// One completed quest is enough to show the badge.
					break;
				}
			}
		}

		if(isComplete)
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(0);
		else
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(0);
	}
	/// <summary>
	/// 현재 날짜를 구합니다.
	/// </summary>
	/// <returns>현재 날짜(년월일)</returns>
	private string GetNowDate()
	{
		DateTime timeNow = DateTime.Now;

		// Zero-padded year, month and day joined with no separators, e.g. month 3 becomes "03",
		// giving eight digits.
		string sResult =
				string.Format("{0:0000}" + "{1:00}" + "{2:00}", timeNow.Year, timeNow.Month, timeNow.Day);

		return sResult;
	}
}
