/*
 * Lobby event popups built on CPopupBase. Each one closes by hiding itself, bringing back the
 * dimmer and UI cameras once the popup stack is empty, refreshing the lobby base UI and destroying
 * its object. Most of them then message CasinoLobby to show the next popup in its queue. A flag
 * set before Close suppresses that request when a button click has already sent the player
 * somewhere else. The review popup instead posts an entry request and shows a result popup chosen
 * from the server's PROC_STAT code.
 */
using UnityEngine;

public class CPopEvent1 : CPopupBase
{
	public System.Action<CPopEvent1> clickEvent1;
	/// <summary>
	/// Set by ClickEvent1 before Close. While it is true, onClose does not ask CasinoLobby for the
	/// next ordered popup, because the click has already started something else.
	/// </summary>
	bool isGameStart = false;
	
	public void ClickEvent1()
	{
		GameObject.FindObjectOfType<CasinoLobby>().clickEvent1();
		isGameStart = true;
		Close();
	}
	
	protected override void onClose()
	{
		gameObject.SetActive(false);
		// CloseCoroutine has taken this popup off the shared stack (popups with isIgnoreDepth never
		// touch it); the dimmer and UI cameras come back only when the stack empties.
		if(isIgnoreDepth == false)
		{
			if(CPopupManager.Instance.popupStack.Count == 0)
			{
				PopupManager.Instance.goAlpha.SetActive(false);
				tk2dUICameras(true);
			}
		}
			
		Debug.Log("onClose : " + gameObject.name + " stak : " + CPopupManager.Instance.popupStack.Count);
		GameObject casino = GameObject.Find("CasinoLobby");
		// The next ordered popup is requested only when the lobby object exists, its
		// popupChkPck.bResult is 0 and the event button was not pressed.
		if(casino != null && casino.GetComponent<CasinoLobby>().popupChkPck.bResult == 0 && isGameStart == false)
			casino.SendMessage("showNextOrderPop");
	
		GameObject.FindObjectOfType<N_LobbyManager>().baseUIChanged();
		GameObject.Destroy(gameObject);
	}
}


public class CPopEvent2 : CPopupBase
{
	public System.Action<CPopEvent2> clickEvent2;
	
	/// <summary>
	/// Unlike CPopEvent1, this forwards the click without closing or setting a flag. A later close
	/// therefore still requests the next ordered popup when bResult is 0.
	/// </summary>
	public void ClickEvent2()
	{
		GameObject.FindObjectOfType<CasinoLobby>().clickEvent1();
	}
	
	protected override void onClose()
	{
		gameObject.SetActive(false);
		if(isIgnoreDepth == false)
		{
			if(CPopupManager.Instance.popupStack.Count == 0)
			{
				PopupManager.Instance.goAlpha.SetActive(false);
				tk2dUICameras(true);
			}
		}
		
		GameObject casino = GameObject.Find("CasinoLobby");
		if(casino != null && casino.GetComponent<CasinoLobby>().popupChkPck.bResult == 0)
			casino.SendMessage("showNextOrderPop");

		Debug.Log("onClose : " + gameObject.name + " stak : " + CPopupManager.Instance.popupStack.Count);
		GameObject.FindObjectOfType<N_LobbyManager>().baseUIChanged();
		GameObject.Destroy(gameObject);
	}
}



public class CPopGameEvent : CPopupBase
{
	public enum PopupType {launch, eventGame};
	
	bool isGameStart = false;
	public System.Action<CPopGameEvent> clickEvent1;
	/// <summary>
	/// Chooses what ClickEvent1 opens: launch shows the new-game download popup and eventGame shows
	/// the event-game download popup.
	/// </summary>
	public PopupType popupType = PopupType.launch;
	
	public void ClickEvent1()
	{
		if(popupType == PopupType.launch)
			GameObject.FindObjectOfType<CasinoLobby>().showNewGameEventGameDownPop();
		else if(popupType == PopupType.eventGame)
			GameObject.FindObjectOfType<CasinoLobby>().showEventGameDownPop();
		
		isGameStart = true;
		
		Close();
	}
	
	protected override void onClose()
	{
		gameObject.SetActive(false);
		if(isIgnoreDepth == false)
		{
			if(CPopupManager.Instance.popupStack.Count == 0)
			{
				PopupManager.Instance.goAlpha.SetActive(false);
				tk2dUICameras(true);
			}
		}
			
		Debug.Log("onClose : " + gameObject.name + " stak : " + CPopupManager.Instance.popupStack.Count);
		GameObject.FindObjectOfType<N_LobbyManager>().baseUIChanged();
		
		// Unlike the CPopEvent popups, this requests the next ordered popup without checking
		// bResult. It is skipped only after the button was used.
		if(!isGameStart)
			GameObject.FindObjectOfType<CasinoLobby>().SendMessage("showNextOrderPop");
		GameObject.Destroy(gameObject);
	}
}

public class CPopReview : CPopupBase {
	static MGASClient.MGASSetParam dka;
	
	
	public event System.Action<CPopupBase> SendReview;

	bool isReviewURLOpened 	= false;
	bool isReviewSended 	= false;

	int resultPopType 		= -1;

	
	/// <summary>
	/// Opens the store page from the first BASIC_INFO entry and then sends the entry request. The
	/// URL opens on every call, but the request goes out only once.
	/// </summary>
	public void sendReview()
	{
		// URL 열기
		Application.OpenURL(ClientInfo.Instance._client_info.BASIC_INFO[0].android_market);
		isReviewURLOpened = true;

		// 팝업 표시
		onReviewSended();
	}

	public void onReviewSended()
	{
		// Blocks a second request from repeated taps. The flag is set before Enq, so it already
		// holds while the first request is pending.
		if(isReviewSended)
			return;

		{
			isReviewSended = true;
			AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create()
			.SetController("/EventApplicant")
			.SetParam(new MGASClient.MGASSetParam((el) => {
				// Without a user number or a login token, the builder returns false and adds no
				// body fields.
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					return false;
				el
				.AddBodyParam("event_seq", 2)
				.AddBodyParam("usn", GlobalData.g_iUSN)
				.AddBodyParam("login_token", GlobalData.g_strLoginToken);
				return true;
			}))
			.SetCallback(ApiEventApplicantCallback));		
		}
	}


	public void OnClosePopup() {
		GameObject.FindObjectOfType<N_LobbyManager>().baseUIChanged();
		// Sends this popup's object name so CasinoLobby can tell which popup finished. The base
		// close runs after the lobby has been notified.
		GameObject.Find("CasinoLobby").SendMessage("showNextPop", gameObject.name);
		onClickBtnClose();
	}

	public void ApiEventApplicantCallback(MGASClient.RESULT result, string text) 
	{
		if (result == MGASClient.RESULT.SUCCESS) 
		{
			//확인팝업표시(구글마켓당점수 응모성공)

			string text_result = text;

			Debug.Log("review ResponseApi => " + text_result );

			SimpleJSON.JSONNode jsonObject = SimpleJSON.JSONNode.Parse(text_result);
			if(jsonObject != null) {
				// If PROC_STAT is missing, errorCode stays empty and falls through to the common
				// error message (type 2).
				string errorCode = string.Empty;
				var proc_stat = jsonObject["PROC_STAT"];
				if(proc_stat != null) {
					errorCode = proc_stat.Value;
				}
				Debug.Log("결과 에러코드 => " + errorCode);
				// 정상처리
				if(errorCode.Equals("00")) {
					// 팝업에 문구 적용
					resultPopType = 0;
					// The success code and the already-processed code both store isReviewed = 1 in
					// PlayerPrefs. Any other code leaves that key untouched.
					PlayerPrefs.SetInt("isReviewed", 1);
				}
				// 이미 처리된 이벤트인 경우
				else if (errorCode.Equals("31")) {
					// 팝업에 문구 적용
					resultPopType = 1;
					PlayerPrefs.SetInt("isReviewed", 1);
				}
				else {
					// 나머지 에러 케이스는 공통 문구 적용
					resultPopType = 2;
				}

				showPopResult();
			}
			else {
				// A body that does not parse takes the same path as a failed request.
				FailedResponseApi();
			}
		}			
		else
		{
			FailedResponseApi();
		}
	}

	/// <summary>
	/// resultPopType picks the message index: 0 and 1 map to their own entries, and 2 or any other
	/// value maps to entry 2. It is reset to -1 before the popup closes.
	/// </summary>
	private void showPopResult() {
		if(resultPopType == 0) {
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_EVENT_REWARD_MSG[0], null, false);
		}
		else if(resultPopType == 1) {
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_EVENT_REWARD_MSG[1], null, false);
		}
		else {
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_EVENT_REWARD_MSG[2], null, false);
		}
		resultPopType = -1;

		OnClosePopup();
	}

	public void FailedResponseApi()
	{
		// Here the popup closes before the error message is created, the reverse of the order in
		// showPopResult.
		OnClosePopup();

		PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_REVIEW_ERROR, null, false);
	}

	private void OnApplicationFocus() {
	}

	void OnApplicationPause()
	{
		Debug.Log("OnApplicationPause !!!!!!!!!! ");
	}
}

public class CPopEventMonthlyMem : CPopupBase
{
	public System.Action<CPopEventMonthlyMem> clickItemAction;
	
	bool	isSendUse	=	false;
	
	public void ClickItemAction()
	{
		// Set before Close so onClose does not queue the next ordered popup on top of the store.
		isSendUse = true;
		
		GameObject.FindObjectOfType<CasinoLobby>().onShowStore();
		
		Close();
	}
	
	protected override void onClose()
	{
		gameObject.SetActive(false);
		if(isIgnoreDepth == false)
		{
			if(CPopupManager.Instance.popupStack.Count == 0)
			{
				PopupManager.Instance.goAlpha.SetActive(false);
				tk2dUICameras(true);
			}
		}
		
		Debug.Log("onClose : " + gameObject.name + " stak : " + CPopupManager.Instance.popupStack.Count);
		GameObject casino = GameObject.Find("CasinoLobby");
		
		// casino is tested with Unity's object truthiness, so a destroyed lobby object counts as
		// missing.
		if(casino && isSendUse == false)
			casino.SendMessage("showNextOrderPop");
		
		GameObject.FindObjectOfType<N_LobbyManager>().baseUIChanged();
		GameObject.Destroy(gameObject);
	}
}
