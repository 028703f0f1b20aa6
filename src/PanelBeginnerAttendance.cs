/*
 * Drives a day-by-day attendance panel for new users with NGUI buttons. Reset clears the buttons
 * and requests the day list for an event; the callback marks each day as done, claimable or not
 * yet claimable from ORDER_STATUS. Clicking a claimable day posts its day number, and after the
 * stamp tween SealCompleted shows the reward or, for item kind 3, registers an event entry that
 * can close the panel and load a game. onClickIdx is shared by the click handler, the coroutine
 * and all callbacks. OnClickHide closes the panel once and hands control to the lobby.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using static MGASClient;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class PanelBeginnerAttendance : MonoBehaviour {
	public UIButton[] items;
	public GameObject casinoLobbyObj;
	public BoxCollider colliderHideBtn;
	
	private int eventSeq;
	/// <summary>
	/// Index of the last clicked day button; later responses and the re-enable coroutine act on
	/// whatever value it holds when they run.
	/// </summary>
	private int onClickIdx = -1;
	private bool popupByUser = false;
	private JSONArray data;
	private JSONNode rewardResult;
	/// <summary>
	/// Set for guest users who claim day 1, 3 or 7, read on hide and cleared afterwards.
	/// </summary>
	private bool isRewarded = false;
	/// <summary>
	/// The buttons start disabled and unstamped until the response arrives. A fresh request is sent
	/// on each call.
	/// </summary>
	public void Reset(int eventSeq, bool popupByUser = false)
	{
		for( int i=0; i<items.Length; i++ ) {
			items[i].disabledColor = new Color(1,1,1);
			items[i].isEnabled = false;
			items[i].transform.Find("completed").gameObject.SetActive(false);
			items[i].transform.Find("todayFrame").gameObject.SetActive(false);
			items[i].transform.Find("light").GetComponent<UISprite>().spriteName = "beginner_event_bg3";
		}
		this.eventSeq = eventSeq;
		this.popupByUser = popupByUser;
		data = null;
		
		// The hide collider doubles as a one-time guard for OnClickHide, so it is re-armed on each
		// reset.
		colliderHideBtn.enabled = true;
		
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
		                                       .SetController ("/AttendanceEvent")
		                                       .SetParam(new MGASSetParam (el => 
		{
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				return false;
			el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(eventSeq);
			
			return true;
		}))
		                                       .SetCallback(ApiBeginnerAttendanceEventGet));
		
	}
	
	// 출석 데이터 세팅
	private void ApiBeginnerAttendanceEventGet(MGASClient.RESULT result, string text) 
	{
		Debug.Log("ApiBeginnerAttendanceEventGet : "+text);
		if (result == RESULT.SUCCESS) 
		{
			JSONNode node = JSON.Parse(text);
			if(node["Result"]["PROC_STAT"].Value.Equals("00"))
			{
				data = node["List"].AsArray;
				
				int highlightIdx = -1;
				
				// 이벤트 기엔 지난 날에 대한 세팅 처리
				for( int i=0; i<items.Length; i++ )
				{
					// data must hold at least items.Length entries, or this index fails.
					switch(data[i]["ORDER_STATUS"].AsInt)
					{
					case 1:	// completed
						items[i].transform.Find("completed").gameObject.SetActive(true);
						items[i].transform.Find("light").GetComponent<UISprite>().spriteName = "beginner_event_bg2";
						items[i].disabledColor = new Color(0.5f,0.5f,0.5f);
						items[i].isEnabled = true;
						// Enables and then disables the button so its disabled state is applied
						// again with the new grey disabledColor.
						items[i].isEnabled = false;
						break;
					case 2:	// clickable
						highlightIdx = i;
						items[highlightIdx].transform.Find("todayFrame").gameObject.SetActive(true);
						items[highlightIdx].isEnabled = true;
						break;
					case 3:	// Not to Click
						// A not-yet day is highlighted and clickable only when no claimable day
						// came before it, so tapping it shows the come-back-tomorrow toast.
						if(highlightIdx == -1)
						{
							items[i].transform.Find("todayFrame").gameObject.SetActive(true);
							items[i].isEnabled = true;
						}
						break;
					}
				}
			}
		}
	}
	
	// 버튼 클릭
	public void OnClickItem()
	{
		// Button names must be the zero-based day index as digits; int.Parse throws on anything
		// else.
		onClickIdx = int.Parse(UIButton.current.name);

		switch(data[onClickIdx]["ORDER_STATUS"].AsInt)
		{
		case 2:	// clickable
			// Disabled before the request so the same day cannot be claimed twice while it is in
			// flight.
			items[onClickIdx].isEnabled = false;
			AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
			                                       .SetController ("/AttendanceEvent")
			                                       .SetParam(new MGASSetParam (el => 
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					return false;
				el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", eventSeq);
				// The server day is one-based, so button "3" posts event_day 4.
				el.AddBodyParam("event_day", onClickIdx+1);
				
				return true;
			}))
			                                       .SetCallback(ApiBeginnerAttendanceEventRewardReceived));
			break;			
		case 3:	// Not to Click
			items[onClickIdx].isEnabled = false;
			
			PopupManager.Instance.showToastMsgWithoutSoftReturn (StringPack.STRING_BEGINNER_ATTENDANCE_TOMORROW, 1.0f, 1000);

			// The button comes back after one second; OnClickHide's StopAllCoroutines cancels this
			// if the panel closes first.
			StartCoroutine(EnableItem());
			break;
		}
	}
	IEnumerator EnableItem()
	{
		yield return new WaitForSeconds(1);
		items[onClickIdx].isEnabled = true;
	}

	private void ApiBeginnerAttendanceEventRewardReceived(MGASClient.RESULT result, string text)
	{
		Debug.Log("ApiBeginnerAttendanceEventRewardReceived : "+text);
		if (result == RESULT.SUCCESS) 
		{
			rewardResult = JSON.Parse(text);
			if(rewardResult["Result"]["PROC_STAT"].Value.Equals("00"))
			{
				items[onClickIdx].transform.Find("todayFrame").gameObject.SetActive(false);
				items[onClickIdx].transform.Find("completed").gameObject.SetActive(true);
				items[onClickIdx].disabledColor = new Color(0.5f,0.5f,0.5f);
				items[onClickIdx].isEnabled = true;
				items[onClickIdx].isEnabled = false;
				Transform completed = items[onClickIdx].transform.Find("completed");

				// The stamp starts at five times its size and shrinks to normal over 0.4 seconds
				// before SealCompleted runs.
				completed.localScale = new Vector3(5f,5f,1f);
				HotweenAnimation.ScaleTo(completed, Vector3.one, 0.0f, 0.4f, EaseType.Linear, SealCompleted);
				return;
			}
		}

		// Any other result re-enables the button so the day can be claimed again.
		items[onClickIdx].isEnabled = true;
	}
	
	void SealCompleted()
	{
		Debug.Log("SealCompleted");

		FindObjectOfType<CasinoLobby> ().sndPlayer.playSound (4);
		
		// Reads the reward saved by the claim response, so it relies on rewardResult being set
		// before the tween ends.
		int itemKind = rewardResult["List"]["ITEM_KIND"].AsInt;
		long rewardCnt = rewardResult["List"]["REWARD_CNT"].AsLong;
		
		switch(itemKind)
		{
		case 1:	// 보유 머니
		case 2:
			if(itemKind == 1)
			{}
			else
				rewardCnt = (rewardCnt/1000);
			
			GameObject gbj = PopupManager.Instance.createRewardPop ();
			gbj.GetComponent <N_RewardPop>().setReward (StringPack.STRING_DAILY_EXP_BONUS_GET, rewardCnt, (itemKind == 1), 
			                                               rewardResult["List"]["USER_LEVEL_POINT"].AsLong,
			                                               rewardResult["List"]["LEVEL_UP_YN"].AsBool,
			                                               rewardResult["List"]["VIP_LEVELUP_YN"].AsBool, null, 0);
			
			// Unlocks the next day right away, unless the claimed day was the last.
			if(onClickIdx+1 < items.Length)
			{
				items[onClickIdx+1].transform.Find("todayFrame").gameObject.SetActive(true);
				items[onClickIdx+1].isEnabled = true;
			}
			
			if (LobbyManager.Instance.bGuest) 
			{
				if (onClickIdx == 0 || onClickIdx == 2 || onClickIdx == 6)
					isRewarded = true;
			}

			break;
		case 3:	// 게임 슬롯
			// Item kind 3 registers the event entry named by List.EVENT_NO instead of showing a
			// reward popup.
			AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
			                                       .SetController ("/EventApplicant")
			                                       .SetParam(new MGASSetParam (el => 
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					return false;
				el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", rewardResult["List"]["EVENT_NO"].Value);
				
				return true;
			}))
			                                       .SetCallback(ApiEventApplicantEventCallback));
			break;
		}
	}

	void ApiEventApplicantEventCallback (RESULT result, string text) 
	{
		Debug.Log( string.Format("ApiEventApplicantEventCallback => {0}", text ));
		
		if(result == RESULT.SUCCESS)
		{
			JSONNode root = JSONNode.Parse( text );
			
			if( root == null )
			{
				return;
			}
			// Reads PROC_STAT from the root, not from Result like the other responses in this
			// panel.
			string strResult = root["PROC_STAT"].Value;
			
			switch(strResult)
			{
			case "00":
				//이벤트 지급시 창을 닫고 러닝 이벤트 추가..
				colliderHideBtn.enabled = false;	// 또 결과표 나와서 한번만 열리게 막음
				
				FindObjectOfType<N_LobbyManager> ().baseUIChanged ();
				
				gameObject.SetActive (false);
				
				// Only the second and fifth day buttons (indexes 1 and 4) lead to a game load;
				// others just close the panel.
				if (onClickIdx == 1)
				{
					N_GData.instance.setAttGameEventCode (69, rewardResult["List"]["EVENT_NO"].AsInt);
					FindObjectOfType<N_LobbyManager> ().downLoadOrSetGame (69);
				}
				else if (onClickIdx == 4)
				{
					N_GData.instance.setAttGameEventCode (67, rewardResult["List"]["EVENT_NO"].AsInt);
					FindObjectOfType<N_LobbyManager> ().downLoadOrSetGame (67);
				}
				break;
			}
		}
	}
	
	public void OnClickHide()
	{
		if(colliderHideBtn.enabled == true)
		{
			colliderHideBtn.enabled = false;
			
			// Cancels a pending EnableItem so it does not touch a button after the panel closes.
			StopAllCoroutines();
			
			FindObjectOfType<N_LobbyManager> ().baseUIChanged ();
			
			gameObject.SetActive (false);
			
			// 유닛 최초 인입시에는 팝업 닫으면 다음 팝업
			// 메뉴 버튼 눌러서는 새로고침, 다음 팝업을 띄우지 않음.
			
			if(popupByUser == false)
			{
				casinoLobbyObj.SendMessage ("checkFacebookShareEvent", isRewarded);
			}
			else
			{
				if (LobbyManager.Instance.bGuest) 
				{
					if (isRewarded)
						ButtonManager.Instance.GeustPeristalsis (null);
				}
			}
			
			isRewarded = false;
			
			FindObjectOfType<N_LobbyManager> ().beginnerAttendanceBt.gameObject.SetActive (true);
		}
	}
}
