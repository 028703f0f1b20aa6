/*
 * Runs a timed limited offer. InitOffer fetches the offer's sequence, type and info from the
 * server and starts a countdown label, and buyItem starts an in-app purchase once that data has
 * loaded. The static helpers keep the offer timing in PlayerPrefs as DateTime tick strings: the
 * offer is open for 15 minutes from its stored open time and may reappear 48 hours after its
 * stored last time. Similar 24-hour checks cover a premium event, capped at three shows, and a
 * guest Facebook prompt. A DateTime tick is 100 ns, so 600000000 ticks make one minute.
 */
using UnityEngine;
using System.Collections;
using System;

public class CPopUpLimitedOffer : CPopupBase
{
   
    public tk2dTextMesh lastTimeLabel;
    [SerializeField]
    tk2dTextMesh TextChip;

    private string seqValue = string.Empty;
    protected int offer_type;
    protected long baseInfo;
    bool bDidLoad = false;

    public static string TIME_OFFER_LASTTIME = "timeofferlasttime";
    public static string TIME_OFFER_OPENTIME = "timeofferopentime";

    public void InitOffer()
    {
        // The chip amount is fixed text and is not taken from the response.
        TextChip.text = "3,330,000";

        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/LimitedOffer").SetParam(el =>
        {
            if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
            return true;
        }).SetCallback(ResponseApi));

        StartCoroutine(setOpperTimeLabel());
    }

    /// <summary>
    /// Refreshes the label once a second until the 15-minute window ends or no open time is stored,
    /// then shows zero.
    /// </summary>
    IEnumerator setOpperTimeLabel(){
		
		while(true){

			if(!isOfferOpenedTime15M()){
                Debug.Log("OutTime 15");
				break;
			}

			long timeTick = getOfferOpenedLastTick();
			// The remaining ticks are split into minutes and seconds: 5000000000 ticks (500 s)
			// shows 00 : 08 : 20.
			lastTimeLabel.text = string.Format("00 : {0:00} : {1:00}", timeTick / 600000000, (timeTick % 600000000) / 10000000);

			yield return new WaitForSeconds(1f);
		}

		lastTimeLabel.text = "00 : 00 : 00";

	}

    public void ClosePop()
    {
        GameObject casinoLobbyObj = GameObject.Find("CasinoLobby");

        if(casinoLobbyObj)
        {
            // When bResult is 0 the lobby resumes its ordered popups; otherwise the lobby gets
            // this popup's name to pick the next one.
            if (casinoLobbyObj.GetComponent<CasinoLobby>().popupChkPck.bResult == 0)
                casinoLobbyObj.SendMessage("showNextOrderPop");
            else
                casinoLobbyObj.SendMessage("showNextPop", this.gameObject.name);
        }

        this.onClickBtnClose();
    }

    public void buyItem()
    {
        // bDidLoad is set only by a "00" response in ResponseApi.
        if (!bDidLoad)
        {
            Debug.Log("리미트오퍼 정보를 받지 못하였습니다");
            return;
        }
        Debug.Log("상점 인앱 구매 : " + seqValue);

        AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();

        // int.Parse throws if seqValue is not a whole number, such as its empty default.
        int intSeq = int.Parse(seqValue);

        // The purchase is recorded with the offer's SPECIAL_INFO and the LIMMITED type before
        // InAppBuy runs.
        AndroidManager.Instance.lastOffer.item_info = baseInfo.ToString();
        AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.LIMMITED;

        AndroidManager.Instance.InAppBuy(seqValue);
    }

    /// <summary>
    /// True only while fewer than 15 whole minutes have passed since the stored open time. Because
    /// of integer division, 14 min 59 s still counts as open. No stored time gives false.
    /// </summary>
    public static bool isOfferOpenedTime15M()
    {
        bool isTime = false;

        string timeValue = PlayerPrefs.GetString(TIME_OFFER_OPENTIME);

        if (!string.IsNullOrEmpty(timeValue))
        {
            long time = System.DateTime.Now.Ticks - Convert.ToInt64(timeValue);
            if (time / 600000000 >= 15)
            {
                isTime = false;
            }
            else
            {
                isTime = true;
            }
        } else {
			isTime = false;
		}

        return isTime;
    }

    /// <summary>
    /// True when no last time is stored or when at least 2880 minutes (48 hours) have passed since
    /// it.
    /// </summary>
    public static bool isOfferOpenTime48H()
    {
        bool isTime = false;

        string timeValue = PlayerPrefs.GetString(TIME_OFFER_LASTTIME);

        Debug.Log("isOfferOpenTime48H " + timeValue);

        if (!string.IsNullOrEmpty(timeValue))
        {
            long time = System.DateTime.Now.Ticks - Convert.ToInt64(timeValue);
            if (time / 600000000 >= 2880)
            {
                isTime = true;
            }
            else
            {
                isTime = false;
            }
        }
        else
        {
            isTime = true;
        }

        return isTime;
    }

    public static void setTimeOfferOpenTime()
    {
        PlayerPrefs.SetString(TIME_OFFER_OPENTIME, DateTime.Now.Ticks.ToString());
    }

    public static void setTimeOfferTimeOff()
    {
        // Stores an open time 20 minutes (12000000000 ticks) in the past. isOfferOpenedTime15M
        // then returns false, and getOfferOpenedLastTick gives minus five minutes.
        PlayerPrefs.SetString(TIME_OFFER_OPENTIME, (DateTime.Now.Ticks - 12000000000L).ToString());
    }

    public static void setTimeOfferLastTime()
    {
        PlayerPrefs.SetString(TIME_OFFER_LASTTIME, DateTime.Now.Ticks.ToString());
    }

    public static void resetTime()
    {
        // Empty strings count as unset: the 15-minute check becomes false, the 48-hour check true,
        // and getOfferOpenedLastTick returns -1.
        PlayerPrefs.SetString(TIME_OFFER_OPENTIME, string.Empty);
        PlayerPrefs.SetString(TIME_OFFER_LASTTIME, string.Empty);
    }

    public static long getOfferOpenedLastTick()
    {
        string timeValue = PlayerPrefs.GetString(TIME_OFFER_OPENTIME);

        if (!string.IsNullOrEmpty(timeValue))
        {
            // This is 15 minutes in ticks; the result goes negative once the window has passed.
            long limitedTime = 9000000000;
            long time = System.DateTime.Now.Ticks - Convert.ToInt64(timeValue);
            return limitedTime - time;
        }
        return -1;
    }

    public void ResponseApi(MGASClient.RESULT result, string text)
	{
		Debug.Log("ResponseApi => " + text);
		switch (result)
		{
			case MGASClient.RESULT.SUCCESS:
				var res = SimpleJSON.JSONNode.Parse(text);
				if (res != null)
				{
                    string resultCode = string.Empty;
					SimpleJSON.JSONNode rNode = res["Result"]["PROC_STAT"];
					if (rNode != null)
					{
                        resultCode = rNode.Value;
					}
					Debug.Log("결과 에러코드 => " + resultCode);
                    if (resultCode.Equals("00"))
					{
						// Only the first List entry is read. bDidLoad is set on any "00" result,
						// whether or not List was read.
						SimpleJSON.JSONNode node = res["List"];
                        if (node != null)
						{
                            // int.Parse and long.Parse throw on missing or non-numeric values.
                            offer_type = int.Parse(node[0]["OFFER_TYPE"].Value);
							baseInfo = long.Parse(node[0]["SPECIAL_INFO"].Value);
                            seqValue = node[0]["SEQ"].Value;
						}
						bDidLoad = true;
					}
					else
					{
						FailedResponseApi();
					}
				}
				else
				{
                    FailedResponseApi();
                }
				break;
			// Any non-success result closes the popup and shows a network error, the same as a
			// failed parse or a non-"00" code.
			default:
                FailedResponseApi();
                break;
		}
    }

    public void FailedResponseApi()
    {
        bDidLoad = false;
        this.ClosePop();
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG);
    }

    /// <summary>
    /// Returns false once the premium event has been shown three times. Otherwise it is true when
    /// no show time is stored or when 1440 minutes (24 hours) have passed since the last show.
    /// </summary>
    public static bool isPremiumOpenTime24H()
    {
        int premiumCnt = PlayerPrefs.GetInt("preminumEventShowCnt", 0);

        if (premiumCnt >= 3)
            return false;

        bool isTime = false;

        string timeValue = PlayerPrefs.GetString("preminumEventShow");

        Debug.Log("preminumEventShow " + timeValue);

        if (!string.IsNullOrEmpty(timeValue))
        {
            long time = System.DateTime.Now.Ticks - Convert.ToInt64(timeValue);
            if (time / 600000000 >= 1440)
            {
                isTime = true;
            }
            else
            {
                isTime = false;
            }
        }
        else
        {
            isTime = true;
        }

        return isTime;
    }

    public static void setPremiumOpenTime()
    {
        // Each call stamps the show time and adds one to the show count checked above.
        PlayerPrefs.SetString("preminumEventShow", System.DateTime.Now.Ticks.ToString());

        int premiumCnt = PlayerPrefs.GetInt("preminumEventShowCnt", 0);
        premiumCnt += 1;

        PlayerPrefs.SetInt("preminumEventShowCnt", premiumCnt);
    }

    /// <summary>
    /// Uses the same 24-hour rule but has no show limit.
    /// </summary>
    public static bool isFBGeustPeristalsisOpenTime24H()
    {

        bool isTime = false;

        string timeValue = PlayerPrefs.GetString("FBGeustPeristalsisOpen");

        Debug.Log("isFBGeustPeristalsisOpenTime24H " + timeValue);

        if (!string.IsNullOrEmpty(timeValue))
        {
            long time = System.DateTime.Now.Ticks - Convert.ToInt64(timeValue);
            if (time / 600000000 >= 1440)
            {
                isTime = true;
            }
            else
            {
                isTime = false;
            }
        }
        else
        {
            isTime = true;
        }

        return isTime;
    }

    public static void setFBGeustPeristalsisOpenTime()
    {
        PlayerPrefs.SetString("FBGeustPeristalsisOpen", System.DateTime.Now.Ticks.ToString());
    }
}
