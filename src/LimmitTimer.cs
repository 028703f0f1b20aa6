/*
 * Counts down an offer window on one or two labels, once per second, for either the limited offer
 * or the starter offer as chosen by timeType. When the window closes it shows 00 : 00 and
 * deactivates itself, so it restarts on the next enable. Tapping it opens the matching offer
 * popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LimmitTimer : MonoBehaviour
{

	public UILabel				lastTimeLabel;
	private SysFontText			sysFontLastTimeLabel;

	public enum TimerType {limitedOffer, starterOffer};

	public TimerType timeType;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable () {
		if(timeType == TimerType.limitedOffer)
		{
			StartCoroutine(setOpperTimeLabel());
		}
		else if(timeType == TimerType.starterOffer)
		{
			StartCoroutine(setStarterOpperTimeLabel());
		}
	}

	IEnumerator setOpperTimeLabel () {
		// The system-font label is found once from child "timeTxt" and reused on later enables.
		if(sysFontLastTimeLabel == null)
		{
			sysFontLastTimeLabel = transform.Find("timeTxt").GetComponent<SysFontText>();
		}
		while(LimmitedOfferPop.isOfferOpenedTime15M())
		{
			long timeTick = LimmitedOfferPop.getOfferOpenedLastTick();
			
			// Either label may be unassigned; each is written only if present.
			if(lastTimeLabel)
				lastTimeLabel.text = string.Format("{0:00} : {1:00}", timeTick / 600000000L , (timeTick % 600000000L) / 10000000L);
			if(sysFontLastTimeLabel)
				sysFontLastTimeLabel.Text = string.Format("{0:00} : {1:00}", timeTick / 600000000L , (timeTick % 600000000L) / 10000000L);

			yield return new WaitForSeconds(1.0f);
		}
		
		if(lastTimeLabel)
			lastTimeLabel.text = "00 : 00";
		if(sysFontLastTimeLabel)
			sysFontLastTimeLabel.Text = "00 : 00";
		
		gameObject.SetActive(false);
	}

	IEnumerator setStarterOpperTimeLabel () {
		if(sysFontLastTimeLabel == null)
		{
			sysFontLastTimeLabel = transform.Find("timeTxt").GetComponent<SysFontText>();
		}
		// Same loop as setOpperTimeLabel, but the window and remaining ticks come from
		// N_StarterStore.
		while(N_StarterStore.isOfferOpenedTime30M())
		{
			long timeTick = N_StarterStore.getOfferOpenedLastTick();
			
			if(lastTimeLabel)
				lastTimeLabel.text = string.Format("{0:00} : {1:00}", timeTick / 600000000L , (timeTick % 600000000L) / 10000000L);
			if(sysFontLastTimeLabel)
				sysFontLastTimeLabel.Text = string.Format("{0:00} : {1:00}", timeTick / 600000000L , (timeTick % 600000000L) / 10000000L);
			
			yield return new WaitForSeconds(1.0f);
		}
		
		if(lastTimeLabel)
			lastTimeLabel.text = "00 : 00";
		if(sysFontLastTimeLabel)
			sysFontLastTimeLabel.Text = "00 : 00";
		
		gameObject.SetActive(false);
	}

	public void OnClickShowLimmited ()
	{
		if (timeType == TimerType.limitedOffer) 
		{
			PopupManager.Instance.ShowLimmitedOffer();
		}
		else if(timeType == TimerType.starterOffer)
		{
			CPopupManager.Instance.showStarterStore();
		}
	}

}
