/*
 * Shows the daily big-wheel popup and pays out its chips. onShow marks the wheel as shown and
 * builds the wheel's slots. With no loginPopPck it closes at once. Otherwise it pins the ticker
 * and shows the part chosen by showType, and any showType other than 0 starts wheelAni. wheelAni
 * waits one second, spins to the slot named by bDailyChipNo, and polls isRotStart until the
 * tween's onRotStop callback clears it, then shows the chip reward. OnClickCollect shows the coin
 * effect, queues the payment request and closes through onClickClose, which picks the lobby popup
 * that comes next.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using static MGASClient;
using Holoville.HOTween;

public class N_Lobby_BigWheel : CPopupBase {
	public Transform wheelObj;
	public Transform wheelCollPre;

	N_SoundPlayer sndPlayer;
	public Transform tickerTran;
	public GameObject rewardPop;
	public tk2dTextMesh rewardChip;
	public LMSC_LOGIN_POPUP_CHK_RES loginPopPck;

	public int showType;

	public GameObject[] typeObjs;

	public Transform viewObj;

	public N_WheelRot nWheel;
	int itemIndex;

	bool isRotStart;
	/// <summary>
	/// Degrees between slots; 15 slots at 24 degrees each fill exactly 360.
	/// </summary>
	float oneAngle = 24;
	float timeScale = 8;

	/// <summary>
	/// Static, so it stays set for later instances of this popup once any of them has been shown.
	/// </summary>
	public static bool isDailyBigWheelShowed = false;

	protected override void onShow() {
		isDailyBigWheelShowed = true;
		initWheel();
		if (loginPopPck != null) {
			viewObj.gameObject.SetActive(true);
			StartCoroutine("tickerSticky");
			N_Utils.setObjActiveInArr(typeObjs, showType);

			if (showType == 0) {
			} else {
				StartCoroutine("wheelAni");
			}
			HotweenAnimation.ScaleFromTo(viewObj,Vector3.zero, Vector3.one*1.3f, 0, 0.3f);

			HotweenAnimation.ScaleTo(viewObj, Vector3.one*0.9f, 0.31f, 0.1f);
			HotweenAnimation.ScaleTo(viewObj,Vector3.one, 0.42f, 0.1f);
		} else {
			onClickClose();
		}

	}

	IEnumerator tickerSticky() {
		while (true) {
			// Runs once per frame until the object is destroyed or its coroutines are stopped, so
			// the ticker snaps back to its fixed spot even if the spinning wheel's collider pushes
			// it.
			yield return 0;
			tickerTran.localPosition = Vector3.down * 337.65f;
		}
	}

	void initWheel() {
		for (int i = 0; i < 15; i++) {
			Transform item = Instantiate (wheelCollPre) as Transform;
			item.gameObject.layer = gameObject.layer;
			NGUITools.SetChildLayer ( item, gameObject.layer );
			item.parent = wheelObj;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			// Slot i sits at -24*i degrees, so slot 0 is at 0 and slot 5 at -120.
			item.localEulerAngles = new Vector3 (0, 0, -oneAngle * i);
			item.name = i.ToString ();
		}
	}

	public void onClickSpin() {
	}

	public void OnClickBuyItem()
	{
		string itemID = string.Empty;

		itemID = loginPopPck.nDailyItemNo.ToString();

		Debug.Log("BigWheel Item :: " + itemID);

		// The offer is tagged before InAppBuy so the purchase can be identified as the daily
		// big-wheel offer.
		AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();
		AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL;

		Close();

		AndroidManager.Instance.InAppBuy(itemID);
	}

	void rotStart(int p_index) {
		nWheel.angle = 0;
		isRotStart = true;

		tickerTran.GetComponent<BoxCollider>().enabled = true;

		// The target is two full turns plus an offset. For index 5 it is -720 - (360 - 120) =
		// -960, which modulo 360 is 120 and cancels slot 5's -120 local angle.
		HotweenAnimation.RotRotateTo(nWheel, -720 - (360 - (oneAngle * p_index)), 0, timeScale, EaseType.EaseOutCubic, onRotStop);
	}

	public void onRotStop() {
		isRotStart = false;
	}

	IEnumerator wheelAni() {
		yield return new WaitForSeconds(1.0f);
		rotStart(loginPopPck.bDailyChipNo);
		while(isRotStart) {
			yield return 0;
		}
		rewardChip.text = GameManager.Instance.ToStringMoney(loginPopPck.n64DailyChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		rewardPop.SetActive(true);
		rewardPop.transform.localScale = Vector3.one * 3f;
		HotweenAnimation.ScaleTo(rewardPop.transform, new Vector3(1, 1, 1), 0, 0.3f, EaseType.EaseInCirc);
		yield return new WaitForSeconds (0.3f);
	}

	private void ApiDailyWheelCheckCallback(RESULT result, string text)
	{
		if(result == RESULT.SUCCESS) {
			Debug.Log("ApiSpecialDayCashChipBoxCheckCallback :: ResponseApi => " + text);

			JSONNode node = JSONNode.Parse(text);
			if(node != null) {
				string resultCode = string.Empty;

				JSONNode result_code = node["Result"]["PROC_STAT"];
				if(result_code != null)
					resultCode = result_code.Value;

				Debug.Log("ApiSpecialDayCashChipBoxCheckCallback :: Result Code => " + resultCode);

				// A missing PROC_STAT leaves resultCode empty, so it also falls through to
				// closeByError. Only "00" keeps the popup open.
				if(resultCode.Equals("00")) {
				} else {
					if("22".Equals(resultCode)) {
						closeByError();
					} else if("41".Equals(resultCode)) {
						closeByError();
					} else {
						closeByError();
					}
				}
			}
		}
	}

	private void closeByError() {
		GameObject.FindObjectOfType<CasinoLobby>().showNextOrderPop();
		this.Close();
	}

	public void OnClickCollect(tk2dUIItem p_item) {
		StartCoroutine("IECloseAni");
		// Disabling the button's collider stops a second tap from queuing a second payment
		// request.
		p_item.GetComponent<Collider>().enabled = false;

		CPopupManager.Instance.showEarnMoneyCoinEff(0, loginPopPck.n64DailyChip, 0);
		AndroidManager.Instance.mgasclient.Enq (
			MGASElement.Create ()
			.SetController ("Payment/DailyPaymentChip/v1")
			.SetParam (
				new MGASSetParam (
				(MGASElement el) => {
					// Returning false here, before any parameter is added, is how the request
					// reports that there is no logged-in user.
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
						return false;
					}
					el.AddBodyParam ("usn", GlobalData.g_iUSN).AddBodyParam ("login_token", GlobalData.g_strLoginToken).AddBodyParam ("order_id", loginPopPck.szDailyOderId);


					return true;
				}
			)
		)
			.SetCallback(null)
			.SetTimeout(10)
			.SetRetryCount(2)
		);

	}

	IEnumerator IECloseAni() {
		yield return new WaitForSeconds(0.01f);
		onClickClose();
	}

	public void onClickClose() {
		if (!string.IsNullOrEmpty (GlobalData.g_strMonthlyPackageOrderId)) {
			// The attendance popup is only shown while the monthly package's timeout is still in
			// the future. An expired package goes to the next order popup, like having no package.
			if ((GlobalData.g_spanMonthlyPackageTimeOut - System.DateTime.Now).TotalSeconds > 0) {
				PopupManager.Instance.ShowDailyAttendance(true);
			} else {
				GameObject.FindObjectOfType<CasinoLobby>().SendMessage("showNextOrderPop");
			}
		} else {
			GameObject.FindObjectOfType<CasinoLobby>().SendMessage("showNextOrderPop");
		}
		Close();
	}

}
