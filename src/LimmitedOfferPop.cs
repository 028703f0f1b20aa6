/*
 * Shows a limited-time chip offer that can be bought while its 15-minute window is open. InitOffer
 * asks the server for the offer and starts the countdown; ResponseApi stores the offer fields and
 * sets bDidLoad, which buyItem requires, or closes the popup with a network error. Static helpers
 * keep tick timestamps in PlayerPrefs for the 15-minute window, a 48-hour check on the last offer
 * time, and 24-hour checks for the premium and guest prompts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class LimmitedOfferPop : CPopupBase {
	
	public tk2dTextMesh			lastTimeLabel;
	[SerializeField]
	private tk2dTextMesh	TextChip;

	/// <summary>
	/// Ensures the lobby is told only once to move on, even when both the timer and a button close
	/// the popup.
	/// </summary>
	private bool		isNextPopSended = false;

	protected int offer_type = 0;
	protected long baseInfo = 0;

	private bool bDidLoad = false;
	
	private string seqValue = String.Empty;

	/// <summary>
	/// Both keys get the user number appended, so each user keeps separate timestamps.
	/// </summary>
	public static string TIME_OFFER_LASTTIME = "timeofferlasttime";
	public static string TIME_OFFER_OPENTIME = "timeofferopentime";
	// Use this for initialization
	void Start () {

	}

	public void InitOffer (){

		TextChip.text = "3,330,000";

		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create().SetController("/LimitedOffer").SetParam(new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el)
            {
                // The delegate adds USN and login token as URI parameters, and returns false
                // without them when either is missing.
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    return false;
                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
                return true;
            })).SetCallback(new MGASClient.MGASCallback(ResponseApi)));

		StartCoroutine(setOpperTimeLabel());
	}

	IEnumerator setOpperTimeLabel () {
		while(isOfferOpenedTime15M())
		{
			long timeTick = getOfferOpenedLastTick();


			// Shown as hours : minutes : seconds with hours fixed at 00.
			lastTimeLabel.text = string.Format("00 : {0:00} : {1:00}", timeTick / 600000000L , (timeTick % 600000000L) / 10000000L);
			yield return new WaitForSeconds(1.0f);
		}

		lastTimeLabel.text = "00 : 00 : 00";
	
		// After the window ends, the zeroed label stays for 0.5 s before closing.
		yield return new WaitForSeconds(0.5f);



		

		ClosePop();
	}

	public void ClosePop ()
	{

		if(isNextPopSended == false)
		{

			GameObject t_lobby = GameObject.Find("CasinoLobby");
		
			
			if(t_lobby)
			{
				// A zero result from the lobby's popup check selects showNextOrderPop; any other
				// passes this popup's name to showNextPop. With no lobby the popup just closes.
				if(t_lobby.GetComponent<CasinoLobby>().popupChkPck.bResult == 0)
				{
					t_lobby.SendMessage("showNextOrderPop");
				}
				else
				{
					t_lobby.SendMessage("showNextPop", name);
				}
			}
		}

		isNextPopSended = true;

		Close();
	}

	public void buyItem ()
	{

		if(!bDidLoad)
		{
			Debug.Log("리미트오퍼 정보를 받지 못하였습니다");
			return;
		}
		Debug.Log("상점 인앱 구매 : " + seqValue);


		
		// lastOffer records the offer's SPECIAL_INFO value and type before the store purchase
		// begins.
		AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();


		int sIndex = int.Parse(seqValue);
		AndroidManager.Instance.lastOffer.item_info = baseInfo.ToString();
		AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.LIMMITED;

		AndroidManager.Instance.InAppBuy(seqValue);
	}



	public static string getTimeOfferLastTimeName (){
		return TIME_OFFER_LASTTIME + DataHelper.Instance().Find<UserNo>().userNo;
	}

	public static string getTimeOfferOpenTimeName (){
		return TIME_OFFER_OPENTIME + DataHelper.Instance().Find<UserNo>().userNo;
	}

	public static bool isOfferOpenedTime15M (){


		bool test = false;
		
		string t_str = PlayerPrefs.GetString(getTimeOfferOpenTimeName());


		if(string.IsNullOrEmpty(t_str) == false)
		{
			long timeTick = System.DateTime.Now.Ticks - System.Convert.ToInt64(t_str);
		

			// Whole minutes since opening: 14 min 59 s gives 14 and true, 15 min gives false; no
			// stored time gives false.
			if(timeTick / 600000000L >= 15)
			{
				test = false;
			}
			else
			{
				test = true;
			}
		}
		else
		{
			test = false;
		}

		return test;
	}


	public static bool isOfferOpenTime48H ()
	{
		bool test = false;
		
		string t_str = PlayerPrefs.GetString(getTimeOfferLastTimeName());

		Debug.Log("isOfferOpenTime48H " + t_str);
		
		// A missing last time counts as 48 hours passed.
		if(string.IsNullOrEmpty(t_str) == false)
		{
			//2880분 => 48시간
			long timeTick = System.DateTime.Now.Ticks - System.Convert.ToInt64(t_str);
			
			
			if(timeTick / 600000000L >= 2880)
			{
				test = true;
			}
			else
			{
				test = false;
			}
		}
		else
		{
			test = true;
		}
		
		return test;
	}


	public static void setTimeOfferOpenTime (){
		PlayerPrefs.SetString(getTimeOfferOpenTimeName(), System.DateTime.Now.Ticks.ToString());
	}

	public static void setTimeOfferTimeOff () {

		CasinoLobby t_lobby = FindObjectOfType(typeof(CasinoLobby)) as CasinoLobby;
		if(t_lobby != null)
		{
			t_lobby.nowPopIndex = 100;
		}

		// 18000000000 ticks is 30 minutes, so the stored opening lies past the 15-minute window:
		// isOfferOpenedTime15M turns false and getOfferOpenedLastTick negative.
		PlayerPrefs.SetString(getTimeOfferOpenTimeName(), (System.DateTime.Now.Ticks - 18000000000L).ToString());


	}

	public static void setTimeOfferLastTime (){
		PlayerPrefs.SetString(getTimeOfferLastTimeName(), System.DateTime.Now.Ticks.ToString());
	}

	/// <summary>
	/// Empty strings read as never set: the window check returns false and the 48-hour check true.
	/// </summary>
	public static void resetTime () {
		PlayerPrefs.SetString (getTimeOfferOpenTimeName (), string.Empty);
		PlayerPrefs.SetString (getTimeOfferLastTimeName (), string.Empty);
	}

	
	public static long getOfferOpenedLastTick () {
		
		string t_str = PlayerPrefs.GetString(getTimeOfferOpenTimeName());
		
		if(string.IsNullOrEmpty(t_str) == false)
		{
			// 9000000000 ticks is 15 minutes; opened 5 minutes ago leaves 6000000000, shown as 10
			// : 00. Returns -1 with no stored time.
			long timeTick = 9000000000 - (System.DateTime.Now.Ticks - System.Convert.ToInt64(t_str));



			return timeTick;
		}
		
		
		return -1;
	}



	public void ResponseApi(MGASClient.RESULT result, string text) 
	{
			
			Debug.Log("ResponseApi => " + text);
		if(result == MGASClient.RESULT.SUCCESS){
			JSONNode json = JSONNode.Parse(text);
				if (json != null) {
					string procstat = string.Empty;
					
					if (json ["Result"] ["PROC_STAT"] != null) {
						procstat = json ["Result"] ["PROC_STAT"].Value;
					}
					
					Debug.Log("결과 에러코드 => " + procstat);
					
					// Only status "00" counts; the first List entry supplies type, info and SEQ,
					// and if List is absent bDidLoad still turns true with earlier values kept.
					if (procstat.Equals("00")) {

						if(json["List"] != null) {
							
							offer_type = int.Parse (json ["List"] [0] ["OFFER_TYPE"].Value);
							baseInfo = long.Parse(json ["List"] [0] ["SPECIAL_INFO"].Value);
							
							seqValue = json ["List"] [0] ["SEQ"].Value;
							
						}
				
						bDidLoad = true;
						return;
					}
				}
		}

		
		// Reached on a non-success result, a null parse or any status but "00".
		FailedResponseApi ();
	}

    /// <summary>
    ///  api 실패메시지
    /// </summary>
	public void FailedResponseApi ()
	{
		bDidLoad = false;

		ClosePop ();
		PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG, null,false);
	}


	public static bool isPremiumOpenTime24H ()
	{

		// The keys carry no user number, so count and time are shared across users: after 3 shows
		// it stays false, otherwise true when never shown or 1440 minutes (24 hours) have passed.
		int premiumEventShowCnt = PlayerPrefs.GetInt("preminumEventShowCnt", 0);

		if(premiumEventShowCnt >= 3)
			return false;

		bool test = false;
		
		string t_str = PlayerPrefs.GetString("preminumEventShow");
		
		Debug.Log("preminumEventShow " + t_str);
		
		if(string.IsNullOrEmpty(t_str) == false)
		{
			long timeTick = System.DateTime.Now.Ticks - System.Convert.ToInt64(t_str);
			
			
			if(timeTick / 600000000L >= 1440)
			{
				test = true;
			}
			else
			{
				test = false;
			}
		}
		else
		{
			test = true;
		}
		
		return test;
	}

	/// <summary>
	/// Records the show time and raises the count checked by isPremiumOpenTime24H.
	/// </summary>
	public static void setPremiumOpenTime () {
		PlayerPrefs.SetString("preminumEventShow", System.DateTime.Now.Ticks.ToString());

		int premiumEventShowCnt = PlayerPrefs.GetInt("preminumEventShowCnt", 0);

		premiumEventShowCnt++;

		PlayerPrefs.SetInt("preminumEventShowCnt", premiumEventShowCnt);
	}
	

	/// <summary>
	/// Same 24-hour rule as the premium check, without a show limit.
	/// </summary>
	public static bool isFBGeustPeristalsisOpenTime24H ()
	{
		bool test = false;
		
		string t_str = PlayerPrefs.GetString("FBGeustPeristalsisOpen");
		
		Debug.Log("isFBGeustPeristalsisOpenTime24H " + t_str);
		
		if(string.IsNullOrEmpty(t_str) == false)
		{
			long timeTick = System.DateTime.Now.Ticks - System.Convert.ToInt64(t_str);
			
			
			if(timeTick / 600000000L >= 1440)
			{
				test = true;
			}
			else
			{
				test = false;
			}
		}
		else
		{
			test = true;
		}
		
		return test;
	}
	
	public static void setFBGeustPeristalsisOpenTime () {
		PlayerPrefs.SetString("FBGeustPeristalsisOpen", System.DateTime.Now.Ticks.ToString());
	}
}
