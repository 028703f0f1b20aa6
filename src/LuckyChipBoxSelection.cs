/*
 * Runs a pick-one-of-several-boxes reward popup on tk2d UI with Spine box animations. Set stores
 * the reward type, the amounts and the order id, raises the foreground blockers and swaps cameras,
 * while OnEnable resets every box to closed. A click opens one box; when its animation completes,
 * the box shows monies[0], the other boxes open in turn with the remaining amounts, and a server
 * request for the chosen type goes out. A response with PROC_STAT "00" stores AccountReal in
 * earnMoney; other failures close the popup with an error message. OnClickOK credits earnMoney,
 * restores the UI and picks the next lobby step.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using SimpleJSON;

using static MGASClient;


public class LuckyChipBoxSelection : MonoBehaviour {

	public tk2dUIItem btnOK;
	public tk2dUIItem[] boxes;
	/// <summary>
	/// Chooses the title sprite in Set, the server call in OnComplete and the follow-up in
	/// OnClickOK; values other than 0 and 1 get none of these.
	/// </summary>
	public int luckyBoxType = 0;	//0 : LuckyChipBox, 1 : 777Coupon
	public tk2dSprite titleSpr;
	
	/// <summary>
	/// Index 0 is the amount shown in the chosen box; the other boxes read indexes 1 upward, so
	/// this array needs at least boxes.Length entries.
	/// </summary>
	private long[] monies;
	private string orderId;

	/// <summary>
	/// The box picked in OnClickBox, read again when its open animation completes.
	/// </summary>
	tk2dUIItem clickedItem;
	/// <summary>
	/// Amount from the server response, credited in OnClickOK only when it is above zero.
	/// </summary>
	long earnMoney = 0;

	void Start () {
	}

	/// <summary>
	/// Runs on every activation, so each time the popup reappears it starts with closed boxes,
	/// hidden amounts and clickable colliders.
	/// </summary>
	void OnEnable ()
	{
		init ();
	}

	/// <summary>
	/// Every box needs children named "box" (holding a SkeletonAnimation) and "sysfont", or the
	/// Find calls return null here.
	/// </summary>
	void init () 
	{
		btnOK.gameObject.SetActive (false);

		Spine.Unity.SkeletonAnimation tani = null;
		for(int i=0;i<boxes.Length;i++)
		{
			tani = boxes[i].transform.Find("box").GetComponent<Spine.Unity.SkeletonAnimation>();
			tani.AnimationName = "close";
			tani.loop = false;
			tani.Reset();

			boxes[i].transform.Find("sysfont").gameObject.SetActive(false);
			
			boxes[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Must be called before a box is clicked, since OnComplete and openBoxInterval index the
	/// monies stored here.
	/// </summary>
	public void Set(int p_luckyBoxType, long[] moneis, string orderId)
	{
		luckyBoxType = p_luckyBoxType;

		PopupManager.Instance.fgBlockObj.SetActive (true);
		N_StorePop storePop = CPopupManager.Instance.FindStorePop();
		if (storePop != null)
		{
			storePop.FGBlock.SetActive(true);

			// Passing true turns off the UI cameras under tk2dPopupManager and turns on
			// tutorialCamera; every close path passes false to reverse it.
			cameraOnOff(true);
		}

		monies = moneis;
		this.orderId = orderId;

		if (luckyBoxType == 0)
			titleSpr.SetSprite("luckychipbox_text_choicebox");


		else if (luckyBoxType == 1)
			titleSpr.SetSprite("mini_luckychipbox_text_choicebox");
	}

	//BOX 열릴때 
	
	public void OnClickBox(tk2dUIItem clickedItem)
	{
		// A disabled collider means a box was already picked, so repeat clicks are ignored.
		if (!clickedItem.GetComponent<BoxCollider>().enabled)
			return;

		// Turns off all colliders so only one box can be chosen until init runs again.
		foreach(tk2dUIItem item in boxes)
		{
			item.GetComponent<BoxCollider>().enabled = false;
		}
		
		this.clickedItem = clickedItem;
		
		Spine.Unity.SkeletonAnimation tani = clickedItem.transform.Find("box").GetComponent<Spine.Unity.SkeletonAnimation>();
		tani.AnimationName = "open";
		tani.loop = false;
		tani.Reset();
		// Removing the handler before adding it keeps a single subscription, so OnComplete fires
		// once per completed animation.
		tani.state.Complete -= OnComplete;
		tani.state.Complete += OnComplete;
	}

	/// <summary>
	/// Completes the chosen box: it shows its amount, and the tween callback opens the other boxes.
	/// The server call is sent right away and does not wait for the tween.
	/// </summary>
	void OnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		// Unsubscribes first so later completions on this skeleton do not run the reveal again.
		clickedItem.transform.Find("box").GetComponent<Spine.Unity.SkeletonAnimation>().state.Complete -= OnComplete;
		SysFontText actual = clickedItem.transform.Find("sysfont").GetComponent<SysFontText>();
		actual.gameObject.SetActive(true);
		actual.Text = string.Format(StringPack.STRING_CHIPS, monies[0]);
		actual.FontColor = new Color(1.0f, 0.93f, 0.33f);
		Vector3 pos = actual.transform.localPosition;
		// The label starts at the box centre and tweens back to its layout position over 0.5
		// seconds.
		actual.transform.localPosition = Vector3.zero;
		HotweenAnimation.MoveTo(actual.transform, pos, 0.0f, 0.5f, EaseType.EaseInSine, delegate() 
		{
			// cnt counts only the boxes not chosen, so they get monies[1], monies[2] and so on in
			// array order. For example, with three boxes and index 1 chosen, box 0 gets k=1 and
			// box 2 gets k=2.
			int cnt = 0;
			for(int i=0;i<boxes.Length;i++)
			{
				if (boxes[i] == clickedItem)
					continue;
				
				OpenBox(i, ++cnt);
			}
		});

		// Cleared before each request, so a response that does not store an amount leaves nothing
		// to credit in OnClickOK.
		earnMoney = 0;
		if (luckyBoxType == 0) {
			callLuckyChipBoxGet ();
		} else if (luckyBoxType == 1) {
			use777Coupon ();
		}
	}

	private void callLuckyChipBoxGet()
	{
		// Queued with a 10 second timeout and 2 retries, and sent only while a user number and
		// login token are set.
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
		                                       .SetController ("Payment/LuckyChipBox")
		                                       .SetParam(new MGASSetParam (el => 
		{
			if( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken ) ) { return false; }
			el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("order_id", orderId);
			
			return true;
		}))
		                                       .SetCallback(ApiLuckyChipBoxPostCallback)
		                                       .SetTimeout(10).SetRetryCount(2));
	}

	//777 쿠폰 사용함수
	public void use777Coupon()
	{
		// Unlike the lucky box call, this request sends no order id and sets no timeout or retry
		// count.
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
		                                       .SetController ("Payment/LuckyPackBox")
		                                       .SetParam(new MGASSetParam (el => 
		{
			if( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken ) ) { return false; }
			el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
			
			return true;
		}))
		                                       .SetCallback(coupon777Response));
		

	}

	/// <summary>
	/// Handles the response for type 1 the same way as ApiLuckyChipBoxPostCallback. Results other
	/// than success close the popup, and a timeout shows the check-network message instead of the
	/// general error.
	/// </summary>
	public void coupon777Response (RESULT result, string text)
	{
		JSONNode node = JSONNode.Parse (text);
		Debug.Log ("coupon777Response"+text);
		if (result == RESULT.SUCCESS)
		{
			if (node != null) 
			{
				string strResult = string.Empty;
				
				JSONNode jsResultNode = node["Result"]["PROC_STAT"];
				
				if(jsResultNode != null)
				{
					strResult = jsResultNode.Value;
				}
				
				Debug.Log("coupon777Response :: Result Code => " + strResult);
				
				if(strResult.Equals("00"))
				{
					// The amount comes from List.AccountReal, not from monies, and is credited in
					// OnClickOK.
					earnMoney = node["List"]["AccountReal"].AsLong;
				}
				else
				if(strResult.Equals("22"))	//이미 보상 받아서 서버에서 업데이트가 완료 되지 않은 경우
				{
				}
				else
				{
					gameObject.SetActive(false);
					
					N_StorePop storePop = CPopupManager.Instance.FindStorePop();
					
					if (storePop != null)
					{
						storePop.FGBlock.SetActive(false);
						
						cameraOnOff(false);
					}
					
					PopupManager.Instance.fgBlockObj.SetActive (false);
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG, null, false);
				}
			}
		}
		else if(result == RESULT.TIME_OUT)
		{
			gameObject.SetActive(false);
			
			N_StorePop storePop = CPopupManager.Instance.FindStorePop();
			
			if (storePop != null)
			{
				storePop.FGBlock.SetActive(false);
				
				cameraOnOff(false);
			}

			PopupManager.Instance.fgBlockObj.SetActive (false);
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_CHECK_NET_CONDITION, null, false);
		}
		else
		{
			gameObject.SetActive(false);
			
			N_StorePop storePop = CPopupManager.Instance.FindStorePop();
			
			if (storePop != null)
			{
				storePop.FGBlock.SetActive(false);
				
				cameraOnOff(false);
			}
			
			PopupManager.Instance.fgBlockObj.SetActive (false);
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG, null, false);
		}
	}

	/// <summary>
	/// Sets the not-chosen animation and starts its delayed reveal. AnimationName is set without
	/// Reset here, unlike init and OnClickBox.
	/// </summary>
	void OpenBox(int i, int k)
	{
		Spine.Unity.SkeletonAnimation tani = boxes[i].transform.Find("box").GetComponent<Spine.Unity.SkeletonAnimation>();
		tani.loop = false;
		tani.AnimationName = "opennot";
		
		StartCoroutine(openBoxInterval(boxes[i].transform.Find("box").GetComponent<Spine.Unity.SkeletonAnimation>(), k));
	}
	//box 목록 여는거

	
	IEnumerator openBoxInterval(Spine.Unity.SkeletonAnimation tani, int numk)
	{
		// Waits one second so the other amounts appear after the chosen box.
		yield return new WaitForSeconds(1.0f);
		
		SysFontText actual = tani.transform.parent.Find("sysfont").GetComponent<SysFontText>();
		actual.gameObject.SetActive(true);
		actual.Text = string.Format(StringPack.STRING_CHIPS, monies[numk]);
		// Uses a darker colour than the chosen box's label to mark these amounts as not won.
		actual.FontColor = new Color(0.5f, 0.43f, 0.22f);
		Vector3 pos = actual.transform.localPosition;
		actual.transform.localPosition = Vector3.zero;
		HotweenAnimation.MoveTo(actual.transform, pos, 0.0f, 0.5f, EaseType.EaseInSine, delegate() 
		{
			// The OK button appears only after the box with counter 2 finishes; with three boxes
			// that is the last box not chosen.
			if (numk == 2)
			btnOK.gameObject.SetActive(true);
		});
	}

	/// <summary>
	/// On a failure or timeout, or when the parsed node is null, this closes the popup, clears both
	/// blockers, restores the cameras and shows a message.
	/// </summary>
	public void ApiLuckyChipBoxPostCallback (MGASClient.RESULT result, string text)
	{
		if (result == RESULT.SUCCESS)
		{
			Debug.Log ("ApiLuckyChipBoxPostCallback :: "+text);
			JSONNode node = JSONNode.Parse (text);
			if (node != null) 
			{
				string strResult = string.Empty;

				JSONNode jsResultNode = node["Result"]["PROC_STAT"];

				if(jsResultNode != null)
				{
					strResult = jsResultNode.Value;
				}

				Debug.Log("ApiLuckyChipBoxPostCallback :: Result Code => " + strResult);

				if(strResult.Equals("00"))
				{
					earnMoney = node["List"]["AccountReal"].AsLong;
				}
				else
				if(strResult.Equals("22"))	//이미 보상 받아서 서버에서 업데이트가 완료 되지 않은 경우
				{
				}
				else
				{
					gameObject.SetActive(false);

					N_StorePop storePop = CPopupManager.Instance.FindStorePop();

					if (storePop != null)
					{
						storePop.FGBlock.SetActive(false);

						cameraOnOff(false);
					}

					PopupManager.Instance.fgBlockObj.SetActive (false);
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG, null, false);
				}
			} else {
				gameObject.SetActive(false);
				
				N_StorePop storePop = CPopupManager.Instance.FindStorePop();
				
				if (storePop != null)
				{
					storePop.FGBlock.SetActive(false);
					
					cameraOnOff(false);
				}
				
				PopupManager.Instance.fgBlockObj.SetActive (false);
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG, null, false);
			}
		}
		else if(result == RESULT.TIME_OUT)
		{
			gameObject.SetActive(false);

			N_StorePop storePop = CPopupManager.Instance.FindStorePop();

			if (storePop != null)
			{
				storePop.FGBlock.SetActive(false);

				cameraOnOff(false);
			}

			PopupManager.Instance.fgBlockObj.SetActive (false);
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_CHECK_NET_CONDITION, null, false);
		}
		else
		{
			gameObject.SetActive(false);
			
			N_StorePop storePop = CPopupManager.Instance.FindStorePop();
			
			if (storePop != null)
			{
				storePop.FGBlock.SetActive(false);
				
				cameraOnOff(false);
			}
			
			PopupManager.Instance.fgBlockObj.SetActive (false);
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG, null, false);
		}

	}

	void OnClickOK(tk2dUIItem clickedItem)
	{
		gameObject.SetActive(false);

		N_StorePop storePop = CPopupManager.Instance.FindStorePop();
		
		if (storePop != null)
		{
			storePop.FGBlock.SetActive(false);
		}

		// Divides tutorialCamera's depth by 100 each time OK is pressed.
		GameObject.Find ("tutorialCamera").GetComponent<tk2dCamera>().GetComponent <Camera> ().depth /= 100f;

		GameObject.Find ("tkLobbyManager").GetComponent <N_LobbyManager>().isCheckingChipBoxSelection = false;
		
		PopupManager.Instance.fgBlockObj.SetActive (false);

		// Only the server amount is added to the account; the coin effect below always shows
		// monies[0].
		if (earnMoney > 0)
			GlobalData.SetUserAccount (earnMoney, 0);

		CPopupManager.Instance.showEarnMoneyCoinEffNoMoneyUpdate (0L, monies [0], 0L);

		if(earnMoney > 0)
			GlobalData.updateTopMenuMoney();

		if(luckyBoxType == 0)
		{
			if (storePop != null)
			{
				storePop.checkLuckyChipBox();

				cameraOnOff(false);
			}
			else
			{
				Debug.Log("LuckyChipBoxSelection:OnClickOk::"+ SceneManager.Instance._eSceneStatePrev +" "+ PlayerPrefs.GetFloat("LuckyChipBoxCount" + GlobalData.g_iUSN));
				// Reads a per-user count and the last pay time from PlayerPrefs, with keys
				// suffixed by the user number.
				if(SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login && PlayerPrefs.GetFloat("LuckyChipBoxCount" + GlobalData.g_iUSN) <1)
				{
					string lastPayTime = PlayerPrefs.GetString ("LuckyChipBoxLastPayTime" + GlobalData.g_iUSN);
					Debug.Log ("LuckyChipBoxSelection:OnClickOk::"+lastPayTime);
					if(!string.IsNullOrEmpty(lastPayTime))
					{
						System.DateTime orderTime = System.Convert.ToDateTime(lastPayTime);
						Debug.Log ("LuckyChipBoxSelection:OnClickOk::"+ (System.DateTime.Now - orderTime).TotalSeconds);
						// Opens the store only when the stored pay time is less than 600 seconds
						// (ten minutes) old.
						if((System.DateTime.Now - orderTime).TotalSeconds < 600)
						{
							PopupManager.Instance.showStoreWithMode(5);
						}
					}	
				}
				else if(SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login)
				{
					// After login, the next lobby step depends on popupChkPck.bResult, reached
					// through SendMessage.
					GameObject cl = GameObject.Find("CasinoLobby");
					if(cl.GetComponent<CasinoLobby>().popupChkPck.bResult == 0)
					{
						cl.SendMessage("showNextOrderPop");
					}
					else
						cl.SendMessage("checkFacebookShareRewardKeyAndCallDaily");
				}
			}
		}
		else if(luckyBoxType == 1)
		{
			if (storePop != null)
			{
				cameraOnOff(false);
			}
		}
	}

	/// <summary>
	/// isOn true disables the UI cameras whose parent is named tk2dPopupManager and enables the one
	/// named tutorialCamera; false does the reverse. Other cameras are left alone.
	/// </summary>
	private void cameraOnOff(bool isOn)
	{
		tk2dUICamera[] cams = FindObjectsOfType<tk2dUICamera>();
		foreach(tk2dUICamera cam in cams)
		{
			if(cam.transform.parent != null && cam.transform.parent.name == "tk2dPopupManager")
			{
				cam.enabled = !isOn;
			}
			else if(cam.name == "tutorialCamera")
			{
				cam.enabled = isOn;
			}
		}
	}
}
