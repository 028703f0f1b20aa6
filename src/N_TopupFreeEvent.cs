/*
 * Popup offering two ad-watching reward events. onShow subscribes to Vungle's finished and
 * playable events, shows each event button from N_GData flags, and fills in counts, a countdown
 * and the event dates; onClose unsubscribes. A click plays an ad, stores 1 or 2 in
 * N_GData.adVungle and shows loading. A fully watched ad then requests that event's reward and
 * closes the popup. ADmobLoadButtonSetting handles result strings, and a 90-second timer closes
 * with an error while the request flag stays set.
 */
using UnityEngine;
using System;

public class N_TopupFreeEvent : CPopupBase {
	
	//---------------- 팝업 ----------------//
	public N_SoundPlayer sndPlayer;	  // 사운드

    public tk2dTextMesh event1CountText, event2CountText;
    public tk2dTextMesh event1MaxCount, event2MaxCount;

    public tk2dTextMesh eventDayText;
	
	protected bool	bTimer = false;
	protected float	fSpawnTime = 0.0f;
	
	public  tk2dTextMesh hour, min, sec;
	
	private System.DateTime resetTime = System.DateTime.Now;
	private System.DateTime eventButtonDateTime1 = System.DateTime.Now;
	private System.DateTime eventButtonDateTime2 = System.DateTime.Now;

    public GameObject eventButton1, eventButton2;

    /// <summary>
    /// Seconds since an ad was requested. FixedUpdate counts it only while loadFailedVungle is set.
    /// </summary>
    protected float failVungleTimer;
    protected bool loadFailedVungle = false;
    private LoadingIndicator loadingIndicator;

	protected override void onShow() 
	{
		//---------------- Topup Start ----------------//
		initTopup();
		//---------------- Topup Start ----------------//
		
		base.onShow();
	}
	
	/// <summary>
	/// Removing the handlers balances the subscription initTopup makes on each show, so repeated
	/// shows do not pile up handlers.
	/// </summary>
	protected override void onClose() 
    {
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
		Vungle.adPlayableEvent -= adPlayableEvent;
		base.onClose();
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update() 
	{
		
	}

    private void initTopup()
    {
		Debug.Log("Free Event Button Click  init Start!!!!!");
		Vungle.onAdFinishedEvent += onAdFinishedEvent;
		Vungle.adPlayableEvent += adPlayableEvent;
        sndPlayer = FindObjectOfType<N_SoundPlayer>();
        loadFailedVungle = false;
        failVungleTimer = 0;
		
		N_GData.instance.adVungle = 0;
		
		eventButtonDateTime1 = N_GData.instance.nButtonTimer1;
		eventButtonDateTime2 = N_GData.instance.nButtonTimer2;

		if(N_GData.instance.nRadomCheck == 1)
		{
			eventButton1.SetActive(true);
		}
		else
		{
			eventButton1.SetActive(false);
		}
		if(N_GData.instance.nCareCheck == 1)
		{
			eventButton2.SetActive(true);
		}
		else
		{
			eventButton2.SetActive(false);
		}
		
		event1CountText.text = N_GData.instance.nRandomCount.ToString();
		event2CountText.text = N_GData.instance.nCareCount.ToString();
		event1MaxCount.text = N_GData.instance.nEvent1MaxCount.ToString();
		event2MaxCount.text = N_GData.instance.nEvent2MaxCount.ToString();

		// The countdown ends at now plus nLimitSecond. Hours use truncated TotalHours and can
		// exceed 23; for example, 90061 seconds shows 25, 1 and 1.
		resetTime = System.DateTime.Now.AddSeconds(N_GData.instance.nLimitSecond);
		System.DateTime serverTime = System.DateTime.Now;
		TimeSpan elapsedTime = resetTime - serverTime;
		
		hour.text =  ((int)elapsedTime.TotalHours).ToString();
		min.text =  elapsedTime.Minutes.ToString();
		sec.text =  elapsedTime.Seconds.ToString();
		
		// nEventStart and nEventEnd are Unix seconds, shown as local dates.
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		DateTime startTime = epoch.AddSeconds(N_GData.instance.nEventStart);
		DateTime endTime = epoch.AddSeconds(N_GData.instance.nEventEnd);

		DateTime dateStartTime = startTime.ToLocalTime();
		DateTime dateEndTime = endTime.ToLocalTime();
		eventDayText.text = dateStartTime.ToString("yyyy.MM.dd") + " ~ " + dateEndTime.ToString("yyyy.MM.dd");

    }
	
	/// <summary>
	/// bTimer is set true on every call, so the text refreshes each time fSpawnTime sums to a
	/// second. Once the end time passes, the timer shows 00 00 00.
	/// </summary>
	void FixedUpdate() 
	{
		bTimer = true;
		
		System.DateTime serverTime = System.DateTime.Now;
		if(serverTime >= resetTime)
		{
			bTimer = false;
			hour.text = "00";
			min.text = "00";
			sec.text = "00";
		}
		else
		{
			if(bTimer==true)
			{
				if(fSpawnTime >= 1.0f)
				{
					TimeSpan elapsedTime = resetTime - serverTime;
					
					hour.text =  ((int)elapsedTime.TotalHours).ToString();
					min.text =  elapsedTime.Minutes.ToString();
					sec.text =  elapsedTime.Seconds.ToString();
						
					fSpawnTime = 0.0f;
				}
				else
				{
					fSpawnTime += Time.deltaTime;
				}
			}
		}

        if (loadFailedVungle)
        {
            // After 90 seconds with the request still flagged, LoadFailVungleAD clears the flag
            // and timer and closes with an error.
            if (failVungleTimer >= 90)
            {
                LoadFailVungleAD();
            }
            failVungleTimer += Time.deltaTime;
        }
	}
    
	/// <summary>
	/// Forwards application pause and resume to Vungle.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			Vungle.onPause();
		}
		else
		{
			Vungle.onResume();
		}
	}

    private void LoadFailVungleAD()
    {
        loadFailedVungle = false;
        failVungleTimer = 0;
        
        PopupManager.Instance.ClearLoading();
        onClose();
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_ADMOB_UNKNOWN_LOAD_FAILED, null, false);        
    }

	/// <summary>
	/// The first watch skips the cooldown and clears bFirstCheck1. Later watches need 30 seconds
	/// since nButtonTimer1, copied at show time; at 12 seconds the popup closes with the rewatch
	/// message. Playing stops the BGM, records event 1, hides the button and starts the 90-second
	/// fallback.
	/// </summary>
	public void onClickEvent1WatchAD()
	{
		System.DateTime serverTime = System.DateTime.Now;

		if(N_GData.instance.bFirstCheck1)
		{
			Vungle.playAd(false, string.Empty, 6);
			sndPlayer.stopBGM();
			
			N_GData.instance.adVungle = 1;
			N_GData.instance.bFirstCheck1 = false;

			eventButton1.SetActive(false);
            
            loadFailedVungle = true;
            PopupManager.Instance.AddLoadingByAdmob(windowObj);
		}
		else
		{
			TimeSpan resultTime = (serverTime - eventButtonDateTime1);

			if((int)resultTime.TotalSeconds < 30)
			{
				onClose();
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_ADMOB_REWATCHING_TIMER,null,false);
				return;
			}
			else
			{
				Vungle.playAd(false, string.Empty, 6);
				sndPlayer.stopBGM();

				N_GData.instance.adVungle = 1;

				eventButton1.SetActive(false);

                loadFailedVungle = true;
                PopupManager.Instance.AddLoadingByAdmob(windowObj);
			}
		}
	}

	/// <summary>
	/// Same flow as event 1, using bFirstCheck2, nButtonTimer2 and event number 2.
	/// </summary>
	public void onClickEvent2WatchAD()
	{
		System.DateTime serverTime = System.DateTime.Now;

		if(N_GData.instance.bFirstCheck2)
		{
			Vungle.playAd(false, string.Empty, 6);
			sndPlayer.stopBGM();

			N_GData.instance.adVungle = 2;
			N_GData.instance.bFirstCheck2 = false;

			eventButton2.SetActive(false);

            loadFailedVungle = true;
            PopupManager.Instance.AddLoadingByAdmob(windowObj);
		}
		else
		{
			TimeSpan resultTime = (serverTime - eventButtonDateTime2);

			if((int)resultTime.TotalSeconds < 30)
			{
				onClose();
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_ADMOB_REWATCHING_TIMER,null,false);
				return;
			}
			else
			{
				Vungle.playAd(false, string.Empty, 6);
				sndPlayer.stopBGM();

				N_GData.instance.adVungle = 2;

				eventButton2.SetActive(false);

                loadFailedVungle = true;
                PopupManager.Instance.AddLoadingByAdmob(windowObj);
			}
		}
	}
	
	/// <summary>
	/// Failed1 or Failed2 re-shows that event's button and closes with a load-failure message.
	/// Success only clears loading and closes. Other strings do nothing.
	/// </summary>
	public void ADmobLoadButtonSetting(string mButton)
	{
		Debug.LogWarning("ADmobLoadButtonSetting : " + mButton);

		if(mButton == "Failed1")
		{
            PopupManager.Instance.ClearLoading();
			eventButton1.SetActive(true);
			onClose();
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_ADMOB_LOAD_FAILED, null, false);
		}
		else if(mButton == "Failed2")
		{
            PopupManager.Instance.ClearLoading();
			eventButton2.SetActive(true);
			onClose();
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_ADMOB_LOAD_FAILED, null, false);
		}
        else if (mButton == "Success")
        {
            PopupManager.Instance.ClearLoading();
			onClose();
        }
	}

	/// <summary>
	/// Only a completed view requests the reward for the stored event number. It then resets the
	/// number to 0, clears loading, closes and fades the BGM back in. An incomplete view changes
	/// nothing here.
	/// </summary>
	private void onAdFinishedEvent(AdFinishedEventArgs arg)
	{
		Debug.LogWarning("광고를 종료합니다~~~~~~~~~~~~~~~~~~~~~~벙글벙글");
		
		if (arg.IsCompletedView == true)
		{
			Debug.LogWarning("광고를 종료하고 보상을 요청합니다~~~~~~~~~~~~~~~~~~~~~~~~~~~벙글벙글");
			AndroidManager.Instance.AdRewardVungle(N_GData.instance.adVungle);
			
			N_GData.instance.adVungle = 0;
			Debug.Log("usn Set in adVungle init : [" + N_GData.instance.adVungle + "] // AdmobFreeEvent Value : [" + N_GData.instance.AdmobFreeEvent + "]");
			PopupManager.Instance.ClearLoading();
			onClose();
			sndPlayer.playBGMFadeIn(1);
			
		}
	}
	
	private void adPlayableEvent(bool playable)
	{
	}
}
