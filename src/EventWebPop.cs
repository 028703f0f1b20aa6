/*
 * A popup that shows notice or event web pages inside an embedded web view, with a two-tab toggle
 * to switch between them. onShow lays out the popup from the camera's top anchor, builds both
 * URLs, creates the web view and loads the page chosen by showType. Messages sent from the page
 * arrive in onCallFromWeb, which can open a store, open an external URL or start guest account
 * linking. clickClose destroys the web view and, when showType is 1, lets the lobby continue with
 * its next popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventWebPop : CPopupBase {

	public Transform closeBt;

	public WebViewObject webViewObject;

	private string notiUrl = string.Empty;
	private string eventUrl = string.Empty;

	public tk2dSlicedSprite bgSpr;

	public int showType = 0; // 노티표시 = 0, 이벤트표시 = 1

	public Transform btObjs;

	public tk2dUIToggleButtonGroup tapGroup;

	protected override void onShow()
	{
		this.initWebObj();

		if( this.showType == 1 )
		{
			this.showEventView();
		}
		else
		{
			this.showNoticeView();
		}

		base.onShow();
	}

	static Dictionary<string, int> dru;

	public void initWebObj()
	{

		// The button row sits 55 units below the top anchor.
		Vector3 pos = this.btObjs.localPosition;
		pos.y = CPopupManager.Instance.cameraTopAnchor.localPosition.y - 55;
		this.btObjs.localPosition = pos;


		// Example: with the anchor at y 400, topEdge is 330 and bottomEdge is -378, so the
		// background is centred at (330 - 378) / 2 = -24 and is 708 units tall.
		int topEdge = (int)( CPopupManager.Instance.cameraTopAnchor.localPosition.y - 70 );
		int bottomEdge = - (int)( CPopupManager.Instance.cameraTopAnchor.localPosition.y - 22 );

		Vector3 sprPos = this.bgSpr.transform.localPosition;
		sprPos.y = ( ( topEdge + bottomEdge ) / 2 );
		
		this.bgSpr.transform.localPosition = sprPos;
		this.bgSpr.dimensions = new Vector2( 999.4f, (topEdge - bottomEdge ) );

		// The host depends on the build target: REAL and MARKET share one host, DEV_QA has its
		// own, and any other value uses the dev host. Each URL carries the platform, g_iUSN and
		// g_strLoginToken as path segments.
		if(GlobalDefine._My_Developer == MY_DEVELOPER.REAL || GlobalDefine._My_Developer == MY_DEVELOPER.MARKET)
		{
			notiUrl = string.Format("https://help.game-portal.example/Notice/List/{0}/1/{1}/{2}", ClientInfo.Instance.GetPlatform(), GlobalData.g_iUSN, GlobalData.g_strLoginToken);
			eventUrl = string.Format("https://help.game-portal.example/Event/List/{0}/1/{1}/{2}", ClientInfo.Instance.GetPlatform(), GlobalData.g_iUSN, GlobalData.g_strLoginToken);
		}
		else if(GlobalDefine._My_Developer == MY_DEVELOPER.DEV_QA)
		{
			notiUrl = string.Format("https://qa-help.dev-studio.example/Notice/List/{0}/1/{1}/{2}", ClientInfo.Instance.GetPlatform(), GlobalData.g_iUSN, GlobalData.g_strLoginToken);
			eventUrl = string.Format("https://qa-help.dev-studio.example/Event/List/{0}/1/{1}/{2}", ClientInfo.Instance.GetPlatform(), GlobalData.g_iUSN, GlobalData.g_strLoginToken);
		}
		else
		{
			notiUrl = string.Format("https://dev-help.dev-studio.example/Notice/List/{0}/1/{1}/{2}", ClientInfo.Instance.GetPlatform(), GlobalData.g_iUSN, GlobalData.g_strLoginToken);
			eventUrl = string.Format("https://dev-help.dev-studio.example/Event/List/{0}/1/{1}/{2}", ClientInfo.Instance.GetPlatform(), GlobalData.g_iUSN, GlobalData.g_strLoginToken);
		}

		// A new GameObject is made on every call, and onShow calls this on every show; clickClose
		// is what removes it.
		webViewObject = ( new GameObject("WebViewObject") ).AddComponent<WebViewObject>();
		
		// Every message from the page is logged and then handed to onCallFromWeb.
		webViewObject.Init((msg) =>
		                   {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
			this.onCallFromWeb(msg);
		}, false);
		// Side margins are 12% of the screen width each (half the width times 0.24). The top and
		// bottom margins scale half the screen height by 90 or 33 over the anchor's y. Example: a
		// 1280x720 screen with the anchor at 400 gives 153 per side, 81 at the top and 29 at the
		// bottom.
		webViewObject.SetMargins((int)(Screen.width/2 * 0.24f), (int)(Screen.height/2 * (90/CPopupManager.Instance.cameraTopAnchor.localPosition.y)), (int)(Screen.width/2 * 0.24f), (int)(Screen.height/2 * (33/CPopupManager.Instance.cameraTopAnchor.localPosition.y)));
		webViewObject.SetVisibility(true);
	}

	public void onCallFromWeb(string p_value)
	{
		Debug.Log("onCallFromWeb " + p_value );

		// The first comma-separated token picks the action; only "open" reads a second token.
		string[] splitedValueArr = p_value.Split(',');


		switch( splitedValueArr[0] )
		{

			case "shopnomal":
				CPopupManager.Instance.showStore();
				// showType is reset before closing so that clickClose does not ask the lobby for
				// its next popup.
				this.showType = 0;
				this.clickClose();
				break;

			case "shopmonthly":
				PopupManager.Instance.ShowPreminumStore();
				this.showType = 0;
				this.clickClose();
				break;
			
			case "open":
				
				// "open" with nothing after the comma does nothing.
				if( splitedValueArr.Length > 1 )
				{
					Application.OpenURL(splitedValueArr[1]);
				}

				break;

			case "facebookLogin":
				// This only acts for guests; for other users the popup stays open.
				if(LobbyManager.Instance.bGuest)
				{
					ButtonManager.Instance.GeustPeristalsis(null);
					this.showType = 0;
					this.clickClose();
				}
				break;

		}

	}

	private void openUrl(string p_url)
	{
		webViewObject.LoadURL(p_url);
	}

	public void onClickTab()
	{
		// Index 0 is the notice tab; any other index shows events.
		if( this.tapGroup.SelectedIndex == 0 )
		{
			this.showNoticeView();
		}
		else
		{
			this.showEventView();
		}

	}

	public void showNoticeView()
	{
		// Setting the index keeps the tabs in step when a view is opened from code, as onShow
		// does.
		this.tapGroup.SelectedIndex = 0;
		Debug.Log("showNoticeView");
		this.openUrl(this.notiUrl);
	}

	public void showEventView()
	{
		this.tapGroup.SelectedIndex = 1;
		Debug.Log("showEventView");
		this.openUrl(this.eventUrl);
	}

	public void clickClose()
	{
		// The web view is an unparented GameObject of its own, so closing the popup alone would
		// leave it alive.
		if( webViewObject != null )
		{
			GameObject.Destroy(this.webViewObject.gameObject);
		}

		this.Close();
		
		// Only the event view hands control back to the lobby's popup sequence.
		if( this.showType == 1 )
		{
			FindObjectOfType<CasinoLobby>().showNextOrderPop();
		}
	}

}
